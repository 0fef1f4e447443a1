/*
 * Stand-in for the older analytics library AppAnalyze.dll (ANSI strings), which SelnevelIJSmartConnectFullTrustLibrary's AppAnalyze class
 * calls: nothing leaves the machine; the screens and events a tracker sends are written to stderr unless
 * the manager is opted out.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    int optout;
} aa_manager;

aa_manager *InitManager(void)
{
    return calloc(1, sizeof(aa_manager));
}

char *InitTracker(aa_manager *manager, const char *trackingId)
{
    return strdup(trackingId ? trackingId : "");
}

void TerminateTracker(aa_manager *manager, const char *trackingId)
{
}

void SetTrueOptOut(aa_manager *manager)
{
    manager->optout = 1;
}

void SetFalseOptOut(aa_manager *manager)
{
    manager->optout = 0;
}

void SendScreenTracker(aa_manager *manager, const char *tracker, const char *screen, const char *name,
                       const char *id, const char *version, const char *installer)
{
    if (!manager->optout) fprintf(stderr, "AppAnalyze: tid=%s screen=%s app=%s %s\n", tracker, screen, name, version);
}

void SendEventTracker(aa_manager *manager, const char *tracker, const char *category, const char *action,
                      const char *label, const char *value)
{
    if (!manager->optout) fprintf(stderr, "AppAnalyze: tid=%s event=%s/%s label=%s value=%s\n", tracker, category, action, label, value);
}
