/*
 * Stand-in for the developing engine, the per-camera processing library in the sensor/ folder
 * of the program that 007's ClassVersionCheckManager loads (every sensor/ *.dylib) and 004's
 * ClassImageProcessingManager drives. Entries and signatures as 004's DynamicProgramLoad*.cs
 * and their delegates give them: initialize, finalize, callBackProcess, querySelfAdjustment,
 * queryAllocationSize, requestEstimate, requestProcess, requestProcess_quickdisplay,
 * requestCompose, freeDllMemory. Return values are EIFReturnCode's (002).
 *
 * Built once per process version that 005 selects an engine by (PROCESS_VERSION, see Makefile).
 * The input image is a bitmap in memory ("BM", 24, 32 or 48 bits a pixel), as 005 prepares it
 * from a JPEG or TIFF, or the RAW image section of an X3F as 003's RAW read path hands it: the
 * 28-byte section header ("SECi", version, image type, data format, columns, rows, data length)
 * and the expanded pixels after it; the uncompressed data format 3 holds 8-bit R, G, B, top row
 * first, each row padded to 4 bytes (as 003's section reader shows it).
 * The output is a bitmap ("BM", 24 bits, or 48 for the 16-bit saves) of the size that
 * queryAllocationSize reports, computed from the input pixels: source area, scaling, rotation
 * (EXIF orientation values of ERotate), then exposure, white balance, colour adjustment,
 * contrast, saturation and colour mode. Values are read from the adjustment structure as they
 * are; a rational with denominator 0 counts as 0 and a colour adjustment of 0 as 1.0.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#include "engine_structs.h"

#ifndef PROCESS_VERSION
#define PROCESS_VERSION 0xFFFF000000000000ULL
#endif

/* EIFReturnCode */
#define IF_SUCCESS 0
#define IF_CANCEL_SUCCESS 1
#define IF_COMPOSE_COMPLETE 2
#define IF_ERROR (-1)
#define IF_INVALID_PARAMETER (-2)
#define IF_REQUEST_NO_SUPPORT (-4)
#define IF_MEMORY_FULL (-13)

/* E_PROGRESS_CALLBACK_RETURN, and the percentage reported after a cancel (iDll2AppCancelDoneID) */
#define PROGRESS_CANCEL 1
#define PROGRESS_CANCEL_DONE 65535

/* EDevelopingDesignation */
#define DES_LOUPE 2
#define DES_LOUPE_LOCK 3
#define DES_16BIT_SAVE 5
#define DES_16BIT_AUTO_SAVE 7

/* E_SELF_ADJ */
#define ADJ_AUTO_COLOR 0
#define ADJ_AUTO_MONOCHROME 1
#define ADJ_EXPOSURE_COLOR 2
#define ADJ_EXPOSURE_MONOCHROME 3
#define ADJ_COLOR_BALANCE 4

/* EWhiteBalancePreset */
enum { WB_UNKNOWN, WB_AUTO, WB_DAYLIGHT, WB_SHADE, WB_OVERCAST, WB_INCANDESCENT, WB_FLUORESCENT,
       WB_FLASH, WB_CUSTOM, WB_MONOCHROME, WB_AUTO_LIGHT, WB_COLOR_TEMP };
/* EColorMode */
enum { CM_UNKNOWN, CM_SEPIA, CM_MONOCHROME, CM_STANDARD, CM_VIVID, CM_NEUTRAL };
#define PROCESS_MODE_MONO 1
#define MEGABYTE (1024 * 1024)

typedef int (*funcPtrPercentage)(int iPercentage, void *objData);
typedef int (*funcPtrGetSurface)(int iRequestMemorySize, void **uipMemoryAddress, uint32_t *ulpIndex);
typedef int (*funcPtrReturnSurface)(void *uipMemoryAddress, uint32_t ulIndex);

static funcPtrPercentage defaultProgress = NULL;

/* Data format of an uncompressed RAW image section */
#define SECTION_FORMAT_UNCOMPRESSED 3

/* ---- input bitmap ---- */
typedef struct {
    const uint8_t *pixels;   /* first stored row */
    int width, height, bpp, stride, topDown;
    int rgb;                 /* samples in R, G, B order (RAW section) instead of B, G, R */
} Image;

