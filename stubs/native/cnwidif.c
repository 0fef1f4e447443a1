/*
 * Stand-in for cnwidif.dll (CNWIDIF_*: this PC's network interfaces and Wi-Fi connections),
 * P/Invoked by the setup wizard (SelnevelIJSetupNetCnwidif) and the full-trust library (006).
 * Interfaces are the [nic] sections, access points the [ap] sections, stored Wi-Fi keys the
 * [profile] sections. Connecting and disconnecting change the interface's SSID in the state file.
 * [nic]: index (default position + 1), mac, enabled (1), ip, mask, gateway, dhcp (1), ipv6,
 *        wlan (0), power (1), ssid (connected SSID), channel, bluetooth (0).
 * [ap]: ssid, bssid, channel, rssi, noise, signal (0-100; else from rssi), security
 *       (none|wep|wpa|wpa3), password (needed to connect when set), nic (the one interface that
 *       sees it; default every Wi-Fi interface).
 * [profile]: ssid, key, wepkeypid, nic.
 * Ping answers 1 for the address of a [printer] (ip or ipv6) or of a [nic].
 * Passwords come back as UTF-16; lists and strings belong to the instance until it is destroyed.
 */
#include "stubutil.h"

enum { ERR_SUCCESS = 0, ERR_PARAM = -1, ERR_OTHER = -2 };

typedef struct { char *ip, *mask; uint8_t dhcp; } ipv4addr_t;
typedef struct { char *ip; uint8_t dhcp; } ipv4router_t;
typedef struct { char *ip; uint32_t prefix; } ipv6addr_t;
typedef struct { char *ip; } ipv6router_t;

typedef struct {
    uint32_t ifIndex;
    char *mac;
    uint8_t isEnable, isIpv4Enable, isDhcpv4Enable;
    uint32_t ipv4AddressCount;
    ipv4addr_t *ipv4AddressList;
    uint32_t ipv4RouterCount;
    ipv4router_t *ipv4RouterList;
    uint8_t isIpv6Enable;
    uint32_t ipv6AddressCount;
    ipv6addr_t *ipv6AddressList;
    uint32_t ipv6RouterCount;
    ipv6router_t *ipv6RouterList;
    uint8_t isWlan, isPowerOnWlan, isConnectWlan;
    uint8_t *connectSsid;
    uint32_t connectChannel;
    uint8_t isBluetooth;
} ifinfo_t; /* TagIfInfo */

typedef struct {
    uint8_t *ssid;
    char *bssid;
    uint32_t channel;
    int32_t rssi, noise;
} apinfo_t; /* TagApInfo */

typedef struct {
    int n;
    void **blocks;
    uint32_t timeouts[5];
} instance_t;

/* Memory handed out by the instance, freed with it. */
static void *keep(instance_t *in, size_t size)
{
    void *p = calloc(1, size ? size : 1);
    in->blocks = realloc(in->blocks, sizeof(void *) * (in->n + 1));
    in->blocks[in->n++] = p;
    return p;
}

static char *keep_str(instance_t *in, const char *s)
{
    char *p = keep(in, strlen(s ? s : "") + 1);
    strcpy(p, s ? s : "");
    return p;
}

static uint8_t *keep_ssid(instance_t *in, const char *s)
{
    uint8_t *p = keep(in, 33);
    size_t len = strlen(s ? s : "");
    memcpy(p, s ? s : "", len > 32 ? 32 : len);
    return p;
}

/* The SSID argument: UTF-8, NUL-terminated, at most 32 bytes; "" for none. */
static void ssid_arg(const uint8_t *ssid, char out[33])
{
    int i = 0;
    while (ssid && i < 32 && ssid[i]) { out[i] = (char)ssid[i]; i++; }
    out[i] = '\0';
}

/* Whether the i-th [ap] is seen by the interface ifIndex and (when given) has the SSID. */
static int ap_matches(int i, uint32_t ifIndex, const char *ssid)
{
    const char *s = dev_get("ap", i, "ssid");
    int nic = nic_by_index(ifIndex);
    if (nic < 0 || !dev_get_int("nic", nic, "wlan", 0)) return 0;
    if (dev_get("ap", i, "nic") && (uint32_t)dev_get_int("ap", i, "nic", 0) != ifIndex) return 0;
    return !*ssid || (s && strcmp(s, ssid) == 0);
}

void *CNWIDIF_CreateInstance(void)
{
    return calloc(1, sizeof(instance_t));
}

void CNWIDIF_DestroyInstance(void *instance)
{
    instance_t *in = instance;
    if (!in) return;
    for (int i = 0; i < in->n; i++) free(in->blocks[i]);
    free(in->blocks);
    free(in);
}

