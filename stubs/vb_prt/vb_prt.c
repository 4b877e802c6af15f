/* Stand-in for the native parts library vb_prt.dll that part 094 (PrtMgd.PrtNative) imports; it is not
 * available here. Built as libvbprt.so and mapped from "vb_prt.dll" by PrtMgd.dll.config. A part is a name, a
 * layer, an insertion point, attributes and child parts; a .prt file is the stand-in's own text form of a tree,
 * one line per item, in the order the tree is walked:
 *   P <depth> <name> | L <layer> | B <x> <y> <z> | A <name>\t<value>
 * (tab, newline and backslash in texts are written \t, \n and \\). Names in, UTF-8 (ANSI); names out, BSTR
 * as Mono marshals it off Windows (UTF-16 after a 4-byte byte count). Only the exports 094 declares. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

typedef struct part {
    char *name, *layer;
    double x, y, z;
    int nattr;
    char **anames, **avalues;
    int nchild;
    struct part **children;
    struct part *parent;
} part;

typedef struct { part *p; int i; } iter;

static char *dup(const char *s) { return strdup(s ? s : ""); }

static part *part_new(const char *name, part *parent) {
    part *p = calloc(1, sizeof(part));
    p->name = dup(name);
    p->layer = dup("");
    p->parent = parent;
    if (parent) {
        parent->children = realloc(parent->children, sizeof(part *) * (parent->nchild + 1));
        parent->children[parent->nchild++] = p;
    }
    return p;
}

static void part_free(part *p) {
    if (!p) return;
    for (int i = 0; i < p->nchild; i++) part_free(p->children[i]);
    for (int i = 0; i < p->nattr; i++) { free(p->anames[i]); free(p->avalues[i]); }
    free(p->anames); free(p->avalues); free(p->children); free(p->name); free(p->layer); free(p);
}

static int set_attr(part *p, const char *name, const char *value) {
    for (int i = 0; i < p->nattr; i++)
        if (strcasecmp(p->anames[i], name) == 0) { free(p->avalues[i]); p->avalues[i] = dup(value); return 1; }
    p->anames = realloc(p->anames, sizeof(char *) * (p->nattr + 1));
    p->avalues = realloc(p->avalues, sizeof(char *) * (p->nattr + 1));
    p->anames[p->nattr] = dup(name);
    p->avalues[p->nattr++] = dup(value);
    return 1;
}

/* A BSTR the way Mono allocates and frees it off Windows. */
static uint16_t *bstr(const char *s) {
    size_t n = strlen(s), len = 0;
    uint32_t *mem = malloc(4 + (n + 1) * 2);
    uint16_t *w = (uint16_t *)(mem + 1);
    for (const unsigned char *c = (const unsigned char *)s; *c; ) {
        unsigned int cp = *c++;
        if (cp >= 0xC0 && cp < 0xE0 && *c) cp = ((cp & 0x1F) << 6) | (*c++ & 0x3F);
        else if (cp >= 0xE0 && c[0] && c[1]) { cp = ((cp & 0x0F) << 12) | ((c[0] & 0x3F) << 6) | (c[1] & 0x3F); c += 2; }
        w[len++] = (uint16_t)cp;
    }
    w[len] = 0;
    *mem = (uint32_t)(len * 2);
    return w;
}

static void escape(FILE *f, const char *s) {
    for (; *s; s++) {
        if (*s == '\t') fputs("\\t", f);
        else if (*s == '\n') fputs("\\n", f);
        else if (*s == '\\') fputs("\\\\", f);
        else fputc(*s, f);
    }
}

static char *unescape(char *s) {
    char *o = s, *r = s;
    for (; *s; s++) {
        if (*s == '\\' && s[1]) { s++; *o++ = *s == 't' ? '\t' : *s == 'n' ? '\n' : *s; }
        else *o++ = *s;
    }
    *o = 0;
    return r;
}

static void save(FILE *f, part *p, int depth) {
    fprintf(f, "P %d ", depth); escape(f, p->name); fputc('\n', f);
    fputs("L ", f); escape(f, p->layer); fputc('\n', f);
    fprintf(f, "B %.17g %.17g %.17g\n", p->x, p->y, p->z);
    for (int i = 0; i < p->nattr; i++) {
        fputs("A ", f); escape(f, p->anames[i]); fputc('\t', f); escape(f, p->avalues[i]); fputc('\n', f);
    }
    for (int i = 0; i < p->nchild; i++) save(f, p->children[i], depth + 1);
}

