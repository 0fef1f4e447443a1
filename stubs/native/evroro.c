/*
 * Stand-in for evroro.dll (CNWNSCH_*: the printer search on the LAN), P/Invoked by the setup
 * wizard (SelnevelIJSetupNetEvroro) and the full-trust library (SelnevelIJSmartConnectFullTrustLibrary). A search reports the [printer] sections that have
 * an ip (CNWNSCH_Search) or an ipv6 (CNWNSCH_SearchByIpv6) - only the one with the given address
 * when an address is given - through the callback, and keeps them for CNWNSCH_EnumSearchInfo.
 * Keys read: ip, ipv6, mac, serial, model (else name), devicetype (4 = IJ, 3 = EP; default 4),
 * connection (wired 3, wireless 5, ap 6, direct 7, wiredap 8; default wireless) or mode (number),
 * deviceid, bonjour (else name), nic (default 1), samesegment (default 1).
 * Destroying an instance cancels its running searches and waits for them; a call on an instance
 * that is not live answers ERR_PARAM or does nothing.
 */
#include "stubutil.h"

enum { ERR_SUCCESS = 0, ERR_PARAM = -1 };

#pragma pack(push, 4)
typedef struct {
    int32_t nicIndex;
    char ip[46], mac[13], serial[65], model[256];
    int32_t deviceType, currentConnectMode;
    char deviceId[1024], bonjour[256];
    int32_t isUnicast, isSameSegment;
} search_info_t; /* TagSearchPrinterInfo */
#pragma pack(pop)

typedef void (*search_cb)(void *arg, search_info_t *info);

typedef struct instance {
    volatile int cancel;
    int n, running;
    struct instance *next;
    search_info_t *found;
    uint32_t settings[9];
    char community[64];
} instance_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t ended = PTHREAD_COND_INITIALIZER;
static instance_t *live;

/* The link to the instance in the live list (to NULL when it is not live); called under the lock. */
static instance_t **live_link(void *instance)
{
    instance_t **p = &live;
    while (*p && *p != instance) p = &(*p)->next;
    return p;
}

static void copy(char *dst, size_t cap, const char *src)
{
    snprintf(dst, cap, "%s", src ? src : "");
}

/* Current connect mode of the printer (the values of CnwiimmModeType). */
static int printer_mode(int i)
{
    static const char *names[] = { "wired", "wireless", "ap", "direct", "wiredap" };
    static const int modes[] = { 3, 5, 6, 7, 8 };
    const char *c = dev_get("printer", i, "connection");
    if (dev_get("printer", i, "mode")) return (int)dev_get_int("printer", i, "mode", 5);
    for (int k = 0; c && k < 5; k++) if (strcasecmp(c, names[k]) == 0) return modes[k];
    return 5;
}

void *CNWNSCH_CreateInstance(void)
{
    instance_t *in = calloc(1, sizeof *in);
    copy(in->community, sizeof in->community, "public");
    pthread_mutex_lock(&lock);
    in->next = live;
    live = in;
    pthread_mutex_unlock(&lock);
    return in;
}

void *CNWNSCH_DestroyInstance(void *instance)
{
    instance_t **p, *in;
    pthread_mutex_lock(&lock);
    if ((in = *(p = live_link(instance)))) {
        *p = in->next;
        in->cancel = 1;
        while (in->running) pthread_cond_wait(&ended, &lock);
        free(in->found);
        free(in);
    }
    pthread_mutex_unlock(&lock);
    return NULL;
}

int CNWNSCH_OptSetting(void *instance, int flag, uint32_t value)
{
    instance_t *in;
    if (flag < 1 || flag > 8 || flag == 2) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    if ((in = *live_link(instance))) in->settings[flag] = value;
    pthread_mutex_unlock(&lock);
    return in ? ERR_SUCCESS : ERR_PARAM;
}

