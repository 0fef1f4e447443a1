/*
 * Stand-in for cnwidss.dll (CNWIDSS_*: a printer's advanced settings, cableless setup, and this
 * PC's network interfaces, access points and Wi-Fi profiles), P/Invoked by the setup wizard (SelnevelIJSetupNetCnwidss).
 * Records go as UTF-16 text, "Name=value" lines, records separated by an empty line.
 * A printer's settings are its keys "cnwidss.<Name>" (the names of the ICnwidssSetup* members,
 * e.g. cnwidss.Dot11InfraSupportFrequencyBand=3, cnwidss.Dot11SupportInfoData=hex:0004...),
 * overlaid by what SetInfo and ExecuteCablelessSetup stored (state file). A printer in cableless
 * setup mode has the key cls.ssid: ConnectCLS to that SSID connects the interface to it (state)
 * and gives the printer's ip; DisConnectCLS returns the interface to its earlier SSID.
 * [nic], [ap] and [profile] as for cnwidif, plus: [nic] name, dns, phy, auth, enc, signal;
 * [ap] phy, auth, enc, frequency; [profile] name, auth, enc, passphrase (1), keysize.
 * The profile keys are readable by an administrator only ([session] admin=1|0; default: euid 0).
 * Results: 0 OK, -1 failed (no such printer), -5 not supported.
 */
#include "stubutil.h"

#include <unistd.h>

enum { DSS_OK = 0, DSS_FAIL = -1 };

static uint16_t *give(sbuf_t *b)
{
    uint16_t *t = u16_dup(b->s ? b->s : "");
    free(b->s);
    return t;
}

static int printer_of(const uint16_t *ip16, char *ip, size_t cap)
{
    u16_to_utf8(ip, cap, ip16);
    return printer_by_ip(ip);
}

static const char *get(const char *kind, int i, const char *key, const char *def)
{
    const char *v = dev_get(kind, i, key);
    return v ? v : def;
}

/* Stores the "Name=value" lines of text as settings of the printer with the ip. */
static void store(const char *ip, const uint16_t *text)
{
    char *t = u8_dup(text), *line, *save = NULL, area[96];
    snprintf(area, sizeof area, "cnwidss %s", ip);
    for (line = t ? strtok_r(t, "\n", &save) : NULL; line; line = strtok_r(NULL, "\n", &save)) {
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq = '\0';
        state_set(area, line, eq + 1);
    }
    free(t);
}

void CNWIDSS_FreeText(void *text) { free(text); }

int CNWIDSS_OptSetting(int flag, uint32_t info) { (void)flag; (void)info; return DSS_OK; }

int CNWIDSS_GetInfo(const uint16_t *ip16, const uint16_t *mac, uint32_t nic, int isIpv6, const uint16_t *infoName, uint16_t **text)
{
    char ip[64], area[96], **keys;
    int printer = printer_of(ip16, ip, sizeof ip), n;
    sbuf_t b = { 0 };
    (void)mac; (void)nic; (void)isIpv6; (void)infoName;
    *text = NULL;
    if (printer < 0) return DSS_FAIL;
    for (int k = 0; k < dev_key_count("printer", printer); k++) {
        const char *key = dev_key_at("printer", printer, k);
        if (strncmp(key, "cnwidss.", 8) == 0) sb_add(&b, "%s=%s\n", key + 8, dev_value_at("printer", printer, k));
    }
    snprintf(area, sizeof area, "cnwidss %s", ip);
    n = state_keys(area, &keys);
    for (int k = 0; k < n; k++) {
        char *v = state_get(area, keys[k]);
        sb_add(&b, "%s=%s\n", keys[k], v ? v : "");
        free(v);
    }
    free_keys(keys, n);
    *text = give(&b);
    return DSS_OK;
}

int CNWIDSS_SetInfo(const uint16_t *ip16, const uint16_t *mac, int mode, const uint16_t *infoName, const uint16_t *text, uint32_t nic, int isIpv6)
{
    char ip[64];
    (void)mac; (void)mode; (void)infoName; (void)nic; (void)isIpv6;
    if (printer_of(ip16, ip, sizeof ip) < 0) return DSS_FAIL;
    store(ip, text);
    return DSS_OK;
}

