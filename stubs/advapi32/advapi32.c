/* Stands in for Windows' advapi32.dll: Mono loads this libadvapi32.so from the exe's folder for
   the program's DllImport("advapi32.dll"). It exports only what the program imports:
   OpenProcessToken (ProcessUtils) and the account lookup and LSA account-rights functions
   (LocalSecurityAuthorityController).
   - Accounts: the file named by RALBETIA_ACCOUNTS, one "name SID" a line.
   - Account rights: the file named by RALBETIA_LSA_RIGHTS, one "SID right" a line; a missing file
     means no account holds a right.
   Strings from the program are UTF-16 (2-byte units) as on Windows; wchar_t is not used, being
   4 bytes here. Win32 errors go through errno, which Mono reads for SetLastError. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef uint16_t wchar16;
typedef struct { uint16_t Length, MaximumLength; wchar16 *Buffer; } LSA_UNICODE_STRING;

#define STATUS_ACCESS_DENIED 0xC0000022u
#define STATUS_OBJECT_NAME_NOT_FOUND 0xC0000034u
#define POLICY_CREATE_ACCOUNT 0x10u
#define POLICY_LOOKUP_NAMES 0x800u
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NONE_MAPPED 1332
#define MAX_RIGHTS 64

/* Mono's WindowsIdentity takes a token as a Unix uid. Its process handles cannot be traced back
   to a pid here, so the token is the account this process runs under. */
int OpenProcessToken(void *process, uint32_t access, void **token)
{
    *token = (void *)(intptr_t)geteuid();
    return 1;
}

