/*
 * Stand-in for cnwidcs.dll / cnwidcs6.dll (SNMP v1/v3 packets and exchanges with one printer),
 * P/Invoked by the setup wizard (SelnevelIJSetupNetCnwidcs) and the full-trust library (SelnevelIJSmartConnectFullTrustLibrary).
 * A request goes to the [printer] whose ip (or ipv6) is the comm instance's send address; none
 * gives CNWIDCS_ERROR_CODE_RECV_TIMEOUT. The printer answers each OID from its key
 * "oid.<oid>" (value "int:<n>" = INTEGER, "hex:<bytes>" = OCTET STRING of those bytes, other
 * text = OCTET STRING of the text, "int:hex:<bytes>" = INTEGER of those content bytes); an OID it
 * lacks is noSuchObject (0x80), or NULL (5) with error status noSuchName in SNMPv1. A GetNextRequest
 * answers the printer's first OID after the one asked (in OID order), and past its last one
 * endOfMibView (0x82), or that NULL in SNMPv1. A SetRequest stores its values for the printer (state file).
 * With a "community" key the printer answers v1 requests only under that community name.
 * An SNMPv3 request on a comm instance that CNWIDCS_SetUsm gave no user fails (ERR_OTHER): the printer knows no such user.
 * The SNMPv3 passwords given to CNWIDCS_SetUsm are not read (the two programs pass them differently).
 */
#include "stubutil.h"

enum { ERR_SUCCESS = 0, ERR_PARAM = -1, ERR_OTHER = -2, ERR_SNMP_VERSION = -3, ERR_RECV_TIMEOUT = -5 };
enum { SYNTAX_INT = 2, SYNTAX_OCTETS = 4, SYNTAX_NULL = 5, SYNTAX_NOSUCHOBJECT = 0x80, SYNTAX_ENDOFMIBVIEW = 0x82 };
enum { PDU_GET = 0xA0, PDU_GETNEXT = 0xA1, PDU_RESPONSE = 0xA2, PDU_SET = 0xA3 };

typedef struct { uint32_t len; uint8_t *ptr; } octets_t;              /* TagSnmpOctets */
typedef struct { char *oid; uint8_t syntax; octets_t value; } oidval_t; /* TagSnmpOidValue */
typedef struct { char *send; char *host; uint32_t nic; } ipinfo_t;      /* TagIpAddressInfo */

typedef struct {
    int version, msgid, reqid, reportable, status, index, nvars, nconv;
    uint8_t command;
    char command_text[4]; /* the PDU type as the callers of GetCommand read it: text (hex digits, "A0") */
    char community[256];
    oidval_t *vars;
    octets_t **conv;
} packet_t;

typedef struct {
    char send[64], host[64], user[64];
    uint32_t nic, timeout, ttl;
    int auth, discovered;
} comm_t;

static void clear_vars(packet_t *p)
{
    for (int i = 0; i < p->nvars; i++) { free(p->vars[i].oid); free(p->vars[i].value.ptr); }
    free(p->vars);
    p->vars = NULL;
    p->nvars = 0;
}

static void add_var(packet_t *p, const char *oid, uint8_t syntax, const uint8_t *data, uint32_t len)
{
    oidval_t *v;
    p->vars = realloc(p->vars, sizeof *p->vars * (p->nvars + 1));
    v = &p->vars[p->nvars++];
    memset(v, 0, sizeof *v); /* SelnevelIJSmartConnectFullTrustLibrary reads the syntax as a 32-bit int: the padding after it must be 0 */
    v->oid = strdup(oid ? oid : "");
    v->syntax = syntax;
    v->value.len = len;
    v->value.ptr = len ? malloc(len) : NULL;
    if (len) memcpy(v->value.ptr, data, len);
}

/* Minimal two's complement big-endian bytes of n (BER INTEGER contents). */
static uint32_t int_bytes(long n, uint8_t out[8])
{
    uint8_t b[8];
    int i = 0, start;
    for (int k = 7; k >= 0; k--) b[7 - k] = (uint8_t)((unsigned long)n >> (k * 8));
    for (start = 0; start < 7; start++) {
        if (!((b[start] == 0x00 && !(b[start + 1] & 0x80)) || (b[start] == 0xFF && (b[start + 1] & 0x80)))) break;
    }
    for (int k = start; k < 8; k++) out[i++] = b[k];
    return (uint32_t)i;
}

