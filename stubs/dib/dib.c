/* dib.c: a stand-in for the native library dib.dll, which can't be had here.
 *
 * Written from the managed callers (the DllImport declarations in 001_FenveroRoSyVision/src/Vellelix/Extern
 * and src/Etka/Vellelix/Extern, and their users), not from the real library. It exports the entry points the
 * managed code calls, with the structs and conventions of the C# declarations, and computes every
 * answer from a line-based text drawing (README.md beside this file describes the format).
 * Mono loads it as libdib.so for DllImport("dib.dll").
 *
 * Build: gcc -shared -fPIC -O2 -Wall -o libdib.so dib.c -lz -lm
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <zlib.h>

/* ---- error codes (src/Vellelix/Extern/Error.cs) ---- */
enum { OK = 0, E_NOFILE = 2, E_EOF = 20, E_ISN = 54, E_TYPE = 71, E_EMPTY = 75, E_PAR = 93,
       E_FORMAT = 105, E_ZIP = 174, E_UNZIP = 175, E_ALLOC = 5 };
enum { MSG_FATAL = 1 };                 /* message severity, src/Vellelix/Extern/GeosysMsgCode.cs */

/* ---- structs of the C# declarations (sequential layout) ---- */
typedef struct { double x, y; } P2;                                  /* CLG_POSITION2D_T */
typedef struct { double a11, a12, a21, a22; } LIN;                   /* CLG_SLINTRAF_T */
typedef struct { LIN a; P2 t; } SAFF;                                /* CLG_SAFFTRAF_T */
typedef struct { double links, unten, rechts, oben; } BOX;           /* CLG_BOX_T */
typedef struct { int32_t links, unten, rechts, oben; } RBOX;         /* RST_BOX_T */
typedef struct { void *loc; int firstoff, adrdifline, nrline, nrcol; void *start; uint32_t memsize; } BMD;
typedef struct { uint8_t family, size, weight, slant; } TSTYLE;      /* VELLELIX_TEXTSTYLE_T */
typedef int (*BOXCB)(void **, int *, int *, void *, void **, void **);
typedef int (*MSGCB)(int, int, int, int, char *);
typedef void (*LOGCB)(const char *);

/* ---- the drawing ---- */
enum { K_POINT, K_LINE, K_ARC, K_TEXT, K_AREA, K_CAREA, K_MAREA, K_MRCI, K_QT, K_RASTER, K_N };
static const char *kname[K_N] = { "point", "line", "arc", "text", "area", "carea", "marea", "mrci", "qt", "raster" };
/* VellelixDef.VELLELIX_VELLELIX_TYPES: DOT, POLYLINE, ELLARC, TEXTLINE, POLYGON, CONTUR_LINES,
   POLYGON_GROUP, MRIMAGE, ZGDIMAGE (the record-type codes of Rectype.cs) */
static const int ktype[K_N] = { 40, 45, 47, 55, 82, 83, 84, 89, 87, 0 };
#define ISAREA(k) ((k) >= K_AREA && (k) <= K_MAREA)
#define DEG (M_PI / 180.0)

typedef struct {
    int isn, kind, ln;                      /* ln: line in the file */
    int prio, rgb[3], style, dash, alpha, width, locked, hs, halo, gravity, mask;
    uint8_t font[4];
    double tscale;
    double g[7];      /* point x y | arc cx cy rx ry rot start end | text x y w h angle | mrci/qt x y a11 a12 a21 a22 */
    int n, nloop, *loopn;                   /* line: n vertices (one loop); areas: loops back to back */
    P2 *v;
    char *text;
    int ref;                                /* mrci/qt: index of the raster */
    int w, h, bits, open;                   /* raster */
    uint32_t *px;                           /* raster pixels, top row first: RGB, or 0/1 */
} El;

typedef struct { int n, *m, ident, ln; } Grp;  /* member indices; ident: index of the ident text or -1 */

typedef struct {
    intptr_t hid;
    char *name;
    BOX box; int hasbox;
    double scale;
    int page[3], haspage;
    El *el; int nel, elcap;
    int *byisn;                             /* element indices sorted by isn */
    Grp *grp; int ngrp, grpcap;
    double hsinc;                           /* etk_resizhspcirc increment, drawing units */
} Doc;

/* ---- handle table: handles are generation-tagged slot numbers, never pointers ---- */
enum { H_DOC = 1, H_COL, H_ASP, H_MRCI, H_LAS };
typedef struct { void *p; int kind; unsigned gen; } Slot;
static Slot *slots;
static int nslots, slotcap, *freeslots, nfree, freecap;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static unsigned st_tot, st_artot;           /* raco_inqcachstatist counters */
static MSGCB msghandler;

static intptr_t h_new(int kind, void *p)
{
    intptr_t id = 0;
    int i;
    pthread_mutex_lock(&mu);
    if (nfree > 0) i = freeslots[--nfree];
    else if (nslots < 0xFFFFF) {
        if (nslots == slotcap) {
            Slot *s = realloc(slots, (slotcap * 2 + 16) * sizeof *s);
            if (!s) goto out;
            slots = s; slotcap = slotcap * 2 + 16;
        }
        i = nslots++; slots[i].gen = 0;
    } else goto out;
    slots[i].gen = (slots[i].gen + 1) & 0x7FF;
    if (!slots[i].gen) slots[i].gen = 1;
    slots[i].p = p; slots[i].kind = kind;
    id = ((intptr_t)slots[i].gen << 20) | (i + 1);
out:
    pthread_mutex_unlock(&mu);
    return id;
}

static Slot *h_slot(intptr_t id, int kind)       /* caller holds mu */
{
    int i = (int)(id & 0xFFFFF) - 1;
    if (id <= 0 || id > 0x7FFFFFFF || i < 0 || i >= nslots) return NULL;
    Slot *s = &slots[i];
    return s->p && s->kind == kind && s->gen == (unsigned)(id >> 20) ? s : NULL;
}

static void *h_get(intptr_t id, int kind)
{
    pthread_mutex_lock(&mu);
    Slot *s = h_slot(id, kind);
    void *p = s ? s->p : NULL;
    pthread_mutex_unlock(&mu);
    return p;
}

static void *h_del(intptr_t id, int kind)
{
    void *p = NULL;
    pthread_mutex_lock(&mu);
    Slot *s = h_slot(id, kind);
    if (s) {
        if (nfree == freecap) {
            int *f = realloc(freeslots, (freecap * 2 + 16) * sizeof *f);
            if (f) { freeslots = f; freecap = freecap * 2 + 16; }
        }
        if (nfree < freecap) freeslots[nfree++] = (int)(s - slots);   /* else the slot is not reused */
        p = s->p; s->p = NULL;
    }
    pthread_mutex_unlock(&mu);
    return p;
}

#define DOC(h) ((Doc *)h_get((intptr_t)(h), H_DOC))

/* ---- small helpers ---- */
static void copycap(char *dst, const char *src, size_t cap)      /* ≤ cap bytes + NUL, whole UTF-8 chars */
{
    size_t n = strlen(src);
    if (n > cap) {
        n = cap;
        while (n > 0 && ((unsigned char)src[n] & 0xC0) == 0x80) n--;
    }
    memcpy(dst, src, n);
    dst[n] = 0;
}

typedef struct { char *s; size_t n, cap; } Buf;
static int bput(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        size_t c = (b->n + n + 1) * 2;
        char *p = realloc(b->s, c);
        if (!p) return -1;
        b->s = p; b->cap = c;
    }
    memcpy(b->s + b->n, s, n);
    b->n += n;
    b->s[b->n] = 0;
    return 0;
}

static int inv2(const LIN *m, LIN *o)
{
    double d = m->a11 * m->a22 - m->a12 * m->a21;
    if (fabs(d) < 1e-300) return 0;
    LIN r = { m->a22 / d, -m->a12 / d, -m->a21 / d, m->a11 / d };
    *o = r;
    return 1;
}
static P2 mul(const LIN *m, P2 p) { P2 r = { m->a11 * p.x + m->a12 * p.y, m->a21 * p.x + m->a22 * p.y }; return r; }

static El *find(Doc *d, int isn)
{
    int lo = 0, hi = d->nel - 1;
    while (lo <= hi) {
        int mid = (lo + hi) / 2, v = d->el[d->byisn[mid]].isn;
        if (v == isn) return &d->el[d->byisn[mid]];
        if (v < isn) lo = mid + 1; else hi = mid - 1;
    }
    return NULL;
}

/* Validates the handle and finds isn: a drawable element of any kind (k = -1) or of kind k. Rasters
   are not elements: only k = K_RASTER finds them. */
static int getk(void *h, int isn, int k, Doc **pd, El **pe)
{
    Doc *d = DOC(h);
    if (!d) return E_PAR;
    El *e = find(d, isn);
    if (!e || (e->kind == K_RASTER && k != K_RASTER)) return E_ISN;
    if (k >= 0 && e->kind != k) return E_TYPE;
    *pd = d; *pe = e;
    return OK;
}
#define ELEM(h, isn, k) Doc *d; El *e; int r = getk(h, isn, k, &d, &e); if (r) return r

/* ---- jokers: $(NAME) is the drawing name, $(ISN) the element's isn ---- */
static char *joker(const char *s, const char *name, int isn)
{
    Buf b = { 0 };
    char num[16];
    bput(&b, "", 0);
    while (b.s && *s) {
        if (!strncmp(s, "$(NAME)", 7)) { bput(&b, name ? name : "", name ? strlen(name) : 0); s += 7; }
        else if (!strncmp(s, "$(ISN)", 6)) { bput(&b, num, snprintf(num, sizeof num, "%d", isn)); s += 6; }
        else bput(&b, s++, 1);
    }
    return b.s;
}

