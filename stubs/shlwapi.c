/*
 * Stand-in for shlwapi.dll's StrCmpLogicalW, with which 001's ShellItem sorts the folder
 * tree's names the way the Windows Explorer does. Mono's dllmap points "shlwapi.dll" here.
 *
 * The strings come as UTF-16. Runs of digits compare by their value ("Photo2" before
 * "Photo10"; leading zeros do not count), a digit comes before any other character, and the
 * rest compares one character at a time without regard to case. Returns -1, 0 or 1.
 */
#define _GNU_SOURCE
#include <locale.h>
#include <stddef.h>
#include <stdint.h>
#include <wctype.h>

static int isDigit(uint16_t c)
{
    return c >= '0' && c <= '9';
}

static uint16_t foldCase(uint16_t c)
{
    static locale_t utf8 = (locale_t)0;
    static int tried = 0;

    if (c < 0x80)
        return (c >= 'A' && c <= 'Z') ? (uint16_t)(c + 32) : c;
    if (c >= 0xD800 && c < 0xE000)
        return c;
    if (!tried) {
        utf8 = newlocale(LC_CTYPE_MASK, "C.UTF-8", (locale_t)0);
        tried = 1;
    }
    if (utf8 == (locale_t)0)
        return c;
    {
        wint_t lower = towlower_l((wint_t)c, utf8);
        return lower < 0x10000 ? (uint16_t)lower : c;
    }
}

int StrCmpLogicalW(const uint16_t *a, const uint16_t *b)
{
    if (a == NULL || b == NULL)
        return a == b ? 0 : (a == NULL ? -1 : 1);

    while (*a != 0 && *b != 0) {
        if (isDigit(*a) && isDigit(*b)) {
            const uint16_t *ea, *eb;
            ptrdiff_t la, lb;

            while (*a == '0' && isDigit(a[1]))
                a++;
            while (*b == '0' && isDigit(b[1]))
                b++;
            for (ea = a; isDigit(*ea); ea++)
                ;
            for (eb = b; isDigit(*eb); eb++)
                ;
            la = ea - a;
            lb = eb - b;
            /* the longer run of significant digits is the larger number */
            if (la != lb)
                return la < lb ? -1 : 1;
            for (; a < ea; a++, b++) {
                if (*a != *b)
                    return *a < *b ? -1 : 1;
            }
            b = eb;
            continue;
        }
        if (isDigit(*a) != isDigit(*b))
            return isDigit(*a) ? -1 : 1;
        {
            uint16_t ca = foldCase(*a), cb = foldCase(*b);
            if (ca != cb)
                return ca < cb ? -1 : 1;
        }
        a++;
        b++;
    }
    if (*a == 0 && *b == 0)
        return 0;
    return *a == 0 ? -1 : 1;
}
