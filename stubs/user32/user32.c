/* Stand-in for Windows' user32.dll, which is not here: only FindWindow, as NETOpenFileDialog
 * declares it. It searches the windows of the X display for the one whose title equals
 * windowText exactly and returns its X window id, or 0 when no window has that title. */
#include <X11/Xlib.h>
#include <string.h>

static Window find(Display *display, Window window, const char *title)
{
    char *name = NULL;
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;

    if (XFetchName(display, window, &name) && name) {
        if (strcmp(name, title) == 0)
            found = window;
        XFree(name);
    }
    if (!found && XQueryTree(display, window, &root, &parent, &children, &count)) {
        for (i = 0; i < count && !found; i++)
            found = find(display, children[i], title);
        if (children)
            XFree(children);
    }
    return found;
}

/* className is not matched: NETOpenFileDialog passes null. */
void *FindWindow(const char *className, const char *windowText)
{
    Display *display = XOpenDisplay(NULL);
    Window found = 0;

    if (!display)
        return NULL;
    if (windowText)
        found = find(display, DefaultRootWindow(display), windowText);
    XCloseDisplay(display);
    return (void *)found;
}
