/* Stand-in support: reads the device description file (see devices.h). */
#include "devices.h"

#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef struct {
    char *kind;
    int nkeys;
    char **keys;
    char **values;
} section_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static section_t *sections;
static int nsections;
static char loaded_name[4096];
static time_t loaded_mtime;

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = '\0';
    return s;
}

/* Drops the loaded sections. Their strings stay allocated: a value handed out by dev_get may still be in use
   on another thread when the file is read again. */
static void clear(void)
{
    for (int i = 0; i < nsections; i++) {
        free(sections[i].keys);
        free(sections[i].values);
    }
    free(sections);
    sections = NULL;
    nsections = 0;
}

static void load(void)
{
    const char *name = getenv("SELNEVEL_DEVICES");
    struct stat st;
    FILE *f;
    char line[8192];

    if (name == NULL || stat(name, &st) != 0) {
        clear();
        loaded_name[0] = '\0';
        return;
    }
    if (strcmp(name, loaded_name) == 0 && st.st_mtime == loaded_mtime) {
        return;
    }
    clear();
    snprintf(loaded_name, sizeof loaded_name, "%s", name);
    loaded_mtime = st.st_mtime;
    if ((f = fopen(name, "r")) == NULL) {
        return;
    }
    while (fgets(line, sizeof line, f) != NULL) {
        char *s = trim(line), *eq;
        if (*s == '\0' || *s == '#') continue;
        if (*s == '[') {
            char *end = strchr(s, ']');
            if (end) *end = '\0';
            sections = realloc(sections, sizeof *sections * (nsections + 1));
            memset(&sections[nsections], 0, sizeof *sections);
            sections[nsections++].kind = strdup(trim(s + 1));
            continue;
        }
        if (nsections == 0 || (eq = strchr(s, '=')) == NULL) continue;
        *eq = '\0';
        {
            section_t *sec = &sections[nsections - 1];
            sec->keys = realloc(sec->keys, sizeof(char *) * (sec->nkeys + 1));
            sec->values = realloc(sec->values, sizeof(char *) * (sec->nkeys + 1));
            sec->keys[sec->nkeys] = strdup(trim(s));
            sec->values[sec->nkeys++] = strdup(trim(eq + 1));
        }
    }
    fclose(f);
}

static section_t *find_section(const char *kind, int index)
{
    for (int i = 0; i < nsections; i++) {
        if (strcmp(sections[i].kind, kind) == 0 && index-- == 0) return &sections[i];
    }
    return NULL;
}

int dev_count(const char *kind)
{
    int n = 0;
    pthread_mutex_lock(&lock);
    load();
    for (int i = 0; i < nsections; i++) n += strcmp(sections[i].kind, kind) == 0;
    pthread_mutex_unlock(&lock);
    return n;
}

const char *dev_get(const char *kind, int index, const char *key)
{
    const char *v = NULL;
    section_t *sec;
    pthread_mutex_lock(&lock);
    load();
    if ((sec = find_section(kind, index)) != NULL) {
        for (int k = 0; k < sec->nkeys; k++) {
            if (strcmp(sec->keys[k], key) == 0) { v = sec->values[k]; break; }
        }
    }
    pthread_mutex_unlock(&lock);
    return v;
}

long dev_get_int(const char *kind, int index, const char *key, long def)
{
    const char *v = dev_get(kind, index, key);
    return v ? strtol(v, NULL, 0) : def;
}

int dev_find(const char *kind, const char *key, const char *value)
{
    int n = dev_count(kind);
    for (int i = 0; i < n; i++) {
        const char *v = dev_get(kind, i, key);
        if (v && value && strcmp(v, value) == 0) return i;
    }
    return -1;
}

int dev_key_count(const char *kind, int index)
{
    int n = 0;
    section_t *sec;
    pthread_mutex_lock(&lock);
    load();
    if ((sec = find_section(kind, index)) != NULL) n = sec->nkeys;
    pthread_mutex_unlock(&lock);
    return n;
}

static const char *entry_at(const char *kind, int index, int n, int value)
{
    const char *r = NULL;
    section_t *sec;
    pthread_mutex_lock(&lock);
    load();
    if ((sec = find_section(kind, index)) != NULL && n >= 0 && n < sec->nkeys) {
        r = value ? sec->values[n] : sec->keys[n];
    }
    pthread_mutex_unlock(&lock);
    return r;
}

const char *dev_key_at(const char *kind, int index, int n) { return entry_at(kind, index, n, 0); }

const char *dev_value_at(const char *kind, int index, int n) { return entry_at(kind, index, n, 1); }

const char *dev_ivec_answer(int index, const char *request)
{
    char key[256] = "ivec.";
    const char *op = request ? strstr(request, "<ivec:operation>") : NULL, *end;
    if (op == NULL || (end = strstr(op, "</ivec:operation>")) == NULL) return NULL;
    op += strlen("<ivec:operation>");
    if (end - op > 200) return NULL;
    strncat(key, op, (size_t)(end - op));
    return dev_get("printer", index, key);
}

size_t u16_len(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n]) n++;
    return n;
}

size_t u16_from_utf8(uint16_t *dst, size_t cap, const char *src)
{
    const unsigned char *p = (const unsigned char *)(src ? src : "");
    size_t n = 0;
    if (cap == 0) return 0;
    while (*p && n + 1 < cap) {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2]) { c = ((c & 7) << 18) | ((p[0] & 63) << 12) | ((p[1] & 63) << 6) | (p[2] & 63); p += 3; }
        else if (c >= 0xE0 && p[0] && p[1]) { c = ((c & 15) << 12) | ((p[0] & 63) << 6) | (p[1] & 63); p += 2; }
        else if (c >= 0xC0 && p[0]) { c = ((c & 31) << 6) | (p[0] & 63); p += 1; }
        if (c >= 0x10000) {
            if (n + 2 >= cap) break;
            c -= 0x10000;
            dst[n++] = (uint16_t)(0xD800 + (c >> 10));
            dst[n++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        } else {
            dst[n++] = (uint16_t)c;
        }
    }
    dst[n] = 0;
    return n;
}

char *u16_to_utf8(char *dst, size_t cap, const uint16_t *src)
{
    size_t n = 0;
    if (cap == 0) return dst;
    for (; src && *src; src++) {
        uint32_t c = *src;
        if (c >= 0xD800 && c < 0xDC00 && src[1] >= 0xDC00 && src[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (src[1] - 0xDC00);
            src++;
        }
        if (c < 0x80) { if (n + 1 >= cap) break; dst[n++] = (char)c; }
        else if (c < 0x800) { if (n + 2 >= cap) break; dst[n++] = (char)(0xC0 | (c >> 6)); dst[n++] = (char)(0x80 | (c & 63)); }
        else if (c < 0x10000) { if (n + 3 >= cap) break; dst[n++] = (char)(0xE0 | (c >> 12)); dst[n++] = (char)(0x80 | ((c >> 6) & 63)); dst[n++] = (char)(0x80 | (c & 63)); }
        else { if (n + 4 >= cap) break; dst[n++] = (char)(0xF0 | (c >> 18)); dst[n++] = (char)(0x80 | ((c >> 12) & 63)); dst[n++] = (char)(0x80 | ((c >> 6) & 63)); dst[n++] = (char)(0x80 | (c & 63)); }
    }
    dst[n] = '\0';
    return dst;
}
