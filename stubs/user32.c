/*
 * Stand-in for the user32.dll calls GetDC and ReleaseDC of 001's FuncDrawIcm, through which the
 * picture view draws its image onto its window. Mono's dllmap points "user32.dll" here.
 * Under Mono's Windows Forms a window handle is an X window, and the program's device contexts
 * are libgdiplus graphics (Graphics.FromHdc, GetHdc). GetDC gives a libgdiplus graphics on the
 * window, drawn through a display connection of its own; ReleaseDC deletes it and sends what
 * was drawn to the X server. GetDC gives NULL when there is no display or no such window.
 *
 * GetScrollInfo, SetScrollInfo and SendMessage's WM_HSCROLL/WM_VSCROLL (the folder tree's
 * CtmTreeViewWnd, whose scroll range the browse window reads when a path is typed above the
 * tree, and the custom scroll bars that scroll it): the scroll bar of such a window is the
 * Mono control behind the handle (Control.FromHandle) and its own scroll bar (TreeView's
 * hbar/vbar, ScrollableControl's hscrollbar/vscrollbar), reached through the Mono runtime that
 * runs the program. GetScrollInfo reads its Minimum, Maximum, LargeChange (the page) and Value
 * (the position), the Win32 meaning of each; a bar the control hides has an empty range, as a
 * Win32 window without a bar. SetScrollInfo moves the position (SIF_POS), kept within the range,
 * and the control scrolls; the range and page are the control's own, set from its contents.
 * WM_HSCROLL/WM_VSCROLL move the position by a line (SmallChange), a page, to the thumb
 * position in the high word of wParam, or to the top or bottom, and give 0; other messages
 * do nothing and give 0. Each gives 0 when the handle has no such control or bar.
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

/* the Mono runtime's embedding calls, from the mono program that runs this process */
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *nameSpace, const char *name);
extern void *mono_class_get_method_from_name(void *klass, const char *name, int paramCount);
extern void *mono_class_get_field_from_name(void *klass, const char *name);
extern void *mono_class_get_parent(void *klass);
extern void *mono_object_get_class(void *obj);
extern void mono_field_get_value(void *obj, void *field, void *value);
extern void *mono_object_unbox(void *obj);
extern void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);
extern void *mono_threads_enter_gc_unsafe_region(void **stackdata);
extern void mono_threads_exit_gc_unsafe_region(void *cookie, void **stackdata);

/* SCROLLINFO as CtmTreeViewWnd.SCROLLINFO marshals it */
typedef struct {
    uint32_t cbSize;
    uint32_t fMask;
    int32_t nMin;
    int32_t nMax;
    uint32_t nPage;
    int32_t nPos;
    int32_t nTrackPos;
} SCROLLINFO;

#define SIF_RANGE 0x1
#define SIF_PAGE 0x2
#define SIF_POS 0x4
#define SIF_TRACKPOS 0x10
#define WM_HSCROLL 0x114
#define WM_VSCROLL 0x115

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

/* One int or bool property of a Windows Forms object (getter name), or 0 */
static int getInt(void *image, const char *className, void *obj, const char *getter, int isBool)
{
    void *exc = NULL;
    void *method = mono_class_get_method_from_name(mono_class_from_name(image, "System.Windows.Forms", className), getter, 0);
    void *value = (method == NULL) ? NULL : mono_runtime_invoke(method, obj, NULL, &exc);

    if (value == NULL || exc != NULL)
        return 0;
    return isBool ? *(uint8_t *)mono_object_unbox(value) : *(int32_t *)mono_object_unbox(value);
}

