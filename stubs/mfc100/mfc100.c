/*
 * Stand-in for the host of the MFC DLL: the MFC, Win32 and C runtime functions that Module1
 * calls through "mfc100.dll" and "KERNEL32.dll" (ChartControlOld.dll.config maps the latter
 * here). Each does the plain work its callers need; nothing is drawn and no message is
 * dispatched. Windows live in a table: a dialog gets its window when first used, and a child
 * when first asked for by id, as the dialog template would have made it. memmove is the C
 * library's, found through this library's dependencies.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <time.h>
#include <unistd.h>

/* ---- memory: zeroed blocks below 2 GB, since Module1 keeps addresses in 32-bit fields ---- */

#define LOW_START 0x10000000u
#define LOW_END 0x7fff0000u

static uintptr_t next_hint = LOW_START;

void *new(unsigned int size)
{
    size_t page = (size_t)sysconf(_SC_PAGESIZE);
    size_t total = (size + 16 + page - 1) / page * page;
    for (int tries = 0; tries < 4096; tries++) {
        if (next_hint + total > LOW_END)
            next_hint = LOW_START;
        void *block = mmap((void *)next_hint, total, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        next_hint += total;
        if (block == MAP_FAILED)
            continue;
        if ((uintptr_t)block + total <= LOW_END) {
            *(size_t *)block = total;
            return (char *)block + 16;
        }
        munmap(block, total);
    }
    return NULL;
}

void delete(void *pointer)
{
    if (pointer != NULL) {
        char *block = (char *)pointer - 16;
        munmap(block, *(size_t *)block);
    }
}

int memcpy_s(void *dest, unsigned int destSize, const void *src, unsigned int count)
{
    if (count == 0)
        return 0;
    if (dest == NULL)
        return 22;
    if (src == NULL) {
        memset(dest, 0, destSize);
        return 22;
    }
    if (count > destSize) {
        memset(dest, 0, destSize);
        return 34;
    }
    memcpy(dest, src, count);
    return 0;
}

static uintptr_t cookie;

static uintptr_t pointer_cookie(void)
{
    if (cookie == 0)
        cookie = ((uintptr_t)time(NULL) * 2654435761u ^ (uintptr_t)getpid() << 12) | 1;
    return cookie;
}

void *EncodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ pointer_cookie());
}

void *DecodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ pointer_cookie());
}

/* ---- windows ---- */

#define MAX_WINDOWS 1024
#define WINDOW_HANDLE(cwnd) (*(int *)((char *)(cwnd) + 32))

struct window {
    int parent, id, enabled, check, selection, low, high, position;
    char text[64];
    void *cwnd;     /* the CWnd that WndGetDlgItem hands out */
};

static struct window windows[MAX_WINDOWS + 1];  /* a handle is an index; 0 is no window */
static int window_count;

static struct window *window_of(intptr_t handle)
{
    return handle > 0 && handle <= window_count ? &windows[handle] : NULL;
}

static int add_window(int parent, int id)
{
    if (window_count == MAX_WINDOWS)
        return 0;
    struct window *w = &windows[++window_count];
    memset(w, 0, sizeof *w);
    w->parent = parent;
    w->id = id;
    w->enabled = 1;
    w->selection = -1;
    w->high = 100;
    return window_count;
}

/* The CWnd's window; a dialog that has none yet gets one. */
static int dialog_window(void *cwnd)
{
    if (WINDOW_HANDLE(cwnd) == 0)
        WINDOW_HANDLE(cwnd) = add_window(0, 0);
    return WINDOW_HANDLE(cwnd);
}

static int child_window(void *dialog, int id)
{
    int parent = dialog_window(dialog);
    for (int handle = 1; handle <= window_count; handle++)
        if (windows[handle].parent == parent && windows[handle].id == id)
            return handle;
    return add_window(parent, id);
}

/* The CDataExchange: m_bSaveAndValidate at 0, the dialog's address at 4. */
static void *exchange_dialog(void *pDX)
{
    return (void *)(uintptr_t)(unsigned int)((int *)pDX)[1];
}

void DDX_Control(void *pDX, int id, void *cwnd)
{
    if (WINDOW_HANDLE(cwnd) == 0)
        WINDOW_HANDLE(cwnd) = child_window(exchange_dialog(pDX), id);
}

void DDX_Text(void *pDX, int id, int *value)
{
    struct window *w = window_of(child_window(exchange_dialog(pDX), id));
    if (w == NULL)
        return;
    if (((int *)pDX)[0] != 0)
        *value = atoi(w->text);
    else
        snprintf(w->text, sizeof w->text, "%d", *value);
}

void *WndGetDlgItem(void *dialog, int id)
{
    int handle = child_window(dialog, id);
    struct window *w = window_of(handle);
    if (w == NULL)
        return NULL;
    if (w->cwnd == NULL) {
        w->cwnd = new(64);
        WINDOW_HANDLE(w->cwnd) = handle;
    }
    return w->cwnd;
}

