/* Stand-in shim (LD_PRELOAD) so mono's SerialPort can open a pty made by socat: the modem-line
 * ioctls that a pty refuses with ENOTTY are answered as "no lines", and a tcsetattr that a pty
 * refuses (7 data bits, parity) is retried as 8N. Real serial ports pass through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}

int tcsetattr(int fd, int actions, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int rc = real_tcsetattr(fd, actions, t);
    if (rc < 0) {
        struct termios eight = *t;
        eight.c_cflag = (eight.c_cflag & ~(CSIZE | PARENB | PARODD)) | CS8;
        rc = real_tcsetattr(fd, actions, &eight);
    }
    return rc;
}
