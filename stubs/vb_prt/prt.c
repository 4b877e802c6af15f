/* Stand-in for the native part-file library vb_prt.dll that part 094 (PrtMgd PrtNative) imports;
 * it is not to be had. Built as libvbprt.so and mapped from "vb_prt.dll" by PrtMgd.dll.config.
 * A part is a tree node (name, layer, insertion point, attributes in order, children). The file is
 * the stand-in's own plain text form, one record a line, fields split by tabs:
 *   PRT1                          first line
 *   part <depth> <name>           a part; depth 0 is the top, a child follows its parent at depth+1
 *   layer <layer>
 *   base <x> <y> <z>
 *   attr <name> <value>
 * Tabs, line ends and backslashes in texts are written as \t \n \r \\. Strings in are ANSI (UTF-8
 * under Mono); strings out are BSTRs (UTF-16 after a 4-byte byte length, freed by the caller). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef struct attr { char *name, *value; } attr_t;

typedef struct part {
    char *name, *layer;
    double x, y, z;
    attr_t *attrs; int nattrs;
    struct part **kids; int nkids;
    struct part *parent;
} part_t;

typedef struct { part_t *part; int next; } iter_t;

static char *dup(const char *s) { return strdup(s ? s : ""); }

static part_t *part_new(part_t *parent, const char *name) {
    part_t *p = calloc(1, sizeof *p);
    p->name = dup(name); p->layer = dup("");
    if (parent) {
        parent->kids = realloc(parent->kids, sizeof(part_t *) * (parent->nkids + 1));
        parent->kids[parent->nkids++] = p;
        p->parent = parent;
    }
    return p;
}

static void part_free(part_t *p) {
    for (int i = 0; i < p->nkids; i++) part_free(p->kids[i]);
    for (int i = 0; i < p->nattrs; i++) { free(p->attrs[i].name); free(p->attrs[i].value); }
    free(p->kids); free(p->attrs); free(p->name); free(p->layer); free(p);
}

static void set_attr(part_t *p, const char *name, const char *value) {
    for (int i = 0; i < p->nattrs; i++)
        if (strcmp(p->attrs[i].name, name) == 0) { free(p->attrs[i].value); p->attrs[i].value = dup(value); return; }
    p->attrs = realloc(p->attrs, sizeof(attr_t) * (p->nattrs + 1));
    p->attrs[p->nattrs].name = dup(name);
    p->attrs[p->nattrs++].value = dup(value);
}

/* UTF-8 text to a BSTR (UTF-16 code units after their byte count). */
static uint16_t *to_bstr(const char *s) {
    size_t n = strlen(s), k = 0;
    uint32_t *buf = malloc(4 + (n + 1) * 4);
    uint16_t *w = (uint16_t *)(buf + 1);
    for (const unsigned char *c = (const unsigned char *)s; *c; ) {
        uint32_t cp = *c++;
        int more = cp >= 0xF0 ? 3 : cp >= 0xE0 ? 2 : cp >= 0xC0 ? 1 : 0;
        if (more) cp &= 0x3F >> more;
        while (more-- && (*c & 0xC0) == 0x80) cp = (cp << 6) | (*c++ & 0x3F);
        if (cp >= 0x10000) { cp -= 0x10000; w[k++] = 0xD800 | (cp >> 10); w[k++] = 0xDC00 | (cp & 0x3FF); }
        else w[k++] = (uint16_t)cp;
    }
    w[k] = 0;
    buf[0] = (uint32_t)(k * 2);
    return w;
}

static void put_text(FILE *f, const char *s) {
    for (; *s; s++) {
        if (*s == '\t') fputs("\\t", f); else if (*s == '\n') fputs("\\n", f);
        else if (*s == '\r') fputs("\\r", f); else if (*s == '\\') fputs("\\\\", f);
        else fputc(*s, f);
    }
}

/* Undoes put_text in place. */
static char *unescape(char *s) {
    char *o = s;
    for (char *i = s; *i; i++) {
        if (*i == '\\' && i[1]) {
            i++;
            *o++ = *i == 't' ? '\t' : *i == 'n' ? '\n' : *i == 'r' ? '\r' : *i;
        } else *o++ = *i;
    }
    *o = 0;
    return s;
}

static void save_part(FILE *f, part_t *p, int depth) {
    fprintf(f, "part\t%d\t", depth); put_text(f, p->name);
    fputs("\nlayer\t", f); put_text(f, p->layer);
    fprintf(f, "\nbase\t%.17g\t%.17g\t%.17g\n", p->x, p->y, p->z);
    for (int i = 0; i < p->nattrs; i++) {
        fputs("attr\t", f); put_text(f, p->attrs[i].name);
        fputc('\t', f); put_text(f, p->attrs[i].value); fputc('\n', f);
    }
    for (int i = 0; i < p->nkids; i++) save_part(f, p->kids[i], depth + 1);
}

/* Splits the next tab field off *s. */
static char *field(char **s) {
    char *start = *s, *tab = strchr(start, '\t');
    if (tab) { *tab = 0; *s = tab + 1; } else *s = start + strlen(start);
    return start;
}

