/*
 * Stand-in for the Windows DLL entry points that the Tools assembly calls, reached through the
 * <dllmap> entries of Tools.dll.config:
 *  - MAPISendMail (MAPI32.DLL): the mail system. The message is delivered as one text file in the
 *    folder named by $MAPI_OUTBOX, with MAPI's return codes for what can be checked here.
 *  - FindExecutableW (shell32.dll): the program associated with a document's extension, from the
 *    "ext=program" lines of the file named by $FINDEXECUTABLE_ASSOCIATIONS (a program without a
 *    path is looked up on PATH).
 *  - GetShortPathName (Kernel32): this file system has no short names, so the path itself.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

/* Simple MAPI structures, as the caller lays them out. */
typedef struct { int reserved; int recipClass; char *name; char *address; int eIDSize; void *entryID; } MapiRecipDesc;
typedef struct { int reserved; int flags; int position; char *path; char *name; void *type; } MapiFileDesc;
typedef struct {
  int reserved; char *subject; char *noteText; char *messageType; char *dateReceived; char *conversationID;
  int flags; MapiRecipDesc *originator; int recipCount; MapiRecipDesc *recips; int fileCount; MapiFileDesc *files;
} MapiMessage;

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_E_BAD_RECIPTYPE 15
#define MAPI_E_INVALID_RECIPS 25
#define MAPI_DIALOG 0x8

static const char *recipient_header(int recipClass) {
  switch (recipClass) {
  case 1: return "To";
  case 2: return "Cc";
  case 3: return "Bcc";
  default: return NULL;
  }
}

int MAPISendMail(void *session, void *uiParam, MapiMessage *message, int flags, int reserved) {
  const char *outbox = getenv("MAPI_OUTBOX");
  if (message == NULL || outbox == NULL || *outbox == '\0')
    return MAPI_E_FAILURE;
  if (message->recipCount == 0 && !(flags & MAPI_DIALOG))
    return MAPI_E_INVALID_RECIPS;
  for (int i = 0; i < message->recipCount; i++)
    if (recipient_header(message->recips[i].recipClass) == NULL)
      return MAPI_E_BAD_RECIPTYPE;
  for (int i = 0; i < message->fileCount; i++)
    if (message->files[i].path == NULL || access(message->files[i].path, R_OK) != 0)
      return MAPI_E_ATTACHMENT_NOT_FOUND;

  static int sequence = 0;
  char path[4096];
  snprintf(path, sizeof path, "%s/message-%ld-%d-%d.txt", outbox, (long)time(NULL), (int)getpid(), ++sequence);
  FILE *f = fopen(path, "w");
  if (f == NULL)
    return MAPI_E_FAILURE;
  const char *sender = message->originator && message->originator->name ? message->originator->name : getenv("USER");
  fprintf(f, "From: %s\n", sender ? sender : "");
  for (int i = 0; i < message->recipCount; i++)
    fprintf(f, "%s: %s\n", recipient_header(message->recips[i].recipClass), message->recips[i].name ? message->recips[i].name : "");
  fprintf(f, "Subject: %s\n", message->subject ? message->subject : "");
  for (int i = 0; i < message->fileCount; i++)
    fprintf(f, "Attachment: %s\n", message->files[i].path);
  fprintf(f, "\n%s\n", message->noteText ? message->noteText : "");
  fclose(f);
  return SUCCESS_SUCCESS;
}

/* UTF-16 (as the caller passes it) to UTF-8 and back, for the characters of the BMP. */
static void to_utf8(const uint16_t *in, char *out, size_t size) {
  size_t n = 0;
  for (; in && *in && n + 4 < size; in++) {
    uint16_t c = *in;
    if (c < 0x80) out[n++] = (char)c;
    else if (c < 0x800) { out[n++] = (char)(0xC0 | (c >> 6)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    else { out[n++] = (char)(0xE0 | (c >> 12)); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
  }
  out[n] = '\0';
}

static void to_utf16(const char *in, uint16_t *out, size_t size) {
  const unsigned char *s = (const unsigned char *)in;
  size_t n = 0;
  while (*s && n + 1 < size) {
    if (*s < 0x80) out[n++] = *s++;
    else if ((*s & 0xE0) == 0xC0 && s[1]) { out[n++] = (uint16_t)(((s[0] & 0x1F) << 6) | (s[1] & 0x3F)); s += 2; }
    else if (s[1] && s[2]) { out[n++] = (uint16_t)(((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F)); s += 3; }
    else break;
  }
  out[n] = 0;
}

#define SE_ERR_FNF 2
#define SE_ERR_NOASSOC 31

/* The caller's result buffer holds 2048 characters. */
uint64_t FindExecutableW(const uint16_t *file, const uint16_t *directory, uint16_t *result) {
  char name[4096], program[4096] = "";
  to_utf8(file, name, sizeof name);
  if (result) result[0] = 0;
  if (access(name, F_OK) != 0)
    return SE_ERR_FNF;
  const char *dot = strrchr(name, '.');
  const char *associations = getenv("FINDEXECUTABLE_ASSOCIATIONS");
  FILE *f = associations ? fopen(associations, "r") : NULL;
  if (dot == NULL || f == NULL) {
    if (f) fclose(f);
    return SE_ERR_NOASSOC;
  }
  char line[4096];
  while (program[0] == '\0' && fgets(line, sizeof line, f)) {
    line[strcspn(line, "\r\n")] = '\0';
    char *eq = strchr(line, '=');
    if (eq == NULL) continue;
    *eq = '\0';
    if (strcasecmp(line, dot) == 0)
      snprintf(program, sizeof program, "%s", eq + 1);
  }
  fclose(f);
  if (program[0] == '\0')
    return SE_ERR_NOASSOC;
  if (strchr(program, '/') == NULL) {
    /* A bare program name is looked up on PATH, as the association gives a full path. */
    const char *path = getenv("PATH");
    char dirs[8192], candidate[8192];
    snprintf(dirs, sizeof dirs, "%s", path ? path : "");
    for (char *dir = strtok(dirs, ":"); dir; dir = strtok(NULL, ":")) {
      snprintf(candidate, sizeof candidate, "%s/%s", dir, program);
      if (access(candidate, X_OK) == 0) { snprintf(program, sizeof program, "%s", candidate); break; }
    }
    if (strchr(program, '/') == NULL)
      return SE_ERR_NOASSOC;
  }
  if (result) to_utf16(program, result, 2048);
  return 33;
}

uint32_t GetShortPathName(const char *longPath, char *shortPath, uint32_t size) {
  size_t length = longPath ? strlen(longPath) : 0;
  if (shortPath == NULL || length + 1 > size)
    return (uint32_t)(length + 1);
  memcpy(shortPath, longPath, length + 1);
  return (uint32_t)length;
}
