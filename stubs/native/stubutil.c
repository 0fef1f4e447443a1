/* Helpers shared by the DLL stand-ins (see stubutil.h). */
#include "stubutil.h"

#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <fcntl.h>
#include <sys/file.h>
#include <unistd.h>

void sb_add(sbuf_t *b, const char *fmt, ...)
{
    va_list ap;
    int len;
    va_start(ap, fmt);
    len = vsnprintf(NULL, 0, fmt, ap);
    va_end(ap);
    if (b->n + len + 1 > b->cap) {
        b->cap = (b->n + len + 1) * 2;
        b->s = realloc(b->s, b->cap);
    }
    va_start(ap, fmt);
    vsnprintf(b->s + b->n, len + 1, fmt, ap);
    va_end(ap);
    b->n += len;
}

uint16_t *u16_dup(const char *utf8)
{
    size_t cap;
    uint16_t *s;
    if (utf8 == NULL) return NULL;
    cap = strlen(utf8) + 1;
    s = malloc(cap * sizeof *s);
    u16_from_utf8(s, cap, utf8);
    return s;
}

char *u8_dup(const uint16_t *s)
{
    size_t cap;
    char *r;
    if (s == NULL) return NULL;
    cap = u16_len(s) * 3 + 1;
    r = malloc(cap);
    return u16_to_utf8(r, cap, s);
}

int printer_by_ip(const char *ip)
{
    int n = dev_count("printer");
    if (ip == NULL || *ip == '\0') return -1;
    for (int i = 0; i < n; i++) {
        const char *v4 = dev_get("printer", i, "ip"), *v6 = dev_get("printer", i, "ipv6");
        if ((v4 && strcmp(v4, ip) == 0) || (v6 && strcasecmp(v6, ip) == 0)) return i;
    }
    return -1;
}

int printer_by(const char *key, const char *value)
{
    int n = dev_count("printer");
    for (int i = 0; value && i < n; i++) {
        const char *v = dev_get("printer", i, key);
        if (v && strcasecmp(v, value) == 0) return i;
    }
    return -1;
}

/* --- state file: lines "area\tkey\tvalue" --- */

static pthread_mutex_t state_lock = PTHREAD_MUTEX_INITIALIZER;

typedef struct {
    int n;
    char **area, **key, **value;
} entries_t;

static FILE *state_open(int *fd)
{
    const char *devices = getenv("SELNEVEL_DEVICES");
    char path[4200];
    if (devices == NULL || *devices == '\0') return NULL;
    snprintf(path, sizeof path, "%s.state", devices);
    *fd = open(path, O_RDWR | O_CREAT, 0644);
    if (*fd < 0) return NULL;
    flock(*fd, LOCK_EX);
    return fdopen(*fd, "r+");
}

static void state_read(FILE *f, entries_t *e)
{
    char line[16384];
    memset(e, 0, sizeof *e);
    rewind(f);
    while (fgets(line, sizeof line, f)) {
        char *t1 = strchr(line, '\t'), *t2, *nl;
        if (!t1 || !(t2 = strchr(t1 + 1, '\t'))) continue;
        if ((nl = strchr(t2 + 1, '\n')) != NULL) *nl = '\0';
        *t1 = *t2 = '\0';
        e->area = realloc(e->area, sizeof(char *) * (e->n + 1));
        e->key = realloc(e->key, sizeof(char *) * (e->n + 1));
        e->value = realloc(e->value, sizeof(char *) * (e->n + 1));
        e->area[e->n] = strdup(line);
        e->key[e->n] = strdup(t1 + 1);
        e->value[e->n++] = strdup(t2 + 1);
    }
}

static void state_write(FILE *f, int fd, entries_t *e)
{
    rewind(f);
    for (int i = 0; i < e->n; i++) {
        if (e->area[i]) fprintf(f, "%s\t%s\t%s\n", e->area[i], e->key[i], e->value[i]);
    }
    fflush(f);
    if (ftruncate(fd, ftell(f)) != 0) { /* the next read stops at the last full line */ }
}

