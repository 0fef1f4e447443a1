/*
 * Stand-in for cnwiimm.dll / cnwiimm6.dll (CNWIIMM_*: printer driver install, network port and
 * printer queue), which the setup wizard (SelnevelIJSetupNetCnwiimm) loads from the driver folder with kernel32's
 * LoadLibraryEx/GetProcAddress/FreeLibrary; those three are here too (the wizard's App.config
 * maps them): LoadLibraryEx gives this library for an existing file named cnwiimm.dll or
 * cnwiimm6.dll (Windows '\' separators taken as '/'), and fails like Windows for a missing file.
 * A driver installs for the instance's model when the driver folder exists. A network port is
 * named "IP_<address>"; without one, a connected USB printer of the model ([printer] with a port
 * named "USB...") gives its port. The queues created are kept in the state file (name, port, driver version from
 * the printer's key driverversion, default 3) and listed by CNWIIMM_ExecuteAfterInstallAndCreatePort;
 * a second queue of a model on another port is named "<model> (Copy n)".
 * Results: 0 Ok, -1 UnKnown. [pc] reboot=1 asks for a restart; the printer's key pnp gives the
 * plug and play type.
 */
#define _GNU_SOURCE
#include "stubutil.h"

#include <dlfcn.h>
#include <sys/stat.h>

enum { IMM_OK = 0, IMM_UNKNOWN = -1 };

typedef struct queue {
    struct queue *next;
    uint16_t *name, *port;
    uint64_t version;
} queue_t; /* TagPrinterFriendlyNameInfo */

typedef struct {
    char model[256], folder[4096], port[300];
    int mode;
    volatile int cancel;
    queue_t *queues;
} imm_t;

static void free_queues(imm_t *m)
{
    while (m->queues) {
        queue_t *q = m->queues;
        m->queues = q->next;
        free(q->name);
        free(q->port);
        free(q);
    }
}

static int installed(imm_t *m)
{
    char *v = state_get("driver", m->model);
    free(v);
    return v != NULL;
}

void *CNWIIMM_CreateInstance(const uint16_t *drvInstExePath, const uint16_t *model, int sendInfoAgree, int sendGAInfoAgree, uint32_t langId, const uint16_t *almId)
{
    imm_t *m;
    (void)sendInfoAgree; (void)sendGAInfoAgree; (void)langId; (void)almId;
    if (!model || !model[0]) return NULL;
    m = calloc(1, sizeof *m);
    u16_to_utf8(m->model, sizeof m->model, model);
    u16_to_utf8(m->folder, sizeof m->folder, drvInstExePath);
    for (char *c = m->folder; *c; c++) if (*c == '\\') *c = '/';
    return m;
}

void CNWIIMM_DestroyInstance(void *instance)
{
    if (!instance) return;
    free_queues(instance);
    free(instance);
}

int CNWIIMM_SetModeType(void *instance, int type)
{
    if (!instance) return IMM_UNKNOWN;
    ((imm_t *)instance)->mode = type;
    return IMM_OK;
}

int CNWIIMM_InstallDriver(void *instance)
{
    imm_t *m = instance;
    struct stat st;
    if (!m || m->cancel || stat(m->folder, &st) != 0 || !S_ISDIR(st.st_mode)) return IMM_UNKNOWN;
    return state_set("driver", m->model, m->folder) ? IMM_OK : IMM_UNKNOWN;
}

int CNWIIMM_CreateNetworkPort(void *instance, const char *ip, const uint16_t *hostName, const char *mac, int type, int unBlockFirewall)
{
    imm_t *m = instance;
    char address[256] = "";
    (void)mac; (void)type; (void)unBlockFirewall;
    if (!m || m->cancel) return IMM_UNKNOWN;
    if (ip && ip[0]) snprintf(address, sizeof address, "%s", ip);
    else u16_to_utf8(address, sizeof address, hostName);
    if (!address[0]) return IMM_UNKNOWN;
    snprintf(m->port, sizeof m->port, "IP_%s", address);
    return state_set("port", m->port, address) ? IMM_OK : IMM_UNKNOWN;
}

int CNWIIMM_InstallDriverAndCheckPortType(void *instance, const char *ip, const uint16_t *hostName, const char *mac, int type, int unBlockFirewall)
{
    int result = CNWIIMM_InstallDriver(instance);
    return result == IMM_OK ? CNWIIMM_CreateNetworkPort(instance, ip, hostName, mac, type, unBlockFirewall) : result;
}