int CNWIDSS_GetApSearchInfoList(const uint16_t *ip16, const uint16_t *mac, uint32_t count, uint32_t nic, int isIpv6, uint16_t **text)
{
    char ip[64];
    int n = dev_count("ap");
    sbuf_t b = { 0 };
    (void)mac; (void)nic; (void)isIpv6;
    *text = NULL;
    if (printer_of(ip16, ip, sizeof ip) < 0) return DSS_FAIL;
    for (int i = 0; i < n && (uint32_t)i < count; i++) {
        sb_add(&b, "Dot11APSearchResultPhyType=%s\nDot11APSearchResultSsid=%s\nDot11APSearchResultChannel=%s\n",
               get("ap", i, "phy", "0"), get("ap", i, "ssid", ""), get("ap", i, "channel", "1"));
        sb_add(&b, "Dot11APSearchResultSignalLevel=%s\nDot11APSearchResultBssidStr=%s\nDot11APSearchResultEncryption=%s\nDot11APSearchResultAuthentication=%s\n\n",
               get("ap", i, "signal", "0"), get("ap", i, "bssid", ""), get("ap", i, "enc", "0"), get("ap", i, "auth", "0"));
    }
    *text = give(&b);
    return DSS_OK;
}

int CNWIDSS_ApSearchExecuteWithParams(const uint16_t *ip16, const uint16_t *mac, const uint16_t *ssid, const uint16_t *bssid, int channel, int band, uint32_t nic, int isIpv6)
{
    char ip[64];
    (void)mac; (void)ssid; (void)bssid; (void)channel; (void)band; (void)nic; (void)isIpv6;
    return printer_of(ip16, ip, sizeof ip) < 0 ? DSS_FAIL : DSS_OK;
}

int CNWIDSS_ConnectCLS(int nicIndex, const uint16_t *ssid16, const uint16_t *bssid, int withoutDhcpChange, uint16_t **ipAddress)
{
    char ssid[64], key[16], previous[64];
    int printer, nic = nic_by_index((unsigned)nicIndex);
    (void)bssid; (void)withoutDhcpChange;
    *ipAddress = NULL;
    u16_to_utf8(ssid, sizeof ssid, ssid16);
    if (nic < 0 || (printer = printer_by("cls.ssid", ssid)) < 0) return DSS_FAIL;
    snprintf(key, sizeof key, "%d", nicIndex);
    state_set("clsprev", key, nic_ssid(nic, previous, sizeof previous));
    state_set("wlan", key, ssid);
    *ipAddress = u16_dup(get("printer", printer, "ip", ""));
    return DSS_OK;
}

int CNWIDSS_DisConnectCLS(const uint16_t *clsConnectInfo, int withoutDhcpChange)
{
    char **keys, *info = u8_dup(clsConnectInfo), *ssid = info ? strstr(info, "Ssid=") : NULL;
    int n = state_keys("clsprev", &keys);
    (void)withoutDhcpChange;
    if (ssid) { ssid += 5; ssid[strcspn(ssid, "\n")] = '\0'; }
    for (int i = 0; i < n; i++) {
        char *previous = state_get("clsprev", keys[i]);
        state_set("wlan", keys[i], ssid ? ssid : previous ? previous : "");
        state_set("clsprev", keys[i], NULL);
        free(previous);
    }
    free_keys(keys, n);
    free(info);
    return DSS_OK;
}

int CNWIDSS_ExecuteCablelessSetup(int nicIndex, const uint16_t *ssid16, const uint16_t *bssid, int type, const uint16_t *infraInfo)
{
    char ssid[64];
    int printer;
    (void)nicIndex; (void)bssid; (void)type;
    u16_to_utf8(ssid, sizeof ssid, ssid16);
    if ((printer = printer_by("cls.ssid", ssid)) < 0 || !dev_get("printer", printer, "ip")) return DSS_FAIL;
    store(dev_get("printer", printer, "ip"), infraInfo);
    return DSS_OK;
}

int CNWIDSS_EnumNicInfo(uint16_t **text)
{
    int n = dev_count("nic");
    sbuf_t b = { 0 };
    for (int i = 0; i < n; i++) {
        char ssid[64];
        int wlan = dev_get_int("nic", i, "wlan", 0) != 0;
        nic_ssid(i, ssid, sizeof ssid);
        sb_add(&b, "FriendlyName=%s\nNicIndex=%ld\nMacAddressStr=%s\nIsv4Dhcp=%ld\nIsV4Preferred=1\n",
               get("nic", i, "name", ""), dev_get_int("nic", i, "index", i + 1), get("nic", i, "mac", ""), dev_get_int("nic", i, "dhcp", 1));
        sb_add(&b, "Ipv4AddressStr=%s\nIpv4NetMaskAddressStr=%s\nIpv4RouterAddressStr=%s\nIpv4DnsAddressStr=%s\nIpv6AddressStr=%s\n",
               get("nic", i, "ip", ""), get("nic", i, "mask", "255.255.255.0"), get("nic", i, "gateway", ""), get("nic", i, "dns", ""), get("nic", i, "ipv6", ""));
        sb_add(&b, "IsWlan=%d\nIsConnectWlan=%d\nDot11Ssid=%s\nDot11PhyType=%s\nDot11SignalLevel=%s\nDot11Authentication=%s\nDot11Encryption=%s\nDot11Channel=%s\n\n",
               wlan, wlan && *ssid, wlan ? ssid : "", get("nic", i, "phy", "0"), get("nic", i, "signal", "0"),
               get("nic", i, "auth", "0"), get("nic", i, "enc", "0"), get("nic", i, "channel", "0"));
    }
    *text = give(&b);
    return n;
}