int CNWIDIF_SetTimeout(void *instance, uint32_t ms, int type)
{
    if (!instance || type < 1 || type > 4) return ERR_PARAM;
    ((instance_t *)instance)->timeouts[type] = ms;
    return ERR_SUCCESS;
}

int CNWIDIF_GetIfInfo(void *instance, ifinfo_t **out)
{
    instance_t *in = instance;
    int n = dev_count("nic");
    ifinfo_t *list;
    if (!in || !out) return ERR_PARAM;
    *out = list = keep(in, sizeof *list * n);
    for (int i = 0; i < n; i++) {
        ifinfo_t *f = &list[i];
        char ssid[64];
        const char *ip = dev_get("nic", i, "ip"), *gw = dev_get("nic", i, "gateway"), *ip6 = dev_get("nic", i, "ipv6");
        f->ifIndex = (uint32_t)dev_get_int("nic", i, "index", i + 1);
        f->mac = keep_str(in, dev_get("nic", i, "mac"));
        f->isEnable = (uint8_t)dev_get_int("nic", i, "enabled", 1);
        f->isDhcpv4Enable = (uint8_t)dev_get_int("nic", i, "dhcp", 1);
        f->isIpv4Enable = ip != NULL;
        if (ip) {
            f->ipv4AddressCount = 1;
            f->ipv4AddressList = keep(in, sizeof(ipv4addr_t));
            f->ipv4AddressList->ip = keep_str(in, ip);
            f->ipv4AddressList->mask = keep_str(in, dev_get("nic", i, "mask") ? dev_get("nic", i, "mask") : "255.255.255.0");
            f->ipv4AddressList->dhcp = f->isDhcpv4Enable;
        }
        if (gw) {
            f->ipv4RouterCount = 1;
            f->ipv4RouterList = keep(in, sizeof(ipv4router_t));
            f->ipv4RouterList->ip = keep_str(in, gw);
            f->ipv4RouterList->dhcp = f->isDhcpv4Enable;
        }
        f->isIpv6Enable = ip6 != NULL;
        if (ip6) {
            f->ipv6AddressCount = 1;
            f->ipv6AddressList = keep(in, sizeof(ipv6addr_t));
            f->ipv6AddressList->ip = keep_str(in, ip6);
            f->ipv6AddressList->prefix = 64;
        }
        f->isWlan = (uint8_t)dev_get_int("nic", i, "wlan", 0);
        f->isPowerOnWlan = f->isWlan && dev_get_int("nic", i, "power", 1);
        nic_ssid(i, ssid, sizeof ssid);
        f->isConnectWlan = f->isWlan && *ssid;
        f->connectSsid = keep_ssid(in, f->isConnectWlan ? ssid : "");
        f->connectChannel = (uint32_t)dev_get_int("nic", i, "channel", 0);
        f->isBluetooth = (uint8_t)dev_get_int("nic", i, "bluetooth", 0);
    }
    return n;
}

int CNWIDIF_GetApInfo(void *instance, uint32_t ifIndex, const uint8_t *ssidArg, apinfo_t **out)
{
    instance_t *in = instance;
    int n = dev_count("ap"), count = 0;
    char ssid[33];
    if (!in || !out) return ERR_PARAM;
    ssid_arg(ssidArg, ssid);
    *out = keep(in, sizeof(apinfo_t) * n);
    for (int i = 0; i < n; i++) {
        apinfo_t *a = &(*out)[count];
        if (!ap_matches(i, ifIndex, ssid)) continue;
        a->ssid = keep_ssid(in, dev_get("ap", i, "ssid"));
        a->bssid = keep_str(in, dev_get("ap", i, "bssid"));
        a->channel = (uint32_t)dev_get_int("ap", i, "channel", 1);
        a->rssi = (int32_t)dev_get_int("ap", i, "rssi", -50);
        a->noise = (int32_t)dev_get_int("ap", i, "noise", -95);
        count++;
    }
    return count;
}

static int ap_ints(instance_t *in, uint32_t ifIndex, const uint8_t *ssidArg, int32_t **out, int quality)
{
    int n = dev_count("ap"), count = 0;
    char ssid[33];
    if (!in || !out) return ERR_PARAM;
    ssid_arg(ssidArg, ssid);
    *out = keep(in, sizeof(int32_t) * n);
    for (int i = 0; i < n; i++) {
        if (!ap_matches(i, ifIndex, ssid)) continue;
        if (quality) {
            long q = 2 * (dev_get_int("ap", i, "rssi", -50) + 100);
            (*out)[count++] = (int32_t)dev_get_int("ap", i, "signal", q < 0 ? 0 : q > 100 ? 100 : q);
        } else {
            const char *s = dev_get("ap", i, "security");
            (*out)[count++] = !s || strcasecmp(s, "none") == 0 ? 1 : strcasecmp(s, "wep") == 0 ? 2
                : strcasecmp(s, "wpa") == 0 ? 3 : strcasecmp(s, "wpa3") == 0 ? 5 : 4;
        }
    }
    return count;
}

