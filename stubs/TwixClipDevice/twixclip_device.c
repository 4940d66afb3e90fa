/*
 * Stand-in for the TwixClip USB caller-ID unit, which cannot be had here. 007 Quanotra.TwixClip reaches
 * the unit through four kernel32 calls (CreateFile, WriteFile, ReadFile, CloseHandle); Mono loads this
 * library in place of kernel32.dll for that assembly through the dllmap in Quanotra.TwixClip.dll.config.
 *
 * The unit is plugged in when the environment variable TWIXCLIP_DEVICE names a folder. In that folder
 * it reads "state" for each status request: the line level (0-255) and the caller's number, or "-"
 * when nobody calls, e.g. "200 0441234567". It appends every command it receives to "commands" and
 * writes the number of the last dial command to "dialled".
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define GENERIC_READ          0x80000000u
#define GENERIC_WRITE         0x40000000u
#define ERROR_FILE_NOT_FOUND  2
#define ERROR_ACCESS_DENIED   5
#define ERROR_INVALID_HANDLE  6
#define ERROR_NO_DATA         232
#define HANDLE_BASE           0x7c00
#define HANDLES               8
#define REPLY_SIZE            64

static unsigned int  handle_access[HANDLES];
static unsigned char reply[REPLY_SIZE];
static int           reply_pending;

static const char *device_file(const char *name, char *path, size_t size)
{
	snprintf(path, size, "%s/%s", getenv("TWIXCLIP_DEVICE"), name);
	return path;
}

static int handle_index(intptr_t handle, unsigned int access)
{
	intptr_t i = handle - HANDLE_BASE;

	if (i < 0 || i >= HANDLES || handle_access[i] == 0)
	{
		errno = ERROR_INVALID_HANDLE;
		return -1;
	}
	if ((handle_access[i] & access) == 0)
	{
		errno = ERROR_ACCESS_DENIED;
		return -1;
	}
	return (int) i;
}

intptr_t CreateFile(const char *path, unsigned int access, unsigned int share, void *security,
	unsigned int disposition, unsigned int flags, void *template_file)
{
	static const char prefix[] = "\\\\?\\USB#Vid_04d8&Pid_ff7c#";
	static const char suffix[] = "\\MCHP_EP1";
	const char *folder = getenv("TWIXCLIP_DEVICE");
	size_t length = strlen(path);
	int i;

	if (folder == NULL || *folder == '\0' ||
		strncasecmp(path, prefix, sizeof prefix - 1) != 0 ||
		length < sizeof suffix - 1 || strcasecmp(path + length - (sizeof suffix - 1), suffix) != 0)
	{
		errno = ERROR_FILE_NOT_FOUND;
		return -1;
	}
	for (i = 0; i < HANDLES; i++)
	{
		if (handle_access[i] == 0)
		{
			handle_access[i] = access & (GENERIC_READ | GENERIC_WRITE);
			return handle_access[i] ? HANDLE_BASE + i : (errno = ERROR_ACCESS_DENIED, -1);
		}
	}
	errno = ERROR_ACCESS_DENIED;
	return -1;
}

/* Status: 'H', the caller's digits from byte 6 ('-' there when nobody calls), the line level at 38. */
static void status_reply(void)
{
	char path[4096], caller[32] = "-";
	int level = 0;
	FILE *state = fopen(device_file("state", path, sizeof path), "r");

	if (state != NULL)
	{
		if (fscanf(state, "%d %31s", &level, caller) < 1)
		{
			level = 0;
		}
		fclose(state);
	}
	reply[0] = 'H';
	memcpy(reply + 6, caller, strnlen(caller, 16));
	reply[38] = (unsigned char) (level < 0 ? 0 : level > 255 ? 255 : level);
}

/* Dial: 'd', one option byte, the digits, 'Z'. */
static void dial(const unsigned char *command, int length)
{
	char path[4096];
	FILE *dialled = fopen(device_file("dialled", path, sizeof path), "w");
	int i;

	if (dialled == NULL)
	{
		return;
	}
	for (i = 2; i < length && command[i] != 'Z'; i++)
	{
		fputc(command[i], dialled);
	}
	fclose(dialled);
}

int WriteFile(intptr_t handle, const unsigned char *buffer, int count, int *written, void *overlapped)
{
	char path[4096];
	FILE *log;
	int n = count < REPLY_SIZE ? count : REPLY_SIZE;

	if (handle_index(handle, GENERIC_WRITE) < 0)
	{
		return 0;
	}
	if ((log = fopen(device_file("commands", path, sizeof path), "ab")) != NULL)
	{
		fwrite(buffer, 1, count, log);
		fclose(log);
	}

	/* Every command is answered by its own bytes, padded with '-', unless it asks for more. */
	memset(reply, '-', REPLY_SIZE);
	memcpy(reply, buffer, n);
	switch (count > 0 ? buffer[0] : 0)
	{
	case 'm':
		memcpy(reply + 2, "V211,V210", 9);
		break;
	case 'h':
		status_reply();
		break;
	case 'd':
		dial(buffer, count);
		break;
	}
	reply_pending = 1;
	*written = count;
	return 1;
}

int ReadFile(intptr_t handle, unsigned char *buffer, int count, int *read, void *overlapped)
{
	int n = count < REPLY_SIZE ? count : REPLY_SIZE;

	if (handle_index(handle, GENERIC_READ) < 0)
	{
		return 0;
	}
	if (!reply_pending)
	{
		errno = ERROR_NO_DATA;
		return 0;
	}
	memcpy(buffer, reply, n);
	reply_pending = 0;
	*read = n;
	return 1;
}

int CloseHandle(intptr_t handle)
{
	intptr_t i = handle - HANDLE_BASE;

	if (i < 0 || i >= HANDLES || handle_access[i] == 0)
	{
		errno = ERROR_INVALID_HANDLE;
		return 0;
	}
	handle_access[i] = 0;
	return 1;
}