int CNWIIMM_ExecuteAfterInstallAndCreatePort(void *instance, int connected, queue_t **infos)
{
    imm_t *m = instance;
    char **names, value[640], *v, *found = NULL;
    int n, copies = 0, printer = printer_by("model", m ? m->model : NULL);
    if (!m || !infos || m->cancel || !installed(m)) return IMM_UNKNOWN;
    *infos = NULL;
    if (printer < 0) printer = printer_by("name", m->model);
    if (!m->port[0] && connected && printer >= 0 && usb_port(printer)) {
        snprintf(m->port, sizeof m->port, "%s", usb_port(printer));
    }

    /* The queue of this model on this port, or a new one. */
    n = state_keys("queue", &names);
    for (int i = 0; i < n && m->port[0] && !found; i++) {
        if ((v = state_get("queue", names[i])) == NULL) continue;
        snprintf(value, sizeof value, "%s|%s|", m->model, m->port);
        if (strncmp(v, value, strlen(value)) == 0) found = strdup(names[i]);
        else if (strncmp(v, m->model, strlen(m->model)) == 0 && v[strlen(m->model)] == '|') copies++;
        free(v);
    }
    if (m->port[0] && !found) {
        char name[300];
        if (copies) snprintf(name, sizeof name, "%s (Copy %d)", m->model, copies);
        else snprintf(name, sizeof name, "%s", m->model);
        snprintf(value, sizeof value, "%s|%s|%llu", m->model, m->port,
                 (unsigned long long)(printer >= 0 ? dev_get_int("printer", printer, "driverversion", 3) : 3));
        state_set("queue", name, value);
        free_keys(names, n);
        n = state_keys("queue", &names);
    }
    free(found);

    /* Every queue of the model. */
    free_queues(m);
    for (int i = n - 1; i >= 0; i--) {
        char *port, *version;
        queue_t *q;
        if ((v = state_get("queue", names[i])) == NULL) continue;
        port = strchr(v, '|');
        version = port ? strchr(port + 1, '|') : NULL;
        if (port && version && (size_t)(port - v) == strlen(m->model) && strncmp(v, m->model, strlen(m->model)) == 0) {
            *version++ = '\0';
            q = calloc(1, sizeof *q);
            q->name = u16_dup(names[i]);
            q->port = u16_dup(port + 1);
            q->version = strtoull(version, NULL, 10);
            q->next = m->queues;
            m->queues = q;
        }
        free(v);
    }
    free_keys(names, n);
    *infos = m->queues;
    return IMM_OK;
}

int CNWIIMM_Cancel(void *instance)
{
    if (!instance) return IMM_UNKNOWN;
    ((imm_t *)instance)->cancel = 1;
    return IMM_OK;
}

int CNWIIMM_GetRebootInfo(void *instance, int *needReboot)
{
    if (!instance || !needReboot) return IMM_UNKNOWN;
    *needReboot = dev_count("pc") > 0 && dev_get_int("pc", 0, "reboot", 0) != 0;
    return IMM_OK;
}

int CNWIIMM_GetPlugAndPlayType(void *instance, int *pnpType)
{
    imm_t *m = instance;
    int printer;
    if (!m || !pnpType) return IMM_UNKNOWN;
    printer = printer_by("model", m->model);
    *pnpType = printer >= 0 ? (int)dev_get_int("printer", printer, "pnp", 0) : 0;
    return IMM_OK;
}

/* kernel32 */

void *LoadLibraryEx(const uint16_t *fileName, void *file, uint32_t flags)
{
    char path[4096], *base;
    struct stat st;
    Dl_info self;
    (void)file; (void)flags;
    if (!fileName) return NULL;
    u16_to_utf8(path, sizeof path, fileName);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    base = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
    if (stat(path, &st) != 0 || (strcasecmp(base, "cnwiimm.dll") != 0 && strcasecmp(base, "cnwiimm6.dll") != 0)) return NULL;
    if (!dladdr((void *)LoadLibraryEx, &self)) return NULL;
    return dlopen(self.dli_fname, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *procName)
{
    return module && procName ? dlsym(module, procName) : NULL;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}
