/* Stand-in for Windows' user32.dll, which these machines lack: only SystemParametersInfo, and of it
   only SPI_SETDESKWALLPAPER (0x0014). The bitmap goes to feh, which lays it on the X root window,
   one picture spanned over all screens, and records the command in ~/.fehbg. */
#include <spawn.h>
#include <sys/wait.h>

extern char **environ;

int SystemParametersInfo(int action, int param, const char *file, int winIni)
{
    char *argv[] = { "feh", "--bg-center", "--no-xinerama", (char *)file, 0 };
    pid_t pid;
    int status;

    if (action != 0x0014 || !file)
        return 0;
    if (posix_spawnp(&pid, "feh", 0, 0, argv, environ) != 0 || waitpid(pid, &status, 0) != pid)
        return 0;
    return WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