/* The Mono ScrollBar of window hWnd's bar (0 horizontal, 1 vertical), or NULL */
static void *scrollBar(void *image, void *hWnd, int bar)
{
    static const char *names[2][2] = { { "hbar", "hscrollbar" }, { "vbar", "vscrollbar" } };
    void *exc = NULL, *args[1] = { &hWnd }, *control, *klass, *field = NULL, *sb = NULL;
    void *fromHandle = mono_class_get_method_from_name(mono_class_from_name(image, "System.Windows.Forms", "Control"), "FromHandle", 1);

    if (bar < 0 || bar > 1 || fromHandle == NULL)
        return NULL;
    control = mono_runtime_invoke(fromHandle, NULL, args, &exc);
    if (control == NULL || exc != NULL)
        return NULL;
    for (klass = mono_object_get_class(control); klass != NULL && field == NULL; klass = mono_class_get_parent(klass)) {
        field = mono_class_get_field_from_name(klass, names[bar][0]);
        if (field == NULL)
            field = mono_class_get_field_from_name(klass, names[bar][1]);
    }
    if (field != NULL)
        mono_field_get_value(control, field, &sb);
    return sb;
}

/* Reads the bar (an empty range when hidden); moves it to pos first when move is set. Gives 0 without a bar. */
static int scroll(void *hWnd, int bar, int move, int pos, SCROLLINFO *info, int code)
{
    void *stack, *cookie = mono_threads_enter_gc_unsafe_region(&stack);
    void *image = mono_image_loaded("System.Windows.Forms");
    void *sb = (image == NULL) ? NULL : scrollBar(image, hWnd, bar);
    int found = (sb != NULL), min = 0, max = 0, page = 0, line = 0, value = 0, last;

    if (found && getInt(image, "Control", sb, "get_Visible", 1)) {
        min = getInt(image, "ScrollBar", sb, "get_Minimum", 0);
        max = getInt(image, "ScrollBar", sb, "get_Maximum", 0);
        page = getInt(image, "ScrollBar", sb, "get_LargeChange", 0);
        line = getInt(image, "ScrollBar", sb, "get_SmallChange", 0);
        value = getInt(image, "ScrollBar", sb, "get_Value", 0);
        last = (max - page + 1 > min) ? max - page + 1 : min;
        if (code >= 0) {
            /* SB_LINEUP, SB_LINEDOWN, SB_PAGEUP, SB_PAGEDOWN, SB_THUMBPOSITION, SB_THUMBTRACK, SB_TOP, SB_BOTTOM */
            int to[8] = { value - line, value + line, value - page, value + page, pos, pos, min, last };
            move = code < 8;
            pos = move ? to[code] : value;
        }
        if (move) {
            void *exc = NULL, *args[1] = { &pos };
            pos = (pos < min) ? min : (pos > last) ? last : pos;
            mono_runtime_invoke(mono_class_get_method_from_name(mono_class_from_name(image, "System.Windows.Forms", "ScrollBar"), "set_Value", 1), sb, args, &exc);
            value = getInt(image, "ScrollBar", sb, "get_Value", 0);
        }
    }
    mono_threads_exit_gc_unsafe_region(cookie, &stack);
    if (found && info != NULL) {
        if (info->fMask & SIF_RANGE) {
            info->nMin = min;
            info->nMax = max;
        }
        if (info->fMask & SIF_PAGE)
            info->nPage = page;
        if (info->fMask & SIF_POS)
            info->nPos = value;
        if (info->fMask & SIF_TRACKPOS)
            info->nTrackPos = value;
    }
    return found ? (info != NULL ? 1 : value) : 0;
}

int GetScrollInfo(void *hWnd, int bar, SCROLLINFO *info)
{
    return scroll(hWnd, bar, 0, 0, info, -1);
}

int SetScrollInfo(void *hWnd, int bar, SCROLLINFO *info, int redraw)
{
    (void)redraw;
    return scroll(hWnd, bar, (info->fMask & SIF_POS) != 0, info->nPos, NULL, -1);
}

int SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    (void)lParam;
    if (msg == WM_HSCROLL || msg == WM_VSCROLL)
        scroll(hWnd, msg - WM_HSCROLL, 0, (wParam >> 16) & 0xFFFF, NULL, wParam & 0xFFFF);
    return 0;
}
