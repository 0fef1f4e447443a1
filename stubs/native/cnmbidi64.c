/*
 * Stand-in for the printer maker's cnmbidi64.dll: bidirectional queries to a print queue. The printer of the
 * device description file is found by its queue name (key name). Schema \Printer.DeviceInfo:IEEE1284DeviceId
 * answers the key deviceid as a NUL-terminated string (UTF-8, as Mono's PtrToStringAuto reads it);
 * \Printer.Selnevel.IJ.Info.SendRecvIvec:Value answers the IVEC command sent (key "ivec.<operation>"); any
 * other schema answers the key "bidi.<schema>". Answers are freed with CnmFreeBidiRecvBuffer.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "devices.h"

static int find_printer(const uint16_t *printerName)
{
    char name[512];
    return dev_find("printer", "name", u16_to_utf8(name, sizeof name, printerName));
}

int CnmSendRecvBidi2(const uint16_t *printerName, const uint16_t *schemaName, const uint16_t *action,
                     int sendSize, const char *send, int *recvSize, char **recv, void *userToken)
{
    char schema[512], key[600];
    const char *answer;
    char *request;
    int printer = find_printer(printerName), terminated;

    if (printer < 0 || recvSize == NULL || recv == NULL) return 0;
    u16_to_utf8(schema, sizeof schema, schemaName);
    terminated = strcmp(schema, "\\Printer.DeviceInfo:IEEE1284DeviceId") == 0;
    if (terminated) {
        answer = dev_get("printer", printer, "deviceid");
    } else if (strcmp(schema, "\\Printer.Selnevel.IJ.Info.SendRecvIvec:Value") == 0) {
        request = calloc(1, (size_t)(sendSize > 0 ? sendSize : 0) + 1);
        if (send && sendSize > 0) memcpy(request, send, (size_t)sendSize);
        answer = dev_ivec_answer(printer, request);
        free(request);
    } else {
        snprintf(key, sizeof key, "bidi.%s", schema);
        answer = dev_get("printer", printer, key);
    }
    if (answer == NULL) return 0;
    *recvSize = (int)strlen(answer) + terminated;
    *recv = malloc((size_t)*recvSize + 1);
    memcpy(*recv, answer, strlen(answer) + 1);
    return 1;
}

void CnmFreeBidiRecvBuffer(char *recv)
{
    free(recv);
}

int CnmUpdatePrinterName(const uint16_t *printerName)
{
    return find_printer(printerName) >= 0;
}
