/*
 * Stand-in for the Windows API functions (kernel32.dll, user32.dll) that LabCalc calls
 * through P/Invoke, for Mono on Linux where those libraries do not exist. Mono's dllmap
 * (the <assembly>.config written by the build) sends "kernel32", "kernel32.dll" and
 * "user32" here. Only the functions that the project calls are present:
 *   WritePrivateProfileStringA             008 IniFileBuffer: the INI file is edited for real
 *   SetConsoleCtrlHandler                  001, 017, 025, 033, 034: SIGINT/SIGTERM call the handlers
 *   FreeConsole, AttachConsole,            018 TerminationProxy: the "console" is a process id,
 *   GenerateConsoleCtrlEvent                   the ctrl event a SIGINT sent to it
 *   LoadLibraryExW, GetProcAddress,        008 LicenseSupport: dlopen/dlsym/dlclose
 *   FreeLibrary, AddDllDirectory
 *   GetCaretPos (user32)                   039 IntelliSenseProvider: the caret Mono's WinForms keeps
 * Strings: CharSet.Ansi arrives from Mono as UTF-8, CharSet.Unicode as UTF-16.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <libgen.h>
#include <pthread.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <unistd.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;

#define EXPORT __attribute__((visibility("default")))

/* ---------------------------------------------------------------- INI files */

