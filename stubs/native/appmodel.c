/*
 * Stand-in for kernel32.dll's package identity (Windows): GetCurrentPackageFullName answers the full name of
 * the package the program runs in, from the key fullname of the section [package] of the description file;
 * without it the program runs in no package.
 */
#include <stdint.h>

#include "devices.h"

#define ERROR_SUCCESS 0
#define ERROR_INSUFFICIENT_BUFFER 122
#define APPMODEL_ERROR_NO_PACKAGE 15700

int GetCurrentPackageFullName(uint32_t *packageFullNameLength, uint16_t *packageFullName)
{
    uint16_t name[512];
    const char *fullName = dev_get("package", 0, "fullname");
    size_t needed;

    if (fullName == NULL || *fullName == '\0') return APPMODEL_ERROR_NO_PACKAGE;
    needed = u16_from_utf8(name, sizeof name / sizeof name[0], fullName) + 1;
    if (packageFullName == NULL || *packageFullNameLength < needed) {
        *packageFullNameLength = (uint32_t)needed;
        return ERROR_INSUFFICIENT_BUFFER;
    }

    for (size_t i = 0; i < needed; i++) packageFullName[i] = name[i];
    *packageFullNameLength = (uint32_t)needed;
    return ERROR_SUCCESS;
}
