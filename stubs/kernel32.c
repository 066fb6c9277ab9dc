/* Stand-in for the Windows serial port calls that client/serial.cs imports from kernel32.
 * Linux has no kernel32 and this machine no serial device: the client's build compiles this
 * file into libkernel32.so beside client.exe, and the port name is opened as a path (a FIFO or
 * a tty). The state, timeout and mask calls only succeed. */
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <unistd.h>

#define EV_RXCHAR 1

static int read_timeout = 500;
/* The handle CloseHandle closed last: a wait on it fails, even once open() reuses the number. */
static volatile int closed_handle = -1;

int CreateFile(const char *name, unsigned access, int share, int security, int disposition,
               int flags, int templ)
{
    int fd = open(name, O_RDWR | O_NOCTTY | O_NONBLOCK);
    if (fd >= 0)
        fcntl(fd, F_SETFL, 0);
    if (fd == closed_handle)
        closed_handle = -1;
    return fd;
}

int GetCommState(int h, void *dcb) { return 1; }
int SetCommState(int h, void *dcb) { return 1; }
int GetCommTimeouts(int h, int *timeouts) { return 1; }
int SetCommMask(int h, int mask) { return 1; }

/* COMMTIMEOUTS: the third field is ReadTotalTimeoutConstant, in milliseconds. */
int SetCommTimeouts(int h, int *timeouts)
{
    read_timeout = timeouts[2];
    return 1;
}

/* Waits at most the read timeout, then reads what has arrived (nothing on a timeout). */
int ReadFile(int h, unsigned char *buffer, int count, int *read_count, void *overlapped)
{
    struct pollfd p = { h, POLLIN, 0 };
    ssize_t n = 0;
    *read_count = 0;
    if (poll(&p, 1, read_timeout) > 0)
    {
        n = read(h, buffer, count);
        if (n > 0)
            *read_count = (int)n;
    }
    return n >= 0;
}

int WriteFile(int h, const unsigned char *buffer, int count, int *written, void *overlapped)
{
    ssize_t n = write(h, buffer, count);
    *written = n > 0 ? (int)n : 0;
    return n >= 0;
}

int CloseHandle(int h)
{
    closed_handle = h;
    return close(h) == 0;
}

/* Waits until data can be read and reports EV_RXCHAR; fails on a closed or invalid handle. */
int WaitCommEvent(int h, int *mask, void *overlapped)
{
    struct pollfd p = { h, POLLIN, 0 };
    int r;
    if (fcntl(h, F_GETFD) < 0)
        return 0;
    while (((r = poll(&p, 1, 200)) == 0 || (r < 0 && errno == EINTR)) && h != closed_handle)
        ;
    *mask = EV_RXCHAR;
    return r > 0 && h != closed_handle ? EV_RXCHAR : 0;
}