static part *find_by_layer(part *p, const char *layer) {
    if (strcasecmp(p->layer, layer) == 0) return p;
    for (int i = 0; i < p->nchild; i++) {
        part *r = find_by_layer(p->children[i], layer);
        if (r) return r;
    }
    return NULL;
}

void *PrtLoad(char *fname) {
    FILE *f = fname ? fopen(fname, "rb") : NULL;
    if (!f) return NULL;
    part *root = NULL, *cur = NULL;
    int curdepth = -1;
    char line[65536];
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == 'P' && line[1] == ' ') {
            char *sp;
            int depth = (int)strtol(line + 2, &sp, 10);
            char *name = unescape(*sp == ' ' ? sp + 1 : sp);
            if (!root) { if (depth != 0) break; cur = root = part_new(name, NULL); curdepth = 0; continue; }
            if (depth < 1 || depth > curdepth + 1) break;
            while (curdepth >= depth) { cur = cur->parent; curdepth--; }
            cur = part_new(name, cur);
            curdepth = depth;
        } else if (!cur) {
            break;
        } else if (line[0] == 'L' && line[1] == ' ') {
            free(cur->layer); cur->layer = dup(unescape(line + 2));
        } else if (line[0] == 'B' && line[1] == ' ') {
            sscanf(line + 2, "%lf %lf %lf", &cur->x, &cur->y, &cur->z);
        } else if (line[0] == 'A' && line[1] == ' ') {
            char *tab = strchr(line + 2, '\t');
            if (tab) { *tab = 0; set_attr(cur, unescape(line + 2), unescape(tab + 1)); }
        }
    }
    fclose(f);
    return root;
}

int PrtFree(part *p) { while (p && p->parent) p = p->parent; part_free(p); return 1; }
int PrtGetName(part *p, uint16_t **out) { if (!p) return 0; *out = bstr(p->name); return 1; }
int PrtGetLayer(part *p, uint16_t **out) { if (!p) return 0; *out = bstr(p->layer); return 1; }
int PrtLayer2Name(part *p, const char *layer, uint16_t **out) {
    part *f = p ? find_by_layer(p, layer ? layer : "") : NULL;
    if (!f) return 0;
    *out = bstr(f->name);
    return 1;
}
void *PrtFindByLayer(part *p, char *layer) { return p ? find_by_layer(p, layer ? layer : "") : NULL; }

void *PartIteratorNew(part *p) { iter *it = calloc(1, sizeof(iter)); it->p = p; return it; }
void *PartIteratorNext(iter *it) { return it && it->p && it->i < it->p->nchild ? it->p->children[it->i++] : NULL; }
int PartIteratorFree(iter *it) { free(it); return 1; }

void *NewPrtAttribIterator(part *p) { iter *it = calloc(1, sizeof(iter)); it->p = p; return it; }
int PrtAttribIteratorNext(iter *it, uint16_t **name, uint16_t **value) {
    if (!it || !it->p || it->i >= it->p->nattr) return 0;
    *name = bstr(it->p->anames[it->i]);
    *value = bstr(it->p->avalues[it->i]);
    it->i++;
    return 1;
}
int PrtAttribIteratorFree(iter *it) { free(it); return 1; }

void *PartNew(char *name) { return part_new(name, NULL); }
void *PartNewSubPart(part *parent, char *name) { return parent ? part_new(name, parent) : NULL; }
void *PartGetParent(part *p) { return p ? p->parent : NULL; }
int PartSetAttrib(part *p, char *name, char *value) { return p && name ? set_attr(p, name, value) : 0; }
int PrtSetName(part *p, char *name) { if (!p) return 0; free(p->name); p->name = dup(name); return 1; }
int PrtSetLayer(part *p, char *layer) { if (!p) return 0; free(p->layer); p->layer = dup(layer); return 1; }
int PartGetInsPoint(part *p, double *x, double *y, double *z) { if (!p) return 0; *x = p->x; *y = p->y; *z = p->z; return 1; }
int PartSetInsPoint(part *p, double x, double y, double z) { if (!p) return 0; p->x = x; p->y = y; p->z = z; return 1; }

int PartSavePrt(part *p, char *fname) {
    FILE *f = p && fname ? fopen(fname, "wb") : NULL;
    if (!f) return 0;
    save(f, p, 0);
    return fclose(f) == 0;
}
