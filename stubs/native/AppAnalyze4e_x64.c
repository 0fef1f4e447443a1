/*
 * Stand-in for the analytics SDK AppAnalyze4e_x64.dll (GA4 measurement), which sends usage hits to an
 * analytics service. No hit leaves the machine: the service manager keeps the hits its trackers send and,
 * on dispatch, appends them, one line each, to hits.log in its working folder (IsvmInitialize), as long as
 * the license agreement is given; without it they are dropped. A tracker that is opted out sends nothing.
 * A hit line: tid=<measurement id>&uid=<user id>&<user properties>&<hit's parameters>.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#include "devices.h"

typedef struct tracker {
    struct tracker *next;
    char tid[64], uid[256];
    int optout;
    double rate;
} tracker_t;

typedef struct {
    char dir[1024];
    int license;
    char *userprops;
    char *queue;
    tracker_t *trackers;
} manager_t;

typedef struct {
    char *text;
} builder_t;

static manager_t manager;

static char *append(char *s, const char *more)
{
    size_t n = s ? strlen(s) : 0;
    s = realloc(s, n + strlen(more) + 1);
    strcpy(s + n, more);
    return s;
}

static void add_param(builder_t *b, const char *key, const char *value)
{
    if (b->text && *b->text) b->text = append(b->text, "&");
    b->text = append(b->text, key);
    b->text = append(b->text, "=");
    b->text = append(b->text, value ? value : "");
}

static const char *u8(char *buf, size_t cap, const uint16_t *s)
{
    return u16_to_utf8(buf, cap, s);
}

manager_t *GAAPI_GetIServiceManager(void)
{
    return &manager;
}

void GAAPI_IsvmInitialize(manager_t *m, const uint16_t *temppath, const uint16_t *name, const uint16_t *id,
                          const uint16_t *version, const uint16_t *installer)
{
    u8(m->dir, sizeof m->dir, temppath);
}

tracker_t *GAAPI_IsvmNewTracker(manager_t *m, const uint16_t *apisecret, const uint16_t *measurementid,
                                const uint16_t *userid, int debugMode)
{
    tracker_t *t = calloc(1, sizeof *t);
    u8(t->tid, sizeof t->tid, measurementid);
    u8(t->uid, sizeof t->uid, userid);
    t->rate = 100;
    t->next = m->trackers;
    m->trackers = t;
    return t;
}

void GAAPI_IsvmRemoveTracker(manager_t *m, const uint16_t *trackingID)
{
    char tid[64];
    u8(tid, sizeof tid, trackingID);
    for (tracker_t **p = &m->trackers; *p; p = &(*p)->next) {
        if (strcmp((*p)->tid, tid) == 0) {
            tracker_t *t = *p;
            *p = t->next;
            free(t);
            return;
        }
    }
}

int GAAPI_TrackerSetSampleRate(tracker_t *t, double rate)
{
    t->rate = rate;
    return 1;
}

void GAAPI_IsvmSetOptOutSpecifyTracker(manager_t *m, int optOut, const uint16_t *measurementid)
{
    char tid[64];
    u8(tid, sizeof tid, measurementid);
    for (tracker_t *t = m->trackers; t; t = t->next) {
        if (strcmp(t->tid, tid) == 0) t->optout = optOut;
    }
}

void GAAPI_IsvmSetLicenseAgreement(manager_t *m, int agreement)
{
    m->license = agreement;
}

builder_t *GAAPI_CreateParameterBuilder(void)
{
    return calloc(1, sizeof(builder_t));
}

void GAAPI_DeleteParameterBuilder(builder_t *b)
{
    if (b) free(b->text);
    free(b);
}

builder_t *GAAPI_PbSetParamString(builder_t *b, const uint16_t *key, const uint16_t *value)
{
    char k[256], v[1024];
    add_param(b, u8(k, sizeof k, key), u8(v, sizeof v, value));
    return b;
}

builder_t *GAAPI_PbSetParamNumber(builder_t *b, const uint16_t *key, const uint64_t *value)
{
    char k[256], v[32];
    snprintf(v, sizeof v, "%llu", (unsigned long long)*value);
    add_param(b, u8(k, sizeof k, key), v);
    return b;
}

builder_t *GAAPI_PbSetParamBoolean(builder_t *b, const uint16_t *key, const int *value)
{
    char k[256];
    add_param(b, u8(k, sizeof k, key), *value ? "true" : "false");
    return b;
}

builder_t *GAAPI_CreateScreenViewBuilder(const uint16_t *screen, const uint16_t *location)
{
    char s[512], l[512];
    builder_t *b = GAAPI_CreateParameterBuilder();
    add_param(b, "en", "screen_view");
    add_param(b, "screen_name", u8(s, sizeof s, screen));
    add_param(b, "screen_class", u8(l, sizeof l, location));
    return b;
}

void GAAPI_DeleteScreenViewBuilder(builder_t *b)
{
    GAAPI_DeleteParameterBuilder(b);
}

builder_t *GAAPI_CreateEventBuilder(const uint16_t *category, const uint16_t *action, const uint16_t *label, const uint64_t *value)
{
    char c[512], a[512], l[512], v[32];
    builder_t *b = GAAPI_CreateParameterBuilder();
    snprintf(v, sizeof v, "%llu", (unsigned long long)*value);
    add_param(b, "en", u8(a, sizeof a, action));
    add_param(b, "event_category", u8(c, sizeof c, category));
    add_param(b, "event_label", u8(l, sizeof l, label));
    add_param(b, "value", v);
    return b;
}

void GAAPI_DeleteEventBuilder(builder_t *b)
{
    GAAPI_DeleteParameterBuilder(b);
}

/* The built table is a copy of the builder's parameters. */
char *GAAPI_DbBuild(builder_t *b)
{
    return strdup(b && b->text ? b->text : "");
}

void GAAPI_IsvmSetUserproperties(manager_t *m, const char *table)
{
    free(m->userprops);
    m->userprops = strdup(table ? table : "");
}

int GAAPI_TrackerSend(tracker_t *t, const char *table, void *userParam)
{
    if (t->optout || t->rate <= 0) return 0;
    manager.queue = append(manager.queue, "tid=");
    manager.queue = append(manager.queue, t->tid);
    manager.queue = append(manager.queue, "&uid=");
    manager.queue = append(manager.queue, t->uid);
    if (manager.userprops && *manager.userprops) {
        manager.queue = append(manager.queue, "&");
        manager.queue = append(manager.queue, manager.userprops);
    }
    manager.queue = append(manager.queue, "&");
    manager.queue = append(manager.queue, table);
    manager.queue = append(manager.queue, "\n");
    return 1;
}

void GAAPI_IsvmDispatch(manager_t *m, int timeoutInterval)
{
    char path[1100];
    FILE *f;

    if (m->queue && m->license && m->dir[0]) {
        /* the working folder and its parents */
        for (char *p = strchr(m->dir + 1, '/'); ; p = strchr(p + 1, '/')) {
            if (p) *p = '\0';
            mkdir(m->dir, 0755);
            if (!p) break;
            *p = '/';
        }
        snprintf(path, sizeof path, "%s/hits.log", m->dir);
        if ((f = fopen(path, "a")) != NULL) {
            fputs(m->queue, f);
            fclose(f);
        }
    }
    free(m->queue);
    m->queue = NULL;
}
