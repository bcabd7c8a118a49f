/*
 * Stand-in for the shell namespace calls of Shell32.dll that 001's folder tree (ShellItem over
 * ShellAPI) makes: SHGetDesktopFolder, SHGetSpecialFolderLocation, SHGetFileInfo (ANSI, as
 * CharSet.Auto marshals under Mono), SHGetPathFromIDList (ANSI), ILCombine, and the COM
 * objects IShellFolder and IEnumIDList, over the Unix file system. Built into shell32.so with
 * shell32.c (SHFileOperation).
 *
 * The desktop, the root of the namespace, is the file system root "/". An item ID list (PIDL)
 * is the shell's: items of { USHORT cb; BYTE name[cb - 2] } ended by cb 0; here each item holds
 * one path component (UTF-8, NUL included), so the list of a folder is its path below "/".
 * Lists are malloc'd, which is what Mono's Marshal.FreeCoTaskMem frees.
 * IShellFolder lists the subfolders of its folder (SHCONTF_FOLDERS) and, on request, the files
 * (SHCONTF_NONFOLDERS); names starting with a dot and the system folders of the root (proc, sys,
 * dev, run) are hidden (SHCONTF_INCLUDEHIDDEN shows them); a folder that cannot be read lists
 * nothing (S_FALSE, as the shell answers for a folder it cannot enumerate).
 * GetAttributesOf reports SFGAO_FOLDER and SFGAO_HASSUBFOLDER (a listed subfolder), and fails for
 * an item removed since it was listed; BindToObject opens the folder of a relative list (a folder
 * that is gone lists nothing); CompareIDs orders by name. The special folders (recycle
 * bin, control panel, network) do not exist: SHGetSpecialFolderLocation fails for them. The
 * other methods answer E_NOTIMPL. The icon index is the shell's folder icon (3), or the
 * document icon (0) for a file.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int32_t HRESULT;
#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_INVALIDARG ((HRESULT)0x80070057)

#define CSIDL_DESKTOP 0x0000
#define SHCONTF_FOLDERS 0x0020
#define SHCONTF_NONFOLDERS 0x0040
#define SHCONTF_INCLUDEHIDDEN 0x0080
#define SFGAO_FOLDER 0x20000000u
#define SFGAO_HASSUBFOLDER 0x80000000u
#define SHGFI_DISPLAYNAME 0x000000200
#define SHGFI_PIDL 0x000000008
#define MAX_PATH 260
#define ICON_DOCUMENT 0
#define ICON_FOLDER 3

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IShellFolder = { 0x000214E6, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IEnumIDList = { 0x000214F2, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

typedef struct {
    void *hIcon;
    int32_t iIcon;
    uint32_t dwAttributes;
    char szDisplayName[MAX_PATH];
    char szTypeName[80];
} SHFILEINFOA;

/* ---- item ID lists ---- */

static size_t pidlSize(const uint8_t *pidl)
{
    size_t n = 0;
    if (pidl == NULL)
        return 0;
    while (pidl[n] | pidl[n + 1])
        n += (size_t)(pidl[n] | (pidl[n + 1] << 8));
    return n;
}

static uint8_t *pidlAlloc(size_t size)
{
    uint8_t *p = malloc(size + 2);
    if (p != NULL)
        p[size] = p[size + 1] = 0;
    return p;
}

static uint8_t *pidlFromName(const char *name)
{
    size_t len = strlen(name) + 1;
    uint8_t *p = pidlAlloc(len + 2);
    if (p == NULL)
        return NULL;
    p[0] = (uint8_t)((len + 2) & 0xFF);
    p[1] = (uint8_t)((len + 2) >> 8);
    memcpy(p + 2, name, len);
    return p;
}

/* path of a list below folder (folder "/" for the desktop); malloc'd */
static char *pidlPath(const char *folder, const uint8_t *pidl)
{
    size_t size = strlen(folder) + pidlSize(pidl) + 2, n = 0;
    char *path = malloc(size);
    if (path == NULL)
        return NULL;
    strcpy(path, folder);
    while (pidl != NULL && (pidl[n] | pidl[n + 1])) {
        size_t cb = (size_t)(pidl[n] | (pidl[n + 1] << 8));
        if (path[strlen(path) - 1] != '/')
            strcat(path, "/");
        strncat(path, (const char *)pidl + n + 2, cb - 2);
        n += cb;
    }
    return path;
}

