/*
 * Stand-in for Windows CE's coredll.dll: the functions that NiceTrack's PPCLib, Registry and
 * SerialLib call. It is no Windows CE: the input panel, backlight and sound calls are only
 * reported; the registry is kept in memory; a "COMn:" port is the file COMn in the current
 * folder (where the modem stand-in links its terminal). Each call prints one line to stderr.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <fcntl.h>
#include <unistd.h>
#include <poll.h>
#include <termios.h>
#include <pthread.h>

typedef uint32_t DWORD;

/* ---- shell, power and sound ---- */

int SipShowIM(int flag)
{
	fprintf(stderr, "coredll: SipShowIM(%d)\n", flag);
	return 1;
}

int DevicePowerNotify(const char *device, int state, int flags)
{
	fprintf(stderr, "coredll: DevicePowerNotify(%s, %d, %d)\n", device, state, flags);
	return 0;
}

static int wave_volume = 0xFFFF;

int waveOutGetVolume(void *hwo, int *volume)
{
	fprintf(stderr, "coredll: waveOutGetVolume(%p) = %d\n", hwo, wave_volume);
	*volume = wave_volume;
	return 0;
}

int waveOutSetVolume(void *hwo, int volume)
{
	fprintf(stderr, "coredll: waveOutSetVolume(%p, %d)\n", hwo, volume);
	wave_volume = volume;
	return 0;
}

int waveOutGetNumDevs(void)
{
	fprintf(stderr, "coredll: waveOutGetNumDevs() = 1\n");
	return 1;
}

int AudioUpdateFromRegistry(void)
{
	fprintf(stderr, "coredll: AudioUpdateFromRegistry()\n");
	return 1;
}

int PlaySound(const char *sound, void *hmod, int flags)
{
	FILE *f = sound ? fopen(sound, "rb") : NULL;
	fprintf(stderr, "coredll: PlaySound(%s, %p, 0x%x) = %d\n", sound ? sound : "(null)", hmod, flags, f != NULL);
	if (f == NULL)
		return 0;
	fclose(f);
	return 1;
}

/* ---- registry, in memory ---- */

#define MAX_KEYS 64
#define MAX_VALUES 256
#define ERROR_FILE_NOT_FOUND 2

static char *keys[MAX_KEYS];
static int key_count = 0;

struct value { int key; char *name; DWORD type; unsigned char *data; int size; };
static struct value values[MAX_VALUES];
static int value_count = 0;
static pthread_mutex_t reg_lock = PTHREAD_MUTEX_INITIALIZER;

/* Handles are indexes into keys, plus one; a root key is its own handle. */
static int find_key(DWORD parent, const char *sub, int create)
{
	char path[1024];
	int i, found = 0;

	if (parent >= 1 && parent <= (DWORD)key_count)
		snprintf(path, sizeof path, "%s\\%s", keys[parent - 1], sub ? sub : "");
	else
		snprintf(path, sizeof path, "%08x\\%s", parent, sub ? sub : "");
	pthread_mutex_lock(&reg_lock);
	for (i = 0; i < key_count; i++)
		if (strcmp(keys[i], path) == 0)
			found = i + 1;
	if (!found && create && key_count < MAX_KEYS)
	{
		keys[key_count++] = strdup(path);
		found = key_count;
	}
	pthread_mutex_unlock(&reg_lock);
	return found;
}

static struct value *find_value(DWORD key, const char *name)
{
	int i;
	for (i = 0; i < value_count; i++)
		if (values[i].key == (int)key && strcmp(values[i].name, name ? name : "") == 0)
			return &values[i];
	return NULL;
}

/* Opening a key that is not there yet creates it: the device holds the keys the program opens. */
int RegOpenKeyExW(DWORD key, const char *sub, int options, int sam, int *result)
{
	*result = find_key(key, sub, 1);
	fprintf(stderr, "coredll: RegOpenKeyExW(0x%x, %s) = %d\n", key, sub ? sub : "", *result);
	return *result ? 0 : ERROR_FILE_NOT_FOUND;
}

/* The key name comes as characters ending with a zero. */
int RegCreateKeyExW(DWORD key, const char *sub, int reserved, const char *cls, int options, int sam,
	int *security, int *result, int *disposition)
{
	int existed = find_key(key, sub, 0);
	*result = existed ? existed : find_key(key, sub, 1);
	*disposition = existed ? 2 : 1;
	fprintf(stderr, "coredll: RegCreateKeyExW(0x%x, %s) = %d\n", key, sub ? sub : "", *result);
	return *result ? 0 : ERROR_FILE_NOT_FOUND;
}

int RegQueryValueExW(DWORD key, const char *name, int reserved, int *type, unsigned char *data, int *size)
{
	int rc = ERROR_FILE_NOT_FOUND;
	struct value *v;

	pthread_mutex_lock(&reg_lock);
	v = find_value(key, name);
	if (v != NULL)
	{
		*type = v->type;
		if (data != NULL)
			memcpy(data, v->data, *size < v->size ? *size : v->size);
		*size = v->size;
		rc = 0;
	}
	pthread_mutex_unlock(&reg_lock);
	fprintf(stderr, "coredll: RegQueryValueExW(%d, %s) = %d\n", key, name ? name : "", rc);
	return rc;
}

