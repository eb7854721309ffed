/* Stand-in for Windows' kernel32 INI functions, so that the library's DllImports of "kernel32" and
   "Kernel32" run on Linux. Only the four functions the library imports are here. Files are lines of
   "[section]" headers and "key=value" pairs; names and values are trimmed, names match regardless of
   case, and lines starting with ';' are comments. Text passes through as bytes. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char *text; char **line; int n; } Ini;

/* Reads the file's lines into ini; an absent file has none. */
static void load(Ini *ini, const char *file)
{
    FILE *f = fopen(file, "rb");
    long len = 0, i;
    char *start;
    ini->n = 0;
    if (f) { fseek(f, 0, SEEK_END); len = ftell(f); rewind(f); }
    ini->text = start = malloc(len + 1);
    ini->line = malloc((len + 1) * sizeof(char *));
    if (f) { len = fread(ini->text, 1, len, f); fclose(f); }
    for (i = 0; i < len; i++)
        if (ini->text[i] == '\n') { ini->text[i] = 0; ini->line[ini->n++] = start; start = ini->text + i + 1; }
    ini->text[len] = 0;
    if (*start) ini->line[ini->n++] = start;
}

/* The text from a to b without spaces at either end: its start in *s, its length returned. */
static int trim(const char *a, const char *b, const char **s)
{
    while (a < b && isspace((unsigned char)*a)) a++;
    while (b > a && isspace((unsigned char)b[-1])) b--;
    *s = a;
    return b - a;
}

static int same(const char *s, int len, const char *name)
{
    return name && (int)strlen(name) == len && strncasecmp(s, name, len) == 0;
}

/* 1 for a section header, with its name; 2 for a key line, with its name and value; else 0. */
static int parse(const char *line, const char **name, int *nlen, const char **val, int *vlen)
{
    const char *s, *p;
    int len = trim(line, line + strlen(line), &s);
    if (len && *s == '[' && (p = memchr(s, ']', len))) { *nlen = trim(s + 1, p, name); return 1; }
    if (len && *s != ';' && (p = memchr(s, '=', len))) {
        *nlen = trim(s, p, name);
        *vlen = trim(p + 1, s + len, val);
        return 2;
    }
    return 0;
}

/* With a key, copies its value or else the default. With a null key, lists the section's key names,
   and with a null section the file's section names, each ended by a zero and the list by another. */
int GetPrivateProfileStringA(const char *sec, const char *key, const char *def, char *buf, int size, const char *file)
{
    Ini ini;
    const char *name, *val;
    int i, t, in = 0, nlen, vlen, pos = 0;
    load(&ini, file);
    for (i = 0; i < ini.n; i++) {
        t = parse(ini.line[i], &name, &nlen, &val, &vlen);
        if (t == 1) in = same(name, nlen, sec);
        if (sec && key) {
            if (in && t == 2 && same(name, nlen, key)) break;
        } else if ((t == 1 && !sec) || (t == 2 && in)) {
            if (pos + nlen + 2 > size) { /* the list does not fit: it is cut */
                if (pos < size - 2) memcpy(buf + pos, name, size - 2 - pos);
                pos = size - 2;
                buf[pos + 1] = 0;
                break;
            }
            memcpy(buf + pos, name, nlen);
            pos += nlen;
            buf[pos++] = 0;
        }
    }
    if (sec && key) {
        if (i == ini.n) { val = def ? def : ""; vlen = strlen(val); }
        pos = vlen < size - 1 ? vlen : size - 1;
        memcpy(buf, val, pos);
    }
    buf[pos] = 0;
    free(ini.text);
    free(ini.line);
    return pos;
}

int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *buf, int size, const char *file)
{
    return GetPrivateProfileStringA(sec, key, def, buf, size, file);
}

int GetPrivateProfileSectionNamesA(char *buf, int size, const char *file)
{
    return GetPrivateProfileStringA(NULL, NULL, NULL, buf, size, file);
}

/* Sets the key's value, adding the section at the end of the file or the key at the end of its
   section; a null value removes the key's line and a null key the whole section. Other lines stay. */
long WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *file)
{
    Ini ini;
    FILE *f;
    const char *name, *v;
    int i, t, nlen, vlen, s = -1, e, last = -1, k = -1, ok = 0;
    load(&ini, file);
    for (i = 0, e = ini.n; i < ini.n; i++) {
        t = parse(ini.line[i], &name, &nlen, &v, &vlen);
        if (t == 1 && s >= 0) { e = i; break; }
        if (t == 1 && same(name, nlen, sec)) s = i;
        if (s >= 0 && t) {
            last = i;
            if (t == 2 && k < 0 && same(name, nlen, key)) k = i;
        }
    }
    if ((f = fopen(file, "w"))) {
        for (i = 0; i < ini.n; i++) {
            if (i == k) {
                if (val) fprintf(f, "%s=%s\n", key, val);
            } else if (key || s < 0 || i < s || i >= e)
                fprintf(f, "%s\n", ini.line[i]);
            if (i == last && k < 0 && key && val) fprintf(f, "%s=%s\n", key, val);
        }
        if (s < 0 && key && val) fprintf(f, "[%s]\n%s=%s\n", sec, key, val);
        ok = fclose(f) == 0;
    }
    free(ini.text);
    free(ini.line);
    return ok;
}
