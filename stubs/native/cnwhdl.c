/*
 * Stand-in for cnwhdl.dll (CNWHDL_*: downloads a file over HTTP), P/Invoked by the setup wizard
 * (SelnevelIJSetupNetCnwhdl). The download is done for real: an HTTP/1.0 GET to the host and port
 * of the URL it is given (http only; runs and tests point it at a local server), with Basic
 * authorization when a credential is set, written to the output path. Progress goes to the
 * callback while data arrives, then once with the end state. Results: 0 none, -1 invalid
 * parameter, -2 connection failed, -3 HTTP status other than 200, -4 output file error, -5 cancelled.
 */
#define _GNU_SOURCE
#include "stubutil.h"

#include <errno.h>
#include <netdb.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <unistd.h>

enum { DL_NONE = 0, DL_PARAM = -1, DL_CONNECT = -2, DL_HTTP = -3, DL_FILE = -4, DL_CANCELLED = -5 };
enum { ST_DOWNLOADING = 0, ST_COMPLETED = 1, ST_CANCELLED = 2, ST_FAILED = 3 };

typedef struct {
    void *instance;
    uint64_t current, total;
    int32_t state;
    uint32_t http;
} dlstate_t; /* TagDownloadStateInfo */

typedef void (*dl_cb)(void *arg, dlstate_t *state);

/* Socket calls taken up again when a signal breaks them off (Mono's runtime signals its threads). */
static int connect_retry(int sock, const struct sockaddr *addr, socklen_t len)
{
    int r;
    while ((r = connect(sock, addr, len)) != 0 && (errno == EINTR || errno == EALREADY)) usleep(1000);
    return r == 0 || errno == EISCONN ? 0 : -1;
}

static ssize_t send_retry(int sock, const void *buf, size_t len)
{
    ssize_t n;
    do n = send(sock, buf, len, 0); while (n < 0 && errno == EINTR);
    return n;
}

static ssize_t recv_retry(int sock, void *buf, size_t len)
{
    ssize_t n;
    do n = recv(sock, buf, len, 0); while (n < 0 && errno == EINTR);
    return n;
}

typedef struct {
    volatile int cancel;
    char user[256], password[256];
    uint64_t secure;
} dl_t;

void *CNWHDL_CreateInstance(void) { return calloc(1, sizeof(dl_t)); }
void CNWHDL_DestroyInstance(void *instance) { free(instance); }

int CNWHDL_SetCredential(void *instance, const uint16_t *user, const uint16_t *password)
{
    dl_t *d = instance;
    if (!d) return DL_PARAM;
    u16_to_utf8(d->user, sizeof d->user, user);
    u16_to_utf8(d->password, sizeof d->password, password);
    return DL_NONE;
}

int CNWHDL_SetSecureProtocol(void *instance, uint64_t setting)
{
    if (!instance) return DL_PARAM;
    ((dl_t *)instance)->secure = setting;
    return DL_NONE;
}

int CNWHDL_CancelDownload(void *instance)
{
    if (!instance) return DL_PARAM;
    ((dl_t *)instance)->cancel = 1;
    return DL_NONE;
}

