/*
 * Stand-in for Shell32.dll's SHFileOperation (Unicode), which 002's LanveNorUtility and 001's
 * ShellAPI declare and the program calls to move, copy and delete files and folders (the folder
 * tree's drag and drop, the browse window's folder and file delete), and for the shell namespace
 * calls of the folder tree (001's ShellItem: see "the shell namespace" below). Mono's dllmaps
 * point "Shell32.dll" here.
 *
 * The structure is SHFILEOPSTRUCTW as LanveNorUtility.SHFILEOPSTRUCT marshals it; pFrom and
 * pTo are UTF-16 lists of paths, each ended by a NUL, the list by an empty one.
 * FO_COPY and FO_MOVE put the sources into pTo when it is a folder; a single source that is
 * not going into a folder takes pTo as its new path; several sources make pTo a folder.
 * Missing destination folders are made. A folder meeting a folder of the same name is merged;
 * a file meeting a file is replaced only with FOF_NOCONFIRMATION, else left as it is (there is
 * no one to ask). FO_DELETE removes the items, or with FOF_ALLOWUNDO moves them to the desktop
 * trash (the freedesktop.org trash under $XDG_DATA_HOME, default ~/.local/share/Trash), which
 * stands for the recycle bin. Copies keep the permission bits and the modification time.
 * Return values are the shell's: 0, or a DE_ code of the first failure, after which nothing
 * more is done.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define FO_MOVE 0x0001
#define FO_COPY 0x0002
#define FO_DELETE 0x0003

#define FOF_NOCONFIRMATION 0x0010
#define FOF_ALLOWUNDO 0x0040

#define DE_SAMEFILE 0x71
#define DE_DESTSUBTREE 0x76
#define DE_INVALIDFILES 0x7C
#define DE_FLDDESTISFILE 0x7E
#define DE_FILEDESTISFLD 0x80
#define DE_UNKNOWN 0x402
#define ERROR_INVALID_PARAMETER 87

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* ---- UTF-16 path lists ---- */

static char *utf16ToUtf8(const uint16_t *s, size_t n)
{
    size_t i, o = 0;
    char *out = malloc(n * 3 + 1);

    if (out == NULL)
        return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    /* a folder's path may come with a closing separator */
    while (o > 1 && out[o - 1] == '/')
        out[--o] = 0;
    return out;
}

/* Splits a double-NUL-ended list into UTF-8 paths; returns their count, -1 when out of memory. */
static int splitList(const uint16_t *list, char ***paths)
{
    int count = 0, k = 0;
    const uint16_t *p;

    *paths = NULL;
    if (list == NULL)
        return 0;
    for (p = list; *p != 0; p++) {
        count++;
        while (*p != 0)
            p++;
    }
    *paths = calloc(count + 1, sizeof(char *));
    if (*paths == NULL)
        return -1;
    for (p = list; *p != 0; p++) {
        const uint16_t *start = p;
        while (*p != 0)
            p++;
        (*paths)[k] = utf16ToUtf8(start, (size_t)(p - start));
        if ((*paths)[k] == NULL)
            return -1;
        k++;
    }
    return count;
}

static void freeList(char **paths)
{
    int i;

    if (paths == NULL)
        return;
    for (i = 0; paths[i] != NULL; i++)
        free(paths[i]);
    free(paths);
}

/* ---- paths ---- */

static char *joinPath(const char *dir, const char *name)
{
    char *out = malloc(strlen(dir) + strlen(name) + 2);

    if (out != NULL)
        sprintf(out, "%s%s%s", dir, strcmp(dir, "/") == 0 ? "" : "/", name);
    return out;
}

static const char *baseName(const char *path)
{
    const char *slash = strrchr(path, '/');

    return (slash == NULL || slash[1] == 0) ? path : slash + 1;
}

/* The absolute form of a path whose last part need not exist yet. */
static char *fullPath(const char *path)
{
    char *full = realpath(path, NULL);
    char *parent, *parentFull, *out;
    const char *slash;

    if (full != NULL)
        return full;
    slash = strrchr(path, '/');
    if (slash == NULL)
        parent = strdup(".");
    else if (slash == path)
        parent = strdup("/");
    else
        parent = strndup(path, (size_t)(slash - path));
    if (parent == NULL)
        return NULL;
    parentFull = realpath(parent, NULL);
    free(parent);
    if (parentFull == NULL)
        return strdup(path);
    out = joinPath(parentFull, baseName(path));
    free(parentFull);
    return out;
}