unsigned int WndIsDlgButtonChecked(void *dialog, int id)
{
    struct window *w = window_of(child_window(dialog, id));
    return w != NULL ? (unsigned int)w->check : 0;
}

int WndEnableWindow(void *cwnd, int enable)
{
    struct window *w = cwnd != NULL ? window_of(WINDOW_HANDLE(cwnd)) : NULL;
    if (w == NULL)
        return 0;
    int wasDisabled = !w->enabled;
    w->enabled = enable != 0;
    return wasDisabled;
}

int WndIsWindowEnabled(void *cwnd)
{
    struct window *w = cwnd != NULL ? window_of(WINDOW_HANDLE(cwnd)) : NULL;
    return w != NULL && w->enabled;
}

int SendMessageA(void *hwnd, unsigned int message, unsigned int wParam, int lParam)
{
    struct window *w = window_of((intptr_t)hwnd);
    int previous;
    if (w == NULL)
        return 0;
    switch (message) {
    case 240: /* BM_GETCHECK */
        return w->check;
    case 241: /* BM_SETCHECK */
        w->check = (int)wParam;
        return 0;
    case 327: /* CB_GETCURSEL */
        return w->selection;
    case 334: /* CB_SETCURSEL */
        w->selection = (int)wParam;
        return w->selection;
    case 1025: /* PBM_SETRANGE: the lower bound in the low word, the upper in the high word */
        previous = (w->high << 16) | (w->low & 0xffff);
        w->low = lParam & 0xffff;
        w->high = (lParam >> 16) & 0xffff;
        return previous;
    case 1026: /* PBM_SETPOS */
        previous = w->position;
        w->position = (int)wParam;
        return previous;
    case 1032: /* PBM_GETPOS */
        return w->position;
    }
    return 0;
}

int InvalidateRect(void *hwnd, void *rect, int erase)
{
    return window_of((intptr_t)hwnd) != NULL;
}

int UpdateWindow(void *hwnd)
{
    return window_of((intptr_t)hwnd) != NULL;
}

/* No message is being dispatched, so there is nothing for the default handler to do. */
int WndDefault(void *cwnd)
{
    return 0;
}

void WndOnSetFocus(void *cwnd, void *oldWnd)
{
}

int WndPreCreateWindow(void *cwnd, void *createStruct)
{
    return 1;
}

/* The exchange would run through the dialog's own DoDataExchange, which has no native vtable here. */
int WndUpdateData(void *cwnd, int saveAndValidate)
{
    return 1;
}

void WndDestroy(void *cwnd)
{
    struct window *w = window_of(WINDOW_HANDLE(cwnd));
    if (w != NULL)
        w->parent = w->id = -1;
    WINDOW_HANDLE(cwnd) = 0;
}

/* No OLE control site. */
void *WndGetControlUnknown(void *cwnd)
{
    return NULL;
}

/* ---- the rest ---- */

struct runtime_class {
    const char *name;
};

static struct runtime_class dialog_class = { "CDialog" };
static struct runtime_class edit_class = { "CEdit" };

void *GetDialogRuntimeClass(void)
{
    return &dialog_class;
}

void *GetEditRuntimeClass(void)
{
    return &edit_class;
}

static void *current_app;

void *AppCreate(void *app, const char *appName)
{
    current_app = app;
    return app;
}

int AppInitInstance(void *app)
{
    return app == current_app;
}

void AppDestroy(void *app)
{
    if (app == current_app)
        current_app = NULL;
}

/* No device: draws nothing, and succeeds for a destination DC. */
int BitBlt(void *hdc, int x, int y, int width, int height, void *srcDC, int xSrc, int ySrc, unsigned int rop)
{
    return hdc != NULL;
}

/* No checked iterators to orphan. */
void ContainerOrphanAll(void *container)
{
}

/* A CString is the 32-bit address of its characters. */
static char *string_chars(void *string)
{
    return (char *)(uintptr_t)*(unsigned int *)string;
}

int StringCompare(void *string, const char *text)
{
    return strcmp(string_chars(string), text);
}

char *StringGetChars(void *string)
{
    return string_chars(string);
}

void StringDestroy(void *string)
{
    delete(string_chars(string));
    *(unsigned int *)string = 0;
}

void _cexit(void)
{
    fflush(NULL);
}

int AfxIsModuleDll(void)
{
    return 1;
}

static int module_instance;

void *AfxGetInstanceHandleHelper(void)
{
    return &module_instance;
}

/* MFC exceptions cannot unwind into managed code here: each is reported and returns. */
void AfxThrowInvalidArgException(void)
{
    fputs("CInvalidArgException\n", stderr);
}

void AfxThrowMemoryException(void)
{
    fputs("CMemoryException\n", stderr);
}

void AfxThrowNotSupportedException(void)
{
    fputs("CNotSupportedException\n", stderr);
}
