/*
 * Stand-in for Simple MAPI (MAPI32.DLL, the Windows mail client's MAPISendMail): there is no mail
 * client here. Mono loads this library in place of MAPI32.DLL through the dllmap entry in
 * BatchTool.exe.config. MAPISendMail keeps each message it is given in a new numbered folder under
 * the folder that MAPI_STANDIN_FOLDER names: message.txt (subject, each recipient with its class,
 * each attached file, then the body) and a copy of each attached file. When MAPI_STANDIN_REFUSE
 * holds a MAPI error number, it answers that number and keeps nothing, as when the user cancels the
 * send dialog (1, MAPI_USER_ABORT).
 *
 * The structures follow the Simple MAPI layout: ULONG fields are 32 bits, pointers pointer-sized.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS             0
#define MAPI_E_FAILURE              2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_E_BAD_RECIPTYPE        15

typedef uint32_t ULONG;

typedef struct
{
	ULONG ulReserved;
	ULONG ulRecipClass;
	char *lpszName;
	char *lpszAddress;
	ULONG ulEIDSize;
	void *lpEntryID;
} MapiRecipDesc;

typedef struct
{
	ULONG ulReserved;
	ULONG flFlags;
	ULONG nPosition;
	char *lpszPathName;
	char *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct
{
	ULONG ulReserved;
	char *lpszSubject;
	char *lpszNoteText;
	char *lpszMessageType;
	char *lpszDateReceived;
	char *lpszConversationID;
	ULONG flFlags;
	MapiRecipDesc *lpOriginator;
	ULONG nRecipCount;
	MapiRecipDesc *lpRecips;
	ULONG nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;

static const char *text(const char *s)
{
	return s ? s : "";
}

static const char *file_name(const MapiFileDesc *file)
{
	const char *slash;

	if (file->lpszFileName && *file->lpszFileName)
	{
		return file->lpszFileName;
	}

	slash = strrchr (text (file->lpszPathName), '/');

	return slash ? slash + 1 : text (file->lpszPathName);
}

static int copy_file(const char *from, const char *to)
{
	char   buffer[8192];
	size_t count;
	FILE  *in  = fopen (from, "rb");
	FILE  *out = in ? fopen (to, "wb") : NULL;
	int    ok  = out != NULL;

	while (ok && (count = fread (buffer, 1, sizeof (buffer), in)) > 0)
	{
		ok = fwrite (buffer, 1, count, out) == count;
	}

	ok = ok && !ferror (in);

	if (out && fclose (out) != 0)
	{
		ok = 0;
	}
	if (in)
	{
		fclose (in);
	}

	return ok;
}

ULONG MAPISendMail(uintptr_t session, uintptr_t uiParam, MapiMessage *message, ULONG flags, ULONG reserved)
{
	static const char *classes[] = { "From", "To", "Cc", "Bcc" };

	const char *root   = getenv ("MAPI_STANDIN_FOLDER");
	const char *refuse = getenv ("MAPI_STANDIN_REFUSE");
	char        folder[4096];
	char        path[4096];
	FILE       *record;
	ULONG       i;
	int         n;

	if (refuse && *refuse)
	{
		return (ULONG) strtoul (refuse, NULL, 10);
	}
	if (!root || !*root || !message)
	{
		return MAPI_E_FAILURE;
	}

	for (i = 0; i < message->nRecipCount; i++)
	{
		if ((message->lpRecips[i].ulRecipClass < 1) || (message->lpRecips[i].ulRecipClass > 3))
		{
			return MAPI_E_BAD_RECIPTYPE;
		}
	}

	/* Claims the next free number, so parallel senders each get their own folder. */
	for (n = 1; ; n++)
	{
		snprintf (folder, sizeof (folder), "%s/%d", root, n);

		if (mkdir (folder, 0777) == 0)
		{
			break;
		}
		if (errno != EEXIST)
		{
			return MAPI_E_FAILURE;
		}
	}

	for (i = 0; i < message->nFileCount; i++)
	{
		snprintf (path, sizeof (path), "%s/%s", folder, file_name (&message->lpFiles[i]));

		if (!copy_file (text (message->lpFiles[i].lpszPathName), path))
		{
			return MAPI_E_ATTACHMENT_NOT_FOUND;
		}
	}

	snprintf (path, sizeof (path), "%s/message.txt", folder);

	if (!(record = fopen (path, "w")))
	{
		return MAPI_E_FAILURE;
	}

	fprintf (record, "Subject: %s\n", text (message->lpszSubject));

	for (i = 0; i < message->nRecipCount; i++)
	{
		MapiRecipDesc *recip = &message->lpRecips[i];

		fprintf (record, "%s: %s <%s>\n", classes[recip->ulRecipClass], text (recip->lpszName), text (recip->lpszAddress));
	}
	for (i = 0; i < message->nFileCount; i++)
	{
		fprintf (record, "File: %s\n", file_name (&message->lpFiles[i]));
	}

	fprintf (record, "\n%s", text (message->lpszNoteText));

	return fclose (record) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
