/*
 * Stand-in for cnwwapi.dll (CNWWAPI_*: the Windows functions the setup wizard uses), P/Invoked by
 * the wizard (SelnevelIJSetupNetCnwwapi). Done for real here: processes (/bin/sh -c), folders,
 * INI files, internet shortcuts, the system time. Kept in the state file: registry values,
 * proxy credentials, firewall exceptions, the default printer, test prints (of the queues
 * cnwiimm created). From the description: adapters ([nic] with an ip: index, name, description,
 * wlan, ssid, connected (default 1), gateway), ports (the printers' USB ports, besides the queues'
 * ports), [proxy] user/password/save (what the proxy dialog answers; no section = cancelled),
 * [pc] browser, internet (1), osdefaultprinter (1), locationdenied (0), locationdeniedother (0).
 * Results of process creation: 0 success, -1 other, -2 parameter, -4 timeout.
 */
#define _GNU_SOURCE
#include "stubutil.h"

#include <ctype.h>
#include <errno.h>
#include <spawn.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

extern char **environ;

enum { WAPI_SUCCESS = 0, WAPI_OTHER = -1, WAPI_PARAM = -2, WAPI_TIMEOUT = -4 };

typedef struct {
    uint32_t nicIndex;
    int32_t isConnect, connectMode;
    uint16_t description[256], friendlyName[256], gateway[46];
} nicinfo_t; /* TagNicInfo */

static const char *hkeys[] = { "HKCR", "HKCC", "HKCU", "HKLM", "HKPD", "HKU" };

/* UTF-8 copy of a UTF-16 argument with '\' as '/' (paths); buf of cap bytes. */
static char *path_arg(char *buf, size_t cap, const uint16_t *s)
{
    u16_to_utf8(buf, cap, s);
    for (char *c = buf; *c; c++) if (*c == '\\') *c = '/';
    return buf;
}

static uint16_t *give(const char *s) { return u16_dup(s); }

void CNWWAPI_Free(void *memory) { free(memory); }

int CNWWAPI_CreateProcess(const uint16_t *cmdLine, const uint16_t *currentDir, uint32_t *exitCode, uint32_t timeout, int kind)
{
    char cmd[8192], dir[4096];
    char *argv[] = { "sh", "-c", cmd, NULL };
    posix_spawn_file_actions_t actions;
    pid_t pid;
    int status, rc;
    (void)kind;
    if (exitCode) *exitCode = 0;
    if (!cmdLine || !cmdLine[0]) return WAPI_PARAM;
    u16_to_utf8(cmd, sizeof cmd, cmdLine);
    posix_spawn_file_actions_init(&actions);
    if (currentDir && currentDir[0]) posix_spawn_file_actions_addchdir_np(&actions, path_arg(dir, sizeof dir, currentDir));
    rc = posix_spawn(&pid, "/bin/sh", &actions, NULL, argv, environ);
    posix_spawn_file_actions_destroy(&actions);
    if (rc != 0) return WAPI_OTHER;
    for (uint64_t waited = 0;; waited += 10) {
        pid_t r = waitpid(pid, &status, WNOHANG);
        if (r == pid) break;
        if (r < 0) return WAPI_OTHER;
        if (timeout != 0xFFFFFFFFu && waited >= timeout) return WAPI_TIMEOUT;
        usleep(10000);
    }
    if (exitCode) *exitCode = WIFEXITED(status) ? (uint32_t)WEXITSTATUS(status) : 1;
    return WAPI_SUCCESS;
}

/* --- registry: state area "registry", key "HKxx|subkey|entry" (lower case), value "type:hex" --- */

static int reg_key(char *out, size_t cap, int hkey, const uint16_t *subKey, const uint16_t *entry)
{
    char sub[2048], name[512];
    if (hkey < 0 || hkey > 5 || !subKey) return 0;
    u16_to_utf8(sub, sizeof sub, subKey);
    u16_to_utf8(name, sizeof name, entry);
    snprintf(out, cap, "%s|%s|%s", hkeys[hkey], sub, name);
    for (char *c = out; *c; c++) *c = (char)tolower((unsigned char)*c);
    return 1;
}