static int hexval(char c)
{
    return c >= '0' && c <= '9' ? c - '0' : (c | 0x20) >= 'a' && (c | 0x20) <= 'f' ? (c | 0x20) - 'a' + 10 : -1;
}

/* Adds the value text of the description ("int:", "hex:", "int:hex:" or text) as a variable. */
static void add_value(packet_t *p, const char *oid, const char *text)
{
    uint8_t buf[8];
    int is_int = strncmp(text, "int:", 4) == 0;
    const char *hex = strncmp(text + (is_int ? 4 : 0), "hex:", 4) == 0 ? text + (is_int ? 8 : 4) : NULL;
    if (hex) {
        size_t n = strlen(hex) / 2;
        uint8_t *bytes = malloc(n + 1);
        for (size_t i = 0; i < n; i++) bytes[i] = (uint8_t)(hexval(hex[i * 2]) * 16 + hexval(hex[i * 2 + 1]));
        add_var(p, oid, is_int ? SYNTAX_INT : SYNTAX_OCTETS, bytes, (uint32_t)n);
        free(bytes);
    } else if (is_int) {
        add_var(p, oid, SYNTAX_INT, buf, int_bytes(strtol(text + 4, NULL, 0), buf));
    } else {
        add_var(p, oid, SYNTAX_OCTETS, (const uint8_t *)text, (uint32_t)strlen(text));
    }
}

static long octets_value(const octets_t *o, int is_signed)
{
    long v = (is_signed && o->len && (o->ptr[0] & 0x80)) ? -1 : 0;
    for (uint32_t i = 0; i < o->len; i++) v = (long)(((unsigned long)v << 8) | o->ptr[i]);
    return v;
}

void *CNWIDCS_CreatePacket(int snmpVersion)
{
    packet_t *p;
    if (snmpVersion < 1 || snmpVersion > 3) return NULL;
    p = calloc(1, sizeof *p);
    p->version = snmpVersion;
    return p;
}

void CNWIDCS_DestroyPacket(void *packet)
{
    packet_t *p = packet;
    if (!p) return;
    clear_vars(p);
    for (int i = 0; i < p->nconv; i++) { free(p->conv[i]->ptr); free(p->conv[i]); }
    free(p->conv);
    free(p);
}

int CNWIDCS_SetCommunityName(void *packet, const char *name)
{
    if (!packet || !name) return ERR_PARAM;
    snprintf(((packet_t *)packet)->community, sizeof ((packet_t *)packet)->community, "%s", name);
    return ERR_SUCCESS;
}

int CNWIDCS_SetMsgId(void *packet, int id) { if (!packet) return ERR_PARAM; ((packet_t *)packet)->msgid = id; return ERR_SUCCESS; }
int CNWIDCS_SetRequestId(void *packet, int id) { if (!packet) return ERR_PARAM; ((packet_t *)packet)->reqid = id; return ERR_SUCCESS; }
int CNWIDCS_SetCommand(void *packet, uint8_t command) { if (!packet) return ERR_PARAM; ((packet_t *)packet)->command = command; return ERR_SUCCESS; }
int CNWIDCS_EnableReportableFlag(void *packet, int enable) { if (!packet) return ERR_PARAM; ((packet_t *)packet)->reportable = enable; return ERR_SUCCESS; }
int CNWIDCS_SetContextName(void *packet, const char *name) { return packet && name ? ERR_SUCCESS : ERR_PARAM; }

