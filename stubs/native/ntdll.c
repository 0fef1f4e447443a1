/*
 * Stand-in for ntdll.dll's RtlGetVersion (Windows): the version of Windows whatever the program's manifest, from
 * the keys version (major.minor, e.g. 10.0) and build of the section [os] of the description file; without them
 * version 0.0, build 0.
 */
#include <stdint.h>
#include <stdio.h>

#include "devices.h"

#define VER_PLATFORM_WIN32_NT 2

typedef struct {
    uint32_t dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
    uint16_t szCSDVersion[128];
} osversioninfo_t; /* RTL_OSVERSIONINFOW */

int32_t RtlGetVersion(osversioninfo_t *info)
{
    const char *version = dev_get("os", 0, "version");
    unsigned major = 0, minor = 0;

    if (version != NULL) sscanf(version, "%u.%u", &major, &minor);
    info->dwMajorVersion = major;
    info->dwMinorVersion = minor;
    info->dwBuildNumber = (uint32_t)dev_get_int("os", 0, "build", 0);
    info->dwPlatformId = VER_PLATFORM_WIN32_NT;
    info->szCSDVersion[0] = 0;
    return 0; /* STATUS_SUCCESS */
}
