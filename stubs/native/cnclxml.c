/*
 * Stand-in for cnclxml.dll / cnclxml6.dll (CLXML_*: finds parameters in an IVEC XML document),
 * P/Invoked by the setup wizard (SelnevelIJSetupNetCnclxml). This is plain computing and is done for real: each target
 * is a path of elements from the root, "cmd/ivec:contents/ivec:param_set servicetype=\"device\"/..."
 * (a step may require attributes), and every element at that path gives one read parameter: the
 * offset and size of its content in the stream. Results: 0 none, -1 invalid parameter, -2 the
 * stream is not well-formed XML. No document is written (OutStream stays empty).
 */
#define _GNU_SOURCE
#include "stubutil.h"

enum { CLXML_NONE = 0, CLXML_PARAM = -1, CLXML_PARSE = -2 };

typedef struct { intptr_t offset, size; } readparam_t; /* TagXmlReadParam */

typedef struct {
    const char *target;
    intptr_t targetSize;
    readparam_t *readParam;
    int32_t readParamNum;
    void *writeParam;
    int32_t writeParamNum, result;
} target_t; /* TagXmlTarget */

typedef struct {
    const char *stream;
    intptr_t streamSize;
    void *outStream;
    intptr_t outStreamSize;
    target_t *target;
    int32_t targetNum;
    intptr_t parseSize;
} xml2_t; /* TagXml2 */

#define MAX_DEPTH 64

typedef struct { const char *name; size_t name_len; const char *attrs; size_t attrs_len; intptr_t content; } elem_t;

/* Value of attribute name in the attribute text of a tag (quotes ' or "), into out; 0 when absent. */
static int attr_value(const char *attrs, size_t len, const char *name, size_t name_len, char *out, size_t cap)
{
    size_t i = 0;
    while (i < len) {
        size_t start, vstart;
        char quote;
        while (i < len && (attrs[i] == ' ' || attrs[i] == '\t' || attrs[i] == '\r' || attrs[i] == '\n')) i++;
        start = i;
        while (i < len && attrs[i] != '=' && attrs[i] != ' ') i++;
        if (i >= len || attrs[i] != '=' || i + 1 >= len) return 0;
        quote = attrs[i + 1];
        vstart = i + 2;
        for (i = vstart; i < len && attrs[i] != quote; i++) {}
        if (vstart - 2 - start == name_len && strncmp(attrs + start, name, name_len) == 0) {
            snprintf(out, cap, "%.*s", (int)(i - vstart), attrs + vstart);
            return 1;
        }
        i++;
    }
    return 0;
}

/* Whether the element matches one step of the target ("name attr=\"value\" ..."). */
static int step_matches(const elem_t *e, const char *step, size_t len)
{
    size_t n = 0;
    while (n < len && step[n] != ' ') n++;
    if (n != e->name_len || strncmp(step, e->name, n) != 0) return 0;
    while (n < len) {
        size_t name = ++n, eq, v0, v1;
        char want[512], have[512];
        while (n < len && step[n] != '=') n++;
        if (n >= len) break;
        eq = n;
        v0 = eq + 2;
        for (v1 = v0; v1 < len && step[v1] != step[eq + 1]; v1++) {}
        snprintf(want, sizeof want, "%.*s", (int)(v1 - v0), step + v0);
        if (!attr_value(e->attrs, e->attrs_len, step + name, eq - name, have, sizeof have) || strcmp(want, have) != 0) return 0;
        n = v1 + 1;
    }
    return 1;
}

/* Splits the target into steps at '/' outside quotes; returns the number of steps. */
static int split_target(const char *t, size_t len, const char **steps, size_t *lens)
{
    int n = 0, quoted = 0;
    size_t start = (len && t[0] == '/') ? 1 : 0;
    for (size_t i = start; i <= len && n < MAX_DEPTH; i++) {
        if (i < len && t[i] == '"') quoted = !quoted;
        if (i == len || (t[i] == '/' && !quoted)) {
            if (i > start) { steps[n] = t + start; lens[n++] = i - start; }
            start = i + 1;
        }
    }
    return n;
}