static int rd16(const uint8_t *p) { return p[0] | (p[1] << 8); }
static int32_t rd32(const uint8_t *p) { return (int32_t)((uint32_t)p[0] | ((uint32_t)p[1] << 8) | ((uint32_t)p[2] << 16) | ((uint32_t)p[3] << 24)); }
static void wr16(uint8_t *p, int v) { p[0] = (uint8_t)v; p[1] = (uint8_t)(v >> 8); }
static void wr32(uint8_t *p, uint32_t v) { wr16(p, (int)(v & 0xFFFF)); wr16(p + 2, (int)(v >> 16)); }

static int openImage(const void *data, Image *im)
{
    const uint8_t *p = data;
    int32_t h;

    if (p != NULL && memcmp(p, "SECi", 4) == 0) {
        im->width = rd32(p + 16);
        im->height = rd32(p + 20);
        im->bpp = 24;
        im->topDown = 1;
        im->rgb = 1;
        im->stride = ((im->width * 3) + 3) & ~3;
        im->pixels = p + 28;
        return (uint32_t)rd32(p + 12) == SECTION_FORMAT_UNCOMPRESSED && im->width > 0 && im->height > 0;
    }
    if (p == NULL || p[0] != 'B' || p[1] != 'M')
        return 0;
    im->rgb = 0;
    im->width = rd32(p + 18);
    h = rd32(p + 22);
    im->bpp = rd16(p + 28);
    im->topDown = h < 0;
    im->height = h < 0 ? -h : h;
    if (im->width <= 0 || im->height <= 0 || (im->bpp != 24 && im->bpp != 32 && im->bpp != 48))
        return 0;
    im->stride = ((im->width * (im->bpp / 8)) + 3) & ~3;
    im->pixels = p + rd32(p + 10);
    return 1;
}

/* Pixel (x, y), y = 0 at the top, as r, g, b in 0..1 */
static void getPixel(const Image *im, int x, int y, float *rgb)
{
    const uint8_t *q = im->pixels + (size_t)(im->topDown ? y : im->height - 1 - y) * im->stride;
    if (im->bpp == 48) {
        q += (size_t)x * 6;
        rgb[0] = rd16(q + 4) / 65535.0f; rgb[1] = rd16(q + 2) / 65535.0f; rgb[2] = rd16(q) / 65535.0f;
    } else {
        q += (size_t)x * (im->bpp / 8);
        rgb[0] = q[im->rgb ? 0 : 2] / 255.0f; rgb[1] = q[1] / 255.0f; rgb[2] = q[im->rgb ? 2 : 0] / 255.0f;
    }
}

static float toLinear(float v) { return powf(v < 0 ? 0 : v, 2.2f); }
static float toDisplay(float v) { return powf(v < 0 ? 0 : v > 1 ? 1 : v, 1 / 2.2f); }
static float ratio(SRATIONAL r) { return r.slDen == 0 ? 0.0f : (float)r.slNum / (float)r.slDen; }
static int rotated(const StructAdjustmentParameters *p) { return p->eRotate >= 5 && p->eRotate <= 8; }

/* ---- white balance ---- */
/* Relative blackbody radiance at the red, green and blue wavelengths (Planck) */
static void blackbody(double kelvin, double *rgb)
{
    static const double lambda[3] = { 610e-9, 550e-9, 465e-9 };
    int c;
    for (c = 0; c < 3; c++)
        rgb[c] = 1.0 / (pow(lambda[c], 5) * (exp(1.4388e-2 / (lambda[c] * kelvin)) - 1.0));
    rgb[0] /= rgb[1]; rgb[2] /= rgb[1]; rgb[1] = 1.0;
}

/* Gains that neutralise light of the given temperature, relative to daylight (5500 K) */
static void temperatureGains(double kelvin, float *gain)
{
    double ref[3], light[3];
    int c;
    if (kelvin < 1000)
        kelvin = 1000;
    blackbody(5500, ref);
    blackbody(kelvin, light);
    for (c = 0; c < 3; c++)
        gain[c] = (float)(ref[c] / light[c]);
}

