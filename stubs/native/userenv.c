/*
 * Stand-in for userenv.dll (Windows): DeriveAppContainerSidFromAppContainerName answers a plain AppContainer
 * SID, S-1-15-2 followed by seven numbers below 100 taken from the name, so that the pipe name built from it
 * stays within the length of a Unix socket path. Free the SID with advapi32's FreeSid.
 */
#include <stdlib.h>
#include <string.h>

#include "devices.h"

int DeriveAppContainerSidFromAppContainerName(const uint16_t *appContainerName, void **sid)
{
    uint32_t sub[8] = { 2 };
    unsigned char *s;
    size_t n = u16_len(appContainerName);

    if (appContainerName == NULL || sid == NULL) return (int)0x80070057; /* E_INVALIDARG */
    for (size_t i = 0; i < n; i++) {
        uint16_t c = appContainerName[i];
        if (c >= 'A' && c <= 'Z') c += 'a' - 'A';
        sub[1 + i % 7] = (sub[1 + i % 7] * 31 + c) % 100;
    }
    /* revision 1, 8 sub-authorities, authority 15 (APP_PACKAGE), then the sub-authorities (little-endian) */
    s = calloc(1, 8 + sizeof sub);
    s[0] = 1;
    s[1] = 8;
    s[7] = 15;
    memcpy(s + 8, sub, sizeof sub);
    *sid = s;
    return 0;
}
