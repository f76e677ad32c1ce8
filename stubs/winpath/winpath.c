/* Stand-in for Windows' path syntax in the file calls that MONO_IOMAP=all does not reach.
 * Mono maps backslashes to slashes in its own file calls, but the checks it makes through
 * libmono-native (File.Exists, Directory.Exists, file status, copies) pass a path such as
 * "c:\inetpub\site\web.config" to the C library unchanged. Preloaded into mono by the start
 * command and the tests (LD_PRELOAD), this library turns each backslash in such a path into a
 * slash before handing the call on, as Windows reads the path. Paths without one pass untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <dirent.h>
#include <fcntl.h>
#include <limits.h>
#include <stdarg.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <utime.h>
#include <sys/time.h>

/* Copies path into buf with '\' turned into '/'; returns path itself when it holds none. */
static const char *map(const char *path, char *buf)
{
    if (path == NULL || strchr(path, '\\') == NULL || strlen(path) >= PATH_MAX)
        return path;
    for (size_t i = 0;; i++) {
        buf[i] = path[i] == '\\' ? '/' : path[i];
        if (path[i] == '\0')
            return buf;
    }
}

#define NEXT(name) static __typeof__(name) *next; if (!next) next = (__typeof__(name) *)dlsym(RTLD_NEXT, #name)

/* One path argument, then the call's other arguments. */
#define WRAP1(ret, name, params, args) \
    ret name params { char buf[PATH_MAX]; NEXT(name); path = map(path, buf); return next args; }
/* Two path arguments. */
#define WRAP2(ret, name, params, args) \
    ret name params { char b1[PATH_MAX], b2[PATH_MAX]; NEXT(name); from = map(from, b1); to = map(to, b2); return next args; }

WRAP1(int, stat, (const char *path, struct stat *st), (path, st))
WRAP1(int, lstat, (const char *path, struct stat *st), (path, st))
WRAP1(int, access, (const char *path, int mode), (path, mode))
WRAP1(int, chdir, (const char *path), (path))
WRAP1(int, chmod, (const char *path, mode_t mode), (path, mode))
WRAP1(int, mkdir, (const char *path, mode_t mode), (path, mode))
WRAP1(int, rmdir, (const char *path), (path))
WRAP1(int, unlink, (const char *path), (path))
WRAP1(DIR *, opendir, (const char *path), (path))
WRAP1(char *, realpath, (const char *path, char *resolved), (path, resolved))
WRAP1(ssize_t, readlink, (const char *path, char *out, size_t size), (path, out, size))
WRAP1(int, utime, (const char *path, const struct utimbuf *times), (path, times))
WRAP1(int, utimes, (const char *path, const struct timeval times[2]), (path, times))
WRAP2(int, rename, (const char *from, const char *to), (from, to))
WRAP2(int, link, (const char *from, const char *to), (from, to))
WRAP2(int, symlink, (const char *from, const char *to), (from, to))

int open(const char *path, int flags, ...)
{
    char buf[PATH_MAX];
    mode_t mode = 0;
    NEXT(open);
    if (flags & (O_CREAT | O_TMPFILE)) {
        va_list ap;
        va_start(ap, flags);
        mode = va_arg(ap, mode_t);
        va_end(ap);
    }
    return next(map(path, buf), flags, mode);
}
