/* Stand-in help for the serial ports here: a preload library for the program only.
 * Mono's SerialPort.Open sets the modem lines (DTR/RTS), which a pseudo-terminal refuses.
 * Where the real ioctl fails for TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, this answers it from
 * its own copy of the lines; every other request goes to the real ioctl unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int modem_lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int saved = errno;
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        int *lines = (int *)arg;
        if (request == TIOCMGET) *lines = modem_lines;
        else if (request == TIOCMSET) modem_lines = *lines;
        else if (request == TIOCMBIS) modem_lines |= *lines;
        else modem_lines &= ~*lines;
        errno = saved;
        return 0;
    }
    return result;
}
