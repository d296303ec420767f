/* Stand-in code shared by the device libraries in stubs/ (see README): the devices file and a flash. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "stub_common.h"

static int read_bytes(const char *text, unsigned char *bytes)
{
    unsigned b[8];
    if (sscanf(text, "%u.%u.%u.%u.%u.%u.%u.%u", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5], &b[6], &b[7]) != 8)
        return 0;
    for (int i = 0; i < 8; i++)
        bytes[i] = (unsigned char)b[i];
    return 1;
}

int dev_load(stub_device *devs)
{
    const char *file = getenv("STUB_DEVICES");
    FILE *f = file ? fopen(file, "r") : NULL;
    int n = 0;
    char line[512], ver[64], after[64];
    while (f && n < STUB_MAX_DEVICES && fgets(line, sizeof line, f)) {
        stub_device *d = &devs[n];
        d->boot = 0;
        if (sscanf(line, "%x %x %63s %15s %d %d %63s %d %d", &d->vid, &d->pid, ver, d->serial,
                   &d->low_power, &d->scaling, after, &d->fail_next, &d->boot) >= 8
            && read_bytes(ver, d->version) && read_bytes(after, d->after))
            n++;
    }
    if (f)
        fclose(f);
    return n;
}

static void write_bytes(FILE *f, const unsigned char *b)
{
    fprintf(f, " %u.%u.%u.%u.%u.%u.%u.%u", b[0], b[1], b[2], b[3], b[4], b[5], b[6], b[7]);
}

void dev_save(const stub_device *devs, int count)
{
    FILE *f = fopen(getenv("STUB_DEVICES"), "w");
    if (!f)
        return;
    for (int i = 0; i < count; i++) {
        const stub_device *d = &devs[i];
        fprintf(f, "%04X %04X", d->vid, d->pid);
        write_bytes(f, d->version);
        fprintf(f, " %s %d %d", d->serial, d->low_power, d->scaling);
        write_bytes(f, d->after);
        fprintf(f, " %d %d\n", d->fail_next, d->boot);
    }
    fclose(f);
}

void dev_log(const stub_device *d, const char *fmt, ...)
{
    char path[4096];
    snprintf(path, sizeof path, "%s.log", getenv("STUB_DEVICES"));
    FILE *f = fopen(path, "a");
    if (!f)
        return;
    va_list args;
    va_start(args, fmt);
    fprintf(f, "%04X:%04X ", d->vid, d->pid);
    vfprintf(f, fmt, args);
    fputc('\n', f);
    va_end(args);
    fclose(f);
}

int dev_find(const stub_device *devs, int count, unsigned vid, unsigned pid)
{
    for (int i = 0; i < count; i++) {
        if (devs[i].boot ? (vid == 0x1532 && pid == 0x110E) : (devs[i].vid == vid && devs[i].pid == pid))
            return i;
    }
    return -1;
}

int dev_flash(stub_device *d, const char *path, int first, void (*report)(int percent))
{
    char file[4096];
    stub_path(path, file, sizeof file);
    FILE *f = fopen(file, "rb");
    long size = 0;
    if (f) {
        char buf[4096];
        size_t got;
        while ((got = fread(buf, 1, sizeof buf, f)) > 0)
            size += (long)got;
        fclose(f);
    }
    const char *name = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
    if (size == 0) {
        dev_log(d, "flash %s failed: missing or empty image", name);
        return 1;
    }
    for (int percent = 0; percent <= 100; percent += 10) {
        if (report)
            report(percent);
        if (d->fail_next && percent == 50) {
            d->fail_next = 0;
            dev_log(d, "flash %s %ld bytes failed", name, size);
            return 2;
        }
        usleep(30000);
    }
    memcpy(d->version + first, d->after + first, 4);
    dev_log(d, "flash %s %ld bytes", name, size);
    return 0;
}
