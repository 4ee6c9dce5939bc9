/* Stands in for the modem-control lines (DTR, RTS, CTS, DSR, CD) of a serial device, on the
 * pseudo-terminal that stands in for the device (socat). Linux ptys refuse TIOCMGET/TIOCMSET with
 * ENOTTY, and Mono 6.8's SerialPort sets DTR and RTS as it opens a port (fixed in later Mono), so
 * SERIALPORTn_OPEN fails on a pty without this. Loaded with LD_PRELOAD into the runner by the
 * serial test and the README's serial sample; it answers only those four requests, only on a pty
 * (character devices of majors 136-143), and only where the kernel refused them.
 *   gcc -shared -fPIC -o pty_modem_lines.so stubs/pty_modem_lines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int lines_i = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd_i, unsigned long request_i, ...)
{
    static int (*ioctl_n)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request_i);
    int *arg_n = va_arg(ap, int *);
    va_end(ap);
    if (!ioctl_n) ioctl_n = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc_i = ioctl_n(fd_i, request_i, arg_n);
    struct stat st;
    if (-1 != rc_i || (ENOTTY != errno && EINVAL != errno) || fstat(fd_i, &st) || !S_ISCHR(st.st_mode)
        || 136 > major(st.st_rdev) || 143 < major(st.st_rdev)) return rc_i;
    switch (request_i) {
    case TIOCMGET: *arg_n = lines_i | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
    case TIOCMSET: lines_i = *arg_n; return 0;
    case TIOCMBIS: lines_i |= *arg_n; return 0;
    case TIOCMBIC: lines_i &= ~*arg_n; return 0;
    }
    return rc_i;
}
