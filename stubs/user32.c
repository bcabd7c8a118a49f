/*
 * Stand-in for the user32.dll calls GetDC and ReleaseDC of 001's FuncDrawIcm, through which the
 * picture view draws its image onto its window. Mono's dllmap points "user32.dll" here.
 * Under Mono's Windows Forms a window handle is an X window, and the program's device contexts
 * are libgdiplus graphics (Graphics.FromHdc, GetHdc). GetDC gives a libgdiplus graphics on the
 * window, drawn through a display connection of its own; ReleaseDC deletes it and sends what
 * was drawn to the X server. GetDC gives NULL when there is no display or no such window.
 * (The controls' SendMessage, GetScrollInfo and SetScrollInfo are reached by no job: the
 * custom scroll bars are given no control to scroll, so they are not here.)
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

/* libX11 and libgdiplus, both already in a Windows Forms process */
typedef struct _XDisplay Display;
extern Display *XOpenDisplay(const char *name);
extern int XFlush(Display *display);
extern int GdipCreateFromXDrawable_linux(unsigned long drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static Display *display;
static pthread_once_t displayOnce = PTHREAD_ONCE_INIT;

static void openDisplay(void)
{
    display = XOpenDisplay(NULL);
}

void *GetDC(void *hWnd)
{
    void *graphics = NULL;

    pthread_once(&displayOnce, openDisplay);
    if (display == NULL || hWnd == NULL)
        return NULL;
    if (GdipCreateFromXDrawable_linux((unsigned long)(uintptr_t)hWnd, display, &graphics) != 0)
        return NULL;
    return graphics;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd;
    if (hDC == NULL)
        return 0;
    GdipDeleteGraphics(hDC);
    XFlush(display);
    return 1;
}
