/*
 * Stand-in for Windows user32, which these machines lack: only the entry points the MelleLin
 * library calls through Misc/Win32APIs.cs. The build compiles it with gcc into libuser32.dll.so
 * (and libuser32.so) beside each program and test assembly, where Mono looks for "user32".
 * GetWindowLong/SetWindowLong keep each window's long values in a small table, so a value set is
 * read back (SetWindowLong returns the previous one, as user32 does). The C# side declares these
 * values as long, which is 64 bits here as in C.
 * For Gui/Form_FormBase.cs and Misc/CursorLoader.cs it also answers, through Xlib on the display
 * that Mono's Windows Forms uses: GetCursorPos (the pointer's place on the screen), mouse_event
 * (moves the pointer, relative or, with MOUSEEVENTF_ABSOLUTE, in 0..65535 screen units; buttons
 * are not pressed), LoadCursorFromFile (a Windows .cur/.ico file's first image, uncompressed, made
 * into a two-colour X cursor with its hot spot; the handle is the X cursor), and GetSystemMenu and
 * LoadMenu, which find no menu (0): the forms draw their own.
 */
#include <X11/Xlib.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_ENTRIES 1024

struct entry { void *hwnd; int index; long value; };
static struct entry entries[MAX_ENTRIES];
static int count;

static struct entry *find(void *hwnd, int index, int create)
{
	int i;
	for (i = 0; i < count; i++)
		if (entries[i].hwnd == hwnd && entries[i].index == index)
			return &entries[i];
	if (!create || count == MAX_ENTRIES)
		return NULL;
	entries[count].hwnd = hwnd;
	entries[count].index = index;
	entries[count].value = 0;
	return &entries[count++];
}

long GetWindowLong(void *hwnd, int index)
{
	struct entry *e = find(hwnd, index, 0);
	return e ? e->value : 0;
}

long SetWindowLong(void *hwnd, int index, long value)
{
	struct entry *e = find(hwnd, index, 1);
	long old;
	if (!e)
		return 0;
	old = e->value;
	e->value = value;
	return old;
}

typedef struct { int x, y; } POINT;

static Display *display;

static Display *open_display(void)
{
	if (!display)
		display = XOpenDisplay(NULL);
	return display;
}

int GetCursorPos(POINT *point)
{
	Window root, child;
	int x, y, wx, wy;
	unsigned int mask;
	if (!point || !open_display())
		return 0;
	if (!XQueryPointer(display, DefaultRootWindow(display), &root, &child, &x, &y, &wx, &wy, &mask))
		return 0;
	point->x = x;
	point->y = y;
	return 1;
}

void mouse_event(unsigned int flags, int dx, int dy, unsigned int buttons, size_t extra)
{
	(void)buttons; (void)extra;
	if (!(flags & 0x0001) || !open_display())
		return;
	if (flags & 0x8000)
		XWarpPointer(display, None, DefaultRootWindow(display), 0, 0, 0, 0,
			(int)(dx * DisplayWidth(display, DefaultScreen(display)) / 65536),
			(int)(dy * DisplayHeight(display, DefaultScreen(display)) / 65536));
	else
		XWarpPointer(display, None, None, 0, 0, 0, 0, (int)dx, (int)dy);
	XFlush(display);
}

int GetSystemMenu(void *hwnd, int revert)
{
	(void)hwnd; (void)revert;
	return 0;
}

int LoadMenu(void *instance, const char *name)
{
	(void)instance; (void)name;
	return 0;
}

static unsigned le(const unsigned char *p, int n)
{
	unsigned v = 0;
	while (n--)
		v = v << 8 | p[n];
	return v;
}

