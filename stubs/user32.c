/*
 * Stand-in for the one Windows user32 call that the program makes (see README). Nothing on this
 * machine sends WM_DEVICECHANGE, so registering only hands a notification handle back.
 */
#include "stub_common.h"

static int notification;

EXPORT void *RegisterDeviceNotification(void *recipient, void *filter, int flags)
{
    return recipient ? &notification : 0;
}
