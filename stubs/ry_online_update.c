/*
 * Stand-in for the device maker's RY core update library (see README): reads the INI that the
 * program hands it, then puts the boot device in boot mode and flashes the RY core in the devices
 * file, reporting through the callback as the program expects.
 */
#include <stdio.h>
#include "stub_common.h"

enum { DEV_UPDATE_SUCCESS = 0, DEV_CONFIG_FILE_ERROR = 1, DEV_OPEN_DEVICE_ERROR = 2, DEV_OPEN_FILE_ERROR = 7, DEV_UPDATE_FAIL_ERROR = 9 };

typedef void (*update_callback)(unsigned short *update_status, unsigned short *progress_status);

static unsigned boot_vid, boot_pid;
static char image[4096];
static update_callback current;

static void report(int status, int value)
{
    unsigned short update_status[16] = { (unsigned short)status }, progress_status[16] = { (unsigned short)value };
    if (current)
        current(update_status, progress_status);
}

static void report_percent(int percent)
{
    report(2, percent);
}

EXPORT int userSetCfgFilePath(const char *config_file_path, const char *config_file_name)
{
    char ini[4096], dev[256], file[1024];
    snprintf(ini, sizeof ini, "%s%s", config_file_path, config_file_name);
    ini_get(ini, "BOOTDEVICE_INFO", "bootdev_info", "", dev, sizeof dev);
    ini_get(ini, "BIN_FILE", "upgrade_file", "", file, sizeof file);
    if (sscanf(dev, "vid_%4x&pid_%4x", &boot_vid, &boot_pid) != 2 || !file[0])
        return DEV_CONFIG_FILE_ERROR;
    snprintf(image, sizeof image, "%s%s", config_file_path, file);
    return DEV_UPDATE_SUCCESS;
}

EXPORT int chipGoToBootFirmware(update_callback func)
{
    stub_device devs[STUB_MAX_DEVICES];
    int count = dev_load(devs);
    current = func;
    if (!image[0])
        return DEV_CONFIG_FILE_ERROR;
    int i = dev_find(devs, count, boot_vid, boot_pid);
    if (i < 0)
        return DEV_OPEN_DEVICE_ERROR;
    report(0, 1);
    report(1, devs[i].version[4] << 8 | devs[i].version[5] << 4 | devs[i].version[6]);
    return DEV_UPDATE_SUCCESS;
}

EXPORT int appUpdateFirmware(update_callback func)
{
    stub_device devs[STUB_MAX_DEVICES];
    int count = dev_load(devs);
    current = func;
    int i = image[0] ? dev_find(devs, count, boot_vid, boot_pid) : -1;
    if (i < 0)
        return DEV_OPEN_DEVICE_ERROR;
    int ret = dev_flash(&devs[i], image, 4, report_percent);
    dev_save(devs, count);
    return ret == 0 ? DEV_UPDATE_SUCCESS : ret == 1 ? DEV_OPEN_FILE_ERROR : DEV_UPDATE_FAIL_ERROR;
}
