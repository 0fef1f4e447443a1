/*
 * Helpers shared by the DLL stand-ins (cnwidcs.c, cnwidif.c, evroro.c, ... ): text buffers,
 * UTF-16 copies, printer look-up, and the state the stand-ins keep between calls and processes
 * (registry values, printer queues, proxy credentials, ...), kept in the file
 * "<SELNEVEL_DEVICES>.state" beside the description file.
 */
#ifndef SELNEVEL_STUBUTIL_H
#define SELNEVEL_STUBUTIL_H

#include "devices.h"

#include <pthread.h>

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct {
    char *s;
    size_t n, cap;
} sbuf_t;

/* Appends formatted text (printf) to b; b starts zeroed. */
void sb_add(sbuf_t *b, const char *fmt, ...);

/* malloc'd UTF-16 copy of a UTF-8 string (NULL gives NULL). */
uint16_t *u16_dup(const char *utf8);
/* malloc'd UTF-8 copy of a UTF-16 string (NULL gives NULL). */
char *u8_dup(const uint16_t *s);

/* Index of the [printer] whose ip or ipv6 is ip, or -1. */
int printer_by_ip(const char *ip);
/* Index of the first [printer] whose key equals value (case-insensitive), or -1. */
int printer_by(const char *key, const char *value);

/* Value of key in the state area, malloc'd, or NULL. */
char *state_get(const char *area, const char *key);
/* Sets key in the area (value NULL removes it); returns 0 when there is no description file. */
int state_set(const char *area, const char *key, const char *value);
/* Removes every key of the area that starts with prefix. */
void state_remove_prefix(const char *area, const char *prefix);
/* Keys of the area in order, as a malloc'd array of malloc'd strings; returns the count. */
int state_keys(const char *area, char ***keys);
void free_keys(char **keys, int n);

/* SSID the index-th [nic] is connected to ("" for none), from the state or the description. */
const char *nic_ssid(int index, char *buf, size_t cap);
/* Position of the [nic] whose index key is ifindex, or -1. */
int nic_by_index(unsigned ifindex);

/* The port of the index-th [printer] when it is on USB (its port is named "USB..."), else NULL. */
const char *usb_port(int index);

#endif
