/* Stand-in for the Windows DLLs the client imports (wininet, user32, shell32): built into
 * libwininet.so, libuser32.so and libshell32.so beside the assemblies, where Mono looks for
 * "X.dll". Only the imported entry points, with plain answers: success, no window found. */
#include <stdint.h>

typedef void *HANDLE;

/* wininet */
int InternetSetOption(HANDLE internet, int option, void *buffer, int length) { return 1; }
int InternetSetCookieEx(const void *url, const void *name, const void *data, int flags, intptr_t reserved) { return 1; }
int InternetSetCookie(const void *url, const void *name, const void *data) { return 1; }
/* The browser stand-in keeps its own cookies: none are found here. */
int InternetGetCookieEx(const void *url, const void *name, void *data, int *size, int flags, void *reserved) { return 0; }

/* user32: there are no native windows to find or show. */
int ShowWindow(HANDLE window, int command) { return 0; }
int SetForegroundWindow(HANDLE window) { return 0; }
HANDLE FindWindow(const void *className, const void *windowName) { return 0; }
intptr_t SendMessage(HANDLE window, int message, intptr_t wParam, void *lParam) { return 0; }

/* shell32: values above 32 mean success. */
intptr_t ShellExecute(HANDLE window, const void *operation, const void *file, const void *parameters, const void *directory, int show) { return 33; }