/* 0: other paths; 1: the same path; 2: `inner` lies inside `outer`. */
static int pathRelation(const char *outer, const char *inner)
{
    char *a = fullPath(outer), *b = fullPath(inner);
    int result = 0;
    size_t n;

    if (a != NULL && b != NULL) {
        n = strlen(a);
        if (strcmp(a, b) == 0)
            result = 1;
        else if (strncmp(a, b, n) == 0 && (b[n] == '/' || strcmp(a, "/") == 0))
            result = 2;
    }
    free(a);
    free(b);
    return result;
}

static int makeFolders(const char *path)
{
    char *copy = strdup(path);
    char *p;
    struct stat st;

    if (copy == NULL)
        return -1;
    for (p = copy + 1; ; p++) {
        if (*p == '/' || *p == 0) {
            char keep = *p;
            *p = 0;
            if (stat(copy, &st) != 0 && mkdir(copy, 0777) != 0 && errno != EEXIST) {
                free(copy);
                return -1;
            }
            *p = keep;
            if (keep == 0)
                break;
        }
    }
    free(copy);
    return 0;
}

/* ---- delete ---- */

static int removeItem(const char *path)
{
    struct stat st;
    DIR *dir;
    struct dirent *e;
    int result = 0;

    if (lstat(path, &st) != 0)
        return DE_UNKNOWN;
    if (!S_ISDIR(st.st_mode))
        return unlink(path) == 0 ? 0 : DE_UNKNOWN;
    dir = opendir(path);
    if (dir == NULL)
        return DE_UNKNOWN;
    while (result == 0 && (e = readdir(dir)) != NULL) {
        char *child;
        if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
            continue;
        child = joinPath(path, e->d_name);
        result = child == NULL ? DE_UNKNOWN : removeItem(child);
        free(child);
    }
    closedir(dir);
    if (result == 0 && rmdir(path) != 0)
        result = DE_UNKNOWN;
    return result;
}

/* ---- copy ---- */

static int copyFile(const char *src, const char *dst, const struct stat *st)
{
    char buf[65536];
    ssize_t n;
    int in, out, result = 0;
    struct timespec times[2];

    in = open(src, O_RDONLY);
    if (in < 0)
        return DE_UNKNOWN;
    out = open(dst, O_WRONLY | O_CREAT | O_TRUNC, st->st_mode & 07777);
    if (out < 0) {
        close(in);
        return DE_UNKNOWN;
    }
    while ((n = read(in, buf, sizeof buf)) > 0) {
        char *p = buf;
        while (n > 0) {
            ssize_t w = write(out, p, (size_t)n);
            if (w < 0) {
                result = DE_UNKNOWN;
                break;
            }
            p += w;
            n -= w;
        }
        if (result != 0)
            break;
    }
    if (n < 0)
        result = DE_UNKNOWN;
    fchmod(out, st->st_mode & 07777);
    times[0] = st->st_atim;
    times[1] = st->st_mtim;
    futimens(out, times);
    if (close(out) != 0)
        result = DE_UNKNOWN;
    close(in);
    return result;
}

static int copyItem(const char *src, const char *dst, unsigned flags)
{
    struct stat st, dt;
    int dstExists;

    if (lstat(src, &st) != 0)
        return DE_INVALIDFILES;
    dstExists = lstat(dst, &dt) == 0;
    if (dstExists && st.st_dev == dt.st_dev && st.st_ino == dt.st_ino)
        return DE_SAMEFILE;

    if (S_ISDIR(st.st_mode)) {
        DIR *dir;
        struct dirent *e;
        int result = 0;

        if (dstExists && !S_ISDIR(dt.st_mode))
            return DE_FLDDESTISFILE;
        if (!dstExists && mkdir(dst, st.st_mode & 07777) != 0)
            return DE_UNKNOWN;
        dir = opendir(src);
        if (dir == NULL)
            return DE_UNKNOWN;
        while (result == 0 && (e = readdir(dir)) != NULL) {
            char *from, *to;
            if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
                continue;
            from = joinPath(src, e->d_name);
            to = joinPath(dst, e->d_name);
            result = (from == NULL || to == NULL) ? DE_UNKNOWN : copyItem(from, to, flags);
            free(from);
            free(to);
        }
        closedir(dir);
        return result;
    }

    if (dstExists) {
        if (S_ISDIR(dt.st_mode))
            return DE_FILEDESTISFLD;
        if (!(flags & FOF_NOCONFIRMATION))
            return 0;
        if (S_ISLNK(st.st_mode) || S_ISLNK(dt.st_mode))
            unlink(dst);
    }
    if (S_ISLNK(st.st_mode)) {
        char target[PATH_MAX];
        ssize_t n = readlink(src, target, sizeof target - 1);
        if (n < 0)
            return DE_UNKNOWN;
        target[n] = 0;
        return symlink(target, dst) == 0 ? 0 : DE_UNKNOWN;
    }
    return copyFile(src, dst, &st);
}