int CNWIDSS_ScanAps(uint32_t timeout, uint32_t pollingWaitTime)
{
    int n = dev_count("nic");
    (void)timeout; (void)pollingWaitTime;
    for (int i = 0; i < n; i++) if (dev_get_int("nic", i, "wlan", 0)) return 1;
    return 0;
}

int CNWIDSS_EnumApInfo(uint16_t **text)
{
    int n = dev_count("ap"), nics = dev_count("nic"), wlan = 0;
    sbuf_t b = { 0 };
    for (int i = 0; i < nics && !wlan; i++) if (dev_get_int("nic", i, "wlan", 0)) wlan = (int)dev_get_int("nic", i, "index", i + 1);
    for (int i = 0; i < n; i++) {
        sb_add(&b, "HostNicIndex=%ld\nDot11Ssid=%s\nDot11Bssid=%s\nDot11PhyType=%s\nDot11SignalLevel=%s\n",
               dev_get_int("ap", i, "nic", wlan), get("ap", i, "ssid", ""), get("ap", i, "bssid", ""), get("ap", i, "phy", "0"), get("ap", i, "signal", "0"));
        sb_add(&b, "Dot11Authentication=%s\nDot11Encryption=%s\nDot11Channel=%s\nDot11Frequency=%s\n\n",
               get("ap", i, "auth", "0"), get("ap", i, "enc", "0"), get("ap", i, "channel", "1"), get("ap", i, "frequency", "0"));
    }
    *text = give(&b);
    return n;
}

int CNWIDSS_EnumProfileInfo(int kind, uint16_t **text)
{
    int n = dev_count("profile");
    sbuf_t b = { 0 };
    *text = NULL;
    if (kind == 1 && !(dev_get("session", 0, "admin") ? dev_get_int("session", 0, "admin", 0) != 0 : geteuid() == 0)) return -1;
    for (int i = 0; i < n; i++) {
        const char *key = kind == 2 ? "" : get("profile", i, "key", "");
        sb_add(&b, "HostNicIndex=%s\nProfileName=%s\nDot11Ssid=%s\nDot11Authentication=%s\nDot11Encryption=%s\n",
               get("profile", i, "nic", "0"), get("profile", i, "name", get("profile", i, "ssid", "")), get("profile", i, "ssid", ""),
               get("profile", i, "auth", "0"), get("profile", i, "enc", "0"));
        sb_add(&b, "Dot11Key=%s\nDot11EncryptKey=\nIsPassPhrase=%s\nDot11KeySize=%ld\nDot11WepKeyPid=%s\n\n",
               key, get("profile", i, "passphrase", "1"), dev_get_int("profile", i, "keysize", (long)strlen(key)), get("profile", i, "wepkeypid", "0"));
    }
    *text = give(&b);
    return n;
}

int CNWIDSS_Ping(const uint16_t *ip16)
{
    char ip[64];
    return printer_of(ip16, ip, sizeof ip) >= 0;
}

int CNWIDSS_SaveConnectInfo(const uint16_t *ip16, const uint16_t *mac, const uint16_t *serial, const uint16_t *model, uint32_t nic, int isIpv6)
{
    char ip[64], m[64], s[128], mo[256], v[512];
    (void)isIpv6;
    u16_to_utf8(ip, sizeof ip, ip16);
    u16_to_utf8(m, sizeof m, mac);
    u16_to_utf8(s, sizeof s, serial);
    u16_to_utf8(mo, sizeof mo, model);
    snprintf(v, sizeof v, "%s|%s|%s|%u", m, s, mo, nic);
    return ip[0] && state_set("connectinfo", ip, v) ? DSS_OK : DSS_FAIL;
}

int CNWIDSS_GetSetupVersion(const uint16_t *model16)
{
    char model[256];
    int printer;
    u16_to_utf8(model, sizeof model, model16);
    printer = printer_by("model", model);
    return printer < 0 ? -1 : (int)dev_get_int("printer", printer, "setupversion", 1);
}
