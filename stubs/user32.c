/* Stand-in for Windows' user32.dll under Mono on X11: only the two functions that
 * PrinoNia.SolvofenDraw declares. Not the real library; it draws through libgdiplus.
 * GetDCEx hands back a libgdiplus graphics on the control's X window, which Mono's
 * Graphics.FromHdc takes as an HDC; ReleaseDC deletes it and flushes the display. */
#include <X11/Xlib.h>

int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
int GdipDeleteGraphics(void *graphics);

#define DCX_WINDOW 0x1

static Display *display;

void *GetDCEx(Window hwnd, void *hrgnclip, unsigned int flags)
{
    void *graphics = 0;
    if (!display && !(display = XOpenDisplay(0)))
        return 0;
    if (flags & DCX_WINDOW) {
        /* Mono's handle is the client window; its parent is the control's whole window. */
        Window root, parent, *children;
        unsigned int count;
        if (XQueryTree(display, hwnd, &root, &parent, &children, &count)) {
            if (children)
                XFree(children);
            if (parent != root)
                hwnd = parent;
        }
    }
    if (GdipCreateFromXDrawable_linux(hwnd, display, &graphics) != 0)
        return 0;
    return graphics;
}

int ReleaseDC(Window hwnd, void *hdc)
{
    GdipDeleteGraphics(hdc);
    XFlush(display);
    return 1;
}