static char *shown(Doc *d, El *e) { return joker(e->text, d->name, e->isn); }   /* malloc'd */

static int discr(Doc *d, El *e);
static void boxes(Doc *d, BOX *o_asis, BOX *o_asset);
static int stemlen(const char *base) { const char *dot = strrchr(base, '.'); return dot ? (int)(dot - base) : (int)strlen(base); }

/* ---- geometry ---- */
static double sweep(El *e)
{
    double s = e->g[6] - e->g[5];
    return s == 0 || fabs(s) >= 360 ? (s < 0 ? -360 : 360) : s;
}
static int arcn(El *e) { int n = 1 + (int)ceil(fabs(sweep(e)) / 15 - 1e-9); return n < 3 ? 3 : n; }

static void arcpts(Doc *d, El *e, P2 *o)
{
    int n = arcn(e);
    double inc = e->hs ? d->hsinc : 0, rx = fmax(0, e->g[2] + inc), ry = fmax(0, e->g[3] + inc);
    double c = cos(e->g[4] * DEG), s = sin(e->g[4] * DEG), sw = sweep(e);
    for (int i = 0; i < n; i++) {
        double t = (e->g[5] + sw * i / (n - 1)) * DEG, x = rx * cos(t), y = ry * sin(t);
        o[i].x = e->g[0] + c * x - s * y;
        o[i].y = e->g[1] + s * x + c * y;
    }
}

static void tvec(El *e, P2 *b, P2 *u)         /* text baseline and char-up vectors */
{
    double a = e->g[4] * DEG;
    b->x = e->g[2] * cos(a); b->y = e->g[2] * sin(a);
    u->x = -e->g[3] * sin(a); u->y = e->g[3] * cos(a);
}

static LIN instlin(El *e) { LIN m = { e->g[2], e->g[3], e->g[4], e->g[5] }; return m; }

/* All points of an element's geometry (malloc'd); closed outlines are not repeated. */
static P2 *pts(Doc *d, El *e, int *n)
{
    int k = e->kind;
    *n = k == K_POINT ? 1 : k == K_ARC ? arcn(e) : (k == K_TEXT || k == K_MRCI || k == K_QT) ? 4 : e->n;
    P2 *p = malloc(*n * sizeof *p + 1), b, u;
    if (!p) { *n = 0; return NULL; }
    if (k == K_POINT) { p[0].x = e->g[0]; p[0].y = e->g[1]; }
    else if (k == K_ARC) arcpts(d, e, p);
    else if (k == K_TEXT) {
        tvec(e, &b, &u);
        P2 q = { e->g[0], e->g[1] };
        p[0] = q;
        p[1].x = q.x + b.x; p[1].y = q.y + b.y;
        p[2].x = q.x + b.x + u.x; p[2].y = q.y + b.y + u.y;
        p[3].x = q.x + u.x; p[3].y = q.y + u.y;
    } else if (k == K_MRCI || k == K_QT) {
        El *r = &d->el[e->ref];
        LIN m = instlin(e);
        P2 c[4] = { { 0, 0 }, { r->w, 0 }, { r->w, r->h }, { 0, r->h } };
        for (int i = 0; i < 4; i++) { P2 t = mul(&m, c[i]); p[i].x = e->g[0] + t.x; p[i].y = e->g[1] + t.y; }
    } else memcpy(p, e->v, e->n * sizeof *p);
    return p;
}

static void bgrow(BOX *b, P2 p, int first)
{
    if (first || p.x < b->links) b->links = p.x;
    if (first || p.x > b->rechts) b->rechts = p.x;
    if (first || p.y < b->unten) b->unten = p.y;
    if (first || p.y > b->oben) b->oben = p.y;
}

static void ext(Doc *d, El *e, BOX *b)
{
    int n;
    P2 *p = pts(d, e, &n);
    memset(b, 0, sizeof *b);
    for (int i = 0; i < n; i++) bgrow(b, p[i], !i);
    free(p);
}

static double dseg(P2 q, P2 a, P2 b)
{
    double dx = b.x - a.x, dy = b.y - a.y, l = dx * dx + dy * dy;
    double t = l > 0 ? ((q.x - a.x) * dx + (q.y - a.y) * dy) / l : 0;
    t = t < 0 ? 0 : t > 1 ? 1 : t;
    return hypot(q.x - a.x - t * dx, q.y - a.y - t * dy);
}

/* Distance from q to the edges of the loops; *in = even-odd inside test over all loops. */
static double dloops(P2 q, const P2 *p, int nl, const int *ln, int closed, int *in)
{
    double best = INFINITY;
    int inside = 0;
    for (int l = 0; l < nl; p += ln[l++]) {
        int n = ln[l];
        if (n == 1) best = fmin(best, hypot(q.x - p[0].x, q.y - p[0].y));
        for (int i = 0; i + 1 < n + (closed && n > 2); i++) {
            P2 a = p[i], b = p[(i + 1) % n];
            best = fmin(best, dseg(q, a, b));
            if (closed && (a.y > q.y) != (b.y > q.y) && q.x < a.x + (q.y - a.y) * (b.x - a.x) / (b.y - a.y))
                inside = !inside;
        }
    }
    if (in) *in = inside;
    return best;
}

static double dist(Doc *d, El *e, P2 q)
{
    int n, in = 0, four = 4;
    P2 *p = pts(d, e, &n);
    double r;
    if (!p) return INFINITY;
    if (e->kind == K_POINT || e->kind == K_LINE || e->kind == K_ARC) r = dloops(q, p, 1, &n, 0, NULL);
    else if (ISAREA(e->kind)) r = dloops(q, p, e->nloop, e->loopn, 1, &in);
    else r = dloops(q, p, 1, &four, 1, &in);
    free(p);
    return in ? 0 : r;
}

/* A failing call's message goes to the installed handler (at most 133 bytes), or else to stderr. */
static int report(int code, const char *fmt, ...)
{
    char s[1024], m[134];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(s, sizeof s, fmt, ap);
    va_end(ap);
    MSGCB f = msghandler;
    if (f) { copycap(m, s, sizeof m - 1); f(MSG_FATAL, code, code, 0, m); }
    else fprintf(stderr, "%s\n", s);
    return code;
}

/* ---- parser ---- */
typedef struct { char *s; int q; } Tok;
typedef struct { const char *fn; int ln; Tok *t; int n, cap; } Ps;

static int perr(Ps *ps, const char *msg, const char *arg)
{
    return report(E_FORMAT, "%s:%d: %s%s%s", ps->fn, ps->ln, msg, arg ? ": " : "", arg ? arg : "");
}

static int tokenize(Ps *ps, char *s)
{
    ps->n = 0;
    for (;;) {
        while (*s == ' ' || *s == '\t') s++;
        if (!*s || *s == '#') return OK;
        if (ps->n == ps->cap) {
            Tok *t = realloc(ps->t, (ps->cap = ps->cap * 2 + 16) * sizeof *t);
            if (!t) return E_ALLOC;
            ps->t = t;
        }
        Tok *t = &ps->t[ps->n++];
        if (*s == '"') {
            char *o = ++s;
            t->s = o; t->q = 1;
            for (; *s != '"'; s++) {
                if (!*s) return perr(ps, "unterminated string", NULL);
                if (*s == '\\' && (s[1] == '"' || s[1] == '\\')) s++;
                *o++ = *s;
            }
            s++;
            *o = 0;
            if (*s && *s != ' ' && *s != '\t') return perr(ps, "text after closing quote", NULL);
        } else {
            t->s = s; t->q = 0;
            while (*s && *s != ' ' && *s != '\t') s++;
            if (*s) *s++ = 0;
        }
    }
}

static int num(const char *s, double *v)
{
    char *end;
    errno = 0;
    *v = strtod(s, &end);
    return end != s && !*end && !errno && isfinite(*v);
}
static int inum(const char *s, int *v)
{
    double d;
    if (!num(s, &d) || d != floor(d) || fabs(d) > 2e9) return 0;
    *v = (int)d;
    return 1;
}

/* Reads n numbers from the tokens from index i. */
static int nums(Ps *ps, int i, int n, double *o)
{
    if (i + n > ps->n) return perr(ps, "too few values", NULL);
    for (int k = 0; k < n; k++)
        if (ps->t[i + k].q || !num(ps->t[i + k].s, &o[k])) return perr(ps, "bad number", ps->t[i + k].s);
    return OK;
}

static const struct { const char *k; size_t off; } iattr[] = {
    { "prio", offsetof(El, prio) }, { "style", offsetof(El, style) }, { "dash", offsetof(El, dash) },
    { "alpha", offsetof(El, alpha) }, { "width", offsetof(El, width) }, { "locked", offsetof(El, locked) },
    { "hs", offsetof(El, hs) }, { "halo", offsetof(El, halo) }, { "gravity", offsetof(El, gravity) },
    { "mask", offsetof(El, mask) },
};

