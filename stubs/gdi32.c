/*
 * Stand-in for the gdi32.dll calls of 001's FuncDrawIcm, which draws the picture view's image
 * onto its window with Windows colour management (ICM). Mono's dllmap points "gdi32.dll" here
 * (Mono's own map sends it to libgdiplus, which has none of these calls).
 *
 * The device contexts are libgdiplus graphics (see user32.c's GetDC, and Graphics.GetHdc
 * under Mono, which hands out the graphics itself and holds it busy until ReleaseHdc: the
 * drawing is done on it in between, as GDI draws on a held device context). StretchDIBits draws the device-independent bitmap into the graphics for real:
 * BI_RGB, 24 or 32 bits a pixel, rows bottom-up for a positive biHeight and top-down for a
 * negative one, the source rectangle stretched over the destination rectangle, SRCCOPY only.
 * It gives the number of rows drawn, 0 on failure.
 * There is no colour management here: SetICMMode can switch ICM off but not on,
 * CreateColorSpace makes no colour space (NULL), SetColorSpace has none to give back and
 * DeleteColorSpace none to delete, so the image is drawn as it is, as FuncDrawIcm does when
 * these calls fail.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* libgdiplus, already in a Windows Forms process */
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
extern int GdipDrawImageRectRectI(void *graphics, void *image, int dstx, int dsty, int dstwidth, int dstheight,
                                  int srcx, int srcy, int srcwidth, int srcheight, int srcUnit,
                                  void *imageAttributes, void *callback, void *callbackData);
extern int GdipDisposeImage(void *image);
extern int GdipGetDC(void *graphics, void **hdc);
extern int GdipReleaseDC(void *graphics, void *hdc);

#define PIXEL_FORMAT_32BPP_RGB 0x00022009
#define UNIT_PIXEL 2

#define ICM_OFF 1
#define ICM_ON 2

#define BI_RGB 0
#define DIB_RGB_COLORS 0
#define SRCCOPY 0x00CC0020

/* FuncDrawIcm.BITMAPINFOHEADER and BITMAPINFO */
typedef struct {
    uint32_t biSize;
    int32_t biWidth;
    int32_t biHeight;
    uint16_t biPlanes;
    uint16_t biBitCount;
    uint32_t biCompression;
    uint32_t biSizeImage;
    int32_t biXPelsPerMeter;
    int32_t biYPelsPerMeter;
    uint32_t biClrUsed;
    uint32_t biClrImportant;
} BITMAPINFOHEADER;

typedef struct {
    uint8_t rgbBlue;
    uint8_t rgbGreen;
    uint8_t rgbRed;
    uint8_t rgbReserved;
} RGBQUAD;

typedef struct {
    BITMAPINFOHEADER bmiHeader;
    RGBQUAD bmiColors[1];
} BITMAPINFO;

/* FuncDrawIcm.LOGCOLORSPACE (ANSI, packed, 328 bytes) */
#pragma pack(push, 1)
typedef struct {
    int32_t x, y, z;
} CIEXYZ;

typedef struct {
    uint32_t lcsSignature;
    uint32_t lcsVersion;
    uint32_t lcsSize;
    uint32_t lcsCSType;
    uint32_t lcsIntent;
    CIEXYZ lcsEndpoints[3];
    uint32_t lcsGammaRed;
    uint32_t lcsGammaGreen;
    uint32_t lcsGammaBlue;
    char lcsFilename[260];
} LOGCOLORSPACEA;
#pragma pack(pop)

int SetICMMode(void *hdc, int mode)
{
    (void)hdc;
    return mode == ICM_OFF ? 1 : 0;
}

void *CreateColorSpace(const LOGCOLORSPACEA *logColorSpace)
{
    (void)logColorSpace;
    return NULL;
}

void *SetColorSpace(void *hdc, void *colorSpace)
{
    (void)hdc;
    (void)colorSpace;
    return NULL;
}

int DeleteColorSpace(void *colorSpace)
{
    (void)colorSpace;
    return 0;
}

int StretchDIBits(void *hdc, int xDest, int yDest, int destWidth, int destHeight,
                  int xSrc, int ySrc, int srcWidth, int srcHeight,
                  const void *bits, const BITMAPINFO *info, uint32_t usage, uint32_t rop)
{
    const BITMAPINFOHEADER *h;
    int width, height, bottomUp, bytes, stride, y, x, srcTop, result;
    uint8_t *pixels;
    void *bitmap = NULL, *held;
    int busy;

    if (hdc == NULL || bits == NULL || info == NULL || usage != DIB_RGB_COLORS || rop != SRCCOPY)
        return 0;
    h = &info->bmiHeader;
    if (h->biCompression != BI_RGB || (h->biBitCount != 24 && h->biBitCount != 32) || h->biWidth <= 0 || h->biHeight == 0)
        return 0;
    width = h->biWidth;
    bottomUp = h->biHeight > 0;
    height = bottomUp ? h->biHeight : -h->biHeight;
    bytes = h->biBitCount / 8;
    stride = (width * bytes + 3) & ~3;

    /* the bitmap as top-down 32-bit rows (blue, green, red, unused) */
    pixels = malloc((size_t)width * 4 * (size_t)height);
    if (pixels == NULL)
        return 0;
    for (y = 0; y < height; y++) {
        const uint8_t *in = (const uint8_t *)bits + (size_t)stride * (size_t)(bottomUp ? height - 1 - y : y);
        uint8_t *out = pixels + (size_t)width * 4 * (size_t)y;
        for (x = 0; x < width; x++, in += bytes, out += 4) {
            out[0] = in[0];
            out[1] = in[1];
            out[2] = in[2];
            out[3] = 0xFF;
        }
    }

    /* for a bottom-up bitmap the source rectangle is counted from the bottom row */
    srcTop = bottomUp ? height - ySrc - srcHeight : ySrc;
    result = 0;
    busy = GdipReleaseDC(hdc, hdc) == 0;
    if (GdipCreateBitmapFromScan0(width, height, width * 4, PIXEL_FORMAT_32BPP_RGB, pixels, &bitmap) == 0) {
        if (GdipDrawImageRectRectI(hdc, bitmap, xDest, yDest, destWidth, destHeight,
                                   xSrc, srcTop, srcWidth, srcHeight, UNIT_PIXEL, NULL, NULL, NULL) == 0)
            result = srcHeight < 0 ? -srcHeight : srcHeight;
        GdipDisposeImage(bitmap);
    }
    if (busy)
        GdipGetDC(hdc, &held);
    free(pixels);
    return result;
}
