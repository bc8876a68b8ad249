/*
 * Stand-in for the MetaTrader 4 manager library (the native "mtmanapi" that 002's glue loads by
 * name). Written from 002's callers (Module1.Interop.cs, NativeTypes.cs): two exports and one manager interface
 * whose vtable holds only the calls 002 makes. It is a client of the stand-in trade server
 * (stubs/TradeServer) and speaks its plain text wire format: one request line "VERB args", a reply
 * line "OK ..." or "ERR <reason>", and for GROUPS / MARGINS "OK <n>" followed by n record lines.
 * Built by mtmanapi.targets with gcc (not on Windows).
 */
#define _GNU_SOURCE
#include <locale.h>
#include <netdb.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

enum { RET_OK = 0, RET_ERROR = 2, RET_INVALID_DATA = 3, RET_NO_CONNECT = 6, RET_NOT_ENOUGH_RIGHTS = 7 };

typedef struct { int show; int trade; int execution; int reserved; } ConGroupSec;
typedef struct { char symbol[12]; int reserved; double swap_long; double swap_short; double margin_divider; } ConGroupMargin;
typedef struct { char group[16]; int enable; int leverage;
                 int secgroups_total; ConGroupSec secgroups[8];
                 int secmargins_total; ConGroupMargin secmargins[16]; } ConGroup;
typedef struct { int login; char group[16]; int leverage; double balance; double equity;
                 double margin; double margin_free; double margin_level; } MarginLevel;

typedef struct {
    void **vtbl;
    int fd;      /* socket to the trade server, -1 when not connected */
    FILE *in;    /* reader over fd */
    char *line;  /* last reply line read */
    size_t cap;
} Manager;

static int Disconnect(Manager *m)
{
    if (m->in) fclose(m->in); /* closes fd too */
    else if (m->fd >= 0) close(m->fd);
    m->in = NULL;
    m->fd = -1;
    return RET_OK;
}

static int Release(Manager *m)
{
    Disconnect(m);
    free(m->line);
    free(m);
    return 0;
}

/* Reads one line into m->line without its newline; NULL (and disconnected) on end or error. */
static const char *read_line(Manager *m)
{
    ssize_t n = m->in ? getline(&m->line, &m->cap, m->in) : -1;
    if (n <= 0) { Disconnect(m); return NULL; }
    if (m->line[n - 1] == '\n') m->line[n - 1] = 0;
    return m->line;
}

/* Sends "verb arg\n" (arg escaped: \ LF CR as \\ \n \r) and returns the reply's first line. */
static const char *request(Manager *m, const char *verb, const char *arg, size_t len)
{
    if (m->fd < 0) return NULL;
    size_t vlen = strlen(verb), n = vlen;
    char *buf = malloc(vlen + 2 * len + 2);
    if (!buf) return NULL;
    memcpy(buf, verb, vlen);
    if (arg) {
        buf[n++] = ' ';
        for (size_t i = 0; i < len; i++) {
            char c = arg[i];
            if (c == '\\' || c == '\n' || c == '\r') { buf[n++] = '\\'; c = c == '\n' ? 'n' : c == '\r' ? 'r' : c; }
            buf[n++] = c;
        }
    }
    buf[n++] = '\n';
    size_t sent = 0;
    while (sent < n) {
        ssize_t k = send(m->fd, buf + sent, n - sent, MSG_NOSIGNAL);
        if (k <= 0) { free(buf); Disconnect(m); return NULL; }
        sent += (size_t)k;
    }
    free(buf);
    return read_line(m);
}

static int Connect(Manager *m, const char *server)
{
    Disconnect(m);
    const char *colon = server ? strrchr(server, ':') : NULL;
    if (!colon || colon == server) return RET_NO_CONNECT;
    char host[256];
    size_t hl = (size_t)(colon - server);
    if (hl >= sizeof host) return RET_NO_CONNECT;
    memcpy(host, server, hl);
    host[hl] = 0;
    struct addrinfo hints = {0}, *res, *ai;
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, colon + 1, &hints, &res) != 0) return RET_NO_CONNECT;
    for (ai = res; ai && m->fd < 0; ai = ai->ai_next) {
        int fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd < 0) continue;
        if (connect(fd, ai->ai_addr, ai->ai_addrlen) == 0) m->fd = fd;
        else close(fd);
    }
    freeaddrinfo(res);
    if (m->fd < 0) return RET_NO_CONNECT;
    m->in = fdopen(m->fd, "r");
    if (!m->in) { Disconnect(m); return RET_NO_CONNECT; }
    return RET_OK;
}

static int Login(Manager *m, int login, const char *password)
{
    if (m->fd < 0) return RET_NO_CONNECT;
    char verb[32];
    snprintf(verb, sizeof verb, "LOGIN %d", login);
    const char *r = request(m, verb, password ? password : "", password ? strlen(password) : 0);
    if (!r) return RET_NO_CONNECT;
    return strcmp(r, "OK") == 0 ? RET_OK : RET_INVALID_DATA;
}

