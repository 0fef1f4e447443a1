/*
 * Stand-in for the printer maker's EISRegistration.dll, which registers a printer with the online service.
 * The printer of the device description file is found by its queue name (key name). The service's answer
 * is the printer's key eisurl followed by a query naming the printer's serial number and the language,
 * residence and consents given. Results: 0 OK, 2 PrinterError (no such printer), 3 ServerError (no eisurl),
 * 5 ParameterError (no printer name). The URL is returned in UTF-16.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "devices.h"

int RegisterPrinter(const uint16_t *printerName, const uint16_t *langId, const uint16_t *residenceCode,
                    const uint16_t *areaCode, unsigned char serviceAgreement, unsigned char analysisAgreement,
                    const uint16_t *agreementVersion, const uint16_t *proxyUsername, const uint16_t *proxyPassword,
                    const uint16_t *bootMode, const uint16_t *cpcsts, const uint16_t *debugFilePath,
                    const uint16_t *ipAddress, uint16_t **url)
{
    char name[512], lang[64], residence[64], area[64], version[64], answer[2048];
    const char *base, *serial;
    int printer;

    *url = NULL;
    if (u16_len(printerName) == 0) return 5;
    if ((printer = dev_find("printer", "name", u16_to_utf8(name, sizeof name, printerName))) < 0) return 2;
    if ((base = dev_get("printer", printer, "eisurl")) == NULL) return 3;
    serial = dev_get("printer", printer, "serial");
    snprintf(answer, sizeof answer, "%s?SN=%s&LNG=%s&RES=%s&AREA=%s&SA=%d&AA=%d&VER=%s", base, serial ? serial : "",
             u16_to_utf8(lang, sizeof lang, langId), u16_to_utf8(residence, sizeof residence, residenceCode),
             u16_to_utf8(area, sizeof area, areaCode), serviceAgreement, analysisAgreement,
             u16_to_utf8(version, sizeof version, agreementVersion));
    *url = malloc(sizeof(uint16_t) * (strlen(answer) + 1));
    u16_from_utf8(*url, strlen(answer) + 1, answer);
    return 0;
}