/* Gains that make the mean (linear) colour of the area grey */
static void greyGains(const Image *im, int x0, int y0, int x1, int y1, float *gain)
{
    double sum[3] = { 0, 0, 0 };
    float rgb[3];
    int x, y, c, stepX = (x1 - x0) / 256 + 1, stepY = (y1 - y0) / 256 + 1;

    for (y = y0; y < y1; y += stepY)
        for (x = x0; x < x1; x += stepX) {
            getPixel(im, x, y, rgb);
            for (c = 0; c < 3; c++)
                sum[c] += toLinear(rgb[c]);
        }
    for (c = 0; c < 3; c++)
        gain[c] = sum[c] > 0 ? (float)(sum[1] / sum[c]) : 1.0f;
}

static void whiteBalanceGains(const StructAdjustmentParameters *p, const Image *im, float *gain)
{
    gain[0] = gain[1] = gain[2] = 1.0f;
    switch (p->eWhiteBalancePreset) {
    case WB_AUTO: case WB_AUTO_LIGHT: greyGains(im, 0, 0, im->width, im->height, gain); break;
    case WB_DAYLIGHT: temperatureGains(5500, gain); break;
    case WB_SHADE: temperatureGains(7500, gain); break;
    case WB_OVERCAST: temperatureGains(6500, gain); break;
    case WB_INCANDESCENT: temperatureGains(3000, gain); break;
    case WB_FLUORESCENT: temperatureGains(4000, gain); break;
    case WB_FLASH: temperatureGains(6000, gain); break;
    case WB_COLOR_TEMP:
        if (ratio(p->srWhiteBalanceTemperature) > 0)
            temperatureGains(ratio(p->srWhiteBalanceTemperature), gain);
        break;
    default: break;
    }
}

/* ---- sizes ---- */
/* The area of the input to develop: the rectangle, or the whole image when it has a negative side */
static void sourceArea(const stRECT *rc, int width, int height, int *area)
{
    if (rc->left < 0 || rc->top < 0 || rc->right <= rc->left || rc->bottom <= rc->top) {
        area[0] = 0; area[1] = 0; area[2] = width; area[3] = height;
        return;
    }
    area[0] = rc->left < width ? rc->left : width - 1;
    area[1] = rc->top < height ? rc->top : height - 1;
    area[2] = rc->right < width ? rc->right : width;
    area[3] = rc->bottom < height ? rc->bottom : height;
}

/*
 * Output size as queryAllocationSize reports it: the requested width and height (usWidth,
 * usHeight; one of them 0 keeps the aspect ratio) or the size of the area, turned for the
 * 90-degree orientations - except for the loupe designations, whose rectangle 004 turns itself.
 */
static void reportedSize(const StructAdjustmentParameters *p, int w, int h, uint32_t designation, int *ow, int *oh)
{
    int turn = rotated(p) && designation != DES_LOUPE && designation != DES_LOUPE_LOCK;
    int tw = turn ? h : w, th = turn ? w : h;

    if (p->usWidth != 0 && p->usHeight != 0) {
        tw = p->usWidth; th = p->usHeight;
    } else if (p->usWidth != 0) {
        th = (int)((double)th * p->usWidth / tw + 0.5); tw = p->usWidth;
    } else if (p->usHeight != 0) {
        tw = (int)((double)tw * p->usHeight / th + 0.5); th = p->usHeight;
    }
    *ow = tw > 0 ? tw : 1;
    *oh = th > 0 ? th : 1;
}

/* Size of the developed image, as 004 sizes the output buffer from the reported size; a quick develop fits it in 1024 x 768 */
static void outputSize(const StructAdjustmentParameters *p, int w, int h, uint32_t designation, int quick, int *ow, int *oh)
{
    reportedSize(p, w, h, designation, ow, oh);
    if (quick) {
        if (*ow > 1024) { *oh = *oh * 1024 / *ow; *ow = 1024; }
        if (*oh > 768) { *ow = *ow * 768 / *oh; *oh = 768; }
    }
    if (rotated(p) && (designation == DES_LOUPE || designation == DES_LOUPE_LOCK)) {
        int t = *ow; *ow = *oh; *oh = t;
    }
}

static int bytesPerPixel(uint32_t designation)
{
    return designation == DES_16BIT_SAVE || designation == DES_16BIT_AUTO_SAVE ? 6 : 3;
}

