/*
 * Stand-in for winspool.drv (Windows spooler). The print queues are the printers of the device description
 * file (key name) with their port, driver, status, printer data and spool folder (see devices.h). Ports are
 * the printers' ports and those added through the Standard TCP/IP port monitor (XcvData AddPort) in this
 * process; SetPrinter (level 2) moves a queue to another port for the rest of the process. A raw job printed
 * to a queue is written to a new file job<process id>-<n>.prn in its spool folder.
 * Function strings are UTF-16 (CharSet.Unicode); the strings inside the structures are UTF-8, as Mono
 * marshals the callers' CharSet.Auto structures. Failures set errno, which Mono reads as the last error.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#include "devices.h"

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_MORE_DATA 234
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801

typedef struct {
    int printer; /* -1: the port monitor */
    FILE *job;
} handle_t;

typedef struct { uint32_t cVersion; char *pName, *pEnvironment, *pDriverPath, *pDataFile, *pConfigFile; } DRIVER_INFO_2;

typedef struct {
    uint32_t cVersion;
    char *pName, *pEnvironment, *pDriverPath, *pDataFile, *pConfigFile, *pHelpFile, *pDependentFiles, *pMonitorName,
        *pDefaultDataType, *pszzPreviousNames;
    uint32_t ftDriverDate[2];
    uint64_t dwlDriverVersion;
    char *pszMfgName, *pszOEMUrl, *pszHardwareID, *pszProvider, *pszPrintProcessor, *pszVendorSetup, *pszzColorProfiles, *pszInfPath;
    uint32_t dwPrinterDriverAttributes;
    char *pszzCoreDriverDependencies;
    uint32_t ftMinInboxDriverVerDate[2];
    uint64_t dwlMinInboxDriverVerVersion;
} DRIVER_INFO_8;

