/*
 * Stand-in for videoDll, the closed camera and video-drawing library that Misc/VideoDevice2.cs
 * calls; these machines have no camera or DirectDraw. The build compiles it with gcc (against
 * Xlib) into libvideoDll.so beside the outputs. The camera is a still picture: the binary PPM (P6)
 * file named by the environment variable VIDEODLL_SOURCE, scaled to the asked size.
 * StartVideoCapture starts a thread that, ten times a second, encodes that picture as a frame
 * (code 0 RGB24, code 1 YUYV), hands it to the callback and shows it on the given window;
 * StopVideoCapture ends it. InitMyDirectDraw names the window, code and size for drawing, and
 * DrawEncodeVideo decodes a frame and puts it on that window inside the given rectangle (the
 * window handle of Mono's Windows Forms is an X window).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef void (*video_cb)(void *data, int *len);

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static unsigned long draw_window;
static int draw_code, draw_w, draw_h;
static pthread_t capture_thread;
static volatile int capturing;
static int cap_code, cap_w, cap_h;
static unsigned long cap_window;
static RECT cap_rect;
static video_cb cap_cb;

static int clip(int v) { return v < 0 ? 0 : v > 255 ? 255 : v; }

static int frame_size(int code, int w, int h) { return code == 1 ? w * h * 2 : w * h * 3; }

/* The source picture as w*h RGB triples (nearest-pixel scaling), or NULL. */
static unsigned char *load_source(int w, int h)
{
	const char *path = getenv("VIDEODLL_SOURCE");
	FILE *f;
	int sw, sh, max, x, y;
	unsigned char *src, *rgb = NULL;
	if (!path || !(f = fopen(path, "rb")))
		return NULL;
	if (fscanf(f, "P6 %d %d %d", &sw, &sh, &max) == 3 && max > 0 && max < 65536 && sw > 0 && sh > 0 && fgetc(f) != EOF) {
		int bytes = max > 255 ? 2 : 1, i;
		src = malloc((size_t)sw * sh * 3 * bytes);
		if (fread(src, 3 * bytes, (size_t)sw * sh, f) == (size_t)sw * sh) {
			rgb = malloc((size_t)w * h * 3);
			for (y = 0; y < h; y++)
				for (x = 0; x < w; x++)
					for (i = 0; i < 3; i++) {
						unsigned char *v = src + (((y * sh / h) * sw + x * sw / w) * 3 + i) * bytes;
						rgb[(y * w + x) * 3 + i] = (unsigned char)((bytes == 2 ? v[0] << 8 | v[1] : v[0]) * 255 / max);
					}
		}
		free(src);
	}
	fclose(f);
	return rgb;
}

/* RGB triples to a frame in the given code. */
static void encode(int code, const unsigned char *rgb, int n, unsigned char *out)
{
	int i, k;
	if (code != 1) {
		memcpy(out, rgb, (size_t)n * 3);
		return;
	}
	for (i = 0; i + 1 < n; i += 2) {
		const unsigned char *p = rgb + i * 3;
		int r = (p[0] + p[3]) / 2, g = (p[1] + p[4]) / 2, b = (p[2] + p[5]) / 2;
		for (k = 0; k < 2; k++)
			out[i * 2 + k * 2] = (unsigned char)(((66 * p[k * 3] + 129 * p[k * 3 + 1] + 25 * p[k * 3 + 2] + 128) >> 8) + 16);
		out[i * 2 + 1] = (unsigned char)(((-38 * r - 74 * g + 112 * b + 128) >> 8) + 128);
		out[i * 2 + 3] = (unsigned char)(((112 * r - 94 * g - 18 * b + 128) >> 8) + 128);
	}
}

/* A frame in the given code back to RGB triples. */
static void decode(int code, const unsigned char *in, int n, unsigned char *rgb)
{
	int i;
	if (code != 1) {
		memcpy(rgb, in, (size_t)n * 3);
		return;
	}
	for (i = 0; i < n; i++) {
		int c = in[i * 2] - 16, d = in[(i & ~1) * 2 + 1] - 128, e = in[(i & ~1) * 2 + 3] - 128;
		rgb[i * 3] = (unsigned char)clip((298 * c + 409 * e + 128) >> 8);
		rgb[i * 3 + 1] = (unsigned char)clip((298 * c - 100 * d - 208 * e + 128) >> 8);
		rgb[i * 3 + 2] = (unsigned char)clip((298 * c + 516 * d + 128) >> 8);
	}
}

