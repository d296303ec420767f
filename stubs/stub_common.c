/* Stand-in code shared by the libraries in stubs/ (see README): INI files as Windows reads them. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "stub_common.h"

void stub_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *read_all(const char *file)
{
    char path[4096];
    stub_path(file, path, sizeof path);
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(n + 1);
    text[fread(text, 1, n, f)] = 0;
    fclose(f);
    return text;
}

/* Trims white space from both ends in place. */
static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Appends name and its NUL to a double-NUL list of at most size characters. */
static int list_add(char *out, int size, int pos, const char *name)
{
    int n = (int)strlen(name);
    if (pos + n + 2 > size)
        n = size - pos - 2;
    if (n <= 0)
        return pos;
    memcpy(out + pos, name, n);
    out[pos + n] = 0;
    return pos + n + 1;
}

int ini_get(const char *file, const char *section, const char *key, const char *def, char *out, int size)
{
    if (size <= 0)
        return 0;
    int listing = !section || !key, pos = 0, in_section = 0, found = 0;
    char *text = read_all(file);
    for (char *line = text ? strtok(text, "\r\n") : NULL; line && !found; line = strtok(NULL, "\r\n")) {
        char *s = trim(line), *eq;
        if (*s == '[' && strchr(s, ']')) {
            *strchr(s, ']') = 0;
            in_section = section && !strcasecmp(trim(s + 1), section);
            if (!section)
                pos = list_add(out, size, pos, trim(s + 1));
        } else if (in_section && (eq = strchr(s, '='))) {
            *eq = 0;
            if (!key)
                pos = list_add(out, size, pos, trim(s));
            else if (!strcasecmp(trim(s), key)) {
                snprintf(out, size, "%s", trim(eq + 1));
                found = 1;
            }
        }
    }
    free(text);
    if (listing) {
        out[pos] = 0;
        return pos;
    }
    if (!found)
        snprintf(out, size, "%s", def ? def : "");
    return (int)strlen(out);
}

int ini_set(const char *file, const char *section, const char *key, const char *value)
{
    char path[4096];
    char *text = read_all(file);
    size_t len = text ? strlen(text) : 0;
    char *out = malloc(len + strlen(section) + strlen(key) + strlen(value) + 16);
    size_t o = 0;
    int in_section = 0, done = 0;
    char *line = text, *next;
    for (; line && *line; line = next) {
        next = strchr(line, '\n');
        next = next ? next + 1 : line + strlen(line);
        char buf[4096];
        snprintf(buf, sizeof buf, "%.*s", (int)(next - line), line);
        char *s = trim(buf), *eq;
        if (*s == '[' && strchr(s, ']')) {
            if (in_section && !done) {
                o += sprintf(out + o, "%s=%s\n", key, value);
                done = 1;
            }
            *strchr(s, ']') = 0;
            in_section = !strcasecmp(trim(s + 1), section);
        } else if (in_section && !done && (eq = strchr(s, '='))) {
            *eq = 0;
            if (!strcasecmp(trim(s), key)) {
                o += sprintf(out + o, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        memcpy(out + o, line, next - line);
        o += next - line;
    }
    if (!done) {
        if (o > 0 && out[o - 1] != '\n')
            out[o++] = '\n';
        if (!in_section)
            o += sprintf(out + o, "[%s]\n", section);
        o += sprintf(out + o, "%s=%s\n", key, value);
    }
    free(text);
    stub_path(file, path, sizeof path);
    FILE *f = fopen(path, "wb");
    int ok = f && fwrite(out, 1, o, f) == o;
    if (f)
        fclose(f);
    free(out);
    return ok;
}