/* ---- move ---- */

static int moveItem(const char *src, const char *dst, unsigned flags)
{
    struct stat st, dt;
    int result;

    if (lstat(src, &st) != 0)
        return DE_INVALIDFILES;
    if (lstat(dst, &dt) == 0) {
        if (st.st_dev == dt.st_dev && st.st_ino == dt.st_ino)
            return DE_SAMEFILE;
        if (S_ISDIR(st.st_mode) && !S_ISDIR(dt.st_mode))
            return DE_FLDDESTISFILE;
        if (!S_ISDIR(st.st_mode) && S_ISDIR(dt.st_mode))
            return DE_FILEDESTISFLD;
        if (S_ISDIR(st.st_mode)) {
            /* merge into the folder that is there, then drop what was emptied */
            DIR *dir = opendir(src);
            struct dirent *e;
            if (dir == NULL)
                return DE_UNKNOWN;
            result = 0;
            while (result == 0 && (e = readdir(dir)) != NULL) {
                char *from, *to;
                if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
                    continue;
                from = joinPath(src, e->d_name);
                to = joinPath(dst, e->d_name);
                result = (from == NULL || to == NULL) ? DE_UNKNOWN : moveItem(from, to, flags);
                free(from);
                free(to);
            }
            closedir(dir);
            if (result == 0 && rmdir(src) != 0 && errno != ENOTEMPTY && errno != EEXIST)
                result = DE_UNKNOWN;
            return result;
        }
        if (!(flags & FOF_NOCONFIRMATION))
            return 0;
    }
    if (rename(src, dst) == 0)
        return 0;
    if (errno != EXDEV)
        return DE_UNKNOWN;
    /* another file system: copy, then remove the source */
    result = copyItem(src, dst, flags | FOF_NOCONFIRMATION);
    return result != 0 ? result : removeItem(src);
}

/* ---- trash (freedesktop.org trash specification) ---- */

static void writeEscaped(FILE *f, const char *path)
{
    const unsigned char *p;

    for (p = (const unsigned char *)path; *p != 0; p++) {
        if ((*p >= 'A' && *p <= 'Z') || (*p >= 'a' && *p <= 'z') || (*p >= '0' && *p <= '9')
            || strchr("/-_.~", *p) != NULL)
            fputc(*p, f);
        else
            fprintf(f, "%%%02X", *p);
    }
}

static int trashItem(const char *path)
{
    const char *dataHome = getenv("XDG_DATA_HOME");
    const char *home = getenv("HOME");
    char trash[PATH_MAX], files[PATH_MAX + 8], info[PATH_MAX + 8], name[NAME_MAX + 16];
    char infoPath[PATH_MAX + NAME_MAX + 40], filePath[PATH_MAX + NAME_MAX + 40], when[32];
    char *full;
    struct stat st;
    time_t now = time(NULL);
    struct tm local;
    FILE *f;
    int fd = -1, n, result;

    if (dataHome != NULL && dataHome[0] == '/')
        snprintf(trash, sizeof trash, "%s/Trash", dataHome);
    else if (home != NULL)
        snprintf(trash, sizeof trash, "%s/.local/share/Trash", home);
    else
        return DE_UNKNOWN;
    snprintf(files, sizeof files, "%s/files", trash);
    snprintf(info, sizeof info, "%s/info", trash);
    if (makeFolders(files) != 0 || makeFolders(info) != 0)
        return DE_UNKNOWN;

    /* the name in the trash: the item's own, or with .2, .3, ... where it is taken */
    for (n = 1; fd < 0 && n < 10000; n++) {
        if (n == 1)
            snprintf(name, sizeof name, "%s", baseName(path));
        else
            snprintf(name, sizeof name, "%s.%d", baseName(path), n);
        snprintf(infoPath, sizeof infoPath, "%s/%s.trashinfo", info, name);
        snprintf(filePath, sizeof filePath, "%s/%s", files, name);
        if (lstat(filePath, &st) == 0)
            continue;
        fd = open(infoPath, O_WRONLY | O_CREAT | O_EXCL, 0600);
        if (fd < 0 && errno != EEXIST)
            return DE_UNKNOWN;
    }
    if (fd < 0)
        return DE_UNKNOWN;

    full = fullPath(path);
    localtime_r(&now, &local);
    strftime(when, sizeof when, "%Y-%m-%dT%H:%M:%S", &local);
    f = fdopen(fd, "w");
    if (f == NULL || full == NULL) {
        if (f != NULL)
            fclose(f);
        else
            close(fd);
        free(full);
        unlink(infoPath);
        return DE_UNKNOWN;
    }
    fputs("[Trash Info]\nPath=", f);
    writeEscaped(f, full);
    fprintf(f, "\nDeletionDate=%s\n", when);
    free(full);
    if (fclose(f) != 0) {
        unlink(infoPath);
        return DE_UNKNOWN;
    }

    result = moveItem(path, filePath, FOF_NOCONFIRMATION);
    if (result != 0)
        unlink(infoPath);
    return result;
}