int CNWWAPI_CreateRegKey(int hkey, const uint16_t *subKey)
{
    char key[2600];
    char *v;
    if (!reg_key(key, sizeof key, hkey, subKey, NULL)) return 0;
    if ((v = state_get("registry", key)) != NULL) { free(v); return 1; }
    return state_set("registry", key, "");
}

int CNWWAPI_IsExistsRegKey(int hkey, const uint16_t *subKey)
{
    char key[2600], **keys;
    int n, found = 0;
    if (!reg_key(key, sizeof key, hkey, subKey, NULL)) return 0;
    n = state_keys("registry", &keys);
    for (int i = 0; i < n && !found; i++) found = strncmp(keys[i], key, strlen(key) - 1) == 0 && keys[i][strlen(key) - 1] && strchr("|\\", keys[i][strlen(key) - 1]);
    free_keys(keys, n);
    return found;
}

int CNWWAPI_SetRegValue(int hkey, const uint16_t *subKey, const uint16_t *entry, int type, const uint8_t *data, int size)
{
    char key[2600];
    sbuf_t v = { 0 };
    int ok;
    if (!reg_key(key, sizeof key, hkey, subKey, entry) || !entry || size < 0 || (size && !data)) return 0;
    CNWWAPI_CreateRegKey(hkey, subKey);
    sb_add(&v, "%d:", type);
    for (int i = 0; i < size; i++) sb_add(&v, "%02x", data[i]);
    ok = state_set("registry", key, v.s);
    free(v.s);
    return ok;
}

int CNWWAPI_GetRegValue(int hkey, const uint16_t *subKey, const uint16_t *entry, int *type, uint8_t **data, int *size)
{
    char key[2600], *v, *hex;
    size_t n;
    if (!type || !data || !size || !entry || !reg_key(key, sizeof key, hkey, subKey, entry)) return 0;
    if ((v = state_get("registry", key)) == NULL || (hex = strchr(v, ':')) == NULL) { free(v); return 0; }
    *type = atoi(v);
    n = strlen(++hex) / 2;
    *data = malloc(n ? n : 1);
    for (size_t i = 0; i < n; i++) { unsigned b; sscanf(hex + i * 2, "%2x", &b); (*data)[i] = (uint8_t)b; }
    *size = (int)n;
    free(v);
    return 1;
}

int CNWWAPI_DeleteRegKey(int hkey, const uint16_t *subKey)
{
    char key[2600];
    if (!CNWWAPI_IsExistsRegKey(hkey, subKey) || !reg_key(key, sizeof key, hkey, subKey, NULL)) return 0;
    state_remove_prefix("registry", key);
    key[strlen(key) - 1] = '\\';
    state_remove_prefix("registry", key);
    return 1;
}

int CNWWAPI_SHDeleteValue(int hkey, const uint16_t *subKey, const uint16_t *value)
{
    char key[2600], *v;
    if (!value || !reg_key(key, sizeof key, hkey, subKey, value) || (v = state_get("registry", key)) == NULL) return 0;
    free(v);
    return state_set("registry", key, NULL);
}

/* --- proxy credentials: state area "proxy", value "user\x1fpassword" --- */

static int split_credential(const char *v, uint16_t **user, uint16_t **password)
{
    const char *sep = v ? strchr(v, '\x1f') : NULL;
    char name[512];
    if (!sep) return 0;
    snprintf(name, sizeof name, "%.*s", (int)(sep - v), v);
    *user = give(name);
    *password = give(sep + 1);
    return 1;
}

int CNWWAPI_ReadProxy(const uint16_t *target, uint16_t **user, uint16_t **password)
{
    char key[512], *v;
    int ok;
    *user = *password = NULL;
    if (!target) return 0;
    u16_to_utf8(key, sizeof key, target);
    v = state_get("proxy", key);
    ok = split_credential(v, user, password);
    free(v);
    return ok;
}

int CNWWAPI_WriteProxy(const uint16_t *target, const uint16_t *user, const uint16_t *password)
{
    char key[512], u[512], p[512], v[1100];
    if (!target || !user || !password) return 0;
    u16_to_utf8(key, sizeof key, target);
    u16_to_utf8(u, sizeof u, user);
    u16_to_utf8(p, sizeof p, password);
    snprintf(v, sizeof v, "%s\x1f%s", u, p);
    return state_set("proxy", key, v);
}

