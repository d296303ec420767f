/*
 * Stand-in for the device maker's IxtelinMCUUpdaterInterface.dll (see README): the keyboard's and
 * dongle's commands, served from the devices file. A handle is the device's line number plus one.
 */
#include <stdint.h>
#include <string.h>
#include "stub_common.h"

static void (*progress)(int);
static stub_device devs[STUB_MAX_DEVICES];
static int count;

/* Loads the devices and returns the one behind the handle, or NULL. */
static stub_device *device(void *handle)
{
    intptr_t i = (intptr_t)handle - 1;
    count = dev_load(devs);
    return i >= 0 && i < count ? &devs[i] : NULL;
}

/* Devices in their bootloader answer no application command. */
static stub_device *app_device(void *handle)
{
    stub_device *d = device(handle);
    return d && !d->boot ? d : NULL;
}

EXPORT void *OpenDevice(uint16_t vid, uint16_t pid)
{
    count = dev_load(devs);
    return (void *)(intptr_t)(dev_find(devs, count, vid, pid) + 1);
}

EXPORT int SetDeviceMode(void *handle, uint8_t mode, uint8_t modeparam)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    d->boot = mode == 1;
    dev_log(d, "mode %u %u", mode, modeparam);
    dev_save(devs, count);
    return 1;
}

EXPORT int GetDeviceFWVersion(void *handle, uint8_t *version, int length)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    memcpy(version, d->version, length < 8 ? length : 8);
    return 1;
}

EXPORT int upgrade_firmware_process(void *handle, uint16_t dev_pid, const char *file_path, int delay_time, int is_normal_type)
{
    stub_device *d = device(handle);
    if (!d || !d->boot || d->pid != dev_pid)
        return 1;
    int ret = dev_flash(d, file_path, 0, progress);
    if (ret == 0)
        d->boot = 0;
    dev_save(devs, count);
    return ret == 0 ? 0 : ret + 1;
}

EXPORT void upgrade_progress_percent(void (*func)(int))
{
    progress = func;
}

EXPORT int DFUExitEx(void *handle)
{
    stub_device *d = device(handle);
    if (!d)
        return 0;
    if (d->boot) {
        d->boot = 0;
        dev_log(d, "exit bootloader");
        dev_save(devs, count);
    }
    return 1;
}

EXPORT int BackToDefault(void *handle)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    dev_log(d, "reset user settings");
    return 1;
}

EXPORT void SetTransactionID(uint8_t transid)
{
}

EXPORT void SetDongleCommandOption(int isDongle)
{
}

EXPORT int SetOledScreenLowPowerMode(void *handle, int bLowPowerMode)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    d->low_power = bLowPowerMode != 0;
    dev_log(d, "oled low power %d", d->low_power);
    dev_save(devs, count);
    return 1;
}

EXPORT int GetOledScreenLowPowerMode(void *handle, int *bLowPowerMode)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    *bLowPowerMode = d->low_power;
    return 1;
}

EXPORT int GetDeviceSerialNumber(void *handle, uint8_t *serial_number, uint16_t length)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    memset(serial_number, 0, length);
    memcpy(serial_number, d->serial, strlen(d->serial) < length ? strlen(d->serial) : length);
    return 1;
}

EXPORT int SetOledBrightnessScaling(void *handle, uint8_t scaling)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    d->scaling = scaling;
    dev_log(d, "oled brightness scaling %u", scaling);
    dev_save(devs, count);
    return 1;
}

EXPORT int GetOledBrightnessScaling(void *handle, uint8_t *scaling)
{
    stub_device *d = app_device(handle);
    if (!d)
        return 0;
    *scaling = (uint8_t)d->scaling;
    return 1;
}
