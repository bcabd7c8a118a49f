/*
 * Stand-in for the user32.dll calls of 001's controls. Mono's dllmap points "user32.dll" here.
 *
 * GetDC and ReleaseDC (FuncDrawIcm, the picture view that draws its image onto its window):
 * under Mono's Windows Forms a window handle is an X window, and the program's device contexts
 * are libgdiplus graphics (Graphics.FromHdc, GetHdc). GetDC gives a libgdiplus graphics on the
 * window, drawn through a display connection of its own; ReleaseDC deletes it and sends what
 * was drawn to the X server. GetDC gives NULL when there is no display or no such window.
 *
 * SendMessage, GetScrollInfo and SetScrollInfo (the custom scroll bars over the folder tree):
 * the handles are not Win32 windows and carry no Win32 scroll bar, so these answer as Win32
 * does for a window without one: GetScrollInfo fails and leaves the structure as it is,
 * SetScrollInfo and SendMessage do nothing and give 0. The tree keeps Mono's own scrolling.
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

/* SCROLLINFO as CtmTreeViewWnd.SCROLLINFO and CtmScrollBarCoverControl.SCROLLINFO marshal it */
typedef struct {
    uint32_t cbSize;
    uint32_t fMask;
    int32_t nMin;
    int32_t nMax;
    uint32_t nPage;
    int32_t nPos;
    int32_t nTrackPos;
} SCROLLINFO;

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

int SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}

int GetScrollInfo(void *hWnd, int bar, SCROLLINFO *info)
{
    (void)hWnd;
    (void)bar;
    (void)info;
    return 0;
}

int SetScrollInfo(void *hWnd, int bar, SCROLLINFO *info, int redraw)
{
    (void)hWnd;
    (void)bar;
    (void)info;
    (void)redraw;
    return 0;
}
