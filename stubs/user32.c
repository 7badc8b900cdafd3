/* Stand-in for the two Windows user32.dll calls PTouchPrint.Load makes (GetAncestor, DestroyWindow),
   which Mono does not find on Linux. They touch no window. Built into libuser32.so by Stubs.csproj. */
void *GetAncestor(void *hwnd, int gaflags) { return 0; }
int DestroyWindow(void *hwnd) { return 1; }