static const char *ErrorDescription(Manager *m, int code)
{
    (void)m;
    switch (code) {
    case RET_OK: return "done";
    case RET_ERROR: return "common error";
    case RET_INVALID_DATA: return "invalid data (wrong login or password)";
    case RET_NO_CONNECT: return "no connection to the trade server";
    case RET_NOT_ENOUGH_RIGHTS: return "not enough rights (not logged in)";
    default: return "unknown error";
    }
}

/* Sends a list request; returns the record count of an "OK <n>" reply, or -1. */
static int list_request(Manager *m, const char *verb, const char *arg)
{
    const char *r = request(m, verb, arg, arg ? strlen(arg) : 0);
    int n;
    if (!r || sscanf(r, "OK %d", &n) != 1 || n < 0) return -1;
    return n;
}

static ConGroup *CfgRequestGroup(Manager *m, int *total)
{
    *total = 0;
    int n = list_request(m, "GROUPS", NULL);
    if (n < 0) return NULL;
    ConGroup *groups = calloc((size_t)n + 1, sizeof(ConGroup)), *g = NULL;
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), old = uselocale(c);
    int count = 0;
    for (int i = 0; i < n; i++) {
        const char *l = read_line(m);
        if (!l || !groups) { free(groups); groups = NULL; count = 0; break; }
        if (strncmp(l, "group ", 6) == 0) {
            g = &groups[count++];
            sscanf(l, "group %15s %d %d", g->group, &g->enable, &g->leverage);
        } else if (g && strncmp(l, "sec ", 4) == 0 && g->secgroups_total < 8) {
            ConGroupSec *s = &g->secgroups[g->secgroups_total++];
            sscanf(l, "sec %d %d %d", &s->show, &s->trade, &s->execution);
        } else if (g && strncmp(l, "margin ", 7) == 0 && g->secmargins_total < 16) {
            ConGroupMargin *s = &g->secmargins[g->secmargins_total++];
            sscanf(l, "margin %11s %lf %lf %lf", s->symbol, &s->swap_long, &s->swap_short, &s->margin_divider);
        }
    }
    uselocale(old);
    freelocale(c);
    *total = count;
    return groups;
}

static MarginLevel *MarginLevelRequestGroup(Manager *m, const char *group, int *total)
{
    *total = 0;
    int n = list_request(m, "MARGINS", group ? group : "");
    if (n < 0) return NULL;
    MarginLevel *levels = calloc((size_t)n + 1, sizeof(MarginLevel));
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), old = uselocale(c);
    int count = 0;
    for (int i = 0; i < n; i++) {
        const char *l = read_line(m);
        if (!l || !levels) { free(levels); levels = NULL; count = 0; break; }
        MarginLevel *v = &levels[count];
        if (sscanf(l, "level %d %15s %d %lf %lf %lf %lf %lf", &v->login, v->group, &v->leverage, &v->balance,
                   &v->equity, &v->margin, &v->margin_free, &v->margin_level) == 8)
            count++;
    }
    uselocale(old);
    freelocale(c);
    *total = count;
    return levels;
}

static int ExternalCommand(Manager *m, const char *data_in, int size_in, char **data_out, int *size_out)
{
    *data_out = NULL;
    *size_out = 0;
    if (m->fd < 0) return RET_NO_CONNECT;
    const char *r = request(m, "PLUGIN", data_in ? data_in : "", data_in && size_in > 0 ? (size_t)size_in : 0);
    if (!r) return RET_NO_CONNECT;
    if (strcmp(r, "ERR RIGHTS") == 0) return RET_NOT_ENOUGH_RIGHTS;
    if (strncmp(r, "OK ", 3) != 0) return RET_ERROR;
    char *out = malloc(strlen(r) - 2), *o = out;
    if (!out) return RET_ERROR;
    for (const char *p = r + 3; *p; p++) {
        char ch = *p;
        if (ch == '\\' && p[1]) { ch = *++p; ch = ch == 'n' ? '\n' : ch == 'r' ? '\r' : ch; }
        *o++ = ch;
    }
    *o = 0;
    *data_out = out;
    *size_out = (int)(o - out);
    return RET_OK;
}

static void MemFree(Manager *m, void *ptr)
{
    (void)m;
    free(ptr);
}

_Static_assert(sizeof(ConGroupSec) == 16 && sizeof(ConGroupMargin) == 40, "layout of 002's NativeTypes.cs");
_Static_assert(sizeof(ConGroup) == 800 && sizeof(MarginLevel) == 64, "layout of 002's NativeTypes.cs");

static void *manager_vtbl[] = {
    (void *)Release, (void *)Connect, (void *)Disconnect, (void *)Login, (void *)ErrorDescription,
    (void *)CfgRequestGroup, (void *)MarginLevelRequestGroup, (void *)ExternalCommand, (void *)MemFree,
};

int mtman_version(void)
{
    return 1;
}

void *mtman_create(int version)
{
    if (version != mtman_version()) return NULL;
    Manager *m = calloc(1, sizeof(Manager));
    if (!m) return NULL;
    m->vtbl = manager_vtbl;
    m->fd = -1;
    return m;
}