static void state_free(entries_t *e)
{
    for (int i = 0; i < e->n; i++) { free(e->area[i]); free(e->key[i]); free(e->value[i]); }
    free(e->area); free(e->key); free(e->value);
}

static void state_close(FILE *f, int fd)
{
    flock(fd, LOCK_UN);
    fclose(f);
}

char *state_get(const char *area, const char *key)
{
    int fd;
    FILE *f;
    entries_t e;
    char *r = NULL;
    pthread_mutex_lock(&state_lock);
    if ((f = state_open(&fd)) != NULL) {
        state_read(f, &e);
        for (int i = 0; i < e.n; i++) {
            if (strcmp(e.area[i], area) == 0 && strcmp(e.key[i], key) == 0) { r = strdup(e.value[i]); }
        }
        state_free(&e);
        state_close(f, fd);
    }
    pthread_mutex_unlock(&state_lock);
    return r;
}

static int state_change(const char *area, const char *key, const char *value, int prefix)
{
    int fd, found = 0;
    FILE *f;
    entries_t e;
    pthread_mutex_lock(&state_lock);
    if ((f = state_open(&fd)) == NULL) {
        pthread_mutex_unlock(&state_lock);
        return 0;
    }
    state_read(f, &e);
    for (int i = 0; i < e.n; i++) {
        if (strcmp(e.area[i], area) != 0) continue;
        if (prefix ? strncmp(e.key[i], key, strlen(key)) == 0 : strcmp(e.key[i], key) == 0) {
            if (value && !found) {
                free(e.value[i]);
                e.value[i] = strdup(value);
                found = 1;
            } else {
                free(e.area[i]);
                e.area[i] = NULL;
            }
        }
    }
    if (value && !found) {
        e.area = realloc(e.area, sizeof(char *) * (e.n + 1));
        e.key = realloc(e.key, sizeof(char *) * (e.n + 1));
        e.value = realloc(e.value, sizeof(char *) * (e.n + 1));
        e.area[e.n] = strdup(area);
        e.key[e.n] = strdup(key);
        e.value[e.n++] = strdup(value);
    }
    state_write(f, fd, &e);
    state_free(&e);
    state_close(f, fd);
    pthread_mutex_unlock(&state_lock);
    return 1;
}

int state_set(const char *area, const char *key, const char *value)
{
    return state_change(area, key, value, 0);
}

void state_remove_prefix(const char *area, const char *prefix)
{
    state_change(area, prefix, NULL, 1);
}

int state_keys(const char *area, char ***keys)
{
    int fd, n = 0;
    FILE *f;
    entries_t e;
    *keys = NULL;
    pthread_mutex_lock(&state_lock);
    if ((f = state_open(&fd)) != NULL) {
        state_read(f, &e);
        for (int i = 0; i < e.n; i++) {
            if (strcmp(e.area[i], area) != 0) continue;
            *keys = realloc(*keys, sizeof(char *) * (n + 1));
            (*keys)[n++] = strdup(e.key[i]);
        }
        state_free(&e);
        state_close(f, fd);
    }
    pthread_mutex_unlock(&state_lock);
    return n;
}

void free_keys(char **keys, int n)
{
    for (int i = 0; i < n; i++) free(keys[i]);
    free(keys);
}

const char *nic_ssid(int index, char *buf, size_t cap)
{
    char key[32];
    char *v;
    snprintf(key, sizeof key, "%ld", dev_get_int("nic", index, "index", index + 1));
    if ((v = state_get("wlan", key)) != NULL) {
        snprintf(buf, cap, "%s", v);
        free(v);
    } else {
        snprintf(buf, cap, "%s", dev_get("nic", index, "ssid") ? dev_get("nic", index, "ssid") : "");
    }
    return buf;
}

int nic_by_index(unsigned ifindex)
{
    int n = dev_count("nic");
    for (int i = 0; i < n; i++) {
        if ((unsigned)dev_get_int("nic", i, "index", i + 1) == ifindex) return i;
    }
    return -1;
}

const char *usb_port(int index)
{
    const char *port = dev_get("printer", index, "port");
    return port && strncmp(port, "USB", 3) == 0 ? port : NULL;
}