/* ---- developing ---- */
typedef struct {
    float gain[3];        /* exposure x white balance x colour adjustment, linear light */
    float contrast;       /* slope around the middle grey */
    float saturation;
    int mono, sepia;
} Look;

static void makeLook(const StructAdjustmentParameters *p, const Image *im, Look *k)
{
    float wb[3];
    float adj[3];
    float ev;
    int c;

    k->mono = p->eProcessMode == PROCESS_MODE_MONO || p->eColorMode == CM_MONOCHROME || p->eColorMode == CM_SEPIA;
    k->sepia = p->eColorMode == CM_SEPIA;
    ev = ratio(k->mono ? p->srExposureMonochrome : p->srExposureColor);
    k->contrast = 1.0f + 0.25f * ratio(k->mono ? p->srContrastMonochrome : p->srContrastColor);
    k->saturation = 1.0f + 0.5f * ratio(p->srSaturationColor);
    if (p->eColorMode == CM_VIVID) k->saturation *= 1.3f;
    if (p->eColorMode == CM_NEUTRAL) k->saturation *= 0.8f;
    if (k->saturation < 0) k->saturation = 0;
    whiteBalanceGains(p, im, wb);
    adj[0] = p->usColorAdjustRed ? p->usColorAdjustRed / 32768.0f : 1.0f;
    adj[1] = p->usColorAdjustGreen ? p->usColorAdjustGreen / 32768.0f : 1.0f;
    adj[2] = p->usColorAdjustBlue ? p->usColorAdjustBlue / 32768.0f : 1.0f;
    for (c = 0; c < 3; c++)
        k->gain[c] = powf(2.0f, ev) * wb[c] * adj[c];
}

static void applyLook(const Look *k, float *rgb)
{
    float y;
    int c;
    for (c = 0; c < 3; c++)
        rgb[c] = toDisplay(toLinear(rgb[c]) * k->gain[c]);
    y = 0.299f * rgb[0] + 0.587f * rgb[1] + 0.114f * rgb[2];
    for (c = 0; c < 3; c++)
        rgb[c] = k->mono ? y : y + (rgb[c] - y) * k->saturation;
    if (k->sepia) {
        rgb[1] *= 0.88f;
        rgb[2] *= 0.70f;
    }
    for (c = 0; c < 3; c++) {
        float v = 0.5f + (rgb[c] - 0.5f) * k->contrast;
        rgb[c] = v < 0 ? 0 : v > 1 ? 1 : v;
    }
}

/* Orientation (EXIF values of ERotate): oriented position (u, v) in 0..1 to stored position */
static void unorient(int orientation, float u, float v, float *s, float *t)
{
    switch (orientation) {
    case 2: *s = 1 - u; *t = v; break;
    case 3: *s = 1 - u; *t = 1 - v; break;
    case 4: *s = u; *t = 1 - v; break;
    case 5: *s = v; *t = u; break;
    case 6: *s = v; *t = 1 - u; break;
    case 7: *s = 1 - v; *t = 1 - u; break;
    case 8: *s = 1 - v; *t = u; break;
    default: *s = u; *t = v; break;
    }
}

static int progress(funcPtrPercentage cb, int percent)
{
    if (cb == NULL)
        cb = defaultProgress;
    if (cb != NULL && cb(percent, NULL) == PROGRESS_CANCEL) {
        cb(PROGRESS_CANCEL_DONE, NULL);
        return 1;
    }
    return 0;
}

/*
 * usOutputBufSize: MB of the output surface when 004 hands one (sizeSurface5); otherwise the
 * buffer has the size queryAllocationSize gave and the value is a byte count cut to 16 bits,
 * which as MB is never short of it.
 */