static part_t *load(const char *fname) {
    FILE *f = fname ? fopen(fname, "rb") : NULL;
    if (!f) return NULL;
    char line[65536];
    part_t *top = NULL, *cur = NULL;
    int depth = -1, ok = fgets(line, sizeof line, f) && strncmp(line, "PRT1", 4) == 0;
    while (ok && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *rest = line, *kind = field(&rest);
        if (strcmp(kind, "part") == 0) {
            int d = atoi(field(&rest));
            if (d == 0 && !top) { top = cur = part_new(NULL, unescape(rest)); depth = 0; continue; }
            if (!cur || d < 1 || d > depth + 1) { ok = 0; break; }
            while (depth >= d) { cur = cur->parent; depth--; }
            cur = part_new(cur, unescape(rest)); depth = d;
        } else if (!cur) ok = 0;
        else if (strcmp(kind, "layer") == 0) { free(cur->layer); cur->layer = dup(unescape(rest)); }
        else if (strcmp(kind, "base") == 0) ok = sscanf(rest, "%lf\t%lf\t%lf", &cur->x, &cur->y, &cur->z) == 3;
        else if (strcmp(kind, "attr") == 0) { char *name = field(&rest); set_attr(cur, unescape(name), unescape(rest)); }
        else if (*kind) ok = 0;
    }
    fclose(f);
    if (!ok || !top) { if (top) part_free(top); return NULL; }
    return top;
}

static part_t *find_by_layer(part_t *p, const char *layer) {
    if (strcmp(p->layer, layer) == 0) return p;
    for (int i = 0; i < p->nkids; i++) { part_t *r = find_by_layer(p->kids[i], layer); if (r) return r; }
    return NULL;
}

void *PrtLoad(const char *fname) { return load(fname); }

/* Frees the part with its subtree, taking it out of its parent's children. */
int PrtFree(part_t *p) {
    if (!p) return 0;
    part_t *par = p->parent;
    if (par)
        for (int i = 0; i < par->nkids; i++)
            if (par->kids[i] == p) { memmove(par->kids + i, par->kids + i + 1, sizeof(part_t *) * (par->nkids - i - 1)); par->nkids--; break; }
    part_free(p);
    return 1;
}

int PrtGetName(part_t *p, uint16_t **out) { if (!p) return 0; *out = to_bstr(p->name); return 1; }
int PrtGetLayer(part_t *p, uint16_t **out) { if (!p) return 0; *out = to_bstr(p->layer); return 1; }

int PrtLayer2Name(part_t *p, const char *layer, uint16_t **out) {
    part_t *r = p && layer ? find_by_layer(p, layer) : NULL;
    if (!r) return 0;
    *out = to_bstr(r->name);
    return 1;
}

void *PrtFindByLayer(part_t *p, const char *layer) { return p && layer ? find_by_layer(p, layer) : NULL; }

void *PartIteratorNew(part_t *p) {
    if (!p) return NULL;
    iter_t *it = calloc(1, sizeof *it); it->part = p;
    return it;
}

void *PartIteratorNext(iter_t *it) { return it && it->next < it->part->nkids ? it->part->kids[it->next++] : NULL; }
int PartIteratorFree(iter_t *it) { free(it); return it != NULL; }

void *NewPrtAttribIterator(part_t *p) { return PartIteratorNew(p); }

int PrtAttribIteratorNext(iter_t *it, uint16_t **name, uint16_t **value) {
    if (!it || it->next >= it->part->nattrs) return 0;
    attr_t *a = &it->part->attrs[it->next++];
    *name = to_bstr(a->name); *value = to_bstr(a->value);
    return 1;
}

int PrtAttribIteratorFree(iter_t *it) { return PartIteratorFree(it); }

void *PartNew(const char *name) { return part_new(NULL, name); }
void *PartNewSubPart(part_t *parent, const char *name) { return parent ? part_new(parent, name) : NULL; }
void *PartGetParent(part_t *p) { return p ? p->parent : NULL; }

int PartSetAttrib(part_t *p, const char *name, const char *value) {
    if (!p || !name || !*name) return 0;
    set_attr(p, name, value);
    return 1;
}

int PrtSetName(part_t *p, const char *name) { if (!p) return 0; free(p->name); p->name = dup(name); return 1; }
int PrtSetLayer(part_t *p, const char *layer) { if (!p) return 0; free(p->layer); p->layer = dup(layer); return 1; }

/* Writes the part's whole tree (from the part itself as top) to fname; non-zero on success. */
int PartSavePrt(part_t *p, const char *fname) {
    FILE *f = p && fname ? fopen(fname, "wb") : NULL;
    if (!f) return 0;
    fputs("PRT1\n", f);
    save_part(f, p, 0);
    return fclose(f) == 0;
}

int PartGetInsPoint(part_t *p, double *x, double *y, double *z) {
    if (!p) return 0;
    *x = p->x; *y = p->y; *z = p->z;
    return 1;
}

int PartSetInsPoint(part_t *p, double x, double y, double z) {
    if (!p) return 0;
    p->x = x; p->y = y; p->z = z;
    return 1;
}