static int attrs(Ps *ps, El *e, int i)
{
    for (; i < ps->n; i++) {
        char *k = ps->t[i].s, *v = strchr(k, '=');
        int a[4], j, nv;
        if (ps->t[i].q || !v) return perr(ps, "expected key=value", k);
        *v++ = 0;
        if (!strcmp(k, "scale")) {
            if (!num(v, &e->tscale)) return perr(ps, "bad value for scale", v);
            continue;
        }
        for (j = 0; j < (int)(sizeof iattr / sizeof *iattr); j++)
            if (!strcmp(k, iattr[j].k)) break;
        if (j < (int)(sizeof iattr / sizeof *iattr)) {
            if (!inum(v, (int *)((char *)e + iattr[j].off))) return perr(ps, "bad integer", v);
            continue;
        }
        if (strcmp(k, "color") && strcmp(k, "font")) return perr(ps, "unknown attribute", k);
        nv = *k == 'c' ? 3 : 4;
        for (j = 0; j < nv; j++) {
            char *c = strchr(v, ',');
            if (c) *c = 0;
            if (!inum(v, &a[j]) || a[j] < 0 || a[j] > 255 || (j < nv - 1) != !!c) return perr(ps, "bad value for", k);
            if (c) v = c + 1;
        }
        for (j = 0; j < nv; j++)
            if (*k == 'c') e->rgb[j] = a[j]; else e->font[j] = (uint8_t)a[j];
    }
    return OK;
}

/* Loops "n x y ... [/ n x y ...]" from token i; returns the index after them in *next. */
static int loops(Ps *ps, El *e, int i, int multi, int minv, int *next)
{
    int cap = 0, r;
    for (;;) {
        int n;
        if (i >= ps->n || !inum(ps->t[i].s, &n) || n < minv || n > 10000000) return perr(ps, "bad vertex count", NULL);
        P2 *v = realloc(e->v, (e->n + n) * sizeof *v);
        int *l = e->nloop < cap ? e->loopn : realloc(e->loopn, (cap = cap * 2 + 4) * sizeof *l);
        if (!v || !l) { if (v) e->v = v; if (l) e->loopn = l; return E_ALLOC; }
        e->v = v; e->loopn = l;
        if ((r = nums(ps, i + 1, 2 * n, (double *)(e->v + e->n)))) return r;
        e->loopn[e->nloop++] = n;
        e->n += n;
        i += 1 + 2 * n;
        if (!multi || i >= ps->n || strcmp(ps->t[i].s, "/") || ps->t[i].q) break;
        i++;
    }
    *next = i;
    return OK;
}

static El *newel(Doc *d, int kind, int ln)
{
    if (d->nel == d->elcap) {
        El *p = realloc(d->el, (d->elcap = d->elcap * 2 + 32) * sizeof *p);
        if (!p) return NULL;
        d->el = p;
    }
    El *e = &d->el[d->nel++];
    memset(e, 0, sizeof *e);
    e->kind = kind; e->ln = ln; e->ref = -1;
    e->font[0] = 2; e->font[1] = 10; e->font[2] = 1;
    e->gravity = 6; e->tscale = 1;
    return e;
}

static int cmpisn(const void *a, const void *b, void *d)
{
    int x = ((Doc *)d)->el[*(const int *)a].isn, y = ((Doc *)d)->el[*(const int *)b].isn;
    return (x > y) - (x < y);
}

static void freedoc(Doc *d)
{
    if (!d) return;
    for (int i = 0; i < d->nel; i++) {
        free(d->el[i].v); free(d->el[i].loopn); free(d->el[i].text); free(d->el[i].px);
    }
    for (int i = 0; i < d->ngrp; i++) free(d->grp[i].m);
    free(d->el); free(d->byisn); free(d->grp); free(d->name); free(d);
}

static char *nextline(char **rest, Ps *ps)       /* the next line without its \r\n, or NULL */
{
    char *line = *rest, *nl;
    if (!line) return NULL;
    if ((nl = strchr(line, '\n'))) *nl++ = 0;
    size_t len = strlen(line);
    if (len && line[len - 1] == '\r') line[len - 1] = 0;
    *rest = nl;
    ps->ln++;
    return line;
}

static int parse(Doc *d, char *buf, const char *fn)
{
    Ps ps = { fn, 0, NULL, 0, 0 };
    int r = OK, magic = 0, i;
    char *rest = buf, *line;
    double g[7];
    while ((line = nextline(&rest, &ps))) {
        if ((r = tokenize(&ps, line))) goto out;
        if (!ps.n) continue;
        Tok *t = ps.t;
        const char *kw = t[0].s;
        if (!magic) {
            if (ps.n != 2 || strcmp(kw, "vellelix-stub") || strcmp(t[1].s, "1")) { r = perr(&ps, "first line must be 'vellelix-stub 1'", NULL); goto out; }
            magic = 1;
            continue;
        }
        if (!strcmp(kw, "name")) {
            if (ps.n != 2) { r = perr(&ps, "usage: name \"text\"", NULL); goto out; }
            free(d->name);
            if (!(d->name = strdup(t[1].s))) { r = E_ALLOC; goto out; }
            continue;
        }
        if (!strcmp(kw, "box") || !strcmp(kw, "scale") || !strcmp(kw, "page")) {
            int n = kw[0] == 'b' ? 4 : kw[0] == 's' ? 1 : 3;
            if (ps.n != n + 1) { r = perr(&ps, "wrong number of values for", kw); goto out; }
            if ((r = nums(&ps, 1, n, g))) goto out;
            if (n == 4) { d->box.links = g[0]; d->box.unten = g[1]; d->box.rechts = g[2]; d->box.oben = g[3]; d->hasbox = 1; }
            else if (n == 1) d->scale = g[0];
            else {
                for (i = 0; i < 3; i++)
                    if (!inum(t[i + 1].s, &d->page[i]) || d->page[i] < 0) { r = perr(&ps, "bad page value", t[i + 1].s); goto out; }
                d->haspage = 1;
            }
            continue;
        }
        if (!strcmp(kw, "group")) {
            if (d->ngrp == d->grpcap) {
                Grp *p = realloc(d->grp, (d->grpcap = d->grpcap * 2 + 8) * sizeof *p);
                if (!p) { r = E_ALLOC; goto out; }
                d->grp = p;
            }
            Grp *gr = &d->grp[d->ngrp++];
            gr->n = 0; gr->ident = 0; gr->ln = ps.ln;
            if (!(gr->m = malloc(ps.n * sizeof(int)))) { r = E_ALLOC; goto out; }
            for (i = 1; i < ps.n; i++) {
                if (!strncmp(t[i].s, "ident=", 6) && !t[i].q) {
                    if (!inum(t[i].s + 6, &gr->ident) || gr->ident <= 0) { r = perr(&ps, "bad ident", t[i].s); goto out; }
                } else if (t[i].q || !inum(t[i].s, &gr->m[gr->n++])) { r = perr(&ps, "bad member isn", t[i].s); goto out; }
            }
            if (!gr->n) { r = perr(&ps, "empty group", NULL); goto out; }
            continue;
        }
        int k;
        for (k = 0; k < K_N; k++)
            if (!strcmp(kw, kname[k])) break;
        if (k == K_N) { r = perr(&ps, "unknown record", kw); goto out; }
        El *e = newel(d, k, ps.ln);
        if (!e) { r = E_ALLOC; goto out; }
        if (ps.n < 2 || !inum(t[1].s, &e->isn) || e->isn <= 0) { r = perr(&ps, "bad isn", ps.n > 1 ? t[1].s : NULL); goto out; }
        int next = 0;
        switch (k) {
        case K_POINT: r = nums(&ps, 2, 2, e->g); next = 4; break;
        case K_ARC: r = nums(&ps, 2, 7, e->g); next = 9; break;
        case K_LINE: r = loops(&ps, e, 2, 0, 2, &next); break;
        case K_AREA: case K_CAREA: case K_MAREA: r = loops(&ps, e, 2, k != K_AREA, 3, &next); break;
        case K_TEXT:
            if ((r = nums(&ps, 2, 5, e->g))) break;
            if (ps.n < 8 || !t[7].q) { r = perr(&ps, "text needs its contents as a \"quoted\" string", NULL); break; }
            if (!(e->text = strdup(t[7].s))) r = E_ALLOC;
            next = 8;
            break;
        case K_MRCI: case K_QT:
            if (ps.n < 3 || !inum(t[2].s, &e->ref)) { r = perr(&ps, "bad raster isn", NULL); break; }
            r = nums(&ps, 3, 6, e->g); next = 9;
            break;
        case K_RASTER:
            if (ps.n != 5 || !inum(t[2].s, &e->w) || !inum(t[3].s, &e->h) || !inum(t[4].s, &e->bits)
                || e->w <= 0 || e->h <= 0 || e->w > 100000 || e->h > 100000 || (e->bits != 1 && e->bits != 24)) {
                r = perr(&ps, "usage: raster isn w h 1|24", NULL); break;
            }
            if (!(e->px = malloc((size_t)e->w * e->h * sizeof *e->px))) { r = E_ALLOC; break; }
            for (int y = 0; y < e->h && !r; y++) {       /* rows are read verbatim: no comments */
                if (!(line = nextline(&rest, &ps))) { r = perr(&ps, "missing raster rows", NULL); break; }
                if (e->bits == 1) {
                    char *s = line;
                    while (*s == ' ' || *s == '\t') s++;
                    for (int x = 0; x < e->w && !r; x++) {
                        char c = s[x];
                        if (c == '1' || c == '#') e->px[y * e->w + x] = 1;
                        else if (c == '0' || c == '.') e->px[y * e->w + x] = 0;
                        else r = perr(&ps, "bilevel row needs w characters from 0 1 . #", NULL);
                    }
                    if (!r && s[e->w] && !isspace((unsigned char)s[e->w])) r = perr(&ps, "bilevel row too long", NULL);
                } else {
                    if ((r = tokenize(&ps, line))) break;
                    if (ps.n != e->w) { r = perr(&ps, "colour row needs w values RRGGBB", NULL); break; }
                    for (int x = 0; x < e->w && !r; x++) {
                        char *end;
                        unsigned long v = strtoul(ps.t[x].s, &end, 16);
                        if (strlen(ps.t[x].s) != 6 || *end) r = perr(&ps, "bad colour", ps.t[x].s);
                        e->px[y * e->w + x] = (uint32_t)v;
                    }
                }
            }
            next = -1;
            break;
        }
        if (r) goto out;
        if (next >= 0 && (r = attrs(&ps, e, next))) goto out;
    }
    if (!magic) { ps.ln = 1; r = perr(&ps, "empty file", NULL); goto out; }
    /* index by isn, resolve references */
    if (!(d->byisn = malloc((d->nel + 1) * sizeof(int)))) { r = E_ALLOC; goto out; }
    for (i = 0; i < d->nel; i++) d->byisn[i] = i;
    qsort_r(d->byisn, d->nel, sizeof(int), cmpisn, d);
    for (i = 1; i < d->nel; i++)
        if (d->el[d->byisn[i]].isn == d->el[d->byisn[i - 1]].isn) {
            ps.ln = d->el[d->byisn[i]].ln;
            r = perr(&ps, "duplicate isn", NULL); goto out;
        }
    for (i = 0; i < d->nel; i++) {
        El *e = &d->el[i], *ra;
        ps.ln = e->ln;
        if (e->kind != K_MRCI && e->kind != K_QT) continue;
        if (!(ra = find(d, e->ref)) || ra->kind != K_RASTER || ra->bits != (e->kind == K_MRCI ? 24 : 1)) {
            r = perr(&ps, e->kind == K_MRCI ? "mrci needs a 24-bit raster" : "qt needs a 1-bit raster", NULL); goto out;
        }
        e->ref = (int)(ra - d->el);
    }
    for (i = 0; i < d->ngrp; i++) {
        Grp *gr = &d->grp[i];
        El *e;
        ps.ln = gr->ln;
        for (int j = 0; j < gr->n; j++) {
            if (!(e = find(d, gr->m[j])) || e->kind == K_RASTER) { r = perr(&ps, "group member is no element", NULL); goto out; }
            gr->m[j] = (int)(e - d->el);
        }
        if (gr->ident) {
            if (!(e = find(d, gr->ident)) || e->kind != K_TEXT) { r = perr(&ps, "ident is no text", NULL); goto out; }
            gr->ident = (int)(e - d->el);
        } else {
            gr->ident = -1;
            for (int j = 0; j < gr->n && gr->ident < 0; j++)
                if (d->el[gr->m[j]].kind == K_TEXT) gr->ident = gr->m[j];
        }
    }
out:
    free(ps.t);
    return r;
}