static intptr_t develop(StructAdjustmentParameters *p, stRECT *rc, uint32_t designation, const void *input,
                        funcPtrPercentage cb, uint16_t usOutputBufSize, void *output, int quick)
{
    Image im;
    Look look;
    int area[4], ow, oh, bpp, stride, ox, oy, reported = 0;
    uint8_t *out = output;

    if (output == NULL || !openImage(input, &im))
        return IF_INVALID_PARAMETER;
    if (progress(cb, 0))
        return IF_CANCEL_SUCCESS;
    sourceArea(rc, im.width, im.height, area);
    outputSize(p, area[2] - area[0], area[3] - area[1], designation, quick, &ow, &oh);
    bpp = bytesPerPixel(designation);
    stride = (ow * bpp + 3) & ~3;
    if (usOutputBufSize != 0 && 54 + (uint64_t)stride * oh > (uint64_t)usOutputBufSize * MEGABYTE)
        return IF_MEMORY_FULL;
    makeLook(p, &im, &look);

    memset(out, 0, 54);
    out[0] = 'B'; out[1] = 'M';
    wr32(out + 2, (uint32_t)(54 + (size_t)stride * oh));
    wr32(out + 10, 54);
    wr32(out + 14, 40);
    wr32(out + 18, (uint32_t)ow);
    wr32(out + 22, (uint32_t)oh);
    wr16(out + 26, 1);
    wr16(out + 28, bpp * 8);
    wr32(out + 34, (uint32_t)((size_t)stride * oh));
    wr32(out + 38, 2835);
    wr32(out + 42, 2835);

    for (oy = 0; oy < oh; oy++) {
        uint8_t *row = out + 54 + (size_t)(oh - 1 - oy) * stride;
        int percent = (int)((int64_t)oy * 100 / oh);
        if (percent >= reported + 5) {
            reported = percent;
            if (progress(cb, percent))
                return IF_CANCEL_SUCCESS;
        }
        for (ox = 0; ox < ow; ox++) {
            /* average of the input pixels under this output pixel */
            float s0, t0, s1, t1, rgb[3], sum[3] = { 0, 0, 0 };
            int x0, y0, x1, y1, x, y, n = 0, c;
            unorient(p->eRotate, (float)ox / ow, (float)oy / oh, &s0, &t0);
            unorient(p->eRotate, (float)(ox + 1) / ow, (float)(oy + 1) / oh, &s1, &t1);
            x0 = area[0] + (int)(fminf(s0, s1) * (area[2] - area[0]));
            x1 = area[0] + (int)ceilf(fmaxf(s0, s1) * (area[2] - area[0]));
            y0 = area[1] + (int)(fminf(t0, t1) * (area[3] - area[1]));
            y1 = area[1] + (int)ceilf(fmaxf(t0, t1) * (area[3] - area[1]));
            if (x1 > area[2]) x1 = area[2];
            if (y1 > area[3]) y1 = area[3];
            if (x1 <= x0) x1 = x0 + 1;
            if (y1 <= y0) y1 = y0 + 1;
            for (y = y0; y < y1; y++)
                for (x = x0; x < x1; x++, n++) {
                    getPixel(&im, x, y, rgb);
                    sum[0] += rgb[0]; sum[1] += rgb[1]; sum[2] += rgb[2];
                }
            for (c = 0; c < 3; c++)
                rgb[c] = sum[c] / n;
            applyLook(&look, rgb);
            if (bpp == 6) {
                wr16(row + ox * 6, (int)lrintf(rgb[2] * 65535));
                wr16(row + ox * 6 + 2, (int)lrintf(rgb[1] * 65535));
                wr16(row + ox * 6 + 4, (int)lrintf(rgb[0] * 65535));
            } else {
                row[ox * 3] = (uint8_t)lrintf(rgb[2] * 255);
                row[ox * 3 + 1] = (uint8_t)lrintf(rgb[1] * 255);
                row[ox * 3 + 2] = (uint8_t)lrintf(rgb[0] * 255);
            }
        }
    }
    if (progress(cb, 100))
        return IF_CANCEL_SUCCESS;
    return IF_SUCCESS;
}

/* ---- entries ---- */
static void range(SRATIONAL *max, SRATIONAL *min, SRATIONAL *step, int32_t lo, int32_t hi, int32_t st, int32_t den)
{
    min->slNum = lo; min->slDen = den;
    max->slNum = hi; max->slDen = den;
    step->slNum = st; step->slDen = den;
}

/*
 * Capabilities: the ranges this engine works with. A step of 0 marks an adjustment it does not
 * do; white balance presets and colour modes are bit masks, bit (value - 1).
 */
