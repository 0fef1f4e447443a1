/*
 * Stand-in for cnwiius.dll (CNWIIUS_*: the USB devices connected to this PC), P/Invoked by the
 * setup wizard (SelnevelIJSetupNetCnwiius). The devices are the [printer] sections whose port is
 * named "USB...";
 * keys read: usbvid, usbpid (numbers), manufacturer (default "Vendor"), serial, model (else name)
 * as the product name, usbinstance (device instance ID), usbpath (interface device path; default
 * the port). Each device has one interface, of the USB printing class.
 * Results: 0 success, -2 insufficient buffer, -3 invalid parameter.
 */
#include "stubutil.h"

enum { IUS_SUCCESS = 0, IUS_INSUFFICIENT_BUFFER = -2, IUS_INVALID_PARAMETER = -3 };

typedef struct {
    uint16_t vendorId, productId;
    uint16_t manufacturer[128], serial[128], product[256], instance[260];
    uint8_t classGuid[16];
    uint16_t interfaceInstance[260], devicePath[260];
} usbif_t; /* TagConnectInterfaceInfo */

/* GUID_DEVINTERFACE_USBPRINT {28d78fad-5a12-11d1-ae5b-0000f803a8c2}, in memory order. */
static const uint8_t usbprint[16] = { 0xad, 0x8f, 0xd7, 0x28, 0x12, 0x5a, 0xd1, 0x11, 0xae, 0x5b, 0x00, 0x00, 0xf8, 0x03, 0xa8, 0xc2 };

int CNWIIUS_ReenumerateUsbDevices(void)
{
    return IUS_SUCCESS;
}

int CNWIIUS_QueryDeviceList(const uint16_t *deviceName, const uint16_t *manufacturer, usbif_t *list, int *count)
{
    char name[256] = "", maker[128] = "";
    int n = dev_count("printer"), k = 0;
    if (!count) return IUS_INVALID_PARAMETER;
    u16_to_utf8(name, sizeof name, deviceName);
    u16_to_utf8(maker, sizeof maker, manufacturer);
    for (int i = 0; i < n; i++) {
        const char *port = usb_port(i);
        const char *product = dev_get("printer", i, "model") ? dev_get("printer", i, "model") : dev_get("printer", i, "name");
        const char *made = dev_get("printer", i, "manufacturer") ? dev_get("printer", i, "manufacturer") : "Vendor";
        if (!port || (*name && (!product || !strstr(product, name))) || (*maker && strcasecmp(made, maker) != 0)) continue;
        if (list) {
            usbif_t *u;
            if (k >= *count) return IUS_INSUFFICIENT_BUFFER;
            u = &list[k];
            memset(u, 0, sizeof *u);
            u->vendorId = (uint16_t)dev_get_int("printer", i, "usbvid", 0);
            u->productId = (uint16_t)dev_get_int("printer", i, "usbpid", 0);
            u16_from_utf8(u->manufacturer, 128, made);
            u16_from_utf8(u->serial, 128, dev_get("printer", i, "serial"));
            u16_from_utf8(u->product, 256, product);
            u16_from_utf8(u->instance, 260, dev_get("printer", i, "usbinstance"));
            memcpy(u->classGuid, usbprint, sizeof usbprint);
            u16_from_utf8(u->interfaceInstance, 260, dev_get("printer", i, "usbinstance"));
            u16_from_utf8(u->devicePath, 260, dev_get("printer", i, "usbpath") ? dev_get("printer", i, "usbpath") : port);
        }
        k++;
    }
    *count = k;
    return IUS_SUCCESS;
}
