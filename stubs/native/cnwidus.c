/*
 * Stand-in for the printer maker's cnwidus.dll: SNMP to printers on USB ports. CNWIDUS_Search lists the
 * printers of the device description file on ports named "USB..." ({port name, device ID} each, ANSI);
 * CNWIDUS_Comm answers each OID of a GET request from the printer's key "oid.<oid>" ("int:<n>" an INTEGER,
 * "hex:<hex digits>" octets, other text an octet string; no key: noSuchObject). INTEGER values are carried
 * as big-endian two's complement octets, as SNMP encodes them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#include "devices.h"

enum { SUCCESS = 0, ERR_PARAM = -1, ERR_OTHER = -2 };
enum { SYNTAX_INT = 2, SYNTAX_OCTETS = 4, SYNTAX_NOSUCHOBJECT = 0x80, COMMAND_GET = 0xA0, COMMAND_RESPONSE = 0xA2 };

typedef struct {
    uint32_t len;
    unsigned char *ptr;
} octets_t;

typedef struct {
    char *oid;
    int syntax;
    octets_t value;
} oid_value_t;

typedef struct {
    int version, command, count;
    oid_value_t *oids;
} packet_t;

typedef struct {
    char *port;
    char *deviceId;
} search_info_t;

typedef struct {
    int printer;
    unsigned timeout;
} usb_t;

static search_info_t found[64];

int CNWIDUS_Search(search_info_t **list)
{
    int n = 0;
    for (int i = 0; i < dev_count("printer") && n < 64; i++) {
        const char *port = dev_get("printer", i, "port");
        if (port && strncmp(port, "USB", 3) == 0) {
            free(found[n].port);
            free(found[n].deviceId);
            found[n].port = strdup(port);
            found[n].deviceId = strdup(dev_get("printer", i, "deviceid") ? dev_get("printer", i, "deviceid") : "");
            n++;
        }
    }
    *list = found;
    return n;
}

usb_t *CNWIDUS_CreateUsbInstance(search_info_t *info)
{
    usb_t *usb;
    int printer = info ? dev_find("printer", "port", info->port) : -1;
    if (printer < 0) return NULL;
    usb = calloc(1, sizeof *usb);
    usb->printer = printer;
    return usb;
}

void CNWIDUS_DestroyUsbInstance(usb_t *usb)
{
    free(usb);
}

int CNWIDUS_SetUsbTimeout(usb_t *usb, uint32_t timeout)
{
    if (usb == NULL) return ERR_PARAM;
    usb->timeout = timeout;
    return SUCCESS;
}

packet_t *CNWIDUS_CreatePacket(int version)
{
    packet_t *p = calloc(1, sizeof *p);
    p->version = version;
    return p;
}

static void clear_oids(packet_t *p)
{
    for (int i = 0; i < p->count; i++) {
        free(p->oids[i].oid);
        free(p->oids[i].value.ptr);
    }
    free(p->oids);
    p->oids = NULL;
    p->count = 0;
}

void CNWIDUS_DestroyPacket(packet_t *p)
{
    if (p == NULL) return;
    clear_oids(p);
    free(p);
}

int CNWIDUS_SetCommand(packet_t *p, unsigned char command)
{
    if (p == NULL) return ERR_PARAM;
    p->command = command;
    return SUCCESS;
}

static oid_value_t *add(packet_t *p, const char *oid)
{
    p->oids = realloc(p->oids, sizeof *p->oids * (size_t)(p->count + 1));
    memset(&p->oids[p->count], 0, sizeof *p->oids);
    p->oids[p->count].oid = strdup(oid);
    return &p->oids[p->count++];
}

int CNWIDUS_AddOid(packet_t *p, const oid_value_t *oid)
{
    if (p == NULL || oid == NULL || oid->oid == NULL) return ERR_PARAM;
    add(p, oid->oid)->syntax = oid->syntax;
    return SUCCESS;
}

/* Sets the value of a response OID from the device file's text for it. */
static void set_value(oid_value_t *v, const char *text)
{
    if (text == NULL) {
        v->syntax = SYNTAX_NOSUCHOBJECT;
    } else if (strncmp(text, "int:", 4) == 0) {
        long n = strtol(text + 4, NULL, 0);
        int len = 1;
        while (len < 4 && (n >> (8 * len - 1)) != 0 && (n >> (8 * len - 1)) != -1) len++;
        v->syntax = SYNTAX_INT;
        v->value.len = (uint32_t)len;
        v->value.ptr = malloc((size_t)len);
        for (int i = 0; i < len; i++) v->value.ptr[i] = (unsigned char)(n >> (8 * (len - 1 - i)));
    } else if (strncmp(text, "hex:", 4) == 0) {
        v->syntax = SYNTAX_OCTETS;
        v->value.ptr = malloc(strlen(text) / 2 + 1);
        for (const char *h = text + 4; h[0] && h[1]; h += 2) sscanf(h, "%2hhx", &v->value.ptr[v->value.len++]);
    } else {
        v->syntax = SYNTAX_OCTETS;
        v->value.len = (uint32_t)strlen(text);
        v->value.ptr = (unsigned char *)strdup(text);
    }
}

int CNWIDUS_Comm(usb_t *usb, packet_t *send, packet_t *recv)
{
    char key[300];
    if (usb == NULL || send == NULL || recv == NULL) return ERR_PARAM;
    if (send->command != COMMAND_GET) return ERR_OTHER;
    clear_oids(recv);
    recv->command = COMMAND_RESPONSE;
    for (int i = 0; i < send->count; i++) {
        snprintf(key, sizeof key, "oid.%s", send->oids[i].oid);
        set_value(add(recv, send->oids[i].oid), dev_get("printer", usb->printer, key));
    }
    return SUCCESS;
}

int CNWIDUS_GetOidCount(packet_t *p)
{
    return p ? p->count : 0;
}

int CNWIDUS_GetOid(packet_t *p, uint32_t index, oid_value_t **oid)
{
    if (p == NULL || index >= (uint32_t)p->count) return ERR_PARAM;
    *oid = &p->oids[index];
    return SUCCESS;
}

int CNWIDUS_OctetsToInt(packet_t *p, const octets_t *octets, intptr_t *value)
{
    long n = 0;
    if (octets == NULL || octets->len == 0 || octets->len > 4) return ERR_PARAM;
    n = (signed char)octets->ptr[0];
    for (uint32_t i = 1; i < octets->len; i++) n = (n << 8) | octets->ptr[i];
    *value = n;
    return SUCCESS;
}