int CNWWAPI_DeleteProxy(const uint16_t *target)
{
    char key[512], *v;
    if (!target) return 0;
    u16_to_utf8(key, sizeof key, target);
    if ((v = state_get("proxy", key)) == NULL) return 0;
    free(v);
    return state_set("proxy", key, NULL);
}

int CNWWAPI_ShowUIInputProxy(void *hWnd, const uint16_t *caption, const uint16_t *message, uint16_t **user, uint16_t **password, int *isSave)
{
    (void)hWnd; (void)caption; (void)message;
    *user = *password = NULL;
    if (dev_count("proxy") == 0) return 0;
    *user = give(dev_get("proxy", 0, "user") ? dev_get("proxy", 0, "user") : "");
    *password = give(dev_get("proxy", 0, "password") ? dev_get("proxy", 0, "password") : "");
    if (isSave && dev_get("proxy", 0, "save")) *isSave = dev_get_int("proxy", 0, "save", 0) != 0;
    return 1;
}

/* --- firewall exceptions: state area "firewall", key program path --- */

int CNWWAPI_AddFirewallSetting(const uint16_t *path, const uint16_t *name, int profile, const uint16_t *description)
{
    char p[4096], n[512];
    (void)profile; (void)description;
    if (!path || !name) return 0;
    return state_set("firewall", path_arg(p, sizeof p, path), u16_to_utf8(n, sizeof n, name));
}

int CNWWAPI_RemoveFirewallSetting(const uint16_t *path, const uint16_t *name)
{
    char p[4096], *v;
    (void)name;
    if (!path || (v = state_get("firewall", path_arg(p, sizeof p, path))) == NULL) return 0;
    free(v);
    return state_set("firewall", p, NULL);
}

/* --- printers: the queues of cnwiimm (state area "queue") --- */

static int queue_exists(const uint16_t *name, char *buf, size_t cap)
{
    char *v;
    if (!name) return 0;
    u16_to_utf8(buf, cap, name);
    if ((v = state_get("queue", buf)) == NULL) return 0;
    free(v);
    return 1;
}

int CNWWAPI_GetDefaultPrinter(uint16_t **printerName)
{
    char *v = state_get("printer", "default");
    *printerName = v ? give(v) : NULL;
    free(v);
    return *printerName != NULL;
}

int CNWWAPI_SetDefaultPrinter(const uint16_t *printerName)
{
    char name[512];
    return queue_exists(printerName, name, sizeof name) && state_set("printer", "default", name);
}

int CNWWAPI_TestPrint(const uint16_t *printerName)
{
    char name[512], count[32], *v;
    if (!queue_exists(printerName, name, sizeof name)) return 0;
    v = state_get("testprint", name);
    snprintf(count, sizeof count, "%d", v ? atoi(v) + 1 : 1);
    free(v);
    return state_set("testprint", name, count);
}

int CNWWAPI_IsEnableOSDefaultPrinterFuncStatus(void) { return dev_get_int("pc", 0, "osdefaultprinter", 1) != 0; }

int CNWWAPI_EnumPorts(uint16_t **portNames)
{
    sbuf_t b = { 0 };
    char **keys;
    int n = dev_count("printer");
    sb_add(&b, "LPT1:,COM1:,FILE:");
    for (int i = 0; i < n; i++) if (usb_port(i)) sb_add(&b, ",%s", usb_port(i));
    n = state_keys("port", &keys);
    for (int i = 0; i < n; i++) sb_add(&b, ",%s", keys[i]);
    free_keys(keys, n);
    *portNames = give(b.s);
    free(b.s);
    return 1;
}

/* --- files --- */

int CNWWAPI_CreateDirectory(const uint16_t *folderPath)
{
    char path[4096];
    if (!folderPath || !folderPath[0]) return 0;
    path_arg(path, sizeof path, folderPath);
    for (char *c = path + 1; *c; c++) {
        if (*c != '/') continue;
        *c = '\0';
        mkdir(path, 0755);
        *c = '/';
    }
    return mkdir(path, 0755) == 0 || errno == EEXIST;
}

int CNWWAPI_CreateInternetShortcut(const uint16_t *fullPath, const uint16_t *url)
{
    char path[4096], u[4096];
    FILE *f;
    if (!fullPath || !url || (f = fopen(path_arg(path, sizeof path, fullPath), "w")) == NULL) return 0;
    fprintf(f, "[InternetShortcut]\r\nURL=%s\r\n", u16_to_utf8(u, sizeof u, url));
    return fclose(f) == 0;
}