/* Reads a whole (optionally gzip'd) file. */
static char *slurp(const char *fn, int *err)
{
    gzFile f;
    Buf b = { 0 };
    char chunk[65536];
    int n;
    if (access(fn, R_OK) || !(f = gzopen(fn, "rb"))) { *err = E_NOFILE; return NULL; }
    *err = bput(&b, "", 0) ? E_ALLOC : OK;
    while (!*err && (n = gzread(f, chunk, sizeof chunk)) != 0)
        *err = n < 0 ? E_UNZIP : bput(&b, chunk, n) ? E_ALLOC : OK;
    gzclose(f);
    if (!*err && memchr(b.s, 0, b.n)) *err = report(E_FORMAT, "%s: NUL byte in drawing", fn);
    if (*err) { free(b.s); b.s = NULL; }
    return b.s;
}

static int opendoc(const char *fn, int disp, int type, BOX *wdw, void **o, const char *namesrc)
{
    int r = OK;
    if (!o) return E_PAR;
    *o = NULL;
    if (!fn || disp != 0 || type != 0) return E_PAR;
    char *buf = slurp(fn, &r);
    if (!buf) return r;
    Doc *d = calloc(1, sizeof *d);
    if (!d) { free(buf); return E_ALLOC; }
    r = parse(d, buf, fn);
    free(buf);
    if (!r && !d->name) {                     /* default name: base name without extension */
        const char *b = strrchr(namesrc ? namesrc : fn, '/');
        b = b ? b + 1 : namesrc ? namesrc : fn;
        d->name = strndup(b, stemlen(b));
        if (!d->name) r = E_ALLOC;
    }
    if (!r && !(d->hid = h_new(H_DOC, d))) r = E_ALLOC;
    if (r) { freedoc(d); return r; }
    if (wdw && (wdw->rechts == wdw->links || wdw->oben == wdw->unten)) {
        BOX asis;
        boxes(d, &asis, wdw);
    }
    *o = (void *)d->hid;
    return OK;
}

/* ================= files ================= */
int vellelix_open(const char *filnam, int disp, int type, int ifrdonly, BOX *io_wdw, void **o_handle)
{
    return opendoc(filnam, disp, type, io_wdw, o_handle, NULL);
}

int imis_getshdl(const char *filnam, int disp, int type, int ifrdonly, const char *lkey, const char *imgname,
                 BOX *io_wdw, void **o_handle)
{
    return opendoc(filnam, disp, type, io_wdw, o_handle, imgname && *imgname ? imgname : NULL);
}

int vellelix_close(void *h)
{
    Doc *d = h_del((intptr_t)h, H_DOC);
    if (!d) return E_PAR;
    freedoc(d);
    return OK;
}

int imis_relshdl(void *h, intptr_t leetmode) { (void)leetmode; return vellelix_close(h); }

int vellelix_inqboxes(void *h, BOX *o_asis, BOX *o_asset)
{
    Doc *d = DOC(h);
    if (!d) return E_PAR;
    boxes(d, o_asis, o_asset);
    return OK;
}

static void boxes(Doc *d, BOX *o_asis, BOX *o_asset)
{
    BOX a = { 0 }, b;
    int first = 1;
    for (int i = 0; i < d->nel; i++) {
        if (d->el[i].kind == K_RASTER) continue;
        ext(d, &d->el[i], &b);
        bgrow(&a, (P2){ b.links, b.unten }, first);
        bgrow(&a, (P2){ b.rechts, b.oben }, first = 0);
    }
    if (o_asis) *o_asis = a;
    if (o_asset) *o_asset = d->hasbox ? d->box : a;
}

int vellelix_inqbmst(void *h, double *o_bmst)
{
    Doc *d = DOC(h);
    if (o_bmst) *o_bmst = d ? d->scale : 0;
    return d && o_bmst ? OK : E_PAR;
}

int imis_getdrawingname(void *h, char *o_name)
{
    Doc *d = DOC(h);
    if (!d || !o_name) return E_PAR;
    copycap(o_name, d->name, 63);
    return OK;
}

/* ---- .zgd: plain gzip of a drawing ---- */
int vellelix_gzuncompress(const char *zgd, int modeflags, int resultsize, char *o_resultname)
{
    if (!zgd || !o_resultname || resultsize <= 0) return E_PAR;
    *o_resultname = 0;
    if (access(zgd, R_OK)) return E_NOFILE;
    const char *dir = getenv("TMPDIR"), *base = strrchr(zgd, '/');   /* ZGD_WRITE2TEMP_C */
    base = base ? base + 1 : zgd;
    if (!dir || !*dir) dir = "/tmp";
    char *name = NULL;
    if (asprintf(&name, "%s/%.*s-XXXXXX.vellelix", dir, stemlen(base), base) < 0) return E_ALLOC;
    int fd = mkstemps(name, 9), r = OK, n;
    gzFile in = fd < 0 ? NULL : gzopen(zgd, "rb");
    char chunk[65536];
    if (!in) r = E_UNZIP;
    while (!r && (n = gzread(in, chunk, sizeof chunk)) != 0)
        if (n < 0 || write(fd, chunk, n) != n) r = E_UNZIP;
    if (in) gzclose(in);
    if (fd >= 0 && close(fd)) r = E_UNZIP;
    if (!r && strlen(name) >= (size_t)resultsize) r = E_PAR;
    if (r) { if (fd >= 0) unlink(name); }
    else strcpy(o_resultname, name);
    free(name);
    return r;
}

int vellelix_gzcompress(const char *insgd, const char *outzgd, int modeflags, int resultsize, char *o_resultname)
{
    if (!insgd || !outzgd) return E_PAR;
    FILE *in = fopen(insgd, "rb");
    if (!in) return E_NOFILE;
    char *tmp = NULL, chunk[65536];
    int r = OK, fd = -1;
    size_t n;
    gzFile out = NULL;
    if (asprintf(&tmp, "%s.XXXXXX", outzgd) < 0) { tmp = NULL; r = E_ALLOC; }
    else if ((fd = mkstemp(tmp)) < 0 || !(out = gzdopen(fd, "wb"))) r = E_ZIP;
    while (!r && (n = fread(chunk, 1, sizeof chunk, in)) > 0)
        if (gzwrite(out, chunk, (unsigned)n) != (int)n) r = E_ZIP;
    if (!r && ferror(in)) r = E_ZIP;
    fclose(in);
    if (out) { if (gzclose(out) != Z_OK) r = E_ZIP; }
    else if (fd >= 0) close(fd);
    if (!r && rename(tmp, outzgd)) r = E_ZIP;
    if (r && fd >= 0) unlink(tmp);
    free(tmp);
    if (!r && (modeflags & 128)) unlink(insgd);                       /* ZGD_DELSGD_C */
    if (!r && o_resultname && resultsize > 0) copycap(o_resultname, outzgd, resultsize - 1);
    return r;
}

