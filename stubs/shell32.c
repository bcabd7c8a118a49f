/*
 * Stand-in for Shell32.dll's SHFileOperation (Unicode), which 002's LanveNorUtility declares
 * and the program calls to move, copy and delete files and folders (the folder tree's drag and
 * drop, the browse window's folder and file delete). Mono's dllmap points "Shell32.dll" here.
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
