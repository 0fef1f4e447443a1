/*
 * Stand-in for cnmpu2.dll (pu2*: IVEC exchanges with a network printer), P/Invoked by the setup
 * wizard (SelnevelIJSetupNetCnmpu2) and the full-trust library (SelnevelIJSmartConnectFullTrustLibrary). The connection's printer is the [printer] named
 * by pu2SetPrinterName (its name) or pu2SetIP (its ip or ipv6). A request written with pu2Write
 * (the last part with needContinue 0) is answered from the printer's key "ivec.<operation>"; the
 * answer is read back with pu2Read in parts of at most the buffer size, needContinue 1 while more
 * follows. A read with nothing to read gives NoContent; with the master port option set and no
 * request, the read gives the printer's deviceid. Reads of a connection to no printer give Fatal.
 * Result codes (the wizard's Cnmpu2Error): 0 Ok, -1 Fatal (no such printer), -2 NoContent,
 * -3 TimeoutError.
 */
#include "stubutil.h"

enum { PU_OK = 0, PU_FATAL = -1, PU_NOCONTENT = -2 };

typedef struct {
    char ip[64], name[256], url[512];
    int iftype, master, sent;
    sbuf_t request;
    char *answer;
    size_t answer_len, answer_pos;
} pu_t;

/* The connection's printer, or -1. */
static int pu_printer(pu_t *h)
{
    int i = h->name[0] ? printer_by("name", h->name) : -1;
    return i >= 0 ? i : printer_by_ip(h->ip);
}

static void set_u16(char *dst, size_t cap, const uint16_t *src)
{
    u16_to_utf8(dst, cap, src);
}

void *pu2Open(void) { return calloc(1, sizeof(pu_t)); }

int pu2Close(void *handle)
{
    pu_t *h = handle;
    if (!h) return PU_FATAL;
    free(h->request.s);
    free(h->answer);
    free(h);
    return PU_OK;
}

int pu2SetIF(void *handle, int ifType) { if (!handle) return PU_FATAL; ((pu_t *)handle)->iftype = ifType; return PU_OK; }
int pu2SetIP(void *handle, const uint16_t *address) { if (!handle || !address) return PU_FATAL; set_u16(((pu_t *)handle)->ip, 64, address); return PU_OK; }
int pu2SetUrl(void *handle, const uint16_t *url) { if (!handle || !url) return PU_FATAL; set_u16(((pu_t *)handle)->url, 512, url); return PU_OK; }
int pu2SetTimeout(void *handle, int setting, unsigned seconds) { (void)setting; (void)seconds; return handle ? PU_OK : PU_FATAL; }
int pu2SetMasterPortOption(void *handle, int option) { if (!handle) return PU_FATAL; ((pu_t *)handle)->master = option; return PU_OK; }
int pu2SetEventType(void *handle, int type) { (void)type; return handle ? PU_OK : PU_FATAL; }
int pu2SetCommandType(void *handle, int type) { (void)type; return handle ? PU_OK : PU_FATAL; }
int pu2SetEventBufferSize(void *handle, unsigned size) { (void)size; return handle ? PU_OK : PU_FATAL; }

/* Names the printer by its name: Fatal when no [printer] has it. */
int pu2SetPrinterName(void *handle, const uint16_t *printerName)
{
    pu_t *h = handle;
    if (!h || !printerName) return PU_FATAL;
    set_u16(h->name, sizeof h->name, printerName);
    if (printer_by("name", h->name) >= 0) return PU_OK;
    h->name[0] = '\0';
    return PU_FATAL;
}

int pu2Write(void *handle, const char *buffer, int size, int needContinue)
{
    pu_t *h = handle;
    const char *answer;
    int printer;
    if (!h || !buffer || size < 0) return PU_FATAL;
    if ((printer = pu_printer(h)) < 0) return PU_FATAL;
    sb_add(&h->request, "%.*s", size, buffer);
    h->sent = 1;
    if (!needContinue) {
        free(h->answer);
        answer = dev_ivec_answer(printer, h->request.s);
        h->answer = answer ? strdup(answer) : NULL;
        h->answer_len = h->answer ? strlen(h->answer) : 0;
        h->answer_pos = 0;
        h->request.n = 0;
    }
    return PU_OK;
}

int pu2Send(void *handle, const char *buffer, int size, int *sentSize)
{
    int result = pu2Write(handle, buffer, size, 0);
    if (sentSize) *sentSize = result == PU_OK ? size : 0;
    return result;
}

int pu2Read(void *handle, char *buffer, int *size, int *needContinue)
{
    pu_t *h = handle;
    size_t n;
    int printer;
    if (!h || !buffer || !size || !needContinue || (printer = pu_printer(h)) < 0) return PU_FATAL;
    if (!h->answer && h->master && !h->sent) {
        const char *id = dev_get("printer", printer, "deviceid");
        h->answer = strdup(id ? id : "");
        h->answer_len = strlen(h->answer);
        h->answer_pos = 0;
        h->sent = 1;
    }
    if (!h->answer) {
        *size = 0;
        *needContinue = 0;
        return PU_NOCONTENT;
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