/* ---- the call ---- */

int SHFileOperation(SHFILEOPSTRUCTW *op)
{
    char **sources = NULL, **dests = NULL;
    int nSources, nDests, i, result = 0;
    struct stat st;

    if (op == NULL)
        return ERROR_INVALID_PARAMETER;
    op->fAnyOperationsAborted = 0;
    if (op->wFunc != FO_MOVE && op->wFunc != FO_COPY && op->wFunc != FO_DELETE)
        return ERROR_INVALID_PARAMETER;

    nSources = splitList(op->pFrom, &sources);
    if (nSources <= 0) {
        freeList(sources);
        return nSources < 0 ? DE_UNKNOWN : DE_INVALIDFILES;
    }
    for (i = 0; i < nSources; i++) {
        if (lstat(sources[i], &st) != 0) {
            freeList(sources);
            return DE_INVALIDFILES;
        }
    }

    if (op->wFunc == FO_DELETE) {
        for (i = 0; i < nSources && result == 0; i++)
            result = (op->fFlags & FOF_ALLOWUNDO) ? trashItem(sources[i]) : removeItem(sources[i]);
        freeList(sources);
        return result;
    }

    nDests = splitList(op->pTo, &dests);
    if (nDests <= 0) {
        freeList(sources);
        freeList(dests);
        return nDests < 0 ? DE_UNKNOWN : DE_INVALIDFILES;
    }
    {
        const char *dest = dests[0];
        int intoFolder = stat(dest, &st) == 0 && S_ISDIR(st.st_mode);

        if (!intoFolder && nSources > 1) {
            /* several sources: the destination is a folder, made where missing */
            if (makeFolders(dest) != 0)
                result = DE_UNKNOWN;
            intoFolder = 1;
        } else if (!intoFolder && strrchr(dest, '/') != NULL && strrchr(dest, '/') != dest) {
            char *parent = strndup(dest, (size_t)(strrchr(dest, '/') - dest));
            if (parent == NULL || makeFolders(parent) != 0)
                result = DE_UNKNOWN;
            free(parent);
        }

        for (i = 0; i < nSources && result == 0; i++) {
            char *target = intoFolder ? joinPath(dest, baseName(sources[i])) : strdup(dest);
            struct stat ss;
            if (target == NULL) {
                result = DE_UNKNOWN;
                break;
            }
            if (lstat(sources[i], &ss) == 0 && S_ISDIR(ss.st_mode) && pathRelation(sources[i], target) == 2)
                result = DE_DESTSUBTREE;
            else if (pathRelation(sources[i], target) == 1)
                result = DE_SAMEFILE;
            else if (op->wFunc == FO_COPY)
                result = copyItem(sources[i], target, op->fFlags);
            else
                result = moveItem(sources[i], target, op->fFlags);
            free(target);
        }
    }
    freeList(sources);
    freeList(dests);
    return result;
}

/* ---- the shell namespace of the folder tree (001's ShellAPI and ShellItem) ----
 *
 * SHGetDesktopFolder, SHGetSpecialFolderLocation, SHGetFileInfoW, SHGetPathFromIDListW,
 * ILCombine and the IShellFolder and IEnumIDList objects, over the file system: the desktop is
 * the root folder "/", and an item id list (PIDL) holds one SHITEMID per path part (the name in
 * UTF-8), so a PIDL of the desktop is the path from "/", one of a folder the path from that
 * folder. PIDLs are malloc'd (Mono's FreeCoTaskMem frees them). Folders list their folders
 * (SHCONTF_FOLDERS) and files (SHCONTF_NONFOLDERS), names starting with a dot only with
 * SHCONTF_INCLUDEHIDDEN. The virtual folders (recycle bin, control panel, network) have no
 * location here: SHGetSpecialFolderLocation answers E_FAIL for them. A folder's system icon
 * index is 3 (the closed folder), a file's 0. Calls the program makes no use of answer E_NOTIMPL.
 */

#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((int32_t)0x80004001)
#define E_NOINTERFACE ((int32_t)0x80004002)
#define E_POINTER ((int32_t)0x80004003)
#define E_FAIL ((int32_t)0x80004005)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)
#define E_INVALIDARG ((int32_t)0x80070057)
#define E_ACCESSDENIED ((int32_t)0x80070005)

