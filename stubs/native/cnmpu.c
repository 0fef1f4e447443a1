/*
 * Stand-in for the printer maker's cnmpu.dll: the command channel to a printer on a USB port. puOpen finds
 * the printer of the device description file by its queue name (key name) on a port named "USB..."; the
 * answer to a written IVEC command is the printer's key "ivec.<operation>"; puDeviceID gives the key
 * deviceid. Functions report success as a non-zero BOOL.
 */
#include <stdlib.h>
#include <string.h>

#include "devices.h"

typedef struct {
    int printer;
    char *request;
} pu_handle;

void *puOpen(const uint16_t *printerName, int dwParam)
{
    char name[512];
    const char *port;
    pu_handle *h;
    int printer = dev_find("printer", "name", u16_to_utf8(name, sizeof name, printerName));

    if (printer < 0 || (port = dev_get("printer", printer, "port")) == NULL || strncmp(port, "USB", 3) != 0) return NULL;
    h = calloc(1, sizeof *h);
    h->printer = printer;
    return h;
}

int puClose(pu_handle *h)
{
    if (h == NULL) return 0;
    free(h->request);
    free(h);
    return 1;
}

int puWrite(pu_handle *h, const char *command, int size, int *written, int timeout)
{
    if (h == NULL || command == NULL || size <= 0) return 0;
    free(h->request);
    h->request = malloc((size_t)size + 1);
    memcpy(h->request, command, (size_t)size);
    h->request[size] = '\0';
    *written = size;
    return 1;
}

/* Answers the last written command once; fails when there is no command or no answer to it. */
int puRead(pu_handle *h, char *response, int size, int *read, int timeout)
{
    const char *answer = h ? dev_ivec_answer(h->printer, h->request) : NULL;
    size_t n;

    if (answer == NULL) return 0;
    n = strlen(answer) < (size_t)size ? strlen(answer) : (size_t)size;
    memcpy(response, answer, n);
    *read = (int)n;
    free(h->request);
    h->request = NULL;
    return 1;
}

int puDeviceID(pu_handle *h, char *response, int size, int *read)
{
    const char *id = h ? dev_get("printer", h->printer, "deviceid") : NULL;
    size_t n;

    if (id == NULL) return 0;
    n = strlen(id) < (size_t)size ? strlen(id) : (size_t)size;
    memcpy(response, id, n);
    *read = (int)n;
    return 1;
}