static void base64(const char *in, char *out)
{
    static const char t[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t n = strlen(in), o = 0;
    for (size_t i = 0; i < n; i += 3) {
        uint32_t v = (uint32_t)(unsigned char)in[i] << 16 | (i + 1 < n ? (uint32_t)(unsigned char)in[i + 1] << 8 : 0) | (i + 2 < n ? (unsigned char)in[i + 2] : 0);
        out[o++] = t[v >> 18];
        out[o++] = t[(v >> 12) & 63];
        out[o++] = i + 1 < n ? t[(v >> 6) & 63] : '=';
        out[o++] = i + 2 < n ? t[v & 63] : '=';
    }
    out[o] = '\0';
}

/* Ends the download: reports the end state and returns the result. */
static int finish(dlstate_t *st, dl_cb cb, void *arg, int state, int result, int sock, FILE *f)
{
    if (sock >= 0) close(sock);
    if (f) fclose(f);
    st->state = state;
    if (cb) cb(arg, st);
    return result;
}

int CNWHDL_StartDownload(void *instance, const uint16_t *userAgent, const uint16_t *url16, const uint16_t *out16, dl_cb cb, void *arg)
{
    dl_t *d = instance;
    dlstate_t st = { instance, 0, 0, ST_DOWNLOADING, 0 };
    char url[2048], out[4096], agent[512], host[256], port[16] = "80", *path, *colon, head[8192];
    struct addrinfo hints = { 0 }, *addr = NULL;
    struct timeval tv = { 30, 0 };
    sbuf_t req = { 0 };
    size_t have = 0;
    int sock = -1;
    FILE *f = NULL;
    if (!d || !url16 || !out16) return DL_PARAM;
    d->cancel = 0;
    u16_to_utf8(url, sizeof url, url16);
    u16_to_utf8(out, sizeof out, out16);
    u16_to_utf8(agent, sizeof agent, userAgent);
    if (strncmp(url, "http://", 7) != 0) return finish(&st, cb, arg, ST_FAILED, strncmp(url, "https://", 8) == 0 ? DL_CONNECT : DL_PARAM, -1, NULL);
    snprintf(host, sizeof host, "%.*s", (int)strcspn(url + 7, "/"), url + 7);
    path = url + 7 + strlen(host);
    if ((colon = strrchr(host, ':')) != NULL && !strchr(colon, ']')) {
        snprintf(port, sizeof port, "%s", colon + 1);
        *colon = '\0';
    }
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host[0] == '[' ? strtok(host + 1, "]") : host, port, &hints, &addr) != 0) return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, -1, NULL);
    sock = socket(addr->ai_family, SOCK_STREAM, 0);
    setsockopt(sock, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    if (sock < 0 || connect_retry(sock, addr->ai_addr, addr->ai_addrlen) != 0) {
        freeaddrinfo(addr);
        return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, sock, NULL);
    }
    freeaddrinfo(addr);

    sb_add(&req, "GET %s HTTP/1.0\r\nHost: %s:%s\r\nUser-Agent: %s\r\nConnection: close\r\n", *path ? path : "/", host, port, agent);
    if (d->user[0]) {
        char cred[520], b64[700];
        snprintf(cred, sizeof cred, "%s:%s", d->user, d->password);
        base64(cred, b64);
        sb_add(&req, "Authorization: Basic %s\r\n", b64);
    }
    sb_add(&req, "\r\n");
    if (send_retry(sock, req.s, req.n) != (ssize_t)req.n) { free(req.s); return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, sock, NULL); }
    free(req.s);

    /* Status line and headers. */
    for (;;) {
        ssize_t n;
        char *end;
        if (have >= sizeof head - 1 || (n = recv_retry(sock, head + have, sizeof head - 1 - have)) <= 0) return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, sock, NULL);
        have += (size_t)n;
        head[have] = '\0';
        if ((end = strstr(head, "\r\n\r\n")) != NULL) {
            char *length = strcasestr(head, "\r\nContent-Length:");
            size_t body = (size_t)(end + 4 - head);
            st.http = (uint32_t)strtoul(strchr(head, ' ') ? strchr(head, ' ') + 1 : "0", NULL, 10);
            if (length && length < end) st.total = strtoull(length + 17, NULL, 10);
            if (st.http != 200) return finish(&st, cb, arg, ST_FAILED, DL_HTTP, sock, NULL);
            if ((f = fopen(out, "wb")) == NULL) return finish(&st, cb, arg, ST_FAILED, DL_FILE, sock, NULL);
            if (have > body && fwrite(head + body, 1, have - body, f) != have - body) return finish(&st, cb, arg, ST_FAILED, DL_FILE, sock, f);
            st.current = have - body;
            break;
        }
    }

    /* Body. */
    for (;;) {
        char chunk[16384];
        ssize_t n;
        if (cb) cb(arg, &st);
        if (d->cancel) { finish(&st, cb, arg, ST_CANCELLED, DL_CANCELLED, sock, f); remove(out); return DL_CANCELLED; }
        if ((n = recv_retry(sock, chunk, sizeof chunk)) < 0) return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, sock, f);
        if (n == 0) break;
        if (fwrite(chunk, 1, (size_t)n, f) != (size_t)n) return finish(&st, cb, arg, ST_FAILED, DL_FILE, sock, f);
        st.current += (uint64_t)n;
    }
    if (st.total && st.current < st.total) return finish(&st, cb, arg, ST_FAILED, DL_CONNECT, sock, f);
    if (!st.total) st.total = st.current;
    return finish(&st, cb, arg, ST_COMPLETED, DL_NONE, sock, f);
}