#define CSIDL_DESKTOP 0x0000
#define SHCONTF_FOLDERS 0x0020
#define SHCONTF_NONFOLDERS 0x0040
#define SHCONTF_INCLUDEHIDDEN 0x0080
#define SFGAO_FOLDER 0x20000000u
#define SFGAO_FILESYSTEM 0x40000000u
#define SFGAO_HASSUBFOLDER 0x80000000u
#define SHGFI_DISPLAYNAME 0x000000200u
#define SHGFI_SYSICONINDEX 0x000004000u
#define SHGFI_PIDL 0x000000008u
#define MAX_PATH_W 260
#define ICON_FOLDER 3
#define ICON_FILE 0

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID_;
static const GUID_ IID_IUnknown_ = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID_ IID_IShellFolder_ = { 0x000214E6, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID_ IID_IEnumIDList_ = { 0x000214F2, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

/* PIDL: { uint16 cb (with itself); name bytes } ... { 0 } */
static size_t pidlSize(const uint8_t *pidl)
{
    size_t n = 0;
    uint16_t cb;

    if (pidl == NULL)
        return 0;
    for (;;) {
        memcpy(&cb, pidl + n, 2);
        if (cb == 0)
            return n + 2;
        n += cb;
    }
}

/* The path of `pidl` taken from folder `base`; malloc'd. */
static char *pidlPath(const char *base, const uint8_t *pidl)
{
    size_t len = strlen(base) + pidlSize(pidl) + 2, at;
    char *out = malloc(len);
    uint16_t cb;
    const uint8_t *p = pidl;

    if (out == NULL)
        return NULL;
    strcpy(out, base);
    at = strlen(out);
    while (p != NULL) {
        memcpy(&cb, p, 2);
        if (cb == 0)
            break;
        if (at == 0 || out[at - 1] != '/')
            out[at++] = '/';
        memcpy(out + at, p + 2, cb - 2);
        at += cb - 2;
        p += cb;
    }
    out[at] = 0;
    return out;
}

/* A one-part PIDL of `name`. */
static uint8_t *pidlOfName(const char *name)
{
    size_t n = strlen(name);
    uint8_t *pidl = malloc(n + 4);
    uint16_t cb = (uint16_t)(n + 2), end = 0;

    if (pidl == NULL)
        return NULL;
    memcpy(pidl, &cb, 2);
    memcpy(pidl + 2, name, n);
    memcpy(pidl + 2 + n, &end, 2);
    return pidl;
}

static int isFolder(const char *path)
{
    struct stat st;

    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static int hasSubFolder(const char *path)
{
    DIR *dir = opendir(path);
    struct dirent *e;
    int found = 0;

    if (dir == NULL)
        return 0;
    while (!found && (e = readdir(dir)) != NULL) {
        char *child;
        if (e->d_name[0] == '.')
            continue;
        if (e->d_type != DT_DIR && e->d_type != DT_LNK && e->d_type != DT_UNKNOWN)
            continue;
        child = joinPath(path, e->d_name);
        found = child != NULL && isFolder(child);
        free(child);
    }
    closedir(dir);
    return found;
}

/* UTF-8 into a UTF-16 buffer of `size` units, NUL ended. */
static void toUtf16(const char *s, uint16_t *out, size_t size)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;

    while (*p != 0 && o + 1 < size) {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2]) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0 && p[0] && p[1]) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0 && p[0]) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000) {
            if (o + 2 >= size)
                break;
            out[o++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            out[o++] = (uint16_t)(0xDC00 + ((c - 0x10000) & 0x3FF));
        } else {
            out[o++] = (uint16_t)c;
        }
    }
    out[o] = 0;
}

/* ---- IEnumIDList ---- */

typedef struct EnumIDList EnumIDList;
typedef struct {
    int32_t (*QueryInterface)(EnumIDList *, const GUID_ *, void **);
    uint32_t (*AddRef)(EnumIDList *);
    uint32_t (*Release)(EnumIDList *);
    int32_t (*Next)(EnumIDList *, uint32_t, uint8_t **, uint32_t *);
    int32_t (*Skip)(EnumIDList *, uint32_t);
    int32_t (*Reset)(EnumIDList *);
    int32_t (*Clone)(EnumIDList *, EnumIDList **);
} EnumIDListVtbl;
struct EnumIDList {
    const EnumIDListVtbl *vt;
    int refs;
    char **names;
    uint32_t count, pos;
};

static int32_t enumQueryInterface(EnumIDList *self, const GUID_ *iid, void **out)
{
    if (out == NULL)
        return E_POINTER;
    if (memcmp(iid, &IID_IUnknown_, sizeof(GUID_)) != 0 && memcmp(iid, &IID_IEnumIDList_, sizeof(GUID_)) != 0) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    __sync_add_and_fetch(&self->refs, 1);
    *out = self;
    return S_OK;
}

