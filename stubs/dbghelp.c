/*
 * Stand-in for dbghelp.dll's MiniDumpWriteDump, through which 002's MiniDump writes a dump of
 * the process when the program fails (CrashDump.dmp, before the error dialog). Mono's dllmap
 * points "dbghelp.dll" here.
 *
 * The file handle is the descriptor of the FileStream that MiniDump opened (Mono's file handles
 * are descriptors). The dump is text: the process id and dump type, then the process's state,
 * its threads and its mapped modules as the system shows them in /proc/<pid>/status, task/
 * and maps. Returns TRUE when it is written; FALSE with errno (read back as the last error)
 * when the process or the file cannot be read or written.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

static int writeAll(int fd, const char *p, size_t n)
{
    while (n > 0) {
        ssize_t w = write(fd, p, n);
        if (w < 0) {
            if (errno == EINTR)
                continue;
            return -1;
        }
        p += w;
        n -= (size_t)w;
    }
    return 0;
}

/* Copies a file of /proc under a heading; -1 when it cannot be read or written. */
static int copySection(int fd, const char *heading, const char *path)
{
    char buf[8192];
    FILE *in = fopen(path, "r");
    size_t n;
    int result = 0;

    if (in == NULL)
        return -1;
    if (writeAll(fd, heading, strlen(heading)) != 0)
        result = -1;
    while (result == 0 && (n = fread(buf, 1, sizeof buf, in)) > 0)
        result = writeAll(fd, buf, n);
    fclose(in);
    return result;
}

int MiniDumpWriteDump(void *hProcess, uint32_t processId, intptr_t hFile, uint32_t dumpType,
                      void *exceptionParam, void *userStreamParam, void *callbackParam)
{
    int fd = (int)hFile;
    char path[64], line[384];
    DIR *tasks;
    struct dirent *e;

    (void)hProcess;
    (void)exceptionParam;
    (void)userStreamParam;
    (void)callbackParam;

    snprintf(line, sizeof line, "Process dump\nprocess id: %u\ndump type: 0x%08X\n", processId, dumpType);
    if (writeAll(fd, line, strlen(line)) != 0)
        return 0;

    snprintf(path, sizeof path, "/proc/%u/status", processId);
    if (copySection(fd, "\n[status]\n", path) != 0)
        return 0;

    snprintf(path, sizeof path, "/proc/%u/task", processId);
    tasks = opendir(path);
    if (tasks == NULL)
        return 0;
    if (writeAll(fd, "\n[threads]\n", 11) != 0) {
        closedir(tasks);
        return 0;
    }
    while ((e = readdir(tasks)) != NULL) {
        char name[64] = "", stat[320];
        FILE *f;
        if (e->d_name[0] == '.')
            continue;
        snprintf(stat, sizeof stat, "/proc/%u/task/%s/comm", processId, e->d_name);
        f = fopen(stat, "r");
        if (f != NULL) {
            if (fgets(name, sizeof name, f) == NULL)
                name[0] = 0;
            fclose(f);
        }
        name[strcspn(name, "\n")] = 0;
        snprintf(line, sizeof line, "%s %s\n", e->d_name, name);
        if (writeAll(fd, line, strlen(line)) != 0) {
            closedir(tasks);
            return 0;
        }
    }
    closedir(tasks);

    snprintf(path, sizeof path, "/proc/%u/maps", processId);
    if (copySection(fd, "\n[modules]\n", path) != 0)
        return 0;
    return 1;
}
