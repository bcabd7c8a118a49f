/*
 * Stand-in for lib21_UnmanagedDllForMac, the small native library through which
 * 004's UnManagedDll loads the engine libraries (DllImport "lib21_UnmanagedDllForMac").
 * LoadLibrary, GetProcAddress and FreeLibrary are done with dlopen, dlsym and dlclose.
 */
#include <dlfcn.h>
#include <stddef.h>

void *LoadLibrary(const char *lpFileName)
{
    if (lpFileName == NULL)
        return NULL;
    return dlopen(lpFileName, RTLD_NOW | RTLD_LOCAL);
}

void *GetProcAddress(void *hModule, const char *lpProcName)
{
    /* No module, no entry: a failed load must not reach the symbols of the process. */
    if (hModule == NULL || lpProcName == NULL)
        return NULL;
    return dlsym(hModule, lpProcName);
}

int FreeLibrary(void *hModule)
{
    if (hModule == NULL)
        return 0;
    return dlclose(hModule) == 0;
}