static uint32_t enumAddRef(EnumIDList *self)
{
    return (uint32_t)__sync_add_and_fetch(&self->refs, 1);
}

static uint32_t enumRelease(EnumIDList *self)
{
    int left = __sync_sub_and_fetch(&self->refs, 1);
    uint32_t i;

    if (left == 0) {
        for (i = 0; i < self->count; i++)
            free(self->names[i]);
        free(self->names);
        free(self);
    }
    return (uint32_t)left;
}

static int32_t enumNext(EnumIDList *self, uint32_t celt, uint8_t **rgelt, uint32_t *fetched)
{
    uint32_t n = 0;

    if (rgelt == NULL)
        return E_POINTER;
    while (n < celt && self->pos < self->count) {
        rgelt[n] = pidlOfName(self->names[self->pos]);
        if (rgelt[n] == NULL)
            break;
        n++;
        self->pos++;
    }
    if (n < celt)
        rgelt[n] = NULL;
    if (fetched != NULL)
        *fetched = n;
    return n == celt ? S_OK : S_FALSE;
}

static int32_t enumSkip(EnumIDList *self, uint32_t celt)
{
    uint32_t left = self->count - self->pos;

    self->pos += celt < left ? celt : left;
    return celt <= left ? S_OK : S_FALSE;
}

static int32_t enumReset(EnumIDList *self)
{
    self->pos = 0;
    return S_OK;
}

static int32_t enumClone(EnumIDList *self, EnumIDList **out)
{
    (void)self;
    if (out != NULL)
        *out = NULL;
    return E_NOTIMPL;
}

static const EnumIDListVtbl enumVtbl = {
    enumQueryInterface, enumAddRef, enumRelease, enumNext, enumSkip, enumReset, enumClone
};

/* ---- IShellFolder ---- */

typedef struct ShellFolder ShellFolder;
typedef struct {
    int32_t (*QueryInterface)(ShellFolder *, const GUID_ *, void **);
    uint32_t (*AddRef)(ShellFolder *);
    uint32_t (*Release)(ShellFolder *);
    int32_t (*ParseDisplayName)(ShellFolder *, void *, void *, const uint16_t *, uint32_t *, uint8_t **, uint32_t *);
    int32_t (*EnumObjects)(ShellFolder *, void *, uint32_t, EnumIDList **);
    int32_t (*BindToObject)(ShellFolder *, const uint8_t *, void *, const GUID_ *, ShellFolder **);
    int32_t (*BindToStorage)(ShellFolder *, const uint8_t *, void *, const GUID_ *, void **);
    int32_t (*CompareIDs)(ShellFolder *, intptr_t, const uint8_t *, const uint8_t *);
    int32_t (*CreateViewObject)(ShellFolder *, void *, const GUID_ *, void **);
    int32_t (*GetAttributesOf)(ShellFolder *, uint32_t, const uint8_t **, uint32_t *);
    int32_t (*GetUIObjectOf)(ShellFolder *, void *, uint32_t, const uint8_t **, const GUID_ *, uint32_t *, void **);
    int32_t (*GetDisplayNameOf)(ShellFolder *, const uint8_t *, uint32_t, void *);
    int32_t (*SetNameOf)(ShellFolder *, void *, const uint8_t *, const uint16_t *, uint32_t, uint8_t **);
} ShellFolderVtbl;
struct ShellFolder {
    const ShellFolderVtbl *vt;
    int refs;
    char *path;
};

static ShellFolder *newFolder(char *path);

static int32_t folderQueryInterface(ShellFolder *self, const GUID_ *iid, void **out)
{
    if (out == NULL)
        return E_POINTER;
    if (memcmp(iid, &IID_IUnknown_, sizeof(GUID_)) != 0 && memcmp(iid, &IID_IShellFolder_, sizeof(GUID_)) != 0) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    __sync_add_and_fetch(&self->refs, 1);
    *out = self;
    return S_OK;
}

static uint32_t folderAddRef(ShellFolder *self)
{
    return (uint32_t)__sync_add_and_fetch(&self->refs, 1);
}

static uint32_t folderRelease(ShellFolder *self)
{
    int left = __sync_sub_and_fetch(&self->refs, 1);

    if (left == 0) {
        free(self->path);
        free(self);
    }
    return (uint32_t)left;
}

