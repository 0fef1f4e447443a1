/*
 * Stand-in support for the native device libraries (the printer maker's DLLs and the Windows system
 * DLLs the programs P/Invoke): the devices they report come from a description file, not from a
 * network or a USB bus. The file is named by the environment variable SELNEVEL_DEVICES and is read
 * again whenever that name or the file's modification time changes.
 *
 * File format: one device a section. "[kind]" opens a section (kind: printer, ap, nic, ... as the
 * stubs read them); "key=value" lines follow; blank lines and lines starting with '#' are skipped.
 *
 *   [printer]
 *   name=Office printer
 *   ip=127.0.0.2
 *   oid.1.3.6.1.2.1.1.5.0=Office printer
 *
 * [printer] keys read by the stubs of the full-trust process's DLLs (SelnevelIJSmartConnectFullTrustLibrary):
 *   name              print queue name (winspool, cnmpu, cnmbidi64, CRGCollector, EISRegistration, cnmhttpusb)
 *   ip                IPv4 address (the IJScanLib stand-in)
 *   port              port name; a port named "USB..." is on USB (cnmpu, cnwidus, winspool's EnumPorts)
 *   deviceid          IEEE 1284 device ID (winspool's CnmLM_DeviceIDCache, cnmpu, cnmbidi64, cnwidus)
 *   serial            serial number (EISRegistration)
 *   driver, driverversion, inf   the queue's driver name, version (default 3) and INF path (winspool)
 *   attributes, status   PRINTER_INFO_2 values (winspool; attribute 0x400 or status 0x80: offline)
 *   spool             directory where the raw jobs printed to the queue are written, one file a job (winspool)
 *   data.<name>       further printer data values (winspool's GetPrinterData)
 *   ivec.<operation>  the printer's answer to a command whose <ivec:operation> is <operation> (cnmpu, cnmbidi64)
 *   bidi.<schema>     the answer to any other bidi schema (cnmbidi64)
 *   oid.<oid>         SNMP value: "int:<n>" an INTEGER, "hex:<hex digits>" octets, other text an octet string (cnwidus)
 *   ink.<color>       remaining ink in percent (CRGCollector)
 *   eisurl            URL the registration service answers with, before its query (EISRegistration)
 *   scanimage, adf, adf_pages, adf_direction, fb_origin, fb_size_type   the scanner (the IJScanLib stand-in)
 * [session] admin=1|0: whether the session's account is an administrator (SessionInfo; default: euid 0)
 *
 * Keys read by the stubs of the setup wizard's DLLs (and of the four SelnevelIJSmartConnectFullTrustLibrary shares: cnwidcs, cnwidif,
 * evroro, cnmpu2):
 * [printer]
 *   name, model       queue/product name; model defaults to name (evroro, cnwiimm, cnmpu3, cnwiius, cnwidss)
 *   ip, ipv6          addresses: SNMP (cnwidcs), LAN search (evroro), IVEC (cnmpu2), Ping (cnwidif, cnwidss),
 *                     advanced settings (cnwidss); a printer without one is not on the LAN
 *   mac, serial, deviceid, bonjour, nic (default 1), devicetype (4 IJ, 3 EP; default 4), samesegment (1)
 *                     what the LAN search reports (evroro); deviceid also cnmpu2 (master port read), cnmpu3
 *   connection        wired | wireless | ap | direct | wiredap (current connect mode 3, 5, 6, 7, 8; default
 *                     wireless), or mode=<number> (evroro)
 *   port              a port named "USB..." puts the printer on USB: cnmpu3 (pu3SetPortName, pu3EnumDeviceInfo),
 *                     cnwiius (device list), cnwwapi (EnumPorts), cnwiimm (queue of a connected USB printer)
 *   usbvid, usbpid, manufacturer (default "Vendor"), usbinstance, usbparent, usbpath   USB device (cnwiius, cnmpu3)
 *   community         the v1 community it answers (cnwidcs; default: any)
 *   oid.<oid>         SNMP value (cnwidcs, as above, and "int:hex:<hex digits>" an INTEGER of those content
 *                     bytes; a GetNext walks these keys in OID order); ivec.<operation> the IVEC answer (cnmpu2, cnmpu3)
 *                     e.g. the printer setup's state that SmartGS follows, in ivec.GetStatus's device param_set:
 *                     <vcn:printer_setup><vcn:main_status>, <vcn:sub_status><ivec:current_support_code>, and
 *                     while the printer processes <vcn:sub_status><vcn:processing_status> holding
 *                     <vcn:processing_total>, <vcn:processing_remain> (numbers) and <vcn:processing_unit>;
 *                     a printer taken out of the file answers no more IVEC exchange (Fatal)
 *   driverversion     version of the queues cnwiimm creates (default 3); pnp (plug and play type, 0)
 *   cnwidss.<Name>    the printer's advanced settings by ICnwidssSetup* member name (cnwidss), e.g.
 *                     cnwidss.Dot11InfraSupportFrequencyBand=3; byte arrays "hex:<hex digits>"
 *   cls.ssid          the SSID of the printer in cableless setup mode (cnwidss ConnectCLS)
 *   setupversion      cnwidss GetSetupVersion (default 1)
 * [nic]  index (default position + 1), name, description, mac, enabled (1), ip, mask, gateway, dns, dhcp (1),
 *        ipv6, wlan (0), power (1), ssid (the Wi-Fi it is connected to), channel, bluetooth (0),
 *        connected (wired; 1), phy, auth, enc, signal   (cnwidif, cnwidss, cnwwapi GetAdaptersInfo)
 * [ap]   ssid, bssid, channel, rssi, noise, signal (0-100), security (none|wep|wpa|wpa3), password (needed to
 *        connect when set), nic (the one interface that sees it), phy, auth, enc, frequency   (cnwidif, cnwidss)
 * [profile]  name, ssid, key, passphrase (1), keysize, wepkeypid, auth, enc, nic   stored Wi-Fi keys (cnwidif, cnwidss)
 * [proxy]    user, password, save: what the proxy dialog answers; no section: cancelled (cnwwapi)
 * [package] fullname: the full name of the package the program runs in; no section: none (appmodel.c)
 * [os]       version (major.minor, e.g. 10.0), build (e.g. 19045): the Windows version RtlGetVersion gives; no
 *            section: 0.0, build 0 (ntdll.c)
 * [pc]       browser, internet (1), osdefaultprinter (1), locationdenied (0), locationdeniedother (0), reboot (0)
 *            (cnwwapi, cnwiimm)
 * What the stubs change (Wi-Fi connections, registry, queues, proxy credentials, firewall exceptions, the default
 * printer, settings sent to printers) is kept in "<description file>.state" beside it (stubutil.c).
 */
