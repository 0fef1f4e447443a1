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
 * [printer] keys read by the stubs of the full-trust process's DLLs (006):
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
 */
#ifndef SELNEVEL_DEVICES_H
#define SELNEVEL_DEVICES_H

#include <stddef.h>
#include <stdint.h>

/* Number of sections of the given kind. */
int dev_count(const char *kind);

/* Value of key in the index-th section of kind; NULL when the section or key is absent. */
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
