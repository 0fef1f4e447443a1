/*
 * Stand-in for the printer maker's cnmhttpusb.dll, which opens the remote settings page of a printer on a
 * USB port. A printer of the device description file found by its queue name (key name) on a port named
 * "USB..." has such a page: the stand-in names it on stderr and answers 0; any other printer gives -1.
 */
#include <stdio.h>
#include <string.h>

#include "devices.h"

int ruiHelperExecuteRemoteUI_PrinterIconName(const uint16_t *printerName)
{
    char name[512];
    const char *port;
    int printer = dev_find("printer", "name", u16_to_utf8(name, sizeof name, printerName));

    if (printer < 0 || (port = dev_get("printer", printer, "port")) == NULL || strncmp(port, "USB", 3) != 0) return -1;
    fprintf(stderr, "cnmhttpusb: remote UI of %s on %s\n", name, port);
    return 0;
}