void *LoadCursorFromFile(const unsigned short *name)
{
	char path[4096];
	unsigned char *buf = NULL, *bmp, *pal, *xor_bits, *and_bits;
	long size;
	int i, n = 0, w, h, bpp, colors, xor_stride, and_stride, x, y, hx, hy;
	FILE *f;
	Pixmap src, mask;
	XColor fg, bg;
	Cursor cursor = 0;
	char *s_bits, *m_bits;
	for (i = 0; name && name[i] && n < (int)sizeof(path) - 4; i++) {
		unsigned c = name[i] == '\\' ? '/' : name[i];
		if (c < 0x80)
			path[n++] = (char)c;
		else if (c < 0x800) {
			path[n++] = (char)(0xC0 | c >> 6);
			path[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			path[n++] = (char)(0xE0 | c >> 12);
			path[n++] = (char)(0x80 | (c >> 6 & 0x3F));
			path[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	path[n] = 0;
	if (!(f = fopen(path, "rb")))
		return NULL;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	fseek(f, 0, SEEK_SET);
	buf = malloc(size > 0 ? (size_t)size : 1);
	if (size < 22 || fread(buf, 1, (size_t)size, f) != (size_t)size || le(buf, 2) != 0 || le(buf + 4, 2) < 1
		|| le(buf + 18, 4) + 40 > (unsigned)size || !open_display())
		goto done;
	hx = (int)le(buf + 10, 2);
	hy = (int)le(buf + 12, 2);
	bmp = buf + le(buf + 18, 4);
	w = (int)le(bmp + 4, 4);
	h = (int)le(bmp + 8, 4) / 2;
	bpp = (int)le(bmp + 14, 2);
	colors = bpp <= 8 ? (le(bmp + 32, 4) ? (int)le(bmp + 32, 4) : 1 << bpp) : 0;
	pal = bmp + le(bmp, 4);
	xor_bits = pal + colors * 4;
	xor_stride = (w * bpp + 31) / 32 * 4;
	and_bits = xor_bits + xor_stride * h;
	and_stride = (w + 31) / 32 * 4;
	if (le(bmp, 4) < 40 || le(bmp + 16, 4) != 0 || w <= 0 || h <= 0 || (bpp != 1 && bpp != 4 && bpp != 8 && bpp != 24 && bpp != 32)
		|| and_bits + and_stride * h > buf + size)
		goto done;
	s_bits = calloc((size_t)((w + 7) / 8 * h), 1);
	m_bits = calloc((size_t)((w + 7) / 8 * h), 1);
	for (y = 0; y < h; y++)
		for (x = 0; x < w; x++) {
			const unsigned char *row = xor_bits + (h - 1 - y) * xor_stride, *c;
			int bit = 1 << (x % 8), opaque, idx;
			if (bpp <= 8) {
				idx = (row[x * bpp / 8] >> (8 - bpp - x * bpp % 8)) & ((1 << bpp) - 1);
				c = pal + idx * 4;
			} else
				c = row + x * (bpp / 8);
			opaque = bpp == 32 ? c[3] >= 128 : !((and_bits[(h - 1 - y) * and_stride + x / 8] >> (7 - x % 8)) & 1);
			if (opaque)
				m_bits[y * ((w + 7) / 8) + x / 8] |= (char)bit;
			if (opaque && c[0] * 114 + c[1] * 587 + c[2] * 299 < 128000)
				s_bits[y * ((w + 7) / 8) + x / 8] |= (char)bit;
		}
	src = XCreateBitmapFromData(display, DefaultRootWindow(display), s_bits, (unsigned)w, (unsigned)h);
	mask = XCreateBitmapFromData(display, DefaultRootWindow(display), m_bits, (unsigned)w, (unsigned)h);
	fg.red = fg.green = fg.blue = 0;
	bg.red = bg.green = bg.blue = 0xFFFF;
	cursor = XCreatePixmapCursor(display, src, mask, &fg, &bg, (unsigned)(hx < w ? hx : 0), (unsigned)(hy < h ? hy : 0));
	XFreePixmap(display, src);
	XFreePixmap(display, mask);
	XFlush(display);
	free(s_bits);
	free(m_bits);
done:
	free(buf);
	fclose(f);
	return (void *)cursor;
}