/* ================= collections ================= */
typedef struct { intptr_t doc; int len, key, stride, n, cap, cur, seq; unsigned char *e; } Col;
#define CE(c, i) ((c)->e + (size_t)(i) * (c)->stride)   /* entry: int isn, int seq, user bytes */

static int colins(Col *c, int isn, const void *user)
{
    for (int i = 0; i < c->n; i++)
        if (*(int *)CE(c, i) == isn) return OK;               /* already there: ignored */
    if (c->n == c->cap) {
        unsigned char *p = realloc(c->e, (size_t)(c->cap = c->cap * 2 + 64) * c->stride);
        if (!p) return E_ALLOC;
        c->e = p;
    }
    unsigned char *e = CE(c, c->n++);
    memcpy(e, &isn, 4);
    memcpy(e + 4, &c->seq, 4);
    c->seq++;
    if (user) memcpy(e + 8, user, c->len); else memset(e + 8, 0, c->len);
    return OK;
}

int icol_create(int type, void *h, int individualbirth, int sequence, int subkey, int lenuserdaten, void *attrident,
                int ifbig, void **o_coll)
{
    if (!o_coll) return E_PAR;
    *o_coll = NULL;
    Doc *d = DOC(h);
    if (!d || lenuserdaten < 0 || lenuserdaten > 65536) return E_PAR;
    Col *c = calloc(1, sizeof *c);
    if (!c) return E_ALLOC;
    c->doc = d->hid; c->len = lenuserdaten; c->key = -1; c->stride = 8 + lenuserdaten;
    if (type == 1)                             /* ISN_FILE_COLLECTION: every element, file order */
        for (int i = 0; i < d->nel; i++)
            if (d->el[i].kind != K_RASTER && colins(c, d->el[i].isn, NULL)) { free(c->e); free(c); return E_ALLOC; }
    intptr_t id = h_new(H_COL, c);
    if (!id) { free(c->e); free(c); return E_ALLOC; }
    *o_coll = (void *)id;
    return OK;
}

#define COL(c) ((Col *)h_get((intptr_t)(c), H_COL))

int icol_delete(void *coll)
{
    Col *c = h_del((intptr_t)coll, H_COL);
    if (!c) return E_PAR;
    free(c->e); free(c);
    return OK;
}

int icol_sginsertisn(void *coll, int isn, const void *userdaten, int msgopt)
{
    Col *c = COL(coll);
    return c ? colins(c, isn, userdaten) : E_PAR;
}

int icol_userkey(void *coll, int offset, int nullsupress)
{
    Col *c = COL(coll);
    if (!c || offset < 0 || offset + 4 > c->len) return E_PAR;
    c->key = offset;
    return OK;
}

static int cmpent(const void *a, const void *b, void *col)
{
    const Col *c = col;
    int ka, kb, sa, sb;
    memcpy(&ka, (const char *)a + 8 + c->key, 4); memcpy(&kb, (const char *)b + 8 + c->key, 4);
    memcpy(&sa, (const char *)a + 4, 4); memcpy(&sb, (const char *)b + 4, 4);
    return ka != kb ? (ka > kb) - (ka < kb) : (sa > sb) - (sa < sb);
}

int icol_findasc(void *coll)
{
    Col *c = COL(coll);
    if (!c) return E_PAR;
    if (c->key >= 0 && c->n > 1) qsort_r(c->e, c->n, c->stride, cmpent, c);   /* stable by insertion seq */
    c->cur = 0;
    return OK;
}

int icol_next(void *coll, void **o_sgdfile, int *o_isn, int *o_subkey, void *o_attr, void **o_file,
              int *o_scndkey, void *o_usrinfo)
{
    Col *c = COL(coll);
    if (!c) return E_PAR;
    if (c->cur >= c->n) return E_EOF;
    unsigned char *e = CE(c, c->cur++);
    if (o_sgdfile) *o_sgdfile = (void *)c->doc;
    if (o_isn) memcpy(o_isn, e, 4);
    if (o_subkey) *o_subkey = 0;
    if (o_file) *o_file = NULL;
    if (o_scndkey) *o_scndkey = 0;
    if (o_usrinfo) memcpy(o_usrinfo, e + 8, c->len);
    return OK;
}

int icol_inq_nrentries(void *coll, int *o_n)
{
    Col *c = COL(coll);
    if (!c || !o_n) return E_PAR;
    *o_n = c->n;
    return OK;
}

/* ================= queries ================= */
int ibld_box(void *h, int insideopt, const BOX *box, void *acctest, void *context, int msgopt, int maxnr,
             int *o_nr, int *o_elements, void *collection, void *parameters, BOXCB cb)
{
    /* every insideopt: extent overlaps the box */
    Doc *d = DOC(h);
    int nr = 0, r = OK;
    if (o_nr) *o_nr = 0;
    if (!d || !box) return E_PAR;
    BOX q = *box, b;
    for (int i = 0; i < d->nel && !r; i++) {
        El *e = &d->el[i];
        if (e->kind == K_RASTER) continue;
        ext(d, e, &b);
        if (b.rechts < q.links || b.links > q.rechts || b.oben < q.unten || b.unten > q.oben) continue;
        if (o_elements && nr < maxnr) o_elements[nr] = e->isn;
        nr++;
        if (o_nr) *o_nr = nr;
        if (cb) {                                    /* no lock and no allocation held here */
            void *file = (void *)d->hid, *acc = acctest, *ctx = context;
            int isn = e->isn, mo = msgopt;
            r = cb(&file, &isn, &mo, parameters, &acc, &ctx);
        }
    }
    return r;
}

typedef struct { double d; int prio, isn; } Pick;
static int cmppick(const void *a, const void *b)
{
    const Pick *x = a, *y = b;
    if (x->d != y->d) return x->d < y->d ? -1 : 1;
    if (x->prio != y->prio) return x->prio > y->prio ? -1 : 1;
    return (x->isn < y->isn) - (x->isn > y->isn);
}

int igma_pickelem(void *h, void *ctx, double x, double y, double eps, int ifpickall, int ifpickblack, int *o_nrpick,
                  void *o_coll)
{
    Doc *d = DOC(h);
    Col *c = COL(o_coll);
    if (o_nrpick) *o_nrpick = 0;
    if (!d || !c) return E_PAR;
    Pick *p = malloc((d->nel + 1) * sizeof *p);
    int n = 0, r = OK;
    P2 q = { x, y };
    if (!p) return E_ALLOC;
    for (int i = 0; i < d->nel; i++) {
        El *e = &d->el[i];
        double di;
        if (e->kind == K_RASTER || !((di = dist(d, e, q)) <= fmax(eps, 0))) continue;
        p[n].d = di; p[n].prio = e->prio; p[n++].isn = e->isn;
    }
    qsort(p, n, sizeof *p, cmppick);
    for (int i = 0; i < n && !r; i++) r = colins(c, p[i].isn, NULL);
    free(p);
    if (o_nrpick) *o_nrpick = n;
    return r;
}

int igma_travsupgeo(void *h, void *ctx, void *i_coll, int geoisn, int ifonly1hier, int ifgetallgeo, int iftravallstruc,
                    int ifgetlockgeo, int iftravlockstruc, int ifidenttext, void *o_coll, char *o_1tstr)
{
    Doc *d; El *e;
    Col *c = COL(o_coll);
    int r = getk(h, geoisn, -1, &d, &e), first = -1;
    if (o_1tstr) *o_1tstr = 0;
    if (r) return r;
    if (!c) return E_PAR;
    int self = (int)(e - d->el);
    char *mark = calloc(d->nel + 1, 1);
    if (!mark) return E_ALLOC;
    for (int g = 0; g < d->ngrp; g++) {
        Grp *gr = &d->grp[g];
        int in = 0;
        for (int j = 0; j < gr->n && !in; j++) in = gr->m[j] == self;
        if (!in || (ifidenttext && gr->ident != self)) continue;   /* ifidenttext: only groups it identifies */
        if (first < 0) first = g;
        for (int j = 0; j < gr->n; j++) mark[gr->m[j]] = 1;
        if (!iftravallstruc) break;
    }
    for (int i = 0; i < d->nel && !r; i++)
        if (mark[i] && i != self && (ifgetlockgeo || !d->el[i].locked)) r = colins(c, d->el[i].isn, NULL);
    free(mark);
    if (first >= 0 && d->grp[first].ident >= 0 && o_1tstr) {
        char *s = shown(d, &d->el[d->grp[first].ident]);
        if (s) copycap(o_1tstr, s, 255);
        free(s);
    }
    return r;
}

static int discr(Doc *d, El *e)
{
    if (e->kind == K_LINE) return e->n;
    if (e->kind == K_ARC) return arcn(e);
    if (e->kind != K_TEXT) return 0;
    char *s = shown(d, e);
    size_t a = strlen(e->text), b = s ? strlen(s) : 0;
    free(s);
    return (int)(a > b ? a : b);
}

int igsl_inqtypdiscrim(void *h, int isn, int *o_typ, int *o_discr)
{
    ELEM(h, isn, -1);
    if (!o_typ || !o_discr) return E_PAR;
    *o_typ = ktype[e->kind];
    *o_discr = discr(d, e);
    return OK;
}

int igsl_inqdispopt(void *h, int isn, int *o_dispprio, int *o_dispopts)
{
    ELEM(h, isn, -1);
    if (o_dispprio) *o_dispprio = e->prio;
    if (o_dispopts) *o_dispopts = 0;
    return OK;
}

