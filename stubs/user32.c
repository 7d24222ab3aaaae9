/*
 * Stand-in for Windows user32, which these machines lack: only the entry points the MelleLin
 * library calls through Misc/Win32APIs.cs. The build compiles it with gcc into libuser32.dll.so
 * (and libuser32.so) beside each program and test assembly, where Mono looks for "user32".
 * GetWindowLong/SetWindowLong keep each window's long values in a small table, so a value set is
 * read back (SetWindowLong returns the previous one, as user32 does). The C# side declares these
 * values as long, which is 64 bits here as in C.
 */
#include <stddef.h>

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