int CNWIDCS_GetMsgId(void *packet, intptr_t *out) { if (!packet || !out) return ERR_PARAM; *out = ((packet_t *)packet)->msgid; return ERR_SUCCESS; }
int CNWIDCS_GetCommand(void *packet, intptr_t *out)
{
    packet_t *p = packet;
    if (!p || !out) return ERR_PARAM;
    snprintf(p->command_text, sizeof p->command_text, "%02X", p->command);
    *out = (intptr_t)p->command_text;
    return ERR_SUCCESS;
}
int CNWIDCS_GetRequestId(void *packet, intptr_t *out) { if (!packet || !out) return ERR_PARAM; *out = ((packet_t *)packet)->reqid; return ERR_SUCCESS; }
int CNWIDCS_GetErrorStatus(void *packet, intptr_t *out) { if (!packet || !out) return ERR_PARAM; *out = ((packet_t *)packet)->status; return ERR_SUCCESS; }
int CNWIDCS_GetErrorIndex(void *packet, intptr_t *out) { if (!packet || !out) return ERR_PARAM; *out = ((packet_t *)packet)->index; return ERR_SUCCESS; }

int CNWIDCS_AddOid(void *packet, const oidval_t *oid)
{
    if (!packet || !oid || !oid->oid) return ERR_PARAM;
    add_var(packet, oid->oid, oid->syntax, oid->value.ptr, oid->value.ptr ? oid->value.len : 0);
    return ERR_SUCCESS;
}

int CNWIDCS_GetOidCount(void *packet) { return packet ? ((packet_t *)packet)->nvars : 0; }

int CNWIDCS_GetOid(void *packet, unsigned index, oidval_t **out)
{
    packet_t *p = packet;
    if (!p || !out || index >= (unsigned)p->nvars) return ERR_PARAM;
    *out = &p->vars[index];
    return ERR_SUCCESS;
}

int CNWIDCS_OctetsToInt(void *packet, const octets_t *octets, int32_t *out)
{
    (void)packet;
    if (!octets || !out || octets->len == 0 || octets->len > 4 || !octets->ptr) return ERR_PARAM;
    *out = (int32_t)octets_value(octets, 1);
    return ERR_SUCCESS;
}

int CNWIDCS_OctetsToUnsignedInt(void *packet, const octets_t *octets, uint32_t *out)
{
    (void)packet;
    if (!octets || !out || octets->len == 0 || octets->len > 5 || !octets->ptr) return ERR_PARAM;
    *out = (uint32_t)octets_value(octets, 0);
    return ERR_SUCCESS;
}

static int to_octets(void *packet, long value, octets_t **out)
{
    packet_t *p = packet;
    octets_t *o;
    uint8_t buf[8];
    if (!p || !out) return ERR_PARAM;
    o = calloc(1, sizeof *o);
    o->len = int_bytes(value, buf);
    o->ptr = malloc(o->len);
    memcpy(o->ptr, buf, o->len);
    p->conv = realloc(p->conv, sizeof *p->conv * (p->nconv + 1));
    p->conv[p->nconv++] = o;
    *out = o;
    return ERR_SUCCESS;
}

int CNWIDCS_IntToOctets(void *packet, int value, octets_t **out) { return to_octets(packet, value, out); }
int CNWIDCS_UnsignedIntToOctets(void *packet, unsigned value, octets_t **out) { return to_octets(packet, (long)value, out); }

void *CNWIDCS_CreateCommInstance(const ipinfo_t *info)
{
    comm_t *c;
    if (!info || !info->send) return NULL;
    c = calloc(1, sizeof *c);
    snprintf(c->send, sizeof c->send, "%s", info->send);
    snprintf(c->host, sizeof c->host, "%s", info->host ? info->host : "");
    c->nic = info->nic;
    c->ttl = 1;
    return c;
}

void CNWIDCS_DestroyCommInstance(void *comm) { free(comm); }
int CNWIDCS_SetCommTimeOut(void *comm, unsigned ms) { if (!comm) return ERR_PARAM; ((comm_t *)comm)->timeout = ms < 100 ? 100 : ms; return ERR_SUCCESS; }
int CNWIDCS_SetMulticastTtl(void *comm, unsigned ttl) { if (!comm) return ERR_PARAM; ((comm_t *)comm)->ttl = ttl > 255 ? 1 : ttl; return ERR_SUCCESS; }

int CNWIDCS_SetUsm(void *comm, const char *user, int authAlg)
{
    comm_t *c = comm;
    if (!c || !user) return ERR_PARAM;
    snprintf(c->user, sizeof c->user, "%s", user);
    c->auth = authAlg;
    return ERR_SUCCESS;
}