int RegSetValueExW(DWORD key, const char *name, int reserved, int type, const unsigned char *data, int size)
{
	struct value *v;

	pthread_mutex_lock(&reg_lock);
	v = find_value(key, name);
	if (v == NULL && value_count < MAX_VALUES)
	{
		v = &values[value_count++];
		v->key = key;
		v->name = strdup(name ? name : "");
		v->data = NULL;
	}
	if (v != NULL)
	{
		free(v->data);
		v->type = type;
		v->size = size;
		v->data = malloc(size > 0 ? size : 1);
		memcpy(v->data, data, size);
	}
	pthread_mutex_unlock(&reg_lock);
	fprintf(stderr, "coredll: RegSetValueExW(%d, %s, type %d, %d bytes)\n", key, name ? name : "", type, size);
	return v != NULL ? 0 : ERROR_FILE_NOT_FOUND;
}

int RegDeleteValueW(DWORD key, const char *name)
{
	int rc = ERROR_FILE_NOT_FOUND;
	struct value *v;

	pthread_mutex_lock(&reg_lock);
	v = find_value(key, name);
	if (v != NULL)
	{
		free(v->name);
		free(v->data);
		*v = values[--value_count];
		rc = 0;
	}
	pthread_mutex_unlock(&reg_lock);
	fprintf(stderr, "coredll: RegDeleteValueW(%d, %s) = %d\n", key, name ? name : "", rc);
	return rc;
}

int RegDeleteKeyW(DWORD key, const char *sub)
{
	int k = find_key(key, sub, 0), i;

	pthread_mutex_lock(&reg_lock);
	for (i = value_count - 1; k && i >= 0; i--)
		if (values[i].key == k)
		{
			free(values[i].name);
			free(values[i].data);
			values[i] = values[--value_count];
		}
	if (k)
		keys[k - 1][0] = '\0';
	pthread_mutex_unlock(&reg_lock);
	fprintf(stderr, "coredll: RegDeleteKeyW(0x%x, %s) = %d\n", key, sub ? sub : "", k ? 0 : ERROR_FILE_NOT_FOUND);
	return k ? 0 : ERROR_FILE_NOT_FOUND;
}

int RegCloseKey(DWORD key)
{
	fprintf(stderr, "coredll: RegCloseKey(%d)\n", key);
	return 0;
}

/* ---- serial ports ---- */

typedef struct
{
	DWORD ReadIntervalTimeout;
	DWORD ReadTotalTimeoutMultiplier;
	DWORD ReadTotalTimeoutConstant;
	DWORD WriteTotalTimeoutMultiplier;
	DWORD WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

#define MAX_FDS 1024
static int read_timeout[MAX_FDS];

/* A handle is the file descriptor plus one, so that no handle is 0. */
intptr_t CreateFileW(const char *name, DWORD access, DWORD share, void *security, DWORD creation,
	DWORD flags, void *templ)
{
	char path[256];
	int fd;
	size_t len;

	snprintf(path, sizeof path, "%s", name ? name : "");
	len = strlen(path);
	if (len > 0 && path[len - 1] == ':')
		path[len - 1] = '\0';
	fd = open(path, O_RDWR | O_NOCTTY);
	if (fd >= 0 && fd < MAX_FDS)
	{
		struct termios tio;
		if (tcgetattr(fd, &tio) == 0)
		{
			cfmakeraw(&tio);
			tcsetattr(fd, TCSANOW, &tio);
		}
		read_timeout[fd] = 1000;
	}
	else if (fd >= 0)
	{
		close(fd);
		fd = -1;
	}
	fprintf(stderr, "coredll: CreateFileW(%s) = %d\n", name ? name : "", fd < 0 ? -1 : fd + 1);
	return fd < 0 ? -1 : fd + 1;
}

int SetCommTimeouts(intptr_t handle, COMMTIMEOUTS *timeouts)
{
	int fd = (int)handle - 1;
	if (fd < 0 || fd >= MAX_FDS)
		return 0;
	read_timeout[fd] = timeouts->ReadTotalTimeoutConstant;
	fprintf(stderr, "coredll: SetCommTimeouts(%d, read %u ms)\n", (int)handle, timeouts->ReadTotalTimeoutConstant);
	return 1;
}

int WriteFile(intptr_t handle, const unsigned char *buffer, DWORD count, DWORD *written, void *overlapped)
{
	ssize_t n = write((int)handle - 1, buffer, count);
	*written = n < 0 ? 0 : (DWORD)n;
	fprintf(stderr, "coredll: WriteFile(%d, %u bytes) = %d\n", (int)handle, count, (int)n);
	return n >= 0;
}

/* Waits up to the read timeout for data, then returns what is there (none on a timeout). */
int ReadFile(intptr_t handle, unsigned char *buffer, DWORD count, DWORD *read_count, void *overlapped)
{
	int fd = (int)handle - 1;
	struct pollfd p;
	ssize_t n = 0;

	p.fd = fd;
	p.events = POLLIN;
	if (fd >= 0 && fd < MAX_FDS && poll(&p, 1, read_timeout[fd]) > 0 && (p.revents & POLLIN))
		n = read(fd, buffer, count);
	*read_count = n < 0 ? 0 : (DWORD)n;
	fprintf(stderr, "coredll: ReadFile(%d, %u) = %d bytes\n", (int)handle, count, (int)*read_count);
	return n >= 0;
}

int CloseHandle(intptr_t handle)
{
	fprintf(stderr, "coredll: CloseHandle(%d)\n", (int)handle);
	return close((int)handle - 1) == 0;
}