int igsl_getpolylinecoo2d(void *h, int isn, int maxvtx, int *o_numvtx, P2 *o_vtx)
{
    ELEM(h, isn, K_LINE);
    if (!o_numvtx || (maxvtx > 0 && !o_vtx)) return E_PAR;
    memcpy(o_vtx, e->v, (e->n < maxvtx ? e->n : maxvtx > 0 ? maxvtx : 0) * sizeof(P2));
    *o_numvtx = e->n;
    return OK;
}

int igsl_getelliarccoo2d(void *h, int isn, int *o_numvtx, P2 *o_vtx)
{
    ELEM(h, isn, K_ARC);
    if (!o_numvtx || !o_vtx) return E_PAR;
    arcpts(d, e, o_vtx);                                  /* exactly discr points */
    *o_numvtx = arcn(e);
    return OK;
}

int igsl_inqpos2d(void *h, int isn, P2 *o_pos)
{
    ELEM(h, isn, -1);
    if (!o_pos) return E_PAR;
    if (e->kind == K_LINE || ISAREA(e->kind)) *o_pos = e->v[0];
    else { o_pos->x = e->g[0]; o_pos->y = e->g[1]; }       /* dot, text lower-left, arc centre, raster pos */
    return OK;
}

int igsl_inqext(void *h, int isn, BOX *o_box)
{
    Doc *d; El *e;
    int r = getk(h, isn, -1, &d, &e);
    if (o_box) memset(o_box, 0, sizeof *o_box);
    if (r || !o_box) return r ? r : E_PAR;
    ext(d, e, o_box);
    return OK;
}

int igsl_inqtextcontents(void *h, int isn, char *o_text)
{
    ELEM(h, isn, K_TEXT);
    if (!o_text) return E_PAR;
    strcpy(o_text, e->text);                               /* strlen ≤ discr */
    return OK;
}

int igsl_inqtextlineopt(void *h, int isn, TSTYLE *o_style, uint32_t *o_posopt, P2 *o_align, P2 *o_charup)
{
    ELEM(h, isn, K_TEXT);
    if (!o_style || !o_posopt || !o_align || !o_charup) return E_PAR;
    o_style->family = e->font[0]; o_style->size = e->font[1]; o_style->weight = e->font[2]; o_style->slant = e->font[3];
    *o_posopt = ((uint32_t)e->gravity & 15) | ((uint32_t)(e->halo & 1) << 19);
    tvec(e, o_align, o_charup);
    return OK;
}

int igsl_inqtextscale(void *h, int isn, float *o_scale)
{
    ELEM(h, isn, K_TEXT);
    if (!o_scale) return E_PAR;
    *o_scale = (float)e->tscale;
    return OK;
}

/* ================= display options, lassos, jokers ================= */
int imis_initdisopts(void *h, const char *aspfile, const char *aspname, const char *aspgroup, int aspnr, void **o_asphdl)
{
    if (!o_asphdl) return E_PAR;
    *o_asphdl = NULL;
    Doc *d = DOC(h);
    if (!d) return E_PAR;
    intptr_t *tok = malloc(sizeof *tok);
    if (!tok) return E_ALLOC;
    *tok = d->hid;
    intptr_t id = h_new(H_ASP, tok);
    if (!id) { free(tok); return E_ALLOC; }
    *o_asphdl = (void *)id;
    return OK;
}

void imis_enddispopts(void *asphdl) { free(h_del((intptr_t)asphdl, H_ASP)); }

int imis_inqdispopts(void *h, int isn, void *asphdl, unsigned *o_dispprio, int *o_rosycolor, int *o_red, int *o_green,
                     int *o_blue, int *o_style, int *o_transparent, int *o_dash, int *o_width, int *o_widthdot,
                     int *o_joincap, int *o_limit, int *o_smooth, int *o_locked)
{
    ELEM(h, isn, -1);
    int *z[] = { o_rosycolor, o_widthdot, o_joincap, o_limit, o_smooth };
    for (int i = 0; i < 5; i++) if (z[i]) *z[i] = 0;
    if (o_dispprio) *o_dispprio = (unsigned)e->prio;
    if (o_red) *o_red = e->rgb[0];
    if (o_green) *o_green = e->rgb[1];
    if (o_blue) *o_blue = e->rgb[2];
    if (o_style) *o_style = e->style;
    if (o_transparent) *o_transparent = e->alpha;
    if (o_dash) *o_dash = e->dash;
    if (o_width) *o_width = e->width;
    if (o_locked) *o_locked = e->locked;
    return OK;
}

typedef struct { int nloop, *loopn; P2 *v; } Lasso;

int imis_clc2lasso(void *h, int isn, SAFF *trafo, double eps, int cvtmode, int *o_nrsling, int *o_lashdl)
{
    /* loops are polygons: exact at any eps */
    ELEM(h, isn, -1);
    if (!ISAREA(e->kind)) return E_TYPE;
    if (!o_nrsling || !o_lashdl) return E_PAR;
    SAFF t = trafo ? *trafo : (SAFF){ { 1, 0, 0, 1 }, { 0, 0 } };
    Lasso *l = calloc(1, sizeof *l);
    if (!l || !(l->v = malloc(e->n * sizeof(P2))) || !(l->loopn = malloc(e->nloop * sizeof(int)))) goto fail;
    l->nloop = e->nloop;
    memcpy(l->loopn, e->loopn, e->nloop * sizeof(int));
    for (int i = 0; i < e->n; i++) {
        P2 p = mul(&t.a, e->v[i]);
        l->v[i].x = p.x + t.t.x; l->v[i].y = p.y + t.t.y;
    }
    intptr_t id = h_new(H_LAS, l);
    if (!id) goto fail;
    *o_lashdl = (int)id;
    *o_nrsling = l->nloop;
    return OK;
fail:
    if (l) { free(l->v); free(l->loopn); free(l); }
    return E_ALLOC;
}

static P2 *lasloop(int id, int loop, int *n)
{
    Lasso *l = h_get(id, H_LAS);
    if (!l || loop < 0 || loop >= l->nloop) return NULL;
    P2 *p = l->v;
    for (int i = 0; i < loop; i++) p += l->loopn[i];
    *n = l->loopn[loop];
    return p;
}

int imis_getlasloopnrv(int lashdl, int loop, int *o_nrvtx)
{
    int n;
    if (!lasloop(lashdl, loop, &n) || !o_nrvtx) return E_PAR;
    *o_nrvtx = n;
    return OK;
}

int imis_getlasloopvtx(int lashdl, int loop, int maxnr, int *o_nrvtx, P2 *o_vtx)
{
    int n;
    P2 *p = lasloop(lashdl, loop, &n);
    if (!p || !o_nrvtx || (maxnr > 0 && !o_vtx)) return E_PAR;
    memcpy(o_vtx, p, (n < maxnr ? n : maxnr > 0 ? maxnr : 0) * sizeof(P2));
    *o_nrvtx = n < maxnr ? n : maxnr > 0 ? maxnr : 0;
    return OK;
}

void imis_freelassohdl(int lashdl)
{
    Lasso *l = h_del(lashdl, H_LAS);
    if (l) { free(l->v); free(l->loopn); free(l); }
}

void imis_freecvtlassos(int nr, void *lassos) { (void)nr; (void)lassos; }

int imis_inqtextjoker(const char *s) { return s && (strstr(s, "$(NAME)") || strstr(s, "$(ISN)")) ? 1 : 0; }

int imis_textjoker(void *h, const char *sgdfilename, const char *sgdname, double fscale, int isn, int kattrtext,
                   char *io_text)
{
    ELEM(h, isn, K_TEXT);
    if (!io_text) return E_PAR;
    char *s = joker(io_text, sgdname ? sgdname : d->name, isn);
    if (!s) return E_ALLOC;
    copycap(io_text, s, discr(d, e));                      /* the caller's buffer holds discr bytes */
    free(s);
    return OK;
}

/* ================= 2-D math: column vectors, x' = a11 x + a12 y + t.x ================= */
int clg_applysaff(const SAFF *t, double x, double y, double *ox, double *oy)
{
    if (!t || !ox || !oy) return E_PAR;
    P2 p = { x, y }, q = mul(&t->a, p);
    *ox = q.x + t->t.x; *oy = q.y + t->t.y;
    return OK;
}

int clg_applyslintraf(const LIN *a, double x, double y, double *ox, double *oy)
{
    if (!a || !ox || !oy) return E_PAR;
    P2 p = { x, y }, q = mul(a, p);
    *ox = q.x; *oy = q.y;
    return OK;
}

void *clg_invsaff(SAFF t, SAFF *o)
{
    LIN i;
    if (!o || !inv2(&t.a, &i)) return NULL;
    P2 m = mul(&i, t.t);
    o->a = i; o->t.x = -m.x; o->t.y = -m.y;
    return o;
}

void *clg_multsaff(const SAFF *i0, const SAFF *i1, SAFF *o)       /* o(p) = i0(i1(p)) */
{
    if (!i0 || !i1 || !o) return NULL;
    SAFF a = *i0, b = *i1, r;
    r.a.a11 = a.a.a11 * b.a.a11 + a.a.a12 * b.a.a21; r.a.a12 = a.a.a11 * b.a.a12 + a.a.a12 * b.a.a22;
    r.a.a21 = a.a.a21 * b.a.a11 + a.a.a22 * b.a.a21; r.a.a22 = a.a.a21 * b.a.a12 + a.a.a22 * b.a.a22;
    P2 m = mul(&a.a, b.t);
    r.t.x = m.x + a.t.x; r.t.y = m.y + a.t.y;
    *o = r;
    return o;
}