static int shift_of(unsigned long mask) { int s = 0; while (mask && !(mask & 1)) { mask >>= 1; s++; } return s; }

/* Puts w*h RGB triples on the window at the rectangle's corner, clipped to the rectangle. */
static int put_rgb(unsigned long window, RECT rect, const unsigned char *rgb, int w, int h)
{
	XWindowAttributes wa;
	XImage *img;
	int x, y, cw = rect.right - rect.left < w ? rect.right - rect.left : w;
	int ch = rect.bottom - rect.top < h ? rect.bottom - rect.top : h;
	if (!window || cw <= 0 || ch <= 0)
		return 0;
	pthread_mutex_lock(&lock);
	if (!display)
		display = XOpenDisplay(NULL);
	if (!display || !XGetWindowAttributes(display, (Window)window, &wa)) {
		pthread_mutex_unlock(&lock);
		return 0;
	}
	img = XCreateImage(display, wa.visual, (unsigned)wa.depth, ZPixmap, 0, NULL, (unsigned)cw, (unsigned)ch, 32, 0);
	img->data = malloc((size_t)img->bytes_per_line * ch);
	for (y = 0; y < ch; y++)
		for (x = 0; x < cw; x++) {
			const unsigned char *p = rgb + (y * w + x) * 3;
			XPutPixel(img, x, y, (unsigned long)p[0] << shift_of(wa.visual->red_mask)
				| (unsigned long)p[1] << shift_of(wa.visual->green_mask)
				| (unsigned long)p[2] << shift_of(wa.visual->blue_mask));
		}
	XPutImage(display, (Window)window, DefaultGC(display, DefaultScreen(display)), img, 0, 0, rect.left, rect.top, (unsigned)cw, (unsigned)ch);
	XFlush(display);
	XDestroyImage(img);
	pthread_mutex_unlock(&lock);
	return 1;
}

static void *capture(void *arg)
{
	unsigned char *rgb = load_source(cap_w, cap_h);
	int len = frame_size(cap_code, cap_w, cap_h);
	unsigned char *frame = malloc((size_t)len);
	(void)arg;
	while (capturing && rgb) {
		encode(cap_code, rgb, cap_w * cap_h, frame);
		cap_cb(frame, &len);
		len = frame_size(cap_code, cap_w, cap_h);
		put_rgb(cap_window, cap_rect, rgb, cap_w, cap_h);
		usleep(100000);
	}
	free(frame);
	free(rgb);
	return NULL;
}

int InitMyDirectDraw(void *hwnd, int code, int w, int h)
{
	draw_window = (unsigned long)hwnd;
	draw_code = code;
	draw_w = w;
	draw_h = h;
	return w > 0 && h > 0;
}

int StartVideoCapture(int code, void *hwnd, RECT rect, int w, int h, int bytes, video_cb cb)
{
	(void)bytes;
	if (capturing || !cb || w <= 0 || h <= 0)
		return 0;
	cap_code = code;
	cap_window = (unsigned long)hwnd;
	cap_rect = rect;
	cap_w = w;
	cap_h = h;
	cap_cb = cb;
	capturing = 1;
	if (pthread_create(&capture_thread, NULL, capture, NULL)) {
		capturing = 0;
		return 0;
	}
	return 1;
}

int DrawEncodeVideo(int channel, RECT rect, void *data, int len)
{
	unsigned char *rgb;
	int ok;
	(void)channel;
	if (!data || len < frame_size(draw_code, draw_w, draw_h))
		return 0;
	rgb = malloc((size_t)draw_w * draw_h * 3);
	decode(draw_code, data, draw_w * draw_h, rgb);
	ok = put_rgb(draw_window, rect, rgb, draw_w, draw_h);
	free(rgb);
	return ok;
}

int StopVideoCapture(void)
{
	if (!capturing)
		return 0;
	capturing = 0;
	if (!pthread_equal(pthread_self(), capture_thread))
		pthread_join(capture_thread, NULL);
	return 1;
}
