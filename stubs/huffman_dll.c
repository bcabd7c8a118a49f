/*
 * Stand-in for HuffmanDll.dylib, the native coding library that 003's FileIOManager loads
 * from the folder of the program. Entries as 003's DynamicProgramLoadEncodeJpeg.cs and
 * DynamicProgramLoadDecodeRawImage.cs call them:
 * writeJPEGImage and writeThumbnail encode RGB rows (3 bytes a pixel, `stride` bytes a row,
 * top row first) as a baseline JPEG file (SOI, DQT, SOF0, DHT, SOS, EOI, no APPn segment:
 * FileIOSaveJpgFile writes its own APP1/APP2 and copies the file after its SOI).
 * Paths come as UTF-16 strings (Marshal.StringToHGlobalUni). Quality: 1..10 are steps of
 * ten percent (9 gives 90), higher values are taken as percent, 0 or less is the default 90.
 * decodeRawImage expands a RAW image section; it knows the uncompressed data format only.
 * Return values are EmReturn's (003): OK 0, NG -1, FILE_ERROR -2, NOT_SUPPORT -9.
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EM_OK 0
#define EM_NG (-1)
#define EM_FILE_ERROR (-2)
#define EM_NOT_SUPPORT (-9)

/* Data format of an uncompressed image section (003's Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP) */
#define FORMAT_UNCOMPRESSED 0x03

/* ---- UTF-16 path to UTF-8 ---- */
static char *utf16ToUtf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    char *out;

    while (s[n] != 0)
        n++;
    out = malloc(n * 3 + 1);
    if (out == NULL)
        return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

/* ---- baseline JPEG encoder (ITU T.81, tables of its Annex K) ---- */
static const uint8_t zigzag[64] = {
    0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5,
    12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
    35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51,
    58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63
};
static const uint8_t lumQ[64] = {
    16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55,
    14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
    18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92,
    49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99
};
static const uint8_t chrQ[64] = {
    17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99,
    24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
    99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99,
    99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99
};
static const uint8_t dcLumBits[16] = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
static const uint8_t dcChrBits[16] = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
static const uint8_t dcVals[12] = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
static const uint8_t acLumBits[16] = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
static const uint8_t acLumVals[162] = {
    0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07,
    0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08, 0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0,
    0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
    0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49,
    0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69,
    0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
    0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7,
    0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5,
    0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
    0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
    0xf9, 0xfa
};
static const uint8_t acChrBits[16] = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
static const uint8_t acChrVals[162] = {
    0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71,
    0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91, 0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0,
    0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
    0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48,
    0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68,
    0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
    0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5,
    0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3,
    0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
    0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8,
    0xf9, 0xfa
};

struct huff { uint16_t code[256]; uint8_t len[256]; };

struct writer {
    FILE *f;
    uint32_t bits;
    int nbits;
};

/* Code words from the counts per length (T.81 Annex C). */
static void buildHuff(struct huff *h, const uint8_t *bits, const uint8_t *vals)
{
    int len, i, k = 0;
    uint16_t code = 0;

    memset(h, 0, sizeof(*h));
    for (len = 1; len <= 16; len++) {
        for (i = 0; i < bits[len - 1]; i++, k++) {
            h->code[vals[k]] = code++;
            h->len[vals[k]] = (uint8_t)len;
        }
        code <<= 1;
    }
}

static void putBits(struct writer *w, uint32_t value, int count)
{
    while (count > 0) {
        count--;
        w->bits = (w->bits << 1) | ((value >> count) & 1);
        if (++w->nbits == 8) {
            fputc((int)(w->bits & 0xFF), w->f);
            if ((w->bits & 0xFF) == 0xFF)
                fputc(0, w->f);
            w->bits = 0;
            w->nbits = 0;
        }
    }
}

static void put16(FILE *f, int v)
{
    fputc((v >> 8) & 0xFF, f);
    fputc(v & 0xFF, f);
}

static void writeDht(FILE *f, int cls, int id, const uint8_t *bits, const uint8_t *vals, int nvals)
{
    fputc(0xFF, f); fputc(0xC4, f);
    put16(f, 2 + 1 + 16 + nvals);
    fputc((cls << 4) | id, f);
    fwrite(bits, 1, 16, f);
    fwrite(vals, 1, (size_t)nvals, f);
}

