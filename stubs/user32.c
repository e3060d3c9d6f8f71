/*
 * Stand-in for the Win32 rich edit control and user32's SendMessageW, for running under Mono.
 * Built into libuser32.so beside the assemblies that load it. EM_GETOLEINTERFACE hands out a
 * native Text Object Model document; every other message, and every colour that a font sets,
 * goes to the managed callbacks that NETIntelli.Stubs.RichEdit registers.
 */
#include <stdint.h>
#include <stdlib.h>

#define EM_GETOLEINTERFACE (0x400 + 60)
#define S_OK 0
#define E_NOTIMPL ((int32_t)0x80004001)
#define TOM_TRUE (-1)

typedef intptr_t (*MessageCallback)(void *hwnd, int32_t msg, intptr_t wParam, intptr_t lParam);
typedef void (*ColorCallback)(void *hwnd, int32_t start, int32_t end, int32_t back, int32_t color);

static MessageCallback message_callback;
static ColorCallback color_callback;

/* One layout serves the document, a range and a font; each uses the fields it needs. */
typedef struct TomObject
{
    void **vtable;
    int32_t refs;
    void *hwnd;
    int32_t freezes;
    int32_t start;
    int32_t end;
    struct TomObject *range;
} TomObject;

static uint32_t AddRef(TomObject *self)
{
    return ++self->refs;
}

static uint32_t Release(TomObject *self)
{
    uint32_t refs = --self->refs;
    if (refs == 0)
    {
        if (self->range != NULL)
        {
            Release(self->range);
        }
        free(self);
    }
    return refs;
}

static int32_t QueryInterface(TomObject *self, const void *iid, void **result)
{
    *result = self;
    AddRef(self);
    return S_OK;
}

/* GetTypeInfoCount, GetTypeInfo, GetIDsOfNames and Invoke: only DISPID callers need them. */
static int32_t NotImplemented(TomObject *self)
{
    return E_NOTIMPL;
}

static TomObject *NewObject(void **vtable, void *hwnd)
{
    TomObject *object = calloc(1, sizeof(TomObject));
    object->vtable = vtable;
    object->refs = 1;
    object->hwnd = hwnd;
    return object;
}

static void OrderRange(TomObject *range, int32_t cp1, int32_t cp2)
{
    range->start = cp1 < cp2 ? cp1 : cp2;
    range->end = cp1 < cp2 ? cp2 : cp1;
}

/* ITextFont: colours go to the managed side for the range the font follows. */
static int32_t FontCanChange(TomObject *self, int32_t *result)
{
    *result = TOM_TRUE;
    return S_OK;
}

static int32_t FontSetColor(TomObject *self, int32_t back, int32_t color)
{
    if (color_callback != NULL)
    {
        color_callback(self->hwnd, self->range->start, self->range->end, back, color);
    }
    return S_OK;
}

static int32_t FontSetBackColor(TomObject *self, int32_t color)
{
    return FontSetColor(self, 1, color);
}

static int32_t FontSetForeColor(TomObject *self, int32_t color)
{
    return FontSetColor(self, 0, color);
}

static void *font_vtable[] =
{
    QueryInterface, AddRef, Release,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    FontCanChange, FontSetBackColor, FontSetForeColor
};

/* ITextRange */
static int32_t RangeGetFont(TomObject *self, TomObject **result)
{
    TomObject *font = NewObject(font_vtable, self->hwnd);
    font->range = self;
    AddRef(self);
    *result = font;
    return S_OK;
}

static int32_t RangeSetRange(TomObject *self, int32_t cpActive, int32_t cpOther)
{
    OrderRange(self, cpActive, cpOther);
    return S_OK;
}

static void *range_vtable[] =
{
    QueryInterface, AddRef, Release,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    RangeGetFont, RangeSetRange
};

/* ITextDocument */
static int32_t DocumentFreeze(TomObject *self, int32_t *result)
{
    *result = ++self->freezes;
    return S_OK;
}

static int32_t DocumentUnfreeze(TomObject *self, int32_t *result)
{
    if (self->freezes > 0)
    {
        self->freezes--;
    }
    *result = self->freezes;
    return S_OK;
}

static int32_t DocumentRange(TomObject *self, int32_t cp1, int32_t cp2, TomObject **result)
{
    TomObject *range = NewObject(range_vtable, self->hwnd);
    OrderRange(range, cp1, cp2);
    *result = range;
    return S_OK;
}

static void *document_vtable[] =
{
    QueryInterface, AddRef, Release,
    NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    DocumentFreeze, DocumentUnfreeze, DocumentRange
};

void RichEditInstall(MessageCallback message, ColorCallback color)
{
    message_callback = message;
    color_callback = color;
}

intptr_t SendMessageW(void *hwnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    if (msg == EM_GETOLEINTERFACE)
    {
        *(TomObject **)lParam = NewObject(document_vtable, hwnd);
        return 1;
    }
    return message_callback != NULL ? message_callback(hwnd, (int32_t)msg, wParam, lParam) : 0;
}