int clg_minibox(const BOX *box, const P2 *pre, const LIN *m, const P2 *post, BOX *o)   /* o may alias box */
{
    if (!box || !pre || !m || !post || !o) return E_PAR;
    BOX b = *box, r = { 0 };
    P2 c[4] = { { b.links, b.unten }, { b.rechts, b.unten }, { b.rechts, b.oben }, { b.links, b.oben } };
    for (int i = 0; i < 4; i++) {
        P2 p = mul(m, (P2){ c[i].x + pre->x, c[i].y + pre->y });
        bgrow(&r, (P2){ p.x + post->x, p.y + post->y }, !i);
    }
    *o = r;
    return OK;
}

int clg_getrotatematrix(float w, LIN *o)                          /* degrees, counter-clockwise */
{
    if (!o) return E_PAR;
    double c = cos(w * DEG), s = sin(w * DEG);
    LIN m = { c, -s, s, c };
    *o = m;
    return OK;
}

/* ================= rasters ================= */
static int queryinst(int isn, void *file, int kind, int *o_isn, P2 *o_pos, LIN *o_trafo)
{
    ELEM(file, isn, kind);
    if (!o_isn || !o_pos || !o_trafo) return E_PAR;
    *o_isn = d->el[e->ref].isn;
    o_pos->x = e->g[0]; o_pos->y = e->g[1];
    *o_trafo = instlin(e);
    return OK;
}

static int inqall(int isn, void *file, int *w, int *h, int *z1, int *z2, int *z3, int *z4, int *z5)
{
    ELEM(file, isn, K_RASTER);
    if (!w || !h) return E_PAR;
    *w = e->w; *h = e->h;
    int *z[] = { z1, z2, z3, z4, z5 };
    for (int i = 0; i < 5; i++) if (z[i]) *z[i] = 0;
    return OK;
}

int mrci_queryInstance(int isn, void *file, int *o_isn, P2 *o_pos, LIN *o_trafo)
{
    return queryinst(isn, file, K_MRCI, o_isn, o_pos, o_trafo);
}

int qt_queryinstance(int isn, void *file, int *o_isn, P2 *o_pos, LIN *o_trafo)
{
    return queryinst(isn, file, K_QT, o_isn, o_pos, o_trafo);
}

int mrci_inqAll(int isn, void *file, int *o_w, int *o_h, int *o_refx, int *o_refy, int *o_attract, int *o_cliplasso,
                int *o_proxy)
{
    return inqall(isn, file, o_w, o_h, o_refx, o_refy, o_attract, o_cliplasso, o_proxy);
}

int qt_inqall(int qtisn, void *file, void *qtdescr, int *o_w, int *o_h, int *o_refx, int *o_refy, int *o_attract,
              int *o_cliplasso, int *o_proxy)
{
    return inqall(qtisn, file, o_w, o_h, o_refx, o_refy, o_attract, o_cliplasso, o_proxy);
}

typedef struct { intptr_t doc; int isn; } RTok;                  /* mrci_open token */

void *mrci_open(void *file, int isn, int ifrdonly)
{
    Doc *d; El *e;
    RTok *t;
    if (getk(file, isn, K_RASTER, &d, &e) || e->bits != 24 || !(t = malloc(sizeof *t))) return NULL;
    t->doc = d->hid; t->isn = isn;
    intptr_t id = h_new(H_MRCI, t);
    if (!id) { free(t); return NULL; }
    e->open++;
    return (void *)id;
}

int mrci_isopen(void *file, int isn)
{
    Doc *d; El *e;
    return !getk(file, isn, K_RASTER, &d, &e) && e->open > 0;
}

void mrci_close(void *mrci, int ifforce)
{
    RTok *t = h_del((intptr_t)mrci, H_MRCI);
    Doc *d; El *e;
    if (t && !getk((void *)t->doc, t->isn, K_RASTER, &d, &e) && e->open > 0) e->open--;
    free(t);
}

/* qt descriptor: written into the caller's 512 bytes; only values, never pointers we own */
typedef struct { uint32_t magic; int isn; intptr_t doc; } QtD;
#define QT_MAGIC 0x51544431u

int qt_open(void *file, int isn, int wrtoption, void *o_qtdescr)
{
    ELEM(file, isn, K_RASTER);
    if (!o_qtdescr || e->bits != 1) return E_PAR;
    QtD q = { QT_MAGIC, isn, d->hid };
    memcpy(o_qtdescr, &q, sizeof q);
    e->open++;
    return OK;
}

void *qt_ifopen(void *file, int isn)
{
    Doc *d; El *e;
    return !getk(file, isn, K_RASTER, &d, &e) && e->bits == 1 && e->open > 0 ? (void *)d->hid : NULL;
}

static int qtraster(void *descr, QtD *q, El **e)
{
    Doc *d;
    if (!descr) return E_PAR;
    memcpy(q, descr, sizeof *q);
    if (q->magic != QT_MAGIC) return E_PAR;
    return getk((void *)q->doc, q->isn, K_RASTER, &d, e);
}

int qt_close(void *qtdescr)
{
    QtD q;
    El *e;
    int r = qtraster(qtdescr, &q, &e);
    if (r) return r;
    if (e->open > 0) e->open--;
    q.magic = 0;
    memcpy(qtdescr, &q, sizeof q);
    return OK;
}

/* Bit layout: each row is 16-bit little-endian words whose bit 15 is the leftmost pixel, i.e. the
   bytes of GDI 1 bpp (MSB = leftmost) with every pair swapped; ByteHelper.SwapBytes swaps them back. */
int qt_tobm(void *qtdescr, BMD *bm, RBOX *bx, int shiftx, int shifty, LIN *tramat, float acc)
{
    QtD q;
    El *e;
    LIN iv;
    int r = qtraster(qtdescr, &q, &e), any = 0;
    if (r) return r;
    if (!bm || !bx || !tramat || !bm->start || bm->nrcol < 0 || bm->nrline < 0 || bm->adrdifline < (bm->nrcol + 7) / 8)
        return E_PAR;
    if (!inv2(tramat, &iv)) return E_EMPTY;
    size_t lim = bm->memsize ? bm->memsize : (size_t)bm->adrdifline * bm->nrline;
    size_t clr = (size_t)bm->adrdifline * bm->nrline;
    unsigned char *o = bm->start;
    memset(o, 0, clr < lim ? clr : lim);
    for (int l = 0; l < bm->nrline; l++)
        for (int c = 0; c < bm->nrcol; c++) {
            P2 s = { c + .5 - shiftx, l + .5 - shifty }, p = mul(&iv, s);
            p.x += bx->links; p.y += bx->unten;
            if (p.x < bx->links || p.x >= bx->rechts || p.y < bx->unten || p.y >= bx->oben) continue;
            int ix = (int)floor(p.x), iy = (int)floor(p.y);
            if (ix < 0 || iy < 0 || ix >= e->w || iy >= e->h || !e->px[(size_t)iy * e->w + ix]) continue;
            size_t at = ((size_t)l * bm->adrdifline + (c >> 3)) ^ 1;
            if (at < lim) { o[at] |= (unsigned char)(0x80 >> (c & 7)); any = 1; }
        }
    return any ? OK : E_EMPTY;
}

int raco_inqbmsize(void *file, int isn, RBOX *box, LIN *mrci2vp, int *o_w, int *o_h, int *o_bytepp, int *o_byteperline,
                   int *o_bmlength)
{
    ELEM(file, isn, K_MRCI);
    if (!box || !o_w || !o_h || !o_bytepp || !o_byteperline || !o_bmlength) return E_PAR;
    long long w = (long long)box->rechts - box->links, h = (long long)box->oben - box->unten;
    w = w < 0 ? 0 : w; h = h < 0 ? 0 : h;
    if (4 * w * h > 0x7FFFFFFF) return E_PAR;
    *o_w = (int)w; *o_h = (int)h; *o_bytepp = 4; *o_byteperline = (int)(4 * w); *o_bmlength = (int)(4 * w * h);
    return OK;
}

/* Colour map file: lines "RRGGBB RRGGBB" (from -> to) and "* RRGGBB" (every non-white pixel);
   '#' starts a comment. No name, or a file that can't be read: identity. */
typedef struct { int n, all; uint32_t allc, *m; } CMap;

static void cmload(const char *fn, CMap *cm)
{
    char line[256], a[64], b[64], *end, *end2;
    FILE *f = fn && *fn ? fopen(fn, "r") : NULL;
    memset(cm, 0, sizeof *cm);
    while (f && fgets(line, sizeof line, f)) {
        if (sscanf(line, "%63s %63s", a, b) != 2 || *a == '#') continue;
        unsigned long to = strtoul(b, &end2, 16), from = strtoul(a, &end, 16);
        if (*end2 || strlen(b) != 6) continue;
        if (!strcmp(a, "*")) { cm->all = 1; cm->allc = (uint32_t)to; continue; }
        if (*end || strlen(a) != 6) continue;
        uint32_t *p = realloc(cm->m, (cm->n + 1) * 2 * sizeof *p);
        if (!p) break;
        cm->m = p;
        cm->m[2 * cm->n] = (uint32_t)from; cm->m[2 * cm->n++ + 1] = (uint32_t)to;
    }
    if (f) fclose(f);
}

static uint32_t cmap(const CMap *cm, uint32_t c)
{
    for (int i = 0; i < cm->n; i++)
        if (cm->m[2 * i] == c) return cm->m[2 * i + 1];
    return cm->all && c != 0xFFFFFF ? cm->allc : c;
}