int CNWIDIF_GetSecurity(void *instance, uint32_t ifIndex, const uint8_t *ssid, int32_t **out)
{
    return ap_ints(instance, ifIndex, ssid, out, 0);
}

int CNWIDIF_GetSignalQuality(void *instance, uint32_t ifIndex, const uint8_t *ssid, int32_t **out)
{
    return ap_ints(instance, ifIndex, ssid, out, 1);
}

static int password(instance_t *in, uint32_t ifIndex, const uint8_t *ssidArg, uint16_t **out, int32_t *keyIndex)
{
    int n = dev_count("profile");
    char ssid[33];
    if (!in || !out) return ERR_PARAM;
    ssid_arg(ssidArg, ssid);
    for (int i = 0; i < n; i++) {
        const char *s = dev_get("profile", i, "ssid");
        uint16_t *key;
        if (!s || strcmp(s, ssid) != 0 || (dev_get("profile", i, "nic") && (uint32_t)dev_get_int("profile", i, "nic", 0) != ifIndex)) continue;
        key = u16_dup(dev_get("profile", i, "key") ? dev_get("profile", i, "key") : "");
        *out = keep(in, (u16_len(key) + 1) * 2);
        memcpy(*out, key, (u16_len(key) + 1) * 2);
        free(key);
        if (keyIndex) *keyIndex = (int32_t)dev_get_int("profile", i, "wepkeypid", 1);
        return ERR_SUCCESS;
    }
    return ERR_OTHER;
}

int CNWIDIF_GetPassword(void *instance, uint32_t ifIndex, const uint8_t *ssid, uint16_t **out)
{
    return password(instance, ifIndex, ssid, out, NULL);
}

int CNWIDIF_GetWepPassword(void *instance, uint32_t ifIndex, const uint8_t *ssid, uint16_t **out, int32_t *keyIndex)
{
    return password(instance, ifIndex, ssid, out, keyIndex);
}

int CNWIDIF_ConnectAp(void *instance, uint32_t ifIndex, const uint8_t *ssidArg, const char *bssid, const char *pass, int isTemporary)
{
    int n = dev_count("ap");
    char ssid[33], key[16];
    (void)isTemporary;
    if (!instance || nic_by_index(ifIndex) < 0) return ERR_PARAM;
    ssid_arg(ssidArg, ssid);
    for (int i = 0; i < n; i++) {
        const char *b = dev_get("ap", i, "bssid"), *p = dev_get("ap", i, "password");
        if (!*ssid || !ap_matches(i, ifIndex, ssid)) continue;
        if (bssid && *bssid && b && strcasecmp(b, bssid) != 0) continue;
        if (p && *p && (!pass || strcmp(p, pass) != 0)) return ERR_OTHER;
        snprintf(key, sizeof key, "%u", ifIndex);
        state_set("wlan", key, ssid);
        return ERR_SUCCESS;
    }
    return ERR_OTHER;
}

int CNWIDIF_DisconnectAp(void *instance, uint32_t ifIndex)
{
    char key[16];
    if (!instance || nic_by_index(ifIndex) < 0) return ERR_PARAM;
    snprintf(key, sizeof key, "%u", ifIndex);
    state_set("wlan", key, "");
    return ERR_SUCCESS;
}

static int nic_call(void *instance, uint32_t ifIndex)
{
    return instance && nic_by_index(ifIndex) >= 0 ? ERR_SUCCESS : ERR_PARAM;
}

int CNWIDIF_DhcpV4LeaseObtain(void *instance, uint32_t ifIndex) { return nic_call(instance, ifIndex); }
int CNWIDIF_EnableDhcpV4(void *instance, uint32_t ifIndex) { return nic_call(instance, ifIndex); }
int CNWIDIF_BackupIpv4ManualAddress(void *instance, uint32_t ifIndex) { return nic_call(instance, ifIndex); }
int CNWIDIF_RestoreIpv4ManualAddress(void *instance, uint32_t ifIndex) { return nic_call(instance, ifIndex); }
int CNWIDIF_DisableNetworkLocationWizard(void *instance) { return instance ? ERR_SUCCESS : ERR_PARAM; }
int CNWIDIF_RestoreNetworkLocationWizard(void *instance) { return instance ? ERR_SUCCESS : ERR_PARAM; }

int CNWIDIF_Ping(void *instance, const char *ip)
{
    int n = dev_count("nic");
    if (!instance || !ip) return 0;
    if (printer_by_ip(ip) >= 0) return 1;
    for (int i = 0; i < n; i++) {
        const char *v = dev_get("nic", i, "ip");
        if (v && strcmp(v, ip) == 0) return 1;
    }
    return 0;
}