/* Finds the elements at the target's path; returns CLXML_NONE or CLXML_PARSE. */
static int find(const char *s, size_t len, target_t *t)
{
    const char *steps[MAX_DEPTH];
    size_t lens[MAX_DEPTH];
    elem_t stack[MAX_DEPTH];
    int depth = 0, nsteps = split_target(t->target, (size_t)t->targetSize, steps, lens), matched = 0;
    size_t i = 0;
    while (i < len) {
        const char *end;
        if (s[i] != '<') { i++; continue; }
        if (len - i >= 4 && memcmp(s + i, "<!--", 4) == 0) end = (end = memmem(s + i, len - i, "-->", 3)) ? end + 2 : NULL;
        else if (len - i >= 9 && memcmp(s + i, "<![CDATA[", 9) == 0) end = (end = memmem(s + i, len - i, "]]>", 3)) ? end + 2 : NULL;
        else end = memchr(s + i, '>', len - i);
        if (!end || end >= s + len) return CLXML_PARSE;
        if (s[i + 1] == '/') {
            size_t n = 0;
            while (i + 2 + n < (size_t)(end - s) && s[i + 2 + n] != ' ' && s[i + 2 + n] != '>') n++;
            if (depth == 0 || n != stack[depth - 1].name_len || strncmp(s + i + 2, stack[depth - 1].name, n) != 0) return CLXML_PARSE;
            depth--;
            if (depth + 1 == nsteps && matched == depth + 1) {
                t->readParam = realloc(t->readParam, sizeof *t->readParam * (t->readParamNum + 1));
                t->readParam[t->readParamNum].offset = stack[depth].content;
                t->readParam[t->readParamNum++].size = (intptr_t)i - stack[depth].content;
            }
            if (matched > depth) matched = depth;
        } else if (s[i + 1] != '?' && s[i + 1] != '!') {
            elem_t e;
            int empty = end[-1] == '/';
            size_t n = 0;
            while (s + i + 1 + n < end && s[i + 1 + n] != ' ' && s[i + 1 + n] != '/' && s[i + 1 + n] != '\t' && s[i + 1 + n] != '\r' && s[i + 1 + n] != '\n') n++;
            if (depth >= MAX_DEPTH) return CLXML_PARSE;
            e.name = s + i + 1;
            e.name_len = n;
            e.attrs = s + i + 1 + n;
            e.attrs_len = (size_t)(end - e.attrs) - (empty ? 1 : 0);
            e.content = end + 1 - s;
            if (matched == depth && depth < nsteps && step_matches(&e, steps[depth], lens[depth])) matched = depth + 1;
            if (empty) {
                if (matched == depth + 1 && depth + 1 == nsteps) {
                    t->readParam = realloc(t->readParam, sizeof *t->readParam * (t->readParamNum + 1));
                    t->readParam[t->readParamNum].offset = e.content;
                    t->readParam[t->readParamNum++].size = 0;
                }
                if (matched > depth) matched = depth;
            } else {
                stack[depth++] = e;
            }
        }
        i = (size_t)(end - s) + 1;
    }
    return depth == 0 ? CLXML_NONE : CLXML_PARSE;
}

int CLXML_RequestParameterList(xml2_t *xml)
{
    if (!xml || !xml->stream || xml->streamSize < 0 || !xml->target || xml->targetNum < 0) return CLXML_PARAM;
    for (int k = 0; k < xml->targetNum; k++) {
        target_t *t = &xml->target[k];
        t->readParam = NULL;
        t->readParamNum = 0;
        if (!t->target) return CLXML_PARAM;
        if ((t->result = find(xml->stream, (size_t)xml->streamSize, t)) != CLXML_NONE) return t->result;
    }
    xml->parseSize = xml->streamSize;
    return CLXML_NONE;
}

int CLXML_RequestParameterListFree(xml2_t *xml)
{
    if (!xml || !xml->target) return CLXML_PARAM;
    for (int k = 0; k < xml->targetNum; k++) {
        free(xml->target[k].readParam);
        xml->target[k].readParam = NULL;
        xml->target[k].readParamNum = 0;
    }
    return CLXML_NONE;
}