static int magnitude(int v)
{
    int n = 0;
    if (v < 0)
        v = -v;
    while (v) {
        n++;
        v >>= 1;
    }
    return n;
}

static void encodeBlock(struct writer *w, const float *block, const float *q, int *prevDc,
                        const struct huff *dc, const struct huff *ac)
{
    static float cosTable[8][8];
    static int ready = 0;
    float tmp[64], coef[64];
    int quant[64];
    int u, v, x, y, run, k, diff, n;

    if (!ready) {
        for (u = 0; u < 8; u++)
            for (x = 0; x < 8; x++)
                cosTable[u][x] = (float)(cos((2 * x + 1) * u * M_PI / 16.0) * (u == 0 ? sqrt(0.125) : 0.5));
        ready = 1;
    }
    /* separable 8x8 forward DCT */
    for (y = 0; y < 8; y++)
        for (u = 0; u < 8; u++) {
            float s = 0;
            for (x = 0; x < 8; x++)
                s += block[y * 8 + x] * cosTable[u][x];
            tmp[y * 8 + u] = s;
        }
    for (u = 0; u < 8; u++)
        for (v = 0; v < 8; v++) {
            float s = 0;
            for (y = 0; y < 8; y++)
                s += tmp[y * 8 + u] * cosTable[v][y];
            coef[v * 8 + u] = s;
        }
    for (k = 0; k < 64; k++)
        quant[k] = (int)lrintf(coef[zigzag[k]] / q[zigzag[k]]);

    diff = quant[0] - *prevDc;
    *prevDc = quant[0];
    n = magnitude(diff);
    putBits(w, dc->code[n], dc->len[n]);
    if (n)
        putBits(w, (uint32_t)(diff < 0 ? diff - 1 : diff), n);
    run = 0;
    for (k = 1; k < 64; k++) {
        if (quant[k] == 0) {
            run++;
            continue;
        }
        while (run > 15) {
            putBits(w, ac->code[0xF0], ac->len[0xF0]);
            run -= 16;
        }
        n = magnitude(quant[k]);
        putBits(w, ac->code[(run << 4) | n], ac->len[(run << 4) | n]);
        putBits(w, (uint32_t)(quant[k] < 0 ? quant[k] - 1 : quant[k]), n);
        run = 0;
    }
    if (run)
        putBits(w, ac->code[0], ac->len[0]);
}

