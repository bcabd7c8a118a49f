/*
 * Stand-in for FileConverter.exe, the helper program that the browse window starts beside
 * itself when it has become idle (MainWindow.runFileConvertor: the file FileConverter.exe in the
 * program's folder, hidden) and that MainProcess.terminateProcess ends (it kills every process
 * named FileConverter). The program hands it no work here (MainProcess.startFileConverter is
 * empty), so the stand-in only keeps the place of the helper: it runs while the program that
 * started it runs and ends when that program is gone, so that no helper is left behind.
 */
#include <unistd.h>

int main(void)
{
    pid_t parent = getppid();

    /* When the program ends, this process is handed to another parent. */
    while (getppid() == parent)
        sleep(1);
    return 0;
}
