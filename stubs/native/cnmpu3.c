/*
 * Stand-in for cnmpu3.dll (pu3*: IVEC exchanges with a printer on USB), P/Invoked by the setup
 * wizard (SelnevelIJSetupNetCnmpu3). USB printers are the [printer] sections whose port is named
 * "USB..." (e.g. USB001); keys read also: model (else name), usbparent, usbinstance, deviceid,
 * ivec.<operation> (as for cnmpu2). pu3SetPortName, pu3SetDeviceInfo and pu3SetPrinterName give
 * Fatal (-1) for a printer that is not there; so do pu3Write and pu3Read once the printer is taken
 * out of the description (unplugged). Result codes: 0 success, -1 fatal, -2 no content.
 */
#include "stubutil.h"

enum { PU_OK = 0, PU_FATAL = -1, PU_NOCONTENT = -2 };

#define NAME_LEN 256
#define PATH_LEN 260

typedef struct {
    uint16_t model[NAME_LEN], parent[NAME_LEN], path[PATH_LEN], instance[PATH_LEN];
} pu3if_t; /* TagPu3InterfaceInfo */

typedef struct {
    int printer;
    char url[512];
    sbuf_t request;
    char *answer;
    size_t answer_len, answer_pos;
} pu3_t;

static int usb_printer(const char *key, const uint16_t *value)
{
    char v[512];
    int i;
    if (!value) return -1;
    u16_to_utf8(v, sizeof v, value);
    i = printer_by(key, v);
    return i >= 0 && usb_port(i) ? i : -1;
}

void *pu3Open(void)
{
    pu3_t *h = calloc(1, sizeof *h);
    h->printer = -1;
    return h;
}

int pu3Close(void *handle)
{
    pu3_t *h = handle;
    if (!h) return PU_FATAL;
    free(h->request.s);
    free(h->answer);
    free(h);
    return PU_OK;
}

static int select_printer(pu3_t *h, int printer)
{
    if (!h || printer < 0) return PU_FATAL;
    h->printer = printer;
    return PU_OK;
}

int pu3SetPortName(void *handle, const uint16_t *port) { return select_printer(handle, usb_printer("port", port)); }
int pu3SetPrinterName(void *handle, const uint16_t *name) { return select_printer(handle, usb_printer("name", name)); }

int pu3SetDeviceInfo(void *handle, const uint16_t *model, const uint16_t *instanceId)
{
    int i = usb_printer("usbinstance", instanceId);
    return select_printer(handle, i >= 0 ? i : usb_printer("model", model));
}

int pu3SetUrl(void *handle, const uint16_t *url)
{
    if (!handle || !url) return PU_FATAL;
    u16_to_utf8(((pu3_t *)handle)->url, 512, url);
    return PU_OK;
}

int pu3EnumDeviceInfo(pu3if_t *list, int *count)
{
    int n = dev_count("printer"), k = 0;
    if (!count) return PU_FATAL;
    for (int i = 0; i < n; i++) {
        const char *model = dev_get("printer", i, "model") ? dev_get("printer", i, "model") : dev_get("printer", i, "name");
        if (!usb_port(i)) continue;
        if (list && k < *count) {
            memset(&list[k], 0, sizeof list[k]);
            u16_from_utf8(list[k].model, NAME_LEN, model);
            u16_from_utf8(list[k].parent, NAME_LEN, dev_get("printer", i, "usbparent"));
            u16_from_utf8(list[k].path, PATH_LEN, usb_port(i));
            u16_from_utf8(list[k].instance, PATH_LEN, dev_get("printer", i, "usbinstance"));
        }
        k++;
    }
    if (list && k > *count) k = *count;
    *count = k;
    return PU_OK;
}

int pu3Write(void *handle, const char *buffer, int size, int needContinue)
{
    pu3_t *h = handle;
    const char *answer;
    if (!h || !buffer || size < 0 || !usb_port(h->printer)) return PU_FATAL;
    sb_add(&h->request, "%.*s", size, buffer);
    if (!needContinue) {
        free(h->answer);
        answer = dev_ivec_answer(h->printer, h->request.s);
        h->answer = answer ? strdup(answer) : NULL;
        h->answer_len = h->answer ? strlen(h->answer) : 0;
        h->answer_pos = 0;
        h->request.n = 0;
    }
    return PU_OK;
}

int pu3Read(void *handle, char *buffer, int *size, int *needContinue)
{
    pu3_t *h = handle;
    size_t n;
    if (!h || !buffer || !size || !needContinue) return PU_FATAL;
    if (!h->answer) {
        *size = 0;
        *needContinue = 0;
        return usb_port(h->printer) ? PU_NOCONTENT : PU_FATAL;
    }
    n = h->answer_len - h->answer_pos;
    if (n > (size_t)*size) n = (size_t)*size;
    memcpy(buffer, h->answer + h->answer_pos, n);
    h->answer_pos += n;
    *size = (int)n;
    *needContinue = h->answer_pos < h->answer_len;
    if (!*needContinue) {
        free(h->answer);
        h->answer = NULL;
    }
    return PU_OK;
}

int pu3GetDeviceID(void *handle, uint16_t *deviceId, int *size)
{
    pu3_t *h = handle;
    const char *id;
    if (!h || !deviceId || !size || h->printer < 0) return PU_FATAL;
    id = dev_get("printer", h->printer, "deviceid");
    *size = (int)u16_from_utf8(deviceId, (size_t)*size + 1, id ? id : "");
    return PU_OK;
}
