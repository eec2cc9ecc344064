/* Stand-in for the Windows INI API of kernel32 (GetPrivateProfileString, WritePrivateProfileString,
 * GetPrivateProfileSectionNames), which Profile calls through DllImport; mono maps "kernel32" to
 * this library by the <dllmap> lines of the program's App.config. Sections and keys match without
 * regard to case; a backslash in a path is read as '/'. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAXLINES 4096
#define LINELEN 1024

static char *lines[MAXLINES];
static int count;

static void unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

static void load(const char *file)
{
    char path[4096], buf[LINELEN];
    FILE *f;
    for (int i = 0; i < count; i++) free(lines[i]);
    count = 0;
    unix_path(file, path, sizeof path);
    if (!(f = fopen(path, "r"))) return;
    while (count < MAXLINES && fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines[count++] = strdup(buf);
    }
    fclose(f);
}

static int save(const char *file)
{
    char path[4096];
    FILE *f;
    unix_path(file, path, sizeof path);
    if (!(f = fopen(path, "w"))) return 0;
    for (int i = 0; i < count; i++) fprintf(f, "%s\r\n", lines[i]);
    fclose(f);
    return 1;
}

/* The section name of line i when it is a [section] header, else NULL (copied to out). */
static const char *section_of(int i, char *out, size_t size)
{
    char tmp[LINELEN], *s, *e;
    strncpy(tmp, lines[i], sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    s = trim(tmp);
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = 0;
    strncpy(out, trim(s + 1), size - 1);
    out[size - 1] = 0;
    return out;
}

/* Index of the header of section, or -1. */
static int find_section(const char *section)
{
    char name[LINELEN];
    for (int i = 0; i < count; i++)
        if (section_of(i, name, sizeof name) && strcasecmp(name, section) == 0) return i;
    return -1;
}

/* Index of key's line within the section starting at header h, or -1; *end gets the section's end. */
static int find_key(int h, const char *key, int *end)
{
    char name[LINELEN], tmp[LINELEN], *eq;
    int i;
    for (i = h + 1; i < count && !section_of(i, name, sizeof name); i++) {
        strncpy(tmp, lines[i], sizeof tmp - 1);
        tmp[sizeof tmp - 1] = 0;
        if (tmp[0] == ';' || !(eq = strchr(tmp, '='))) continue;
        *eq = 0;
        if (strcasecmp(trim(tmp), key) == 0) { *end = i; return i; }
    }
    *end = i;
    return -1;
}

static void insert(int at, const char *text)
{
    if (count >= MAXLINES) return;
    memmove(lines + at + 1, lines + at, (count - at) * sizeof *lines);
    lines[at] = strdup(text);
    count++;
}

static void drop(int at)
{
    free(lines[at]);
    memmove(lines + at, lines + at + 1, (count - at - 1) * sizeof *lines);
    count--;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    const char *value = def ? def : "";
    int h, end, k;
    load(file);
    if (section && key && (h = find_section(section)) >= 0 && (k = find_key(h, key, &end)) >= 0)
        value = trim(strchr(lines[k], '=') + 1);
    if (size <= 0) return 0;
    strncpy(ret, value, size - 1);
    ret[size - 1] = 0;
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char text[LINELEN];
    int h, end, k;
    if (!section) return 0;
    load(file);
    h = find_section(section);
    if (!key) {
        if (h >= 0) {
            find_key(h, "", &end);
            while (end-- > h) drop(h);
        }
        return save(file);
    }
    if (h < 0) {
        snprintf(text, sizeof text, "[%s]", section);
        insert(count, text);
        h = count - 1;
    }
    k = find_key(h, key, &end);
    if (!value) {
        if (k >= 0) drop(k);
        return save(file);
    }
    snprintf(text, sizeof text, "%s=%s", key, value);
    if (k >= 0) {
        free(lines[k]);
        lines[k] = strdup(text);
    } else {
        insert(end, text);
    }
    return save(file);
}

unsigned int GetPrivateProfileSectionNames(char *ret, unsigned int size, const char *file)
{
    char name[LINELEN];
    unsigned int used = 0;
    load(file);
    if (size < 2) return 0;
    for (int i = 0; i < count; i++) {
        size_t len;
        if (!section_of(i, name, sizeof name)) continue;
        len = strlen(name);
        if (used + len + 2 > size) break;
        memcpy(ret + used, name, len + 1);
        used += len + 1;
    }
    ret[used] = 0;
    return used;
}