intptr_t initialize(const char *cpCertificationCharacterString, StructDllCapabilityData *stpDllCD, const char *cpTemporaryPath)
{
    StructDllCapabilityData *d = stpDllCD;

    if (d == NULL)
        return IF_INVALID_PARAMETER;
    memset(d, 0, sizeof(*d));
    d->ulProcessVersion = PROCESS_VERSION;
    d->usWidth = 65535;
    d->usHeight = 65535;
    d->usRotate = 1;
    d->usProcessMode = 1;
    range(&d->srExposureColorMax, &d->srExposureColorMin, &d->srExposureColorStep, -20, 20, 1, 10);
    range(&d->srContrastColorMax, &d->srContrastColorMin, &d->srContrastColorStep, -20, 20, 1, 10);
    range(&d->srSaturationColorMax, &d->srSaturationColorMin, &d->srSaturationColorStep, -20, 20, 1, 10);
    range(&d->srExposureMonochromeMax, &d->srExposureMonochromeMin, &d->srExposureMonochromeStep, -20, 20, 1, 10);
    range(&d->srContrastMonochromeMax, &d->srContrastMonochromeMin, &d->srContrastMonochromeStep, -20, 20, 1, 10);
    d->usColorAdjustRedMax = d->usColorAdjustGreenMax = d->usColorAdjustBlueMax = 65535;
    d->usColorAdjustRedMin = d->usColorAdjustGreenMin = d->usColorAdjustBlueMin = 16384;
    d->usWhiteBalancePreset = (1 << (WB_AUTO - 1)) | (1 << (WB_DAYLIGHT - 1)) | (1 << (WB_SHADE - 1))
        | (1 << (WB_OVERCAST - 1)) | (1 << (WB_INCANDESCENT - 1)) | (1 << (WB_FLUORESCENT - 1))
        | (1 << (WB_FLASH - 1)) | (1 << (WB_AUTO_LIGHT - 1)) | (1 << (WB_COLOR_TEMP - 1));
    d->usColorMode = (1 << (CM_SEPIA - 1)) | (1 << (CM_MONOCHROME - 1)) | (1 << (CM_STANDARD - 1))
        | (1 << (CM_VIVID - 1)) | (1 << (CM_NEUTRAL - 1));
    range(&d->srWhiteBalanceTemperatureMax, &d->srWhiteBalanceTemperatureMin, &d->srWhiteBalanceTemperatureStep, 2000, 10000, 100, 1);
    return IF_SUCCESS;
}

/* ---- composing (requestCompose): the frames are summed on a surface of the surface manager ---- */
static struct {
    uint32_t *sum;
    uint32_t index;
    funcPtrReturnSurface returnSurface;
    void *first;          /* input bitmap of the first frame: receives the result */
    int width, height, frames;
} compose;

static void endCompose(void)
{
    if (compose.sum != NULL && compose.returnSurface != NULL)
        compose.returnSurface(compose.sum, compose.index);
    memset(&compose, 0, sizeof(compose));
}

intptr_t finalize(void)
{
    endCompose();
    defaultProgress = NULL;
    return IF_SUCCESS;
}

/* Progress callback for the requests that come without one */
intptr_t callBackProcess(funcPtrPercentage funcCallBack)
{
    defaultProgress = funcCallBack;
    return IF_SUCCESS;
}