#ifndef SELNEVEL_DEVICES_H
#define SELNEVEL_DEVICES_H

#include <stddef.h>
#include <stdint.h>

/* Number of sections of the given kind. */
int dev_count(const char *kind);

/* Value of key in the index-th section of kind; NULL when the section or key is absent. The string stays
   valid after the file is read again. */
const char *dev_get(const char *kind, int index, const char *key);

/* Integer value of key, or def when absent. */
long dev_get_int(const char *kind, int index, const char *key, long def);

/* Index of the first section of kind whose key equals value, or -1. */
int dev_find(const char *kind, const char *key, const char *value);

/* Number of keys of a section, and the n-th key and value (in file order). */
int dev_key_count(const char *kind, int index);
const char *dev_key_at(const char *kind, int index, int n);
const char *dev_value_at(const char *kind, int index, int n);

/* The answer of the index-th printer to an IVEC command: the value of its key "ivec.<operation>", where
   <operation> is the text of the request's <ivec:operation> element; NULL when there is none. */
const char *dev_ivec_answer(int index, const char *request);

/* UTF-16 strings, as Windows DLLs take and give them (CharSet.Unicode under Mono). */
size_t u16_len(const uint16_t *s);
/* Writes src (UTF-8) as UTF-16 into dst of cap units, NUL-terminated; returns the units written
   without the NUL. */
size_t u16_from_utf8(uint16_t *dst, size_t cap, const char *src);
/* Writes src (UTF-16) as UTF-8 into dst of cap bytes, NUL-terminated; returns dst. */
char *u16_to_utf8(char *dst, size_t cap, const uint16_t *src);

#endif
