/* Stand-in for the Windows kernel32 private-profile (INI file) functions that part 119
 * (TorteLor.Utils TopBomIniHelper.ManagementINI) imports; Mono on Linux has none. Built as
 * libkernel32profile.so and mapped from "kernel32" by TorteLor.Utils.dll.config. Only the four
 * called functions, ANSI (UTF-8) strings, case-insensitive names, CRLF lines when written. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char **lines; int count; } ini_t;

static char *trim(char *s) {
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static ini_t ini_load(const char *path) {
    ini_t ini = {0, 0};
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f) return ini;
    char buf[65536];
    while (fgets(buf, sizeof buf, f)) {
        ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
        ini.lines[ini.count++] = strdup(trim(buf));
    }
    fclose(f);
    return ini;
}

static void ini_free(ini_t *ini) {
    for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* Section name of a "[name]" line into out; 0 when the line is no section header. */
static int section_of(const char *line, char *out, size_t n) {
    const char *end = strchr(line, ']');
    if (line[0] != '[' || !end) return 0;
    size_t len = (size_t)(end - line - 1) < n - 1 ? (size_t)(end - line - 1) : n - 1;
    memcpy(out, line + 1, len); out[len] = 0;
    char *t = trim(out); memmove(out, t, strlen(t) + 1);
    return 1;
}

static int is_entry(const char *line) { return line[0] && line[0] != ';' && line[0] != '#' && line[0] != '['; }

/* Key of an entry line into out (text before '=', trimmed). */
static void key_of(const char *line, char *out, size_t n) {
    const char *eq = strchr(line, '=');
    size_t len = eq ? (size_t)(eq - line) : strlen(line);
    if (len > n - 1) len = n - 1;
    memcpy(out, line, len); out[len] = 0;
    char *t = trim(out); memmove(out, t, strlen(t) + 1);
}

/* Appends a zero-terminated item to a double-zero list; returns the Windows result. */
static int list_put(char *buf, int size, int *pos, const char *item, int *truncated) {
    int len = (int)strlen(item);
    if (*truncated) return 0;
    if (*pos + len + 2 > size) {
        int room = size - 2 - *pos;
        if (room > 0) { memcpy(buf + *pos, item, room); *pos += room; }
        buf[(*pos)++] = 0; *truncated = 1;
        return 0;
    }
    memcpy(buf + *pos, item, len + 1); *pos += len + 1;
    return 0;
}

static int list_end(char *buf, int size, int pos, int truncated) {
    if (size < 2) { if (size == 1) buf[0] = 0; return 0; }
    if (pos == 0) { buf[0] = buf[1] = 0; return 0; }
    buf[pos] = 0;
    return truncated ? size - 2 : pos;
}

int GetPrivateProfileSectionNames(char *buf, int size, const char *path) {
    ini_t ini = ini_load(path);
    int pos = 0, trunc = 0; char name[1024];
    for (int i = 0; i < ini.count; i++)
        if (section_of(ini.lines[i], name, sizeof name)) list_put(buf, size, &pos, name, &trunc);
    ini_free(&ini);
    return list_end(buf, size, pos, trunc);
}

/* Lines "key=value" of the section, or the keys alone when keys_only. */
static int section_list(const char *section, char *buf, int size, const char *path, int keys_only) {
    ini_t ini = ini_load(path);
    int pos = 0, trunc = 0, in = 0; char name[1024];
    for (int i = 0; i < ini.count; i++) {
        if (section_of(ini.lines[i], name, sizeof name)) { in = strcasecmp(name, section) == 0; continue; }
        if (!in || !is_entry(ini.lines[i])) continue;
        if (keys_only) { key_of(ini.lines[i], name, sizeof name); list_put(buf, size, &pos, name, &trunc); }
        else list_put(buf, size, &pos, ini.lines[i], &trunc);
    }
    ini_free(&ini);
    return list_end(buf, size, pos, trunc);
}

int GetPrivateProfileSection(const char *section, char *buf, int size, const char *path) {
    return section_list(section, buf, size, path, 0);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *path) {
    if (size <= 0) return 0;
    if (!section) return GetPrivateProfileSectionNames(buf, size, path);
    if (!key) return section_list(section, buf, size, path, 1);
    ini_t ini = ini_load(path);
    const char *value = def ? def : "";
    int in = 0; char name[1024];
    for (int i = 0; i < ini.count; i++) {
        if (section_of(ini.lines[i], name, sizeof name)) { in = strcasecmp(name, section) == 0; continue; }
        if (!in || !is_entry(ini.lines[i])) continue;
        key_of(ini.lines[i], name, sizeof name);
        char *eq = strchr(ini.lines[i], '=');
        if (eq && strcasecmp(name, key) == 0) { value = trim(eq + 1); break; }
    }
    int len = (int)strlen(value);
    if (len > size - 1) len = size - 1;
    memcpy(buf, value, len); buf[len] = 0;
    ini_free(&ini);
    return len;
}

/* Sets key=value in the section (null value: removes the key; null key: removes the section). */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path) {
    if (!section || !path) return 0;
    ini_t ini = ini_load(path);
    FILE *f = fopen(path, "wb");
    if (!f) { ini_free(&ini); return 0; }
    int in = 0, found_section = 0, done = 0; char name[1024];
    for (int i = 0; i <= ini.count; i++) {
        const char *line = i < ini.count ? ini.lines[i] : NULL;
        int header = line && section_of(line, name, sizeof name);
        if ((header || !line) && in && !done && key && value) { fprintf(f, "%s=%s\r\n", key, value); done = 1; }
        if (!line) break;
        if (header) { in = strcasecmp(name, section) == 0; if (in) found_section = 1; }
        if (in && !key) continue;
        if (in && !header && is_entry(line)) {
            key_of(line, name, sizeof name);
            if (strcasecmp(name, key) == 0) {
                if (value && !done) fprintf(f, "%s=%s\r\n", key, value);
                done = 1;
                continue;
            }
        }
        fprintf(f, "%s\r\n", line);
    }
    if (!found_section && key && value) fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(f);
    ini_free(&ini);
    return 1;
}