intptr_t querySelfAdjustment(StructAdjustmentParameters *stpSAPD, uint32_t uiDevelopingDesignation, const void *cpInputImage,
                             uint32_t eType, uint16_t usPositionX, uint16_t usPositionY,
                             funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface,
                             funcPtrPercentage funcProgressCallback)
{
    Image im;
    float gain[3], rgb[3];
    double sum = 0;
    int x, y, n = 0, c, mono = eType == ADJ_AUTO_MONOCHROME || eType == ADJ_EXPOSURE_MONOCHROME;

    if (stpSAPD == NULL || !openImage(cpInputImage, &im))
        return IF_INVALID_PARAMETER;
    /* the analysed size is the input's own, which 005 fits the window's request into */
    stpSAPD->usWidth = (uint16_t)im.width; stpSAPD->usHeight = (uint16_t)im.height;
    if (eType > ADJ_COLOR_BALANCE)
        return IF_REQUEST_NO_SUPPORT;
    if (progress(funcProgressCallback, 0))
        return IF_CANCEL_SUCCESS;
    if (eType != ADJ_COLOR_BALANCE) {
        /* exposure that brings the mean luminance to middle grey (0.18), in steps of 0.1 EV */
        SRATIONAL *exposure = mono ? &stpSAPD->srExposureMonochrome : &stpSAPD->srExposureColor;
        double ev;
        for (y = 0; y < im.height; y += im.height / 256 + 1)
            for (x = 0; x < im.width; x += im.width / 256 + 1, n++) {
                getPixel(&im, x, y, rgb);
                sum += 0.2126 * toLinear(rgb[0]) + 0.7152 * toLinear(rgb[1]) + 0.0722 * toLinear(rgb[2]);
            }
        ev = sum > 0 ? log2(0.18 / (sum / n)) : 2.0;
        ev = ev < -2 ? -2 : ev > 2 ? 2 : ev;
        exposure->slNum = (int32_t)lrint(ev * 10);
        exposure->slDen = 10;
    }
    if (eType == ADJ_AUTO_COLOR || eType == ADJ_COLOR_BALANCE) {
        /* colour adjustment that makes the picked spot (or the whole image) grey */
        if (eType == ADJ_COLOR_BALANCE && usPositionX < im.width && usPositionY < im.height)
            greyGains(&im, usPositionX > 2 ? usPositionX - 2 : 0, usPositionY > 2 ? usPositionY - 2 : 0,
                      usPositionX + 3 < im.width ? usPositionX + 3 : im.width,
                      usPositionY + 3 < im.height ? usPositionY + 3 : im.height, gain);
        else
            greyGains(&im, 0, 0, im.width, im.height, gain);
        for (c = 0; c < 3; c++)
            gain[c] = gain[c] < 0.5f ? 16384 : gain[c] * 32768.0f > 65535 ? 65535 : gain[c] * 32768.0f;
        stpSAPD->usColorAdjustRed = (uint16_t)lrintf(gain[0]);
        stpSAPD->usColorAdjustGreen = (uint16_t)lrintf(gain[1]);
        stpSAPD->usColorAdjustBlue = (uint16_t)lrintf(gain[2]);
    }
    if (progress(funcProgressCallback, 100))
        return IF_CANCEL_SUCCESS;
    return IF_SUCCESS;
}

intptr_t queryAllocationSize(StructAdjustmentParameters stSAPD, stRECT rcInputImagePixel, uint32_t uiDevelopingDesignation,
                             stRECT *rcpOutputImagePixel, uint16_t *uspBytePerPixel)
{
    int w = rcInputImagePixel.right - rcInputImagePixel.left, h = rcInputImagePixel.bottom - rcInputImagePixel.top;

    if (rcpOutputImagePixel == NULL || uspBytePerPixel == NULL || w <= 0 || h <= 0)
        return IF_INVALID_PARAMETER;
    reportedSize(&stSAPD, w, h, uiDevelopingDesignation, &w, &h);
    rcpOutputImagePixel->left = 0;
    rcpOutputImagePixel->top = 0;
    rcpOutputImagePixel->right = w;
    rcpOutputImagePixel->bottom = h;
    *uspBytePerPixel = (uint16_t)bytesPerPixel(uiDevelopingDesignation);
    return IF_SUCCESS;
}

/* Working memory a request of this area needs, in MB (the area's output image) */
intptr_t requestEstimate(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, uint32_t uiDevelopingDesignation,
                         uint32_t *uipUsableTemporaryMemorySize)
{
    int w = rcLoupeLockImagePixel.right - rcLoupeLockImagePixel.left, h = rcLoupeLockImagePixel.bottom - rcLoupeLockImagePixel.top;
    uint64_t bytes;

    if (uipUsableTemporaryMemorySize == NULL)
        return IF_INVALID_PARAMETER;
    if (w <= 0 || h <= 0)
        w = h = 0;
    reportedSize(&stSAPD, w, h, uiDevelopingDesignation, &w, &h);
    bytes = 54 + (uint64_t)((w * bytesPerPixel(uiDevelopingDesignation) + 3) & ~3) * (uint64_t)h;
    *uipUsableTemporaryMemorySize = (uint32_t)((bytes + MEGABYTE - 1) / MEGABYTE);
    return IF_SUCCESS;
}