static int32_t folderEnumObjects(ShellFolder *self, void *hwnd, uint32_t flags, EnumIDList **out)
{
    DIR *dir;
    struct dirent *e;
    EnumIDList *list;
    uint32_t cap = 0;

    (void)hwnd;
    if (out == NULL)
        return E_POINTER;
    *out = NULL;
    dir = opendir(self->path);
    if (dir == NULL)
        return errno == EACCES ? E_ACCESSDENIED : E_FAIL;
    list = calloc(1, sizeof *list);
    if (list == NULL) {
        closedir(dir);
        return E_OUTOFMEMORY;
    }
    list->vt = &enumVtbl;
    list->refs = 1;
    while ((e = readdir(dir)) != NULL) {
        char *child;
        int folder;
        if (strcmp(e->d_name, ".") == 0 || strcmp(e->d_name, "..") == 0)
            continue;
        if (e->d_name[0] == '.' && !(flags & SHCONTF_INCLUDEHIDDEN))
            continue;
        child = joinPath(self->path, e->d_name);
        folder = child != NULL && isFolder(child);
        free(child);
        if (!(folder ? (flags & SHCONTF_FOLDERS) : (flags & SHCONTF_NONFOLDERS)))
            continue;
        if (list->count == cap) {
            char **grown = realloc(list->names, (cap = cap ? cap * 2 : 16) * sizeof(char *));
            if (grown == NULL)
                break;
            list->names = grown;
        }
        list->names[list->count] = strdup(e->d_name);
        if (list->names[list->count] != NULL)
            list->count++;
    }
    closedir(dir);
    *out = list;
    return S_OK;
}

static int32_t folderBindToObject(ShellFolder *self, const uint8_t *pidl, void *pbc, const GUID_ *iid, ShellFolder **out)
{
    char *path;

    (void)pbc;
    if (out == NULL)
        return E_POINTER;
    *out = NULL;
    if (pidl == NULL)
        return E_INVALIDARG;
    if (iid != NULL && memcmp(iid, &IID_IShellFolder_, sizeof(GUID_)) != 0)
        return E_NOINTERFACE;
    path = pidlPath(self->path, pidl);
    if (path == NULL)
        return E_OUTOFMEMORY;
    if (!isFolder(path)) {
        free(path);
        return E_FAIL;
    }
    *out = newFolder(path);
    return *out == NULL ? E_OUTOFMEMORY : S_OK;
}

static int32_t folderCompareIDs(ShellFolder *self, intptr_t lParam, const uint8_t *pidl1, const uint8_t *pidl2)
{
    char *a, *b;
    int cmp;

    (void)lParam;
    if (pidl1 == NULL || pidl2 == NULL)
        return E_INVALIDARG;
    a = pidlPath(self->path, pidl1);
    b = pidlPath(self->path, pidl2);
    cmp = (a == NULL || b == NULL) ? 0 : strcmp(a, b);
    free(a);
    free(b);
    if (cmp == 0)
        return S_OK;
    return cmp < 0 ? 0x0000FFFF : 0x00000001;
}

static int32_t folderGetAttributesOf(ShellFolder *self, uint32_t cidl, const uint8_t **apidl, uint32_t *inOut)
{
    uint32_t asked, result = 0xFFFFFFFFu, i;

    if (inOut == NULL || (cidl > 0 && apidl == NULL))
        return E_INVALIDARG;
    asked = *inOut;
    for (i = 0; i < cidl; i++) {
        char *path = pidlPath(self->path, apidl[i]);
        uint32_t attrs = 0;
        struct stat st;
        if (path == NULL)
            return E_OUTOFMEMORY;
        if (stat(path, &st) == 0) {
            attrs |= SFGAO_FILESYSTEM;
            if (S_ISDIR(st.st_mode)) {
                attrs |= SFGAO_FOLDER;
                if ((asked & SFGAO_HASSUBFOLDER) && hasSubFolder(path))
                    attrs |= SFGAO_HASSUBFOLDER;
            }
        }
        free(path);
        result &= attrs;
    }
    *inOut = asked & result;
    return S_OK;
}

static int32_t folderParseDisplayName(ShellFolder *self, void *hwnd, void *pbc, const uint16_t *name, uint32_t *eaten, uint8_t **pidl, uint32_t *attrs)
{
    (void)self; (void)hwnd; (void)pbc; (void)name; (void)eaten; (void)attrs;
    if (pidl != NULL)
        *pidl = NULL;
    return E_NOTIMPL;
}

static int32_t folderBindToStorage(ShellFolder *self, const uint8_t *pidl, void *pbc, const GUID_ *iid, void **out)
{
    (void)self; (void)pidl; (void)pbc; (void)iid;
    if (out != NULL)
        *out = NULL;
    return E_NOTIMPL;
}

static int32_t folderCreateViewObject(ShellFolder *self, void *hwnd, const GUID_ *iid, void **out)
{
    (void)self; (void)hwnd; (void)iid;
    if (out != NULL)
        *out = NULL;
    return E_NOTIMPL;
}