typedef struct {
    char *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation;
    void *pDevMode;
    char *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    uint32_t Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2;

typedef struct { char *pPortName, *pMonitorName, *pDescription; uint32_t fPortType, Reserved; } PORT_INFO_2;

typedef struct { const uint16_t *pDocName, *pOutputFile, *pDatatype; } DOC_INFO_1;

static char *added_ports[64];
static int nadded;
static struct { char printer[256]; char port[256]; } moved[64];
static int nmoved;
static int jobs;

static const char *current_port(int printer)
{
    const char *name = dev_get("printer", printer, "name");
    for (int i = nmoved - 1; i >= 0; i--) {
        if (name && strcmp(moved[i].printer, name) == 0) return moved[i].port;
    }
    return dev_get("printer", printer, "port");
}

/* Copies s after the structure in the caller's buffer (at *end) and returns where it went. */
static char *put(char **end, const char *s)
{
    char *at = *end;
    strcpy(at, s ? s : "");
    *end += strlen(at) + 1;
    return at;
}

static int too_small(uint32_t needed, uint32_t size, void *needed_out, int needed_is_int)
{
    if (needed_is_int) *(int *)needed_out = (int)needed; else *(uint32_t *)needed_out = needed;
    if (size >= needed) return 0;
    errno = ERROR_INSUFFICIENT_BUFFER;
    return 1;
}

int OpenPrinterW(const uint16_t *printerName, handle_t **handle, void *defaults)
{
    char name[512];
    int printer;

    *handle = NULL;
    if (printerName == NULL) { errno = ERROR_INVALID_PRINTER_NAME; return 0; }
    u16_to_utf8(name, sizeof name, printerName);
    printer = strstr(name, ",XcvMonitor ") == name ? -1 : dev_find("printer", "name", name);
    if (printer < 0 && name[0] != ',') { errno = ERROR_INVALID_PRINTER_NAME; return 0; }
    *handle = calloc(1, sizeof **handle);
    (*handle)->printer = printer;
    return 1;
}

int ClosePrinter(handle_t *h)
{
    if (h == NULL) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (h->job) fclose(h->job);
    free(h);
    return 1;
}

uint32_t GetPrinterDataExW(handle_t *h, const uint16_t *keyName, const uint16_t *valueName, uint32_t *type,
                           unsigned char *data, uint32_t size, uint32_t *needed)
{
    char name[256], key[300];
    const char *value;

    if (h == NULL || h->printer < 0) return ERROR_INVALID_HANDLE;
    u16_to_utf8(name, sizeof name, valueName);
    snprintf(key, sizeof key, "data.%s", name);
    value = dev_get("printer", h->printer, strcmp(name, "CnmLM_DeviceIDCache") == 0 ? "deviceid" : key);
    if (value == NULL) return ERROR_FILE_NOT_FOUND;
    *type = 3; /* REG_BINARY */
    *needed = (uint32_t)strlen(value);
    if (size < *needed) return ERROR_MORE_DATA;
    memcpy(data, value, *needed);
    return 0;
}

uint32_t GetPrinterDataW(handle_t *h, const uint16_t *valueName, uint32_t *type, unsigned char *data, uint32_t size, uint32_t *needed)
{
    return GetPrinterDataExW(h, NULL, valueName, type, data, size, needed);
}

int GetPrinterDriverW(handle_t *h, const uint16_t *environment, int level, unsigned char *buffer, int size, int *needed)
{
    const char *driver, *inf;
    char *end;
    uint32_t cVersion;

    if (h == NULL || h->printer < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (level != 2 && level != 8) { errno = ERROR_INVALID_LEVEL; return 0; }
    driver = dev_get("printer", h->printer, "driver");
    inf = dev_get("printer", h->printer, "inf");
    cVersion = (uint32_t)dev_get_int("printer", h->printer, "driverversion", 3);
    if (too_small((uint32_t)(sizeof(DRIVER_INFO_8) + 32 + (driver ? strlen(driver) : 0) + (inf ? strlen(inf) : 0)), (uint32_t)size, needed, 1)) return 0;
    memset(buffer, 0, sizeof(DRIVER_INFO_8));
    end = (char *)buffer + (level == 2 ? sizeof(DRIVER_INFO_2) : sizeof(DRIVER_INFO_8));
    if (level == 2) {
        DRIVER_INFO_2 *info = (DRIVER_INFO_2 *)buffer;
        info->cVersion = cVersion;
        info->pName = put(&end, driver);
        info->pEnvironment = put(&end, "Windows x64");
    } else {
        DRIVER_INFO_8 *info = (DRIVER_INFO_8 *)buffer;
        info->cVersion = cVersion;
        info->pName = put(&end, driver);
        info->pEnvironment = put(&end, "Windows x64");
        info->pszInfPath = put(&end, inf);
    }
    return 1;
}

int GetPrinterW(handle_t *h, int level, unsigned char *buffer, int size, int *needed)
{
    const char *name, *port, *driver;
    PRINTER_INFO_2 *info = (PRINTER_INFO_2 *)buffer;
    char *end;

    if (h == NULL || h->printer < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (level != 2) { errno = ERROR_INVALID_LEVEL; return 0; }
    name = dev_get("printer", h->printer, "name");
    port = current_port(h->printer);
    driver = dev_get("printer", h->printer, "driver");
    if (too_small((uint32_t)(sizeof *info + 3 + strlen(name) + (port ? strlen(port) : 0) + (driver ? strlen(driver) : 0)), (uint32_t)size, needed, 1)) return 0;
    memset(info, 0, sizeof *info);
    end = (char *)buffer + sizeof *info;
    info->pPrinterName = put(&end, name);
    info->pPortName = put(&end, port);
    info->pDriverName = put(&end, driver);
    info->Attributes = (uint32_t)dev_get_int("printer", h->printer, "attributes", 0);
    info->Status = (uint32_t)dev_get_int("printer", h->printer, "status", 0);
    return 1;
}

/* Level 2 only: the queue moves to pPortName. */
int SetPrinterW(handle_t *h, uint32_t level, PRINTER_INFO_2 *info, uint32_t command)
{
    if (h == NULL || h->printer < 0) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (level != 2 || info == NULL || info->pPortName == NULL || nmoved == 64) { errno = ERROR_INVALID_LEVEL; return 0; }
    snprintf(moved[nmoved].printer, sizeof moved[nmoved].printer, "%s", dev_get("printer", h->printer, "name"));
    snprintf(moved[nmoved].port, sizeof moved[nmoved].port, "%s", info->pPortName);
    nmoved++;
    return 1;
}

int EnumPortsW(const uint16_t *serverName, uint32_t level, unsigned char *buffer, uint32_t size, uint32_t *needed, uint32_t *returned)
{
    const char *ports[192];
    int n = 0;
    uint32_t bytes = 0;
    char *end;
    PORT_INFO_2 *info = (PORT_INFO_2 *)buffer;

    for (int i = 0; i < dev_count("printer") + nadded && n < 192; i++) {
        const char *port = i < nadded ? added_ports[i] : current_port(i - nadded);
        int seen = port == NULL;
        for (int k = 0; k < n && !seen; k++) seen = strcmp(ports[k], port) == 0;
        if (!seen) { ports[n++] = port; bytes += sizeof *info + strlen(port) + 1 + 16; }
    }
    *returned = 0;
    if (too_small(bytes, size, needed, 0)) return 0;
    end = (char *)buffer + sizeof *info * (size_t)n;
    for (int k = 0; k < n; k++) {
        info[k].pPortName = put(&end, ports[k]);
        info[k].pMonitorName = put(&end, strncmp(ports[k], "USB", 3) == 0 ? "USBMON.DLL" : strncmp(ports[k], "WSD", 3) == 0 ? "WSDMON.DLL" : "TCPMON.DLL");
        info[k].pDescription = put(&end, "");
        info[k].fPortType = 0x3; /* write, read */
        info[k].Reserved = 0;
    }
    *returned = (uint32_t)n;
    return 1;
}

/* AddPort through the port monitor: the input is PORT_DATA_2, which starts with the port name (64 chars). */
int XcvDataW(handle_t *h, const uint16_t *dataName, const char *input, uint32_t inputSize, void *output,
             uint32_t outputSize, uint32_t *outputNeeded, uint32_t *status)
{
    char name[64];
    *outputNeeded = 0;
    if (h == NULL || h->printer >= 0 || input == NULL || inputSize < 64 || nadded == 64) { errno = ERROR_INVALID_HANDLE; return 0; }
    u16_to_utf8(name, sizeof name, dataName);
    if (strcmp(name, "AddPort") != 0) { errno = ERROR_INVALID_LEVEL; return 0; }
    added_ports[nadded++] = strndup(input, 63);
    *status = 0;
    return 1;
}

int StartDocPrinterW(handle_t *h, int level, DOC_INFO_1 *doc)
{
    char path[1024];
    const char *spool = h && h->printer >= 0 ? dev_get("printer", h->printer, "spool") : NULL;

    if (spool == NULL || h->job != NULL) { errno = ERROR_INVALID_HANDLE; return 0; }
    snprintf(path, sizeof path, "%s/job%d-%d.prn", spool, (int)getpid(), ++jobs);
    if ((h->job = fopen(path, "wb")) == NULL) { errno = ERROR_FILE_NOT_FOUND; return 0; }
    return jobs;
}

int StartPagePrinter(handle_t *h)
{
    return h && h->job;
}

int WritePrinter(handle_t *h, const void *data, int size, int *written)
{
    *written = 0;
    if (h == NULL || h->job == NULL) { errno = ERROR_INVALID_HANDLE; return 0; }
    *written = (int)fwrite(data, 1, (size_t)size, h->job);
    return *written == size;
}

int EndPagePrinter(handle_t *h)
{
    return h && h->job;
}

int EndDocPrinter(handle_t *h)
{
    int ok = h && h->job && fclose(h->job) == 0;
    if (h) h->job = NULL;
    return ok;
}
