/* Shared by the stand-ins in this folder: Windows-style paths and INI files. */
#ifndef STUB_COMMON_H
#define STUB_COMMON_H
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))

/* Copies a path that may use backslashes into out with forward slashes. */
void stub_path(const char *in, char *out, size_t size);
/* GetPrivateProfileString on UTF-8 text: a NULL section lists the sections, a NULL key the keys
   of the section, each ended by a NUL with one more NUL after the last. Returns the characters
   written, without the last NUL. */
int ini_get(const char *file, const char *section, const char *key, const char *def, char *out, int size);
/* WritePrivateProfileString on UTF-8 text: adds or replaces the key, adding the section when
   needed. Returns 1 on success. */
int ini_set(const char *file, const char *section, const char *key, const char *value);

#endif

/* The attached devices, one line each in the file named by STUB_DEVICES (see README). */
typedef struct {
    unsigned vid, pid;
    unsigned char version[8];   /* as GetDeviceFWVersion reports them */
    char serial[16];            /* 15 characters */
    int low_power;              /* OLED low-power mode */
    int scaling;                /* OLED brightness scaling */
    unsigned char after[8];     /* the version bytes after a flash of each core */
    int fail_next;              /* the next flash fails, then the flag clears */
    int boot;                   /* 1 while it answers only as the bootloader 1532:110E */
} stub_device;

#define STUB_MAX_DEVICES 16

/* Reads the devices file; no variable or no file is no device. */
int dev_load(stub_device *devs);
void dev_save(const stub_device *devs, int count);
/* Appends a line to the log beside the devices file. */
void dev_log(const stub_device *d, const char *fmt, ...);
/* The index of the device that answers as vid:pid, or -1. */
int dev_find(const stub_device *devs, int count, unsigned vid, unsigned pid);
/* Flashes the image at path into d: the after-flash bytes from first to first+3 become its
   version. Reports 0 to 100 percent through report. Returns 0, or 1 for a missing or empty
   image, 2 when the device's fail flag was set. The caller saves the devices. */
int dev_flash(stub_device *d, const char *path, int first, void (*report)(int percent));
