/* Stand-in for the Win32 user32.dll calls of BodyFocus, as a native library Mono loads.
   There is no Win32 window here, so every look-up finds none. */
#include <stddef.h>

void *FindWindowEx(void *parent, void *childAfter, const char *className, const char *windowName) { return NULL; }
void *FindWindow(const char *className, const char *windowName) { return NULL; }
int SetForegroundWindow(void *window) { return 0; }
void *SetFocus(void *window) { return NULL; }
void *GetDesktopWindow(void) { return NULL; }
void *GetWindow(void *window, unsigned int command) { return NULL; }
int GetClassName(void *window, char *className, int maxCount)
{
    if (maxCount > 0)
    {
        className[0] = '\0';
    }
    return 0;
}