static int encodeJpeg(const uint16_t *path, int quality, const uint8_t *rgb, int width, int height, int stride)
{
    struct huff dcL, dcC, acL, acC;
    struct writer w;
    float qL[64], qC[64], blk[3][64];
    uint8_t tL[64], tC[64];
    int scale, i, bx, by, x, y, c, prev[3] = { 0, 0, 0 };
    char *name;

    if (path == NULL || rgb == NULL || width <= 0 || height <= 0 || width > 65535 || height > 65535
        || stride < width * 3)
        return EM_NG;
    if (quality < 1)
        quality = 90;
    else if (quality <= 10)
        quality *= 10;
    else if (quality > 100)
        quality = 100;
    scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
    for (i = 0; i < 64; i++) {
        int a = (lumQ[i] * scale + 50) / 100, b = (chrQ[i] * scale + 50) / 100;
        tL[i] = (uint8_t)(a < 1 ? 1 : a > 255 ? 255 : a);
        tC[i] = (uint8_t)(b < 1 ? 1 : b > 255 ? 255 : b);
        qL[i] = tL[i];
        qC[i] = tC[i];
    }
    buildHuff(&dcL, dcLumBits, dcVals);
    buildHuff(&dcC, dcChrBits, dcVals);
    buildHuff(&acL, acLumBits, acLumVals);
    buildHuff(&acC, acChrBits, acChrVals);

    name = utf16ToUtf8(path);
    if (name == NULL)
        return EM_NG;
    w.f = fopen(name, "wb");
    free(name);
    if (w.f == NULL)
        return EM_FILE_ERROR;
    w.bits = 0;
    w.nbits = 0;

    fputc(0xFF, w.f); fputc(0xD8, w.f);                       /* SOI */
    fputc(0xFF, w.f); fputc(0xDB, w.f); put16(w.f, 2 + 2 * 65); /* DQT */
    fputc(0, w.f);
    for (i = 0; i < 64; i++) fputc(tL[zigzag[i]], w.f);
    fputc(1, w.f);
    for (i = 0; i < 64; i++) fputc(tC[zigzag[i]], w.f);
    fputc(0xFF, w.f); fputc(0xC0, w.f); put16(w.f, 17);       /* SOF0, 3 components 1x1 */
    fputc(8, w.f); put16(w.f, height); put16(w.f, width); fputc(3, w.f);
    for (c = 1; c <= 3; c++) {
        fputc(c, w.f); fputc(0x11, w.f); fputc(c == 1 ? 0 : 1, w.f);
    }
    writeDht(w.f, 0, 0, dcLumBits, dcVals, 12);
    writeDht(w.f, 1, 0, acLumBits, acLumVals, 162);
    writeDht(w.f, 0, 1, dcChrBits, dcVals, 12);
    writeDht(w.f, 1, 1, acChrBits, acChrVals, 162);
    fputc(0xFF, w.f); fputc(0xDA, w.f); put16(w.f, 12);       /* SOS */
    fputc(3, w.f);
    for (c = 1; c <= 3; c++) {
        fputc(c, w.f); fputc(c == 1 ? 0x00 : 0x11, w.f);
    }
    fputc(0, w.f); fputc(63, w.f); fputc(0, w.f);

    for (by = 0; by < height; by += 8) {
        for (bx = 0; bx < width; bx += 8) {
            for (y = 0; y < 8; y++) {
                for (x = 0; x < 8; x++) {
                    int sx = bx + x < width ? bx + x : width - 1;
                    int sy = by + y < height ? by + y : height - 1;
                    const uint8_t *p = rgb + (size_t)sy * (size_t)stride + (size_t)sx * 3;
                    float r = p[0], g = p[1], b = p[2];
                    blk[0][y * 8 + x] = 0.299f * r + 0.587f * g + 0.114f * b - 128.0f;
                    blk[1][y * 8 + x] = -0.168736f * r - 0.331264f * g + 0.5f * b;
                    blk[2][y * 8 + x] = 0.5f * r - 0.418688f * g - 0.081312f * b;
                }
            }
            encodeBlock(&w, blk[0], qL, &prev[0], &dcL, &acL);
            encodeBlock(&w, blk[1], qC, &prev[1], &dcC, &acC);
            encodeBlock(&w, blk[2], qC, &prev[2], &dcC, &acC);
        }
    }
    if (w.nbits > 0)
        putBits(&w, 0x7F, 8 - w.nbits);                        /* pad with 1 bits */
    fputc(0xFF, w.f); fputc(0xD9, w.f);                       /* EOI */
    if (fclose(w.f) != 0)
        return EM_FILE_ERROR;
    return EM_OK;
}

int32_t writeJPEGImage(const uint16_t *path, int32_t quality, const uint8_t *rgb,
                       int32_t width, int32_t height, int32_t stride)
{
    return encodeJpeg(path, quality, rgb, width, height, stride);
}

/* The thumbnail goes to thumbnailPath; jpegPath names the main image it belongs to. */
int32_t writeThumbnail(const uint16_t *jpegPath, int32_t quality, const uint8_t *rgb,
                       int32_t width, int32_t height, int32_t stride, const uint16_t *thumbnailPath)
{
    (void)jpegPath;
    return encodeJpeg(thumbnailPath, quality, rgb, width, height, stride);
}

/* Uncompressed data is copied as it is; compressed formats are not known to this stand-in. */
int32_t decodeRawImage(const void *source, int32_t sourceSize, void *destination, int32_t width, int32_t height,
                       uint32_t format, int32_t *decodedSize)
{
    if (decodedSize != NULL)
        *decodedSize = 0;
    if (source == NULL || destination == NULL || decodedSize == NULL || sourceSize < 0 || width <= 0 || height <= 0)
        return EM_NG;
    if (format != FORMAT_UNCOMPRESSED)
        return EM_NOT_SUPPORT;
    memcpy(destination, source, (size_t)sourceSize);
    *decodedSize = sourceSize;
    return EM_OK;
}