/* n UTF-16 units (or up to the NUL when n < 0) to UTF-8. */
static void to_utf8(const wchar16 *s, int n, char *out, size_t size)
{
    size_t o = 0;
    for (int i = 0; (n < 0 ? s[i] != 0 : i < n) && o + 4 < size; i++) {
        unsigned c = s[i];
        if (c < 0x80) out[o++] = c;
        else if (c < 0x800) { out[o++] = 0xC0 | c >> 6; out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xE0 | c >> 12; out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
}

/* "S-1-5-21-…" to a binary SID (revision, count, 6-byte big-endian authority, little-endian
   sub-authorities); gives its size, 0 when the text is no SID. */
static uint32_t sid_from_text(const char *s, uint8_t *sid)
{
    char *end;
    unsigned long long authority;
    int n = 0;
    if (strncmp(s, "S-1-", 4)) return 0;
    authority = strtoull(s + 4, &end, 10);
    sid[0] = 1;
    for (int i = 0; i < 6; i++) sid[2 + i] = authority >> 8 * (5 - i);
    for (; *end == '-' && n < 15; n++) {
        uint32_t sub = strtoul(end + 1, &end, 10);
        for (int i = 0; i < 4; i++) sid[8 + 4 * n + i] = sub >> 8 * i;
    }
    sid[1] = n;
    return 8 + 4 * n;
}

static void sid_to_text(const uint8_t *sid, char *out)
{
    unsigned long long authority = 0;
    for (int i = 0; i < 6; i++) authority = authority << 8 | sid[2 + i];
    out += sprintf(out, "S-%u-%llu", sid[0], authority);
    for (int n = 0; n < sid[1] && n < 15; n++) {
        const uint8_t *p = sid + 8 + 4 * n;
        out += sprintf(out, "-%u", p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24);
    }
}

/* Resolves "MACHINE\name", ".\name" or "name" (case-insensitive) from the account list. */
int LookupAccountNameW(const wchar16 *system, const wchar16 *account, uint8_t *sid, uint32_t *sid_size,
                       wchar16 *domain, uint32_t *domain_size, int *use)
{
    char name[256], host[256], listed[256], text[256], *user = name, *sep;
    uint8_t found[68];
    uint32_t size = 0, host_len;
    const char *path = getenv("RALBETIA_ACCOUNTS");
    FILE *f;

    to_utf8(account, -1, name, sizeof name);
    gethostname(host, sizeof host);
    host[sizeof host - 1] = 0;
    host_len = strlen(host);
    if ((sep = strchr(name, '\\'))) {
        *sep = 0;
        user = sep + 1;
        if (strcmp(name, ".") && strcasecmp(name, host)) { errno = ERROR_NONE_MAPPED; return 0; }
    }
    if (path && (f = fopen(path, "r"))) {
        while (!size && fscanf(f, "%255s %255s", listed, text) == 2)
            if (!strcasecmp(listed, user)) size = sid_from_text(text, found);
        fclose(f);
    }
    if (!size) { errno = ERROR_NONE_MAPPED; return 0; }
    if (*sid_size < size || *domain_size <= host_len) {
        *sid_size = size;
        *domain_size = host_len + 1;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memcpy(sid, found, size);
    *sid_size = size;
    for (uint32_t i = 0; i <= host_len; i++) domain[i] = (unsigned char)host[i];
    *domain_size = host_len;
    *use = 1; /* SidTypeUser */
    return 1;
}

/* The policy handle holds the access it was opened with. */
uint32_t LsaOpenPolicy(void *system, void *attributes, uint32_t access, void **policy)
{
    uint32_t *handle = malloc(sizeof *handle);
    *handle = access;
    *policy = handle;
    return 0;
}

uint32_t LsaClose(void *policy) { free(policy); return 0; }

uint32_t LsaFreeMemory(void *buffer) { free(buffer); return 0; }

uint32_t LsaNtStatusToWinError(uint32_t status)
{
    switch (status) {
    case 0: return 0;
    case STATUS_ACCESS_DENIED: return 5;          /* ERROR_ACCESS_DENIED */
    case STATUS_OBJECT_NAME_NOT_FOUND: return 2;  /* ERROR_FILE_NOT_FOUND */
    default: return 317;                          /* ERROR_MR_MID_NOT_FOUND */
    }
}

/* The rights the SID holds in the rights file; gives their number. */
static int read_rights(const char *sid_text, char rights[][128])
{
    char listed[256], right[128];
    const char *path = getenv("RALBETIA_LSA_RIGHTS");
    FILE *f = path ? fopen(path, "r") : NULL;
    int n = 0;
    while (f && n < MAX_RIGHTS && fscanf(f, "%255s %127s", listed, right) == 2)
        if (!strcmp(listed, sid_text)) strcpy(rights[n++], right);
    if (f) fclose(f);
    return n;
}

/* Gives the rights as one block (the LSA_UNICODE_STRINGs, then their text), which LsaFreeMemory
   frees whole. A SID holding no right has no LSA account: STATUS_OBJECT_NAME_NOT_FOUND. */
uint32_t LsaEnumerateAccountRights(void *policy, const uint8_t *sid, LSA_UNICODE_STRING **user_rights, uint32_t *count)
{
    char text[256], rights[MAX_RIGHTS][128];
    int n;
    wchar16 *chars;
    *user_rights = NULL;
    *count = 0;
    if (!(*(uint32_t *)policy & POLICY_LOOKUP_NAMES)) return STATUS_ACCESS_DENIED;
    sid_to_text(sid, text);
    if (!(n = read_rights(text, rights))) return STATUS_OBJECT_NAME_NOT_FOUND;
    *user_rights = malloc(n * (sizeof(LSA_UNICODE_STRING) + 128 * sizeof(wchar16)));
    chars = (wchar16 *)(*user_rights + n);
    for (int i = 0; i < n; i++, chars += 128) {
        size_t len = strlen(rights[i]);
        for (size_t c = 0; c <= len; c++) chars[c] = (unsigned char)rights[i][c];
        (*user_rights)[i] = (LSA_UNICODE_STRING){ len * 2, len * 2 + 2, chars };
    }
    *count = n;
    return 0;
}

/* Appends the rights the SID does not hold yet. Giving a first right creates the LSA account,
   which needs POLICY_CREATE_ACCOUNT as on Windows. */
uint32_t LsaAddAccountRights(void *policy, const uint8_t *sid, const LSA_UNICODE_STRING *user_rights, uint32_t count)
{
    char text[256], right[128], held[MAX_RIGHTS][128];
    uint32_t access = *(uint32_t *)policy;
    const char *path = getenv("RALBETIA_LSA_RIGHTS");
    int n, found;
    FILE *f;
    sid_to_text(sid, text);
    n = read_rights(text, held);
    if (!(access & POLICY_LOOKUP_NAMES) || (!n && !(access & POLICY_CREATE_ACCOUNT))) return STATUS_ACCESS_DENIED;
    if (!path || !(f = fopen(path, "a"))) return STATUS_ACCESS_DENIED;
    for (uint32_t i = 0; i < count; i++) {
        to_utf8(user_rights[i].Buffer, user_rights[i].Length / 2, right, sizeof right);
        found = 0;
        for (int h = 0; h < n; h++) found |= !strcmp(held[h], right);
        if (!found) fprintf(f, "%s %s\n", text, right);
    }
    fclose(f);
    return 0;
}
