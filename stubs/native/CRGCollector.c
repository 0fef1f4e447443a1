/*
 * Stand-in for the printer maker's CRGCollector.dll, which collects the supply status of a print queue. The
 * printer of the device description file is found by its queue name (key name); its keys "ink.<color>" give
 * the remaining ink in percent. CRG_Collect hands the status to the callback as one UTF-8 XML document
 * (<supplies printer="..."><ink color="BK" level="80"/>...</supplies>), then reports completion.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "devices.h"

enum { CRG_SUCCESS = 0, CRG_SUCCESS_COMPLETE = 1, CRG_SUCCESS_CONTINUE = 2, CRG_ERROR_NOT_INIT = 9, CRG_ERROR_INVALID_ARGS = 10 };

typedef struct {
    const uint16_t *friendlyName;
    const char *data;
    uint32_t length;
} crg_response;

typedef void (*crg_callback)(crg_response *response, int result);

static int initialized;

static int find_printer(const uint16_t *friendlyName)
{
    char name[512];
    return dev_find("printer", "name", u16_to_utf8(name, sizeof name, friendlyName));
}

int CRG_Initialize(const char *config)
{
    initialized = 1;
    return CRG_SUCCESS;
}

int CRG_Terminate(void)
{
    initialized = 0;
    return CRG_SUCCESS;
}

int CRG_UsesSupportedPort(const uint16_t *friendlyName, const char *config)
{
    return find_printer(friendlyName) >= 0;
}

int CRG_Collect(const uint16_t *friendlyName, crg_callback callback)
{
    char xml[8192];
    size_t n;
    int printer = find_printer(friendlyName);
    crg_response response;

    if (!initialized) return CRG_ERROR_NOT_INIT;
    if (printer < 0 || callback == NULL) return CRG_ERROR_INVALID_ARGS;
    n = (size_t)snprintf(xml, sizeof xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?><supplies printer=\"%s\">",
                         dev_get("printer", printer, "name"));
    for (int k = 0; k < dev_key_count("printer", printer) && n < sizeof xml; k++) {
        const char *key = dev_key_at("printer", printer, k);
        if (strncmp(key, "ink.", 4) == 0) {
            n += (size_t)snprintf(xml + n, sizeof xml - n, "<ink color=\"%s\" level=\"%s\"/>", key + 4, dev_value_at("printer", printer, k));
        }
    }
    if (n < sizeof xml) snprintf(xml + n, sizeof xml - n, "</supplies>");
    response.friendlyName = friendlyName;
    response.data = xml;
    response.length = (uint32_t)strlen(xml);
    callback(&response, CRG_SUCCESS_CONTINUE);
    callback(NULL, CRG_SUCCESS_COMPLETE);
    return CRG_SUCCESS;
}
