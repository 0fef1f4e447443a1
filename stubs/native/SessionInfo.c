/*
 * Stand-in for the printer maker's SessionInfo.dll: IsAdminAccount tells whether the account of the session
 * is an administrator: the key admin of the [session] section of the device description file, or, without
 * it, whether the process runs as root.
 */
#include <stdlib.h>
#include <unistd.h>

#include "devices.h"

int IsAdminAccount(void)
{
    const char *admin = dev_get("session", 0, "admin");
    return admin ? atoi(admin) != 0 : geteuid() == 0;
}
