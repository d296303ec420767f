/*
 * Stand-in for the device maker's Ixtelin_Upgrade_SDK.dll (see README): flashes the dongle's NXP
 * core (type 110E) or Nordic core (type FLASH) in the devices file.
 */
#include <stdint.h>
#include "stub_common.h"

enum { SUCCESS = 2, FAIL = 3, NO_DEVICE = 5 };

static void (*progress)(int);

EXPORT int upgrade_firmware_process(uint16_t vid, uint16_t pid, const char *file_path, int delay_time, int update_type)
{
    stub_device devs[STUB_MAX_DEVICES];
    int count = dev_load(devs);
    int i = dev_find(devs, count, vid, pid);
    if (i < 0)
        return NO_DEVICE;
    int ret = dev_flash(&devs[i], file_path, update_type == 0 ? 0 : 4, progress);
    dev_save(devs, count);
    return ret == 0 ? SUCCESS : FAIL;
}

EXPORT void upgrade_progress_percent(void (*func)(int))
{
    progress = func;
}

EXPORT void setdevtyppe(int type)
{
}
