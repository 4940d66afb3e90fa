/*
 * Stand-in for the process snapshot of the Windows kernel (kernel32.dll: CreateToolhelp32Snapshot,
 * Process32First, Process32Next), which ParentProcess walks to find the parent of BatchTool. Mono
 * loads this library for those three entry points only, through the dllentry lines in
 * BatchTool.exe.config; the other kernel32 imports stay as they are. A snapshot lists the processes
 * of this machine from /proc: the id, the parent id and the name (comm) of each; the other fields of
 * an entry are 0.
 *
 * PROCESSENTRY32 follows the layout that ParentProcess declares: 32-bit fields, a pointer-sized heap
 * id and a 260-character name.
 */
#include <ctype.h>
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define INVALID_HANDLE_VALUE ((void *) (intptr_t) -1)

typedef struct
{
	uint32_t dwSize;
	uint32_t cntUsage;
	uint32_t th32ProcessID;
	uintptr_t th32DefaultHeapID;
	uint32_t th32ModuleID;
	uint32_t cntThreads;
	uint32_t th32ParentProcessID;
	int32_t pcPriClassBase;
	uint32_t dwFlags;
	char szExeFile[260];
} PROCESSENTRY32;

typedef struct
{
	uint32_t id;
	uint32_t parentId;
	char name[260];
} Process;

typedef struct
{
	Process *processes;
	size_t count;
	size_t next;
} Snapshot;

/* Reads "id (comm) state parent-id ..." from /proc/<id>/stat; comm may hold spaces and parentheses. */
static int ReadProcess(const char *id, Process *process)
{
	char path[64];
	char line[512];
	snprintf (path, sizeof (path), "/proc/%s/stat", id);

	FILE *file = fopen (path, "r");
	if (file == NULL)
	{
		return 0;
	}

	size_t length = fread (line, 1, sizeof (line) - 1, file);
	fclose (file);
	line[length] = '\0';

	char *open = strchr (line, '(');
	char *close = strrchr (line, ')');
	unsigned parentId;
	if (open == NULL || close == NULL || sscanf (close + 1, " %*c %u", &parentId) != 1)
	{
		return 0;
	}

	process->id = (uint32_t) strtoul (id, NULL, 10);
	process->parentId = parentId;
	snprintf (process->name, sizeof (process->name), "%.*s", (int) (close - open - 1), open + 1);
	return 1;
}

void *CreateToolhelp32Snapshot(uint32_t flags, uint32_t processId)
{
	DIR *proc = opendir ("/proc");
	if (proc == NULL)
	{
		return INVALID_HANDLE_VALUE;
	}

	Snapshot *snapshot = calloc (1, sizeof (Snapshot));
	size_t capacity = 0;
	struct dirent *entry;

	while ((entry = readdir (proc)) != NULL)
	{
		if (!isdigit ((unsigned char) entry->d_name[0]))
		{
			continue;
		}

		if (snapshot->count == capacity)
		{
			capacity = capacity * 2 + 64;
			snapshot->processes = realloc (snapshot->processes, capacity * sizeof (Process));
		}

		if (ReadProcess (entry->d_name, &snapshot->processes[snapshot->count]))
		{
			snapshot->count++;
		}
	}

	closedir (proc);
	return snapshot;
}

/* Fills the entry with the next process of the snapshot; 0 at the end or for a bad handle or size. */
static int NextProcess(Snapshot *snapshot, PROCESSENTRY32 *entry)
{
	if (snapshot == NULL || snapshot == INVALID_HANDLE_VALUE || entry == NULL ||
		entry->dwSize < sizeof (PROCESSENTRY32) || snapshot->next >= snapshot->count)
	{
		return 0;
	}

	Process *process = &snapshot->processes[snapshot->next++];
	uint32_t size = entry->dwSize;
	memset (entry, 0, sizeof (PROCESSENTRY32));
	entry->dwSize = size;
	entry->th32ProcessID = process->id;
	entry->th32ParentProcessID = process->parentId;
	memcpy (entry->szExeFile, process->name, sizeof (entry->szExeFile));
	return 1;
}

int Process32First(void *handle, PROCESSENTRY32 *entry)
{
	if (handle != NULL && handle != INVALID_HANDLE_VALUE)
	{
		((Snapshot *) handle)->next = 0;
	}

	return NextProcess (handle, entry);
}

int Process32Next(void *handle, PROCESSENTRY32 *entry)
{
	return NextProcess (handle, entry);
}
