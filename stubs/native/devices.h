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

/* UTF-16 strings, as Windows DLLs take and give them (CharSet.Unicode under Mono). */
size_t u16_len(const uint16_t *s);
/* Writes src (UTF-8) as UTF-16 into dst of cap units, NUL-terminated; returns the units written
   without the NUL. */
size_t u16_from_utf8(uint16_t *dst, size_t cap, const char *src);
/* Writes src (UTF-16) as UTF-8 into dst of cap bytes, NUL-terminated; returns dst. */
char *u16_to_utf8(char *dst, size_t cap, const uint16_t *src);

#endif
