/*
 * Stand-in for audioDLL.dll, the closed sound-device library that Misc/AudioDevice.cs calls; these
 * machines have no microphone or speaker. The build compiles it with gcc into libaudioDLL.dll.so
 * beside the outputs. SAC0 starts capture: a thread reads the data chunk of the WAV file named by
 * the environment variable AUDIODLL_SOURCE and hands it to the callback in 50-byte blocks, one
 * every 20 ms (the pace AudioPlayer plays at), until the file ends or SAC1 stops it. SAC2(1) opens
 * playback, appending to the file named by AUDIODLL_OUTPUT, SAC2(0) closes it; SAC3 plays a block,
 * that is, writes it there. The bytes pass through unchanged: the stand-in has no codec.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define BLOCK 50

typedef void (*capture_cb)(void *data, int *len);

static pthread_t capture_thread;
static volatile int capturing;
static unsigned char *source;
static long source_len;
static capture_cb callback;
static FILE *output;
static pthread_mutex_t output_lock = PTHREAD_MUTEX_INITIALIZER;

/* The bytes of the "data" chunk of a RIFF/WAVE file, or NULL. */
static unsigned char *read_wav(const char *path, long *len)
{
	FILE *f = fopen(path, "rb");
	unsigned char head[12], chunk[8], *data = NULL;
	unsigned long size;
	if (!f)
		return NULL;
	if (fread(head, 1, 12, f) == 12 && !memcmp(head, "RIFF", 4) && !memcmp(head + 8, "WAVE", 4)) {
		while (fread(chunk, 1, 8, f) == 8) {
			size = chunk[4] | chunk[5] << 8 | chunk[6] << 16 | (unsigned long)chunk[7] << 24;
			if (!memcmp(chunk, "data", 4)) {
				data = malloc(size ? size : 1);
				*len = (long)fread(data, 1, size, f);
				break;
			}
			fseek(f, (long)(size + (size & 1)), SEEK_CUR);
		}
	}
	fclose(f);
	return data;
}

static void *capture(void *arg)
{
	long pos;
	int len;
	(void)arg;
	for (pos = 0; capturing && pos + BLOCK <= source_len; pos += BLOCK) {
		len = BLOCK;
		callback(source + pos, &len);
		usleep(20000);
	}
	return NULL;
}

int SAC0(capture_cb cb, int arg1, int arg2, int arg3)
{
	const char *path = getenv("AUDIODLL_SOURCE");
	(void)arg1; (void)arg2; (void)arg3;
	if (capturing || !cb || !path || !(source = read_wav(path, &source_len)))
		return 0;
	callback = cb;
	capturing = 1;
	if (pthread_create(&capture_thread, NULL, capture, NULL)) {
		capturing = 0;
		return 0;
	}
	return 1;
}

int SAC1(capture_cb cb, int arg1, int arg2, int arg3)
{
	(void)cb; (void)arg1; (void)arg2; (void)arg3;
	if (!capturing)
		return 0;
	capturing = 0;
	pthread_join(capture_thread, NULL);
	free(source);
	source = NULL;
	return 1;
}

int SAC2(int open, int arg1, int arg2, int arg3)
{
	const char *path = getenv("AUDIODLL_OUTPUT");
	(void)arg1; (void)arg2; (void)arg3;
	pthread_mutex_lock(&output_lock);
	if (open && !output && path)
		output = fopen(path, "ab");
	else if (!open && output) {
		fclose(output);
		output = NULL;
	}
	pthread_mutex_unlock(&output_lock);
	return output != NULL;
}

int SAC3(int channel, void *sound, int len, int arg3)
{
	int written = 0;
	(void)channel; (void)arg3;
	pthread_mutex_lock(&output_lock);
	if (output && sound && len > 0) {
		written = (int)fwrite(sound, 1, (size_t)len, output);
		fflush(output);
	}
	pthread_mutex_unlock(&output_lock);
	return written;
}