int CNWNSCH_SetCommunityName(void *instance, const char *name)
{
    instance_t *in;
    if (!name) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    if ((in = *live_link(instance))) copy(in->community, sizeof in->community, name);
    pthread_mutex_unlock(&lock);
    return in ? ERR_SUCCESS : ERR_PARAM;
}

int CNWNSCH_SetCommunityNameByFile(void *instance)
{
    instance_t *in;
    pthread_mutex_lock(&lock);
    in = *live_link(instance);
    pthread_mutex_unlock(&lock);
    return in ? ERR_SUCCESS : ERR_PARAM;
}

static int search(void *instance, const char *address, search_cb cb, void *arg, const char *family)
{
    int n = dev_count("printer");
    instance_t *in;
    pthread_mutex_lock(&lock);
    if ((in = *live_link(instance))) { in->cancel = 0; in->running++; }
    pthread_mutex_unlock(&lock);
    if (!in) return ERR_PARAM;
    for (int i = 0; i < n && !in->cancel; i++) {
        const char *ip = dev_get("printer", i, family);
        const char *name = dev_get("printer", i, "name");
        search_info_t info;
        if (!ip || (address && *address && strcasecmp(address, ip) != 0)) continue;
        memset(&info, 0, sizeof info);
        info.nicIndex = (int32_t)dev_get_int("printer", i, "nic", 1);
        copy(info.ip, sizeof info.ip, ip);
        copy(info.mac, sizeof info.mac, dev_get("printer", i, "mac"));
        copy(info.serial, sizeof info.serial, dev_get("printer", i, "serial"));
        copy(info.model, sizeof info.model, dev_get("printer", i, "model") ? dev_get("printer", i, "model") : name);
        info.deviceType = (int32_t)dev_get_int("printer", i, "devicetype", 4);
        info.currentConnectMode = printer_mode(i);
        copy(info.deviceId, sizeof info.deviceId, dev_get("printer", i, "deviceid"));
        copy(info.bonjour, sizeof info.bonjour, dev_get("printer", i, "bonjour") ? dev_get("printer", i, "bonjour") : name);
        info.isUnicast = address && *address;
        info.isSameSegment = (int32_t)dev_get_int("printer", i, "samesegment", 1);
        pthread_mutex_lock(&lock);
        in->found = realloc(in->found, sizeof *in->found * (in->n + 1));
        in->found[in->n++] = info;
        pthread_mutex_unlock(&lock);
        if (cb) cb(arg, &info);
    }
    pthread_mutex_lock(&lock);
    if (--in->running == 0) pthread_cond_broadcast(&ended);
    pthread_mutex_unlock(&lock);
    return ERR_SUCCESS;
}

int CNWNSCH_Search(void *instance, const char *ipv4Address, search_cb cb, void *arg)
{
    return search(instance, ipv4Address, cb, arg, "ip");
}

int CNWNSCH_SearchByIpv6(void *instance, const char *ipv6Address, search_cb cb, void *arg)
{
    return search(instance, ipv6Address, cb, arg, "ipv6");
}

void CNWNSCH_CancelSearch(void *instance)
{
    instance_t *in;
    pthread_mutex_lock(&lock);
    if ((in = *live_link(instance))) in->cancel = 1;
    pthread_mutex_unlock(&lock);
}

int CNWNSCH_EnumSearchInfo(void *instance, void *list, uint32_t *ioSize)
{
    instance_t *in;
    uint32_t need;
    int result = ERR_SUCCESS;
    if (!ioSize) return ERR_PARAM;
    pthread_mutex_lock(&lock);
    if (!(in = *live_link(instance))) { pthread_mutex_unlock(&lock); return ERR_PARAM; }
    need = (uint32_t)(in->n * sizeof(search_info_t));
    if (!list || *ioSize < need) result = need ? ERR_PARAM : ERR_SUCCESS;
    else memcpy(list, in->found, need);
    *ioSize = need;
    pthread_mutex_unlock(&lock);
    return result;
}