int CNWIDCS_DiscoveryV3(void *comm)
{
    comm_t *c = comm;
    if (!c) return ERR_PARAM;
    if (printer_by_ip(c->send) < 0) return ERR_RECV_TIMEOUT;
    c->discovered = 1;
    return ERR_SUCCESS;
}

/* Compares two OIDs number by number: below 0 when a comes first. */
static int oid_cmp(const char *a, const char *b)
{
    while (*a && *b) {
        char *end_a, *end_b;
        unsigned long x = strtoul(a, &end_a, 10), y = strtoul(b, &end_b, 10);
        if (x != y) return x < y ? -1 : 1;
        a = *end_a ? end_a + 1 : end_a;
        b = *end_b ? end_b + 1 : end_b;
    }
    return (*a != 0) - (*b != 0);
}

/* The printer's first OID after oid, among its description's "oid.<oid>" keys and the values set on it
   (malloc'd), or NULL past its last one. */
static char *next_oid(int printer, const char *area, const char *oid)
{
    char **set, *next = NULL;
    int nset = state_keys(area, &set), ndesc = dev_key_count("printer", printer);
    for (int i = 0; i < ndesc + nset; i++) {
        const char *key = i < ndesc ? dev_key_at("printer", printer, i) : set[i - ndesc];
        if (i < ndesc && strncmp(key, "oid.", 4) != 0) continue;
        if (i < ndesc) key += 4;
        if (oid_cmp(key, oid) > 0 && (!next || oid_cmp(key, next) < 0)) { free(next); next = strdup(key); }
    }
    free_keys(set, nset);
    return next;
}

int CNWIDCS_Comm(void *comm, void *sendPacket, void *recvPacket)
{
    comm_t *c = comm;
    packet_t *s = sendPacket, *r = recvPacket;
    const char *community;
    char area[96], key[300];
    int printer;
    if (!c || !s || !r) return ERR_PARAM;
    if (r->version != s->version) return ERR_SNMP_VERSION;
    if ((printer = printer_by_ip(c->send)) < 0) return ERR_RECV_TIMEOUT;
    community = dev_get("printer", printer, "community");
    if (s->version != 3 && community && strcmp(community, s->community) != 0) return ERR_RECV_TIMEOUT;
    if (s->version == 3 && !c->user[0]) return ERR_OTHER;

    snprintf(area, sizeof area, "snmp %s", c->send);
    clear_vars(r);
    r->command = PDU_RESPONSE;
    r->msgid = s->msgid;
    r->reqid = s->reqid;
    r->status = r->index = 0;
    for (int i = 0; i < s->nvars; i++) {
        oidval_t *v = &s->vars[i];
        char *next = s->command == PDU_GETNEXT ? next_oid(printer, area, v->oid) : NULL;
        const char *name = next ? next : v->oid, *text;
        char *stored;
        if (s->command == PDU_SET) {
            sbuf_t b = { 0 };
            if (v->syntax == SYNTAX_INT) sb_add(&b, "int:%ld", octets_value(&v->value, 1));
            else { sb_add(&b, "hex:"); for (uint32_t k = 0; k < v->value.len; k++) sb_add(&b, "%02X", v->value.ptr[k]); }
            state_set(area, v->oid, b.s);
            free(b.s);
        }
        snprintf(key, sizeof key, "oid.%s", name);
        stored = state_get(area, name);
        text = s->command == PDU_GETNEXT && !next ? NULL : stored ? stored : dev_get("printer", printer, key);
        if (text) {
            add_value(r, name, text);
        } else if (s->version == 1) {
            add_var(r, v->oid, SYNTAX_NULL, NULL, 0);
            if (r->status == 0) { r->status = 2; r->index = i + 1; }
        } else {
            add_var(r, v->oid, s->command == PDU_GETNEXT ? SYNTAX_ENDOFMIBVIEW : SYNTAX_NOSUCHOBJECT, NULL, 0);
        }
        free(stored);
        free(next);
    }
    return ERR_SUCCESS;
}