static int32_t folderGetUIObjectOf(ShellFolder *self, void *hwnd, uint32_t cidl, const uint8_t **apidl, const GUID_ *iid, uint32_t *reserved, void **out)
{
    (void)self; (void)hwnd; (void)cidl; (void)apidl; (void)iid; (void)reserved;
    if (out != NULL)
        *out = NULL;
    return E_NOTIMPL;
}

static int32_t folderGetDisplayNameOf(ShellFolder *self, const uint8_t *pidl, uint32_t flags, void *name)
{
    (void)self; (void)pidl; (void)flags; (void)name;
    return E_NOTIMPL;
}

static int32_t folderSetNameOf(ShellFolder *self, void *hwnd, const uint8_t *pidl, const uint16_t *name, uint32_t flags, uint8_t **out)
{
    (void)self; (void)hwnd; (void)pidl; (void)name; (void)flags;
    if (out != NULL)
        *out = NULL;
    return E_NOTIMPL;
}

static const ShellFolderVtbl folderVtbl = {
    folderQueryInterface, folderAddRef, folderRelease, folderParseDisplayName, folderEnumObjects,
    folderBindToObject, folderBindToStorage, folderCompareIDs, folderCreateViewObject,
    folderGetAttributesOf, folderGetUIObjectOf, folderGetDisplayNameOf, folderSetNameOf
};

/* Takes `path` (malloc'd). */
static ShellFolder *newFolder(char *path)
{
    ShellFolder *f = calloc(1, sizeof *f);

    if (f == NULL) {
        free(path);
        return NULL;
    }
    f->vt = &folderVtbl;
    f->refs = 1;
    f->path = path;
    return f;
}

/* ---- the calls ---- */

int32_t SHGetDesktopFolder(ShellFolder **out)
{
    char *root = strdup("/");

    if (out == NULL) {
        free(root);
        return E_INVALIDARG;
    }
    *out = root == NULL ? NULL : newFolder(root);
    return *out == NULL ? E_OUTOFMEMORY : S_OK;
}

int32_t SHGetSpecialFolderLocation(void *hwnd, int32_t csidl, uint8_t **out)
{
    (void)hwnd;
    if (out == NULL)
        return E_INVALIDARG;
    *out = NULL;
    if (csidl != CSIDL_DESKTOP)
        return E_FAIL;
    *out = calloc(1, 2);
    return *out == NULL ? E_OUTOFMEMORY : S_OK;
}

uint8_t *ILCombine(const uint8_t *pidl1, const uint8_t *pidl2)
{
    size_t n1 = pidl1 == NULL ? 0 : pidlSize(pidl1) - 2;
    size_t n2 = pidl2 == NULL ? 2 : pidlSize(pidl2);
    uint8_t *out;

    if (pidl1 == NULL && pidl2 == NULL)
        return NULL;
    out = malloc(n1 + n2);
    if (out == NULL)
        return NULL;
    if (n1 > 0)
        memcpy(out, pidl1, n1);
    if (pidl2 != NULL)
        memcpy(out + n1, pidl2, n2);
    else
        memset(out + n1, 0, 2);
    return out;
}

/* SHFILEINFOW */
typedef struct {
    void *hIcon;
    int32_t iIcon;
    uint32_t dwAttributes;
    uint16_t szDisplayName[MAX_PATH_W];
    uint16_t szTypeName[80];
} SHFILEINFOW_;

uintptr_t SHGetFileInfo(const void *pathOrPidl, uint32_t attributes, SHFILEINFOW_ *info, uint32_t cb, uint32_t flags)
{
    char *path;
    const char *name;

    (void)attributes;
    if (info != NULL && cb >= sizeof *info)
        memset(info, 0, sizeof *info);
    /* only the PIDL form is asked for */
    if (pathOrPidl == NULL || !(flags & SHGFI_PIDL) || info == NULL || cb < sizeof *info)
        return 0;
    path = pidlPath("/", pathOrPidl);
    if (path == NULL || access(path, F_OK) != 0) {
        free(path);
        return 0;
    }
    if (flags & SHGFI_DISPLAYNAME) {
        name = strcmp(path, "/") == 0 ? path : baseName(path);
        toUtf16(name, info->szDisplayName, MAX_PATH_W);
    }
    if (flags & SHGFI_SYSICONINDEX)
        info->iIcon = isFolder(path) ? ICON_FOLDER : ICON_FILE;
    free(path);
    return 1;
}

int32_t SHGetPathFromIDList(const uint8_t *pidl, uint16_t *buf)
{
    char *path;

    if (pidl == NULL || buf == NULL)
        return 0;
    path = pidlPath("/", pidl);
    if (path == NULL)
        return 0;
    /* the callers' buffers hold 256 characters */
    toUtf16(path, buf, 256);
    free(path);
    return 1;
}
