/*
 * Stand-in for the three Windows kernel32 calls that the program makes (see README): the wide
 * profile-string calls, which read and write the INI file for real, and CloseHandle. Mono reaches
 * it through the dllmap in App.config.
 */
#include <stdint.h>
#include <stdlib.h>
#include "stub_common.h"

/* UTF-16 (as Mono passes a managed string) to UTF-8; NULL stays NULL. */
static char *to_utf8(const uint16_t *w)
{
    if (!w)
        return NULL;
    size_t n = 0;
    while (w[n])
        n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        unsigned c = w[i];
        if (c < 0x80)
            *p++ = (char)c;
        else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return s;
}

EXPORT int GetPrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *def, uint16_t *ret, int size, const uint16_t *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *d = to_utf8(def), *f = to_utf8(file);
    char *out = calloc(size * 3 + 3, 1);
    int n = ini_get(f, a, k, d, out, size);
    /* Back to UTF-16, NULs of a list included. */
    int j = 0;
    for (int i = 0; i <= n && j < size; j++) {
        unsigned char c = (unsigned char)out[i];
        if (c >= 0xE0) {
            ret[j] = (uint16_t)((c & 0x0F) << 12 | (out[i + 1] & 0x3F) << 6 | (out[i + 2] & 0x3F));
            i += 3;
        } else if (c >= 0xC0) {
            ret[j] = (uint16_t)((c & 0x1F) << 6 | (out[i + 1] & 0x3F));
            i += 2;
        } else
            ret[j] = out[i++];
    }
    free(a); free(k); free(d); free(f); free(out);
    return j - 1;
}

EXPORT int WritePrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *value, const uint16_t *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *v = to_utf8(value), *f = to_utf8(file);
    int ok = a && k && v && f && ini_set(f, a, k, v);
    free(a); free(k); free(v); free(f);
    return ok;
}

EXPORT int CloseHandle(void *handle)
{
    return handle != NULL;
}
