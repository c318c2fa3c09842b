/* Stand-in for the Windows DLLs the client imports (wininet, user32, shell32): built into
 * libwininet.so, libuser32.so and libshell32.so beside the assemblies, where Mono looks for
 * "X.dll". Only the imported entry points, with plain answers: success, no window found. */
#include <stdint.h>

typedef void *HANDLE;

/* wininet */
int InternetSetOption(HANDLE internet, int option, void *buffer, int length) { return 1; }