int CNWWAPI_CreateLink(const uint16_t *destPath, const uint16_t *linkURL, int isNeedUpdate, int isCreateDesktop)
{
    char path[4096];
    (void)isCreateDesktop;
    if (destPath && !isNeedUpdate && access(path_arg(path, sizeof path, destPath), F_OK) == 0) return 1;
    return CNWWAPI_CreateInternetShortcut(destPath, linkURL);
}

int CNWWAPI_GetStringFromINI(const uint16_t *iniPath, const uint16_t *section, const uint16_t *key, uint16_t **value)
{
    char path[4096], sec[256], k[256], line[4096];
    int in = 0;
    FILE *f;
    *value = NULL;
    if (!iniPath || !section || !key || (f = fopen(path_arg(path, sizeof path, iniPath), "r")) == NULL) return 0;
    u16_to_utf8(sec, sizeof sec, section);
    u16_to_utf8(k, sizeof k, key);
    if (k[0] && k[strlen(k) - 1] == '=') k[strlen(k) - 1] = '\0';
    while (!*value && fgets(line, sizeof line, f)) {
        char *s = line, *e = line + strlen(line), *eq;
        while (*s == ' ' || *s == '\t') s++;
        while (e > s && (e[-1] == '\n' || e[-1] == '\r' || e[-1] == ' ')) *--e = '\0';
        if (*s == '[') { in = strlen(s) == strlen(sec) + 2 && strncasecmp(s + 1, sec, strlen(sec)) == 0; continue; }
        if (!in || (eq = strchr(s, '=')) == NULL) continue;
        for (e = eq; e > s && e[-1] == ' '; e--) {}
        if ((size_t)(e - s) == strlen(k) && strncasecmp(s, k, strlen(k)) == 0) {
            for (s = eq + 1; *s == ' '; s++) {}
            *value = give(s);
        }
    }
    fclose(f);
    return *value != NULL;
}

/* --- this PC --- */

int CNWWAPI_GetAdaptersInfo(nicinfo_t *list, int *count)
{
    int n = dev_count("nic"), k = 0;
    if (!count) return 0;
    for (int i = 0; i < n; i++) {
        const char *name = dev_get("nic", i, "name");
        char ssid[64];
        nicinfo_t *a;
        if (!dev_get("nic", i, "ip")) continue;
        if (list && k >= *count) break;
        if (list) {
            int wlan = dev_get_int("nic", i, "wlan", 0) != 0;
            a = &list[k];
            memset(a, 0, sizeof *a);
            a->nicIndex = (uint32_t)dev_get_int("nic", i, "index", i + 1);
            a->isConnect = wlan ? *nic_ssid(i, ssid, sizeof ssid) != '\0' : dev_get_int("nic", i, "connected", 1) != 0;
            a->connectMode = wlan ? 2 : 1;
            u16_from_utf8(a->description, 256, dev_get("nic", i, "description") ? dev_get("nic", i, "description") : name);
            u16_from_utf8(a->friendlyName, 256, name);
            u16_from_utf8(a->gateway, 46, dev_get("nic", i, "gateway"));
        }
        k++;
    }
    *count = k;
    return 1;
}

int CNWWAPI_GetDefaultBrowserPath(uint16_t **path)
{
    const char *browser = dev_get("pc", 0, "browser");
    *path = browser ? give(browser) : NULL;
    return browser != NULL;
}

int CNWWAPI_GetSystemTimeAsFileTime(uint64_t *fileTime)
{
    struct timespec ts;
    if (!fileTime || clock_gettime(CLOCK_REALTIME, &ts) != 0) return 0;
    *fileTime = (uint64_t)ts.tv_sec * 10000000u + (uint64_t)ts.tv_nsec / 100u + 116444736000000000ull;
    return 1;
}

int CNWWAPI_IsInternetEnabled(void) { return dev_get_int("pc", 0, "internet", 1) != 0; }

int CNWWAPI_IsDeniedLocationService(int forOtherProcess)
{
    return dev_get_int("pc", 0, forOtherProcess ? "locationdeniedother" : "locationdenied", 0) != 0;
}
