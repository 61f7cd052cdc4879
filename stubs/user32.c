/*
 * Stand-in for user32.dll's RegisterDeviceNotification, for running the updater away from Windows,
 * built into libuser32.so beside the exe. Nothing here delivers device notifications: it only accepts
 * or refuses the filter. A device-interface filter (dbcc_devicetype 5) gets a non-zero handle; any
 * other filter gets none, with ERROR_INVALID_DATA as the error that GetLastError reports.
 */
#include <errno.h>
#include <stdint.h>
#include <string.h>

#define DBT_DEVTYP_DEVICEINTERFACE 5
#define ERROR_INVALID_DATA 13

static intptr_t lastHandle;

void *RegisterDeviceNotification(void *recipient, const void *notificationFilter, int flags)
{
    int32_t deviceType = 0;

    if (notificationFilter != NULL)
        memcpy(&deviceType, (const char *)notificationFilter + 4, sizeof deviceType);
    if (recipient == NULL || deviceType != DBT_DEVTYP_DEVICEINTERFACE)
    {
        errno = ERROR_INVALID_DATA;
        return NULL;
    }
    return (void *)++lastHandle;
}