/* Text of line [b, e) with blanks trimmed off both ends. */
static void trim(const char **b, const char **e)
{
    while (*b < *e && (**b == ' ' || **b == '\t')) (*b)++;
    while (*e > *b && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r' || (*e)[-1] == '\n')) (*e)--;
}

static int same_name(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* Writes key=value into [section] of file, deletes the key when value is NULL, deletes the
 * section when key is NULL; creates the file and the section as needed. TRUE on success. */
static BOOL write_profile_string(const char *section, const char *key, const char *value, const char *file)
{
    char *text = NULL;
    size_t len = 0;
    FILE *f = fopen(file, "rb");
    if (f != NULL) {
        fseek(f, 0, SEEK_END);
        len = (size_t)ftell(f);
        fseek(f, 0, SEEK_SET);
        text = malloc(len + 1);
        if (text == NULL || fread(text, 1, len, f) != len) { fclose(f); free(text); return 0; }
        fclose(f);
    } else if (value == NULL || key == NULL) {
        return 1; /* nothing to delete */
    } else {
        text = malloc(1);
    }
    text[len] = 0;

    const char *nl = memchr(text, '\n', len);
    const char *eol = (nl != NULL && (nl == text || nl[-1] != '\r')) ? "\n" : "\r\n";

    /* Find the section's header line, its end, the end of its last non-blank line and the key's line. */
    const char *sec = NULL, *sec_end = NULL, *last = NULL, *key_b = NULL, *key_e = NULL;
    int in_sec = 0;
    for (const char *p = text; p < text + len;) {
        const char *q = memchr(p, '\n', (size_t)(text + len - p));
        const char *next = q != NULL ? q + 1 : text + len;
        const char *b = p, *e = next;
        if (b == text && len >= 3 && memcmp(b, "\xEF\xBB\xBF", 3) == 0) b += 3;
        trim(&b, &e);
        if (b < e && *b == '[') {
            if (in_sec) { in_sec = 0; sec_end = p; }
            const char *nb = b + 1, *ne = memchr(nb, ']', (size_t)(e - nb));
            if (ne == NULL) ne = e;
            trim(&nb, &ne);
            if (sec == NULL && same_name(nb, ne, section)) { in_sec = 1; sec = p; last = next; }
        } else if (in_sec && b < e) {
            last = next;
            const char *eq = memchr(b, '=', (size_t)(e - b));
            const char *kb = b, *ke = eq;
            if (eq != NULL && *b != ';' && key != NULL && key_b == NULL) {
                trim(&kb, &ke);
                if (same_name(kb, ke, key)) { key_b = p; key_e = next; }
            }
        }
        p = next;
    }
    if (in_sec) sec_end = text + len;

    /* The new text is: head, insert, tail. */
    const char *cut_b = text + len, *cut_e = text + len;
    char *ins = NULL;
    size_t ins_len = 0;
    if (key == NULL) {
        if (sec == NULL) { free(text); return 1; }
        cut_b = sec; cut_e = sec_end;
    } else if (value == NULL) {
        if (key_b == NULL) { free(text); return 1; }
        cut_b = key_b; cut_e = key_e;
    } else {
        int need_eol = (last != NULL && last > text && last[-1] != '\n') || (sec == NULL && len > 0 && text[len - 1] != '\n');
        ins_len = strlen(section) + strlen(key) + strlen(value) + 4 + 3 * strlen(eol);
        ins = malloc(ins_len + 1);
        if (ins == NULL) { free(text); return 0; }
        if (key_b != NULL) {
            cut_b = key_b; cut_e = key_e;
            snprintf(ins, ins_len + 1, "%s=%s%s", key, value, key_e[-1] == '\n' ? eol : "");
        } else if (sec != NULL) {
            cut_b = cut_e = last;
            snprintf(ins, ins_len + 1, "%s%s=%s%s", need_eol ? eol : "", key, value, eol);
        } else {
            snprintf(ins, ins_len + 1, "%s[%s]%s%s=%s%s", need_eol ? eol : "", section, eol, key, value, eol);
        }
        ins_len = strlen(ins);
    }

    char *tmp = malloc(strlen(file) + 32);
    f = tmp != NULL ? (sprintf(tmp, "%s.%d.tmp", file, (int)getpid()), fopen(tmp, "wb")) : NULL;
    if (f == NULL) { free(tmp); free(ins); free(text); return 0; }
    size_t head = (size_t)(cut_b - text), tail = (size_t)(text + len - cut_e);
    int ok = fwrite(text, 1, head, f) == head && fwrite(ins, 1, ins_len, f) == ins_len
        && fwrite(cut_e, 1, tail, f) == tail;
    ok = (fclose(f) == 0) && ok;
    ok = ok ? rename(tmp, file) == 0 : (unlink(tmp), 0);
    free(tmp);
    free(ins);
    free(text);
    return ok;
}

/* As on Windows, another process never reads a half-written file nor loses a write to a
 * concurrent one: writers take turns on a lock of the file's folder, and the new text
 * replaces the file in one rename. */
EXPORT BOOL WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *file)
{
    if (section == NULL || file == NULL) { errno = EINVAL; return 0; }
    char *dir = strdup(file);
    int lock = dir != NULL ? open(dirname(dir), O_RDONLY) : -1;
    free(dir);
    if (lock >= 0) flock(lock, LOCK_EX);
    BOOL ok = write_profile_string(section, key, value, file);
    if (lock >= 0) close(lock);
    return ok;
}

/* ------------------------------------------------------------ console control */

#define CTRL_C_EVENT 0

typedef BOOL (*HandlerRoutine)(DWORD ctrlType);

static pthread_mutex_t handlers_lock = PTHREAD_MUTEX_INITIALIZER;
static HandlerRoutine *handlers;
static size_t handler_count;
static int ignore_ctrl_c;
static int signal_pipe[2] = { -1, -1 };

static void on_signal(int sig)
{
    unsigned char c = (unsigned char)sig;
    int saved = errno;
    if (write(signal_pipe[1], &c, 1) < 0) { /* nothing to be done in a signal handler */ }
    errno = saved;
}

/* Like Windows, each event gets a thread of its own that calls the handlers, the last
 * registered first, until one returns TRUE; when none does, the process ends as the signal's
 * default would end it. The thread ends afterwards, so the runtime does not wait for it. */
static void *run_handlers(void *arg)
{
    int sig = (int)(intptr_t)arg, handled = 0;
    pthread_mutex_lock(&handlers_lock);
    size_t n = handler_count;
    HandlerRoutine *copy = malloc((n + 1) * sizeof *copy);
    if (copy != NULL && n > 0) memcpy(copy, handlers, n * sizeof *copy);
    if (sig == SIGINT && ignore_ctrl_c) handled = 1;
    pthread_mutex_unlock(&handlers_lock);
    for (size_t i = n; copy != NULL && i > 0 && !handled; i--)
        handled = copy[i - 1](CTRL_C_EVENT);
    free(copy);
    if (!handled) {
        signal(sig, SIG_DFL);
        kill(getpid(), sig);
    }
    return NULL;
}

static void *wait_for_signals(void *unused)
{
    unsigned char c;
    pthread_t thread;
    (void)unused;
    for (;;) {
        if (read(signal_pipe[0], &c, 1) != 1) {
            if (errno == EINTR) continue;
            return NULL;
        }
        if (pthread_create(&thread, NULL, run_handlers, (void *)(intptr_t)c) == 0)
            pthread_detach(thread);
    }
}

EXPORT BOOL SetConsoleCtrlHandler(HandlerRoutine handler, BOOL add)
{
    BOOL ok = 1;
    pthread_mutex_lock(&handlers_lock);
    if (signal_pipe[0] < 0) {
        pthread_t thread;
        struct sigaction sa;
        memset(&sa, 0, sizeof sa);
        sa.sa_handler = on_signal;
        sa.sa_flags = SA_RESTART;
        sigemptyset(&sa.sa_mask);
        if (pipe(signal_pipe) != 0 || pthread_create(&thread, NULL, wait_for_signals, NULL) != 0) {
            pthread_mutex_unlock(&handlers_lock);
            return 0;
        }
        pthread_detach(thread);
        sigaction(SIGINT, &sa, NULL);
        sigaction(SIGTERM, &sa, NULL);
    }
    if (handler == NULL) {
        ignore_ctrl_c = add;
    } else if (add) {
        HandlerRoutine *grown = realloc(handlers, (handler_count + 1) * sizeof *handlers);
        if (grown == NULL) ok = 0;
        else { handlers = grown; handlers[handler_count++] = handler; }
    } else {
        size_t i = handler_count;
        while (i > 0 && handlers[i - 1] != handler) i--;
        if (i == 0) { ok = 0; errno = EINVAL; }
        else { memmove(&handlers[i - 1], &handlers[i], (handler_count - i) * sizeof *handlers); handler_count--; }
    }
    pthread_mutex_unlock(&handlers_lock);
    return ok;
}

/* The console a process is attached to is named by a process id; 0 is its own. */
static pid_t attached_console;

EXPORT BOOL FreeConsole(void)
{
    attached_console = 0;
    return 1;
}

EXPORT BOOL AttachConsole(DWORD processId)
{
    pid_t pid = processId == (DWORD)-1 ? getppid() : (pid_t)processId;
    if (kill(pid, 0) != 0 && errno != EPERM) return 0;
    attached_console = pid;
    return 1;
}

/* Group 0 is every process on the attached console: the attached process, or else this
 * process's own group; any other group is a process group id. */
EXPORT BOOL GenerateConsoleCtrlEvent(DWORD ctrlEvent, DWORD processGroupId)
{
    if (ctrlEvent != CTRL_C_EVENT) { errno = EINVAL; return 0; }
    pid_t target = processGroupId != 0 ? -(pid_t)processGroupId : attached_console;
    return kill(target, SIGINT) == 0;
}

/* --------------------------------------------------------------- libraries */

/* UTF-16 (as Mono passes CharSet.Unicode strings) to a new UTF-8 string. */
static char *utf8_from_utf16(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(4 * n + 1), *o = out;
    if (out == NULL) return NULL;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | (c >> 6 & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
        else { *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | (c >> 12 & 0x3F)); *o++ = (char)(0x80 | (c >> 6 & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
    }
    *o = 0;
    return out;
}

/* The flags (search-path choices) have no dlopen counterpart; the path is opened as given. */
EXPORT void *LoadLibraryExW(const WCHAR *fileName, void *reserved, DWORD flags)
{
    (void)reserved; (void)flags;
    if (fileName == NULL) return NULL;
    char *path = utf8_from_utf16(fileName);
    void *module = path != NULL ? dlopen(path, RTLD_NOW) : NULL;
    free(path);
    return module;
}

EXPORT void *GetProcAddress(void *module, const char *procName)
{
    return dlsym(module, procName);
}

EXPORT BOOL FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}

/* Registers an absolute, existing directory; the cookie is the copy of its path. */
EXPORT void *AddDllDirectory(const WCHAR *newDirectory)
{
    struct stat st;
    char *dir = newDirectory != NULL ? utf8_from_utf16(newDirectory) : NULL;
    if (dir == NULL || dir[0] != '/' || stat(dir, &st) != 0 || !S_ISDIR(st.st_mode)) {
        free(dir);
        errno = ENOENT;
        return NULL;
    }
    return dir;
}

/* ------------------------------------------------------------------ user32 */

typedef struct { int32_t x, y; } POINT;

/* The caret of the calling process's WinForms: Mono's X11 driver keeps it (position in the client
 * area of the window that owns it) in the static XplatUIX11.Caret, read here through the embedding
 * API of the runtime this library is loaded into. No caret window, or no runtime: (0,0) and failure. */
EXPORT BOOL GetCaretPos(POINT *point)
{
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*field_from_name)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void *(*field_type)(void *) = dlsym(RTLD_DEFAULT, "mono_field_get_type");
    void *(*class_of_type)(void *) = dlsym(RTLD_DEFAULT, "mono_class_from_mono_type");
    int32_t (*value_size)(void *, uint32_t *) = dlsym(RTLD_DEFAULT, "mono_class_value_size");
    uint32_t (*field_offset)(void *) = dlsym(RTLD_DEFAULT, "mono_field_get_offset");
    void *(*domain_get)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*class_vtable)(void *, void *) = dlsym(RTLD_DEFAULT, "mono_class_vtable");
    void (*static_value)(void *, void *, void *) = dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    void *image, *klass, *field, *caret;
    char value[256];
    point->x = 0;
    point->y = 0;
    if (!image_loaded || !class_from_name || !field_from_name || !field_type || !class_of_type || !value_size ||
        !field_offset || !domain_get || !class_vtable || !static_value)
        return 0;
    if (!(image = image_loaded("System.Windows.Forms")) || !(klass = class_from_name(image, "System.Windows.Forms", "XplatUIX11")) ||
        !(field = field_from_name(klass, "Caret")) || !(caret = class_of_type(field_type(field))) || value_size(caret, NULL) > (int32_t)sizeof value)
        return 0;
    static_value(class_vtable(domain_get(), klass), field, value);
    /* Offsets of a value type's fields count the object header (two pointers) before them. */
    size_t header = 2 * sizeof(void *);
    if (*(void **)(value + field_offset(field_from_name(caret, "Hwnd")) - header) == NULL)
        return 0;
    point->x = *(int32_t *)(value + field_offset(field_from_name(caret, "X")) - header);
    point->y = *(int32_t *)(value + field_offset(field_from_name(caret, "Y")) - header);
    return 1;
}