/* Nearest-neighbour sampling of an MRCI instance into 32-bit B,G,R,A pixels, top row first.
   With an area, only pixels whose drawing position is inside it (or within eps of its edges) are kept. */
static int sample(Doc *d, El *inst, RBOX *box, const LIN *m2v, const char *cmf, El *area, double eps, int alpha,
                  int bmlength, unsigned char *o, int *kept, int *total)
{
    long long lw = (long long)box->rechts - box->links, lh = (long long)box->oben - box->unten;
    El *ra = &d->el[inst->ref];
    LIN iv, il = instlin(inst);
    CMap cm;
    lw = lw < 0 ? 0 : lw; lh = lh < 0 ? 0 : lh;
    *kept = *total = 0;
    if (!o || bmlength < 4 * lw * lh) return E_PAR;
    int w = (int)lw, h = (int)lh;
    *total = w * h;
    if (!inv2(m2v, &iv)) return E_EMPTY;
    cmload(cmf, &cm);
    for (int l = 0; l < h; l++)
        for (int c = 0; c < w; c++) {
            unsigned char *px = o + 4 * ((size_t)l * w + c);
            P2 q = { box->links + c + .5, box->unten + l + .5 }, p = mul(&iv, q);
            int ix = (int)floor(p.x), iy = (int)floor(p.y), in = 0;
            memset(px, 0, 4);
            if (ix < 0 || iy < 0 || ix >= ra->w || iy >= ra->h) continue;
            if (area) {
                P2 g = mul(&il, p);
                g.x += inst->g[0]; g.y += inst->g[1];
                if (!(dloops(g, area->v, area->nloop, area->loopn, 1, &in) <= eps) && !in) continue;
            }
            uint32_t v = cmap(&cm, ra->px[(size_t)iy * ra->w + ix]);
            px[0] = v & 255; px[1] = (v >> 8) & 255; px[2] = (v >> 16) & 255; px[3] = (unsigned char)alpha;
            ++*kept;
        }
    free(cm.m);
    return *kept ? OK : E_EMPTY;
}

int raco_mrcicache2bm(void *file, int isn, RBOX *box, LIN *mrci2vp, int transpcolo, int *backgrcolo,
                      const char *colormapfile, int scalemeth, int resampmeth, double gamma, double filtscale,
                      int maxnrcache, int ifhalftone, int bmlength, void *o_bm)
{
    Doc *d; El *e;
    int r = getk(file, isn, K_MRCI, &d, &e), kept, total;
    if (r) return r;
    if (!box || !mrci2vp) return E_PAR;
    pthread_mutex_lock(&mu); st_tot++; pthread_mutex_unlock(&mu);
    return sample(d, e, box, mrci2vp, colormapfile, NULL, 0, 255, bmlength, o_bm, &kept, &total);
}

int raco_mrciarea2bm(void *file, int isn, int areaisn, const char *colormapfile, RBOX *box, SAFF *mrci2vp,
                     double bloweps, LOGCB logrtn, int transpcolo, int areatrpcolo, int *backgrcolo, int resampmeth,
                     double gamma, double filtscale, int maxnrcache, int ifhalftone, int bmlength, void *o_bm)
{
    Doc *d;
    El *e, *a;
    int r = getk(file, isn, K_MRCI, &d, &e), kept, total;
    if (r) return r;
    if ((r = getk(file, areaisn, -1, &d, &a))) return r;
    if (!ISAREA(a->kind)) return E_TYPE;
    if (!box || !mrci2vp) return E_PAR;
    pthread_mutex_lock(&mu); st_artot++; pthread_mutex_unlock(&mu);
    int alpha = areatrpcolo < 0 ? 0 : areatrpcolo > 255 ? 255 : areatrpcolo;
    r = sample(d, e, box, &mrci2vp->a, colormapfile, a, bloweps, alpha, bmlength, o_bm, &kept, &total);
    if (logrtn && (r == OK || r == E_EMPTY)) {
        char msg[128];
        snprintf(msg, sizeof msg, "raco_mrciarea2bm: %d of %d pixels inside area %d", kept, total, areaisn);
        logrtn(msg);
    }
    return r;
}

void raco_inqcachstatist(unsigned *o_nrtot, unsigned *o_nrhit, unsigned *o_arnrtot, unsigned *o_arnrhit, int *o_nrcache)
{
    pthread_mutex_lock(&mu);
    if (o_nrtot) *o_nrtot = st_tot;
    if (o_arnrtot) *o_arnrtot = st_artot;
    pthread_mutex_unlock(&mu);
    if (o_nrhit) *o_nrhit = 0;
    if (o_arnrhit) *o_arnrhit = 0;
    if (o_nrcache) *o_nrcache = 0;
}

/* ================= Etka ================= */
/* Distinct hotspot labels (hs=1 texts) in isn order; returns the count, fills list[] (malloc'd strings). */
static int hslabels(Doc *d, char ***list)
{
    int n = 0;
    char **l = malloc((d->nel + 1) * sizeof *l);
    if (!l) return -1;
    for (int i = 0; i < d->nel; i++) {
        El *e = &d->el[d->byisn[i]];
        if (e->kind != K_TEXT || !e->hs) continue;
        char *s = shown(d, e);
        int dup = !s;
        for (int j = 0; j < n && !dup; j++) dup = !strcmp(l[j], s);
        if (dup) free(s); else l[n++] = s;
    }
    *list = l;
    return n;
}

static void freelist(char **l, int n) { while (n > 0) free(l[--n]); free(l); }

int etk_getimginfo(void *h, int *o_w, int *o_h, int *o_dpi, int *o_nrhsp)
{
    Doc *d = DOC(h);
    char **l;
    if (!d || !o_w || !o_h || !o_dpi || !o_nrhsp) return E_PAR;
    *o_w = *o_h = *o_dpi = 0;
    if (d->haspage) { *o_w = d->page[0]; *o_h = d->page[1]; *o_dpi = d->page[2]; }
    else for (int i = 0; i < d->nel; i++)
        if (d->el[i].kind == K_RASTER) { *o_w = d->el[i].w; *o_h = d->el[i].h; break; }
    int n = hslabels(d, &l);
    if (n < 0) return E_ALLOC;
    freelist(l, n);
    *o_nrhsp = n;
    return OK;
}

int etk_getposnrs(void *h, int maxbytes, int *o_nrposnr, int *o_nrmissposnr, char *o_list)
{
    Doc *d = DOC(h);
    char **l;
    if (!d || !o_nrposnr || !o_nrmissposnr || (maxbytes > 0 && !o_list)) return E_PAR;
    int n = hslabels(d, &l), at = 0, miss = 0;
    if (n < 0) return E_ALLOC;
    for (int i = 0; i < n; i++) {
        int len = (int)strlen(l[i]) + 1;
        if (!miss && at + len <= maxbytes) { memcpy(o_list + at, l[i], len); at += len; }
        else miss++;
    }
    freelist(l, n);
    *o_nrposnr = n;
    *o_nrmissposnr = miss;
    return OK;
}

int etk_resizhspcirc(void *h, int incrad100mm)
{
    Doc *d = DOC(h);
    if (!d) return E_PAR;
    double minr = INFINITY, inc = d->hsinc + incrad100mm / 100.0;
    for (int i = 0; i < d->nel; i++)
        if (d->el[i].kind == K_ARC && d->el[i].hs) minr = fmin(minr, fmin(d->el[i].g[2], d->el[i].g[3]));
    d->hsinc = isfinite(minr) && inc < -minr ? -minr : inc;        /* radii stay >= 0 */
    return OK;
}

int etk_inqpickmasktyp(void *h, int arisn, int *o_masktype)
{
    ELEM(h, arisn, -1);
    if (!ISAREA(e->kind)) return E_TYPE;
    if (!o_masktype) return E_PAR;
    *o_masktype = e->mask;
    return OK;
}

/* ================= environment and messages ================= */
int bas_setmsghandler(MSGCB f) { msghandler = f; return OK; }   /* called by report() */
MSGCB bas_getmsghandler(void) { return msghandler; }
int bas_resetmsghandler(void) { msghandler = NULL; return OK; }

/* The value belongs to the environment; the caller must not free it. */
const char *bas_getenv(const char *name)
{
    if (!name) return NULL;
    const char *v = getenv(name);
    return v ? v : "";
}

int bas_putenv(const char *name, const char *value)
{
    return name && *name && !strchr(name, '=') && !setenv(name, value ? value : "", 1) ? 0 : -1;
}

/* Expands %NAME%, ${NAME} and $(NAME) (names without blanks); unknown variables become empty.
   Returns malloc'd memory, which Mono frees. */
char *bas_expandenv(const char *s)
{
    Buf b = { 0 };
    if (!s) return NULL;
    bput(&b, "", 0);
    while (b.s && *s) {
        const char *end = NULL, *nm = s + 1;
        if (*s == '%') end = strchr(nm, '%');
        else if (s[0] == '$' && (s[1] == '{' || s[1] == '(')) end = strchr(nm = s + 2, s[1] == '{' ? '}' : ')');
        if (end && end > nm && strcspn(nm, " \t") >= (size_t)(end - nm)) {
            char *name = strndup(nm, end - nm);
            const char *v = name ? getenv(name) : NULL;
            if (v) bput(&b, v, strlen(v));
            free(name);
            s = end + 1;
        } else bput(&b, s++, 1);
    }
    return b.s;
}