/* last item's name ("" for the empty list) */
static const char *pidlLastName(const uint8_t *pidl)
{
    size_t n = 0, last = (size_t)-1;
    if (pidl == NULL)
        return "";
    while (pidl[n] | pidl[n + 1]) {
        last = n;
        n += (size_t)(pidl[n] | (pidl[n + 1] << 8));
    }
    return last == (size_t)-1 ? "" : (const char *)pidl + last + 2;
}

static int isFolder(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* the kernel's and the system's own folders of the root, hidden like the shell's protected
   operating system folders */
static const char *const s_systemFolders[] = { "proc", "sys", "dev", "run", NULL };

static int listed(const char *folder, const char *name, uint32_t flags)
{
    int i;
    if (strcmp(name, ".") == 0 || strcmp(name, "..") == 0)
        return 0;
    if (flags & SHCONTF_INCLUDEHIDDEN)
        return 1;
    if (strcmp(folder, "/") == 0)
        for (i = 0; s_systemFolders[i] != NULL; i++)
            if (strcmp(name, s_systemFolders[i]) == 0)
                return 0;
    return name[0] != '.';
}

static int hasSubFolder(const char *path)
{
    DIR *dir = opendir(path);
    struct dirent *e;
    int found = 0;
    if (dir == NULL)
        return 0;
    while (!found && (e = readdir(dir)) != NULL) {
        if (listed(path, e->d_name, 0)) {
            char *child = malloc(strlen(path) + strlen(e->d_name) + 2);
            if (child == NULL)
                break;
            strcpy(child, path);
            if (child[strlen(child) - 1] != '/')
                strcat(child, "/");
            strcat(child, e->d_name);
            found = isFolder(child);
            free(child);
        }
    }
    closedir(dir);
    return found;
}

/* ---- COM objects ---- */

typedef struct ShellFolder ShellFolder;
typedef struct EnumIDList EnumIDList;

typedef struct {
    HRESULT (*QueryInterface)(ShellFolder *, const GUID *, void **);
    uint32_t (*AddRef)(ShellFolder *);
    uint32_t (*Release)(ShellFolder *);
    HRESULT (*ParseDisplayName)(ShellFolder *, void *, void *, const uint16_t *, uint32_t *, uint8_t **, uint32_t *);
    HRESULT (*EnumObjects)(ShellFolder *, void *, uint32_t, EnumIDList **);
    HRESULT (*BindToObject)(ShellFolder *, const uint8_t *, void *, const GUID *, void **);
    HRESULT (*BindToStorage)(ShellFolder *, const uint8_t *, void *, const GUID *, void **);
    HRESULT (*CompareIDs)(ShellFolder *, intptr_t, const uint8_t *, const uint8_t *);
    HRESULT (*CreateViewObject)(ShellFolder *, void *, const GUID *, void **);
    HRESULT (*GetAttributesOf)(ShellFolder *, uint32_t, const uint8_t **, uint32_t *);
    HRESULT (*GetUIObjectOf)(ShellFolder *, void *, uint32_t, const uint8_t **, const GUID *, uint32_t *, void **);
    HRESULT (*GetDisplayNameOf)(ShellFolder *, const uint8_t *, uint32_t, void *);
    HRESULT (*SetNameOf)(ShellFolder *, void *, const uint8_t *, const uint16_t *, uint32_t, uint8_t **);
} ShellFolderVtbl;

struct ShellFolder {
    const ShellFolderVtbl *vtbl;
    int refs;
    char *path;
};

typedef struct {
    HRESULT (*QueryInterface)(EnumIDList *, const GUID *, void **);
    uint32_t (*AddRef)(EnumIDList *);
    uint32_t (*Release)(EnumIDList *);
    HRESULT (*Next)(EnumIDList *, uint32_t, uint8_t **, uint32_t *);
    HRESULT (*Skip)(EnumIDList *, uint32_t);
    HRESULT (*Reset)(EnumIDList *);
    HRESULT (*Clone)(EnumIDList *, EnumIDList **);
} EnumIDListVtbl;

struct EnumIDList {
    const EnumIDListVtbl *vtbl;
    int refs;
    char **names;
    size_t count, next;
};

static int sameGuid(const GUID *a, const GUID *b)
{
    return memcmp(a, b, sizeof(GUID)) == 0;
}

static ShellFolder *folderNew(const char *path);
static EnumIDList *enumNew(const char *path, uint32_t flags);

static HRESULT sfQueryInterface(ShellFolder *self, const GUID *riid, void **ppv)
{
    if (ppv == NULL)
        return E_INVALIDARG;
    if (sameGuid(riid, &IID_IUnknown) || sameGuid(riid, &IID_IShellFolder)) {
        self->refs++;
        *ppv = self;
        return S_OK;
    }
    *ppv = NULL;
    return E_NOINTERFACE;
}

static uint32_t sfAddRef(ShellFolder *self)
{
    return (uint32_t)++self->refs;
}

static uint32_t sfRelease(ShellFolder *self)
{
    int refs = --self->refs;
    if (refs == 0) {
        free(self->path);
        free(self);
    }
    return (uint32_t)refs;
}

static HRESULT sfNotImpl(void)
{
    return E_NOTIMPL;
}

static HRESULT sfParseDisplayName(ShellFolder *self, void *hwnd, void *pbc, const uint16_t *name, uint32_t *eaten, uint8_t **ppidl, uint32_t *attrs)
{
    (void)self; (void)hwnd; (void)pbc; (void)name; (void)eaten; (void)attrs;
    if (ppidl != NULL)
        *ppidl = NULL;
    return sfNotImpl();
}

static HRESULT sfEnumObjects(ShellFolder *self, void *hwnd, uint32_t flags, EnumIDList **ppenum)
{
    (void)hwnd;
    if (ppenum == NULL)
        return E_INVALIDARG;
    *ppenum = enumNew(self->path, flags);
    /* a folder that cannot be read (no access, gone) has nothing to list: S_FALSE, no list */
    return *ppenum == NULL ? S_FALSE : S_OK;
}

static HRESULT sfBindToObject(ShellFolder *self, const uint8_t *pidl, void *pbc, const GUID *riid, void **ppv)
{
    char *path;
    (void)pbc;
    if (ppv == NULL)
        return E_INVALIDARG;
    *ppv = NULL;
    if (!sameGuid(riid, &IID_IShellFolder) && !sameGuid(riid, &IID_IUnknown))
        return E_NOINTERFACE;
    path = pidlPath(self->path, pidl);
    if (path == NULL)
        return E_OUTOFMEMORY;
    /* a folder that is gone is still bound: it lists nothing */
    if (access(path, F_OK) == 0 && !isFolder(path)) {
        free(path);
        return E_INVALIDARG;
    }
    *ppv = folderNew(path);
    free(path);
    return *ppv == NULL ? E_OUTOFMEMORY : S_OK;
}

static HRESULT sfBindToStorage(ShellFolder *self, const uint8_t *pidl, void *pbc, const GUID *riid, void **ppv)
{
    (void)self; (void)pidl; (void)pbc; (void)riid;
    if (ppv != NULL)
        *ppv = NULL;
    return sfNotImpl();
}

static HRESULT sfCompareIDs(ShellFolder *self, intptr_t lParam, const uint8_t *pidl1, const uint8_t *pidl2)
{
    char *a, *b;
    int c;
    (void)lParam;
    if (pidl1 == NULL || pidl2 == NULL)
        return pidl1 == pidl2 ? 0 : 1;
    a = pidlPath(self->path, pidl1);
    b = pidlPath(self->path, pidl2);
    c = (a == NULL || b == NULL) ? 1 : strcmp(a, b);
    free(a);
    free(b);
    /* the code is in the low word: 0, 1 or 0xFFFF */
    return c == 0 ? 0 : (c < 0 ? 0xFFFF : 1);
}

static HRESULT sfCreateViewObject(ShellFolder *self, void *hwnd, const GUID *riid, void **ppv)
{
    (void)self; (void)hwnd; (void)riid;
    if (ppv != NULL)
        *ppv = NULL;
    return sfNotImpl();
}

static HRESULT sfGetAttributesOf(ShellFolder *self, uint32_t cidl, const uint8_t **apidl, uint32_t *inOut)
{
    uint32_t asked, result = SFGAO_FOLDER | SFGAO_HASSUBFOLDER;
    uint32_t i;
    if (apidl == NULL || inOut == NULL)
        return E_INVALIDARG;
    asked = *inOut;
    for (i = 0; i < cidl; i++) {
        char *path = pidlPath(self->path, apidl[i]);
        uint32_t one = 0;
        struct stat st;
        if (path == NULL)
            return E_OUTOFMEMORY;
        if (lstat(path, &st) != 0) {
            /* the item is gone (removed since it was listed): fail, leaving the flags as asked */
            free(path);
            return E_FAIL;
        }
        if (isFolder(path)) {
            one |= SFGAO_FOLDER;
            if ((asked & SFGAO_HASSUBFOLDER) && hasSubFolder(path))
                one |= SFGAO_HASSUBFOLDER;
        }
        free(path);
        result &= one;
    }
    *inOut = asked & result;
    return S_OK;
}

static HRESULT sfGetUIObjectOf(ShellFolder *self, void *hwnd, uint32_t cidl, const uint8_t **apidl, const GUID *riid, uint32_t *reserved, void **ppv)
{
    (void)self; (void)hwnd; (void)cidl; (void)apidl; (void)riid; (void)reserved;
    if (ppv != NULL)
        *ppv = NULL;
    return sfNotImpl();
}

static HRESULT sfGetDisplayNameOf(ShellFolder *self, const uint8_t *pidl, uint32_t flags, void *name)
{
    (void)self; (void)pidl; (void)flags; (void)name;
    return sfNotImpl();
}

static HRESULT sfSetNameOf(ShellFolder *self, void *hwnd, const uint8_t *pidl, const uint16_t *name, uint32_t flags, uint8_t **ppidlOut)
{
    (void)self; (void)hwnd; (void)pidl; (void)name; (void)flags;
    if (ppidlOut != NULL)
        *ppidlOut = NULL;
    return sfNotImpl();
}

static const ShellFolderVtbl s_folderVtbl = {
    sfQueryInterface, sfAddRef, sfRelease, sfParseDisplayName, sfEnumObjects, sfBindToObject,
    sfBindToStorage, sfCompareIDs, sfCreateViewObject, sfGetAttributesOf, sfGetUIObjectOf,
    sfGetDisplayNameOf, sfSetNameOf
};

static ShellFolder *folderNew(const char *path)
{
    ShellFolder *f = malloc(sizeof(ShellFolder));
    if (f == NULL)
        return NULL;
    f->vtbl = &s_folderVtbl;
    f->refs = 1;
    f->path = strdup(path);
    if (f->path == NULL) {
        free(f);
        return NULL;
    }
    return f;
}

static HRESULT enQueryInterface(EnumIDList *self, const GUID *riid, void **ppv)
{
    if (ppv == NULL)
        return E_INVALIDARG;
    if (sameGuid(riid, &IID_IUnknown) || sameGuid(riid, &IID_IEnumIDList)) {
        self->refs++;
        *ppv = self;
        return S_OK;
    }
    *ppv = NULL;
    return E_NOINTERFACE;
}

static uint32_t enAddRef(EnumIDList *self)
{
    return (uint32_t)++self->refs;
}

static uint32_t enRelease(EnumIDList *self)
{
    int refs = --self->refs;
    if (refs == 0) {
        size_t i;
        for (i = 0; i < self->count; i++)
            free(self->names[i]);
        free(self->names);
        free(self);
    }
    return (uint32_t)refs;
}

static HRESULT enNext(EnumIDList *self, uint32_t celt, uint8_t **rgelt, uint32_t *fetched)
{
    uint32_t n = 0;
    if (rgelt == NULL)
        return E_INVALIDARG;
    while (n < celt && self->next < self->count) {
        rgelt[n] = pidlFromName(self->names[self->next]);
        if (rgelt[n] == NULL)
            break;
        self->next++;
        n++;
    }
    if (n < celt)
        rgelt[n] = NULL;
    if (fetched != NULL)
        *fetched = n;
    return n == celt ? S_OK : S_FALSE;
}

static HRESULT enSkip(EnumIDList *self, uint32_t celt)
{
    self->next = (self->next + celt < self->count) ? self->next + celt : self->count;
    return self->next < self->count ? S_OK : S_FALSE;
}

static HRESULT enReset(EnumIDList *self)
{
    self->next = 0;
    return S_OK;
}

static HRESULT enClone(EnumIDList *self, EnumIDList **ppenum)
{
    (void)self;
    if (ppenum != NULL)
        *ppenum = NULL;
    return E_NOTIMPL;
}

static const EnumIDListVtbl s_enumVtbl = { enQueryInterface, enAddRef, enRelease, enNext, enSkip, enReset, enClone };

static int byName(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

static EnumIDList *enumNew(const char *path, uint32_t flags)
{
    DIR *dir = opendir(path);
    struct dirent *e;
    EnumIDList *en;
    size_t cap = 16;
    if (dir == NULL)
        return NULL;
    en = calloc(1, sizeof(EnumIDList));
    if (en == NULL || (en->names = malloc(cap * sizeof(char *))) == NULL) {
        free(en);
        closedir(dir);
        return NULL;
    }
    en->vtbl = &s_enumVtbl;
    en->refs = 1;
    while ((e = readdir(dir)) != NULL) {
        char *child;
        int folder;
        if (!listed(path, e->d_name, flags))
            continue;
        child = malloc(strlen(path) + strlen(e->d_name) + 2);
        if (child == NULL)
            break;
        strcpy(child, path);
        if (child[strlen(child) - 1] != '/')
            strcat(child, "/");
        strcat(child, e->d_name);
        folder = isFolder(child);
        free(child);
        if (folder ? !(flags & SHCONTF_FOLDERS) : !(flags & SHCONTF_NONFOLDERS))
            continue;
        if (en->count == cap) {
            char **more = realloc(en->names, 2 * cap * sizeof(char *));
            if (more == NULL)
                break;
            en->names = more;
            cap *= 2;
        }
        if ((en->names[en->count] = strdup(e->d_name)) != NULL)
            en->count++;
    }
    closedir(dir);
    qsort(en->names, en->count, sizeof(char *), byName);
    return en;
}

/* ---- the exported calls ---- */

HRESULT SHGetDesktopFolder(ShellFolder **ppshf)
{
    if (ppshf == NULL)
        return E_INVALIDARG;
    *ppshf = folderNew("/");
    return *ppshf == NULL ? E_OUTOFMEMORY : S_OK;
}

HRESULT SHGetSpecialFolderLocation(void *hwnd, int csidl, uint8_t **ppidl)
{
    (void)hwnd;
    if (ppidl == NULL)
        return E_INVALIDARG;
    *ppidl = NULL;
    if (csidl != CSIDL_DESKTOP)
        return E_FAIL;
    *ppidl = pidlAlloc(0);
    return *ppidl == NULL ? E_OUTOFMEMORY : S_OK;
}

uint8_t *ILCombine(const uint8_t *pidl1, const uint8_t *pidl2)
{
    size_t n1 = pidlSize(pidl1), n2 = pidlSize(pidl2);
    uint8_t *p = pidlAlloc(n1 + n2);
    if (p == NULL)
        return NULL;
    if (n1)
        memcpy(p, pidl1, n1);
    if (n2)
        memcpy(p + n1, pidl2, n2);
    return p;
}

int SHGetPathFromIDList(const uint8_t *pidl, char *pszPath)
{
    char *path;
    if (pszPath == NULL)
        return 0;
    pszPath[0] = 0;
    if (pidl == NULL || (path = pidlPath("/", pidl)) == NULL)
        return 0;
    strncpy(pszPath, path, MAX_PATH - 1);
    pszPath[MAX_PATH - 1] = 0;
    free(path);
    return 1;
}

intptr_t SHGetFileInfo(const uint8_t *pidl, uint32_t attrs, SHFILEINFOA *psfi, uint32_t cbFileInfo, uint32_t flags)
{
    char *path;
    (void)attrs;
    if (psfi == NULL || cbFileInfo < sizeof(SHFILEINFOA))
        return 0;
    memset(psfi, 0, sizeof(SHFILEINFOA));
    if (!(flags & SHGFI_PIDL) || pidl == NULL || (path = pidlPath("/", pidl)) == NULL)
        return 0;
    if (flags & SHGFI_DISPLAYNAME) {
        const char *name = pidlLastName(pidl);
        strncpy(psfi->szDisplayName, name[0] ? name : "/", MAX_PATH - 1);
    }
    psfi->iIcon = isFolder(path) ? ICON_FOLDER : ICON_DOCUMENT;
    free(path);
    return 1;
}