intptr_t requestProcess(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, uint32_t uiDevelopingDesignation,
                        const void *cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface,
                        funcPtrPercentage funcCallBack, uint16_t usOutputBufSize, void *cpOutputImage)
{
    return develop(&stSAPD, &rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcCallBack, usOutputBufSize, cpOutputImage, 0);
}

intptr_t requestProcess_quickdisplay(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, uint32_t uiDevelopingDesignation,
                                     const void *cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface,
                                     funcPtrPercentage funcCallBack, uint16_t usOutputBufSize, void *cpOutputImage)
{
    return develop(&stSAPD, &rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcCallBack, usOutputBufSize, cpOutputImage, 1);
}

/*
 * One frame of a multi-frame composition (usCurrentImageNumber of usTotalImage, from 1).
 * The frames are added up; the last one writes their mean into the first frame's input
 * bitmap, which 005 then develops, and answers Compose_Complete.
 */
intptr_t requestCompose(StructAdjustmentParameters stSAPD, stRECT rcLoupeLockImagePixel, uint32_t uiDevelopingDesignation,
                        void *cpInputImage, funcPtrGetSurface funcGetSurface, funcPtrReturnSurface funcReturnSurface,
                        funcPtrPercentage funcCallBack, uint16_t usTotalImage, uint16_t usCurrentImageNumber,
                        float fShortestShutterSpped)
{
    Image im;
    float rgb[3];
    int x, y, c;

    if (!openImage(cpInputImage, &im) || usCurrentImageNumber < 1 || usCurrentImageNumber > usTotalImage)
        return IF_INVALID_PARAMETER;
    if (usCurrentImageNumber == 1) {
        uint64_t bytes = (uint64_t)im.width * im.height * 3 * sizeof(uint32_t);
        void *mem = NULL;
        endCompose();
        if (funcGetSurface == NULL
            || funcGetSurface((int)((bytes + MEGABYTE - 1) / MEGABYTE), &mem, &compose.index) != 0 || mem == NULL)
            return IF_MEMORY_FULL;
        compose.sum = mem;
        memset(compose.sum, 0, (size_t)bytes);
        compose.returnSurface = funcReturnSurface;
        compose.first = cpInputImage;
        compose.width = im.width;
        compose.height = im.height;
    } else if (compose.sum == NULL || compose.frames != usCurrentImageNumber - 1
               || im.width != compose.width || im.height != compose.height) {
        endCompose();
        return IF_INVALID_PARAMETER;
    }
    for (y = 0; y < im.height; y++) {
        uint32_t *s = compose.sum + (size_t)y * im.width * 3;
        if (y % 64 == 0 && progress(funcCallBack, (int)((int64_t)y * 100 / im.height))) {
            endCompose();
            return IF_CANCEL_SUCCESS;
        }
        for (x = 0; x < im.width; x++) {
            getPixel(&im, x, y, rgb);
            for (c = 0; c < 3; c++)
                s[x * 3 + c] += (uint32_t)lrintf(rgb[c] * 65535);
        }
    }
    compose.frames++;
    if (usCurrentImageNumber < usTotalImage)
        return IF_SUCCESS;

    openImage(compose.first, &im);
    for (y = 0; y < im.height; y++) {
        uint8_t *q = (uint8_t *)im.pixels + (size_t)(im.topDown ? y : im.height - 1 - y) * im.stride;
        const uint32_t *s = compose.sum + (size_t)y * im.width * 3;
        for (x = 0; x < im.width; x++) {
            for (c = 0; c < 3; c++) {
                uint32_t v = s[x * 3 + c] / (uint32_t)compose.frames;
                if (im.bpp == 48)
                    wr16(q + x * 6 + (2 - c) * 2, (int)v);
                else
                    q[x * (im.bpp / 8) + (im.rgb ? c : 2 - c)] = (uint8_t)((v + 128) / 257);
            }
        }
    }
    endCompose();
    progress(funcCallBack, 100);
    return IF_COMPOSE_COMPLETE;
}

/* Frees what the engine holds: a composition left unfinished goes back to the surface manager */
intptr_t freeDllMemory(uint32_t eFreeType, uint16_t usWindowID, funcPtrReturnSurface funcReturnSurface)
{
    if (compose.returnSurface == NULL)
        compose.returnSurface = funcReturnSurface;
    endCompose();
    return IF_SUCCESS;
}
