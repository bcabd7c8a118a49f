/*
 * Stand-in for SurfaceManager.dylib, the surface memory manager of the developing engine
 * that 004's ClassImageProcessingManager loads from the folder of the program.
 * Entries as 004's DynamicProgramLoad*.cs look them up: GetHwInfo, InitSurface, GetSurface,
 * ReturnSurface, AddSurface, DeleteAddSurface, EndSurface.
 *
 * InitSurface gets the table of surface areas (count and size of each area, sizes in MB).
 * Each surface is a real memory block, allocated when it is first handed out and kept for
 * reuse until EndSurface. GetSurface hands out the free surface of the smallest area that
 * holds the requested size, with its index; ReturnSurface takes it back by its address.
 * Return values are those of EIFSurfaceReturnCode (002).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#include "engine_structs.h"

#define SURF_SUCCESS        0
#define SURF_ERROR          (-1)
#define SURF_MEMORY_FULL    (-13)
#define SURF_ADD_MEMORY_USE (-14)

#define AREA_COUNT 10
#define MAX_SURFACES 256
#define MEGABYTE (1024 * 1024)

struct surface {
    void *mem;
    size_t bytes;
    int area;       /* 1..AREA_COUNT; 0 for an empty slot */
    int used;
    int added;      /* added by AddSurface */
    int dropped;    /* an added surface to free when it comes back */
};

static struct surface surfaces[MAX_SURFACES];
static int surfaceCount = 0;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Size in MB of each area, index 1..AREA_COUNT, as InitSurface gave it. */
static uint32_t areaSize[AREA_COUNT + 1];

static void freeAll(void)
{
    int i;
    for (i = 0; i < surfaceCount; i++)
        free(surfaces[i].mem);
    memset(surfaces, 0, sizeof(surfaces));
    surfaceCount = 0;
}

static int addSlot(int area, int added)
{
    int i;

    for (i = 0; i < surfaceCount && surfaces[i].area != 0; i++)
        ;
    if (i == MAX_SURFACES)
        return -1;
    if (i == surfaceCount)
        surfaceCount++;
    memset(&surfaces[i], 0, sizeof(surfaces[0]));
    surfaces[i].area = area;
    surfaces[i].bytes = (size_t)areaSize[area] * MEGABYTE;
    surfaces[i].added = added;
    return i;
}

static void emptySlot(int i)
{
    free(surfaces[i].mem);
    memset(&surfaces[i], 0, sizeof(surfaces[0]));
}

intptr_t GetHwInfo(const char *cpCertificationCharacterString, StructHwInfo *stpHwInfo)
{
    long pages = sysconf(_SC_PHYS_PAGES);
    long pageSize = sysconf(_SC_PAGESIZE);

    if (stpHwInfo == NULL)
        return SURF_ERROR;
    stpHwInfo->osArchitect = (uint32_t)(sizeof(void *) * 8);
    stpHwInfo->memSixeMax = (pages > 0 && pageSize > 0) ? (uint64_t)pages * (uint64_t)pageSize : 0;
    return SURF_SUCCESS;
}

intptr_t InitSurface(StructNumberOfSurface *p)
{
    uint32_t counts[AREA_COUNT + 1];
    int area;
    uint32_t n;

    if (p == NULL)
        return SURF_ERROR;
    counts[1] = p->numSurface1; areaSize[1] = p->sizeSurface1;
    counts[2] = p->numSurface2; areaSize[2] = p->sizeSurface2;
    counts[3] = p->numSurface3; areaSize[3] = p->sizeSurface3;
    counts[4] = p->numSurface4; areaSize[4] = p->sizeSurface4;
    counts[5] = p->numSurface5; areaSize[5] = p->sizeSurface5;
    counts[6] = p->numSurface6; areaSize[6] = p->sizeSurface6;
    counts[7] = p->numSurface7; areaSize[7] = p->sizeSurface7;
    counts[8] = p->numSurface8; areaSize[8] = p->sizeSurface8;
    counts[9] = p->numSurface9; areaSize[9] = p->sizeSurface9;
    counts[10] = p->numSurface10; areaSize[10] = p->sizeSurface10;
    pthread_mutex_lock(&lock);
    freeAll();
    for (area = 1; area <= AREA_COUNT; area++) {
        for (n = 0; n < counts[area]; n++) {
            if (addSlot(area, 0) < 0) {
                freeAll();
                pthread_mutex_unlock(&lock);
                return SURF_MEMORY_FULL;
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return SURF_SUCCESS;
}

intptr_t GetSurface(int32_t iRequestMemorySize, void **uipMemoryAddress, uint32_t *ulIndex)
{
    int i, best = -1;

    if (iRequestMemorySize <= 0 || uipMemoryAddress == NULL || ulIndex == NULL)
        return SURF_ERROR;
    pthread_mutex_lock(&lock);
    for (i = 0; i < surfaceCount; i++) {
        struct surface *s = &surfaces[i];
        if (s->area == 0 || s->used || s->dropped || areaSize[s->area] < (uint32_t)iRequestMemorySize)
            continue;
        if (best < 0 || s->bytes < surfaces[best].bytes
            || (s->bytes == surfaces[best].bytes && s->mem != NULL && surfaces[best].mem == NULL))
            best = i;
    }
    if (best < 0) {
        pthread_mutex_unlock(&lock);
        return SURF_MEMORY_FULL;
    }
    if (surfaces[best].mem == NULL) {
        surfaces[best].mem = malloc(surfaces[best].bytes);
        if (surfaces[best].mem == NULL) {
            pthread_mutex_unlock(&lock);
            return SURF_MEMORY_FULL;
        }
    }
    surfaces[best].used = 1;
    *uipMemoryAddress = surfaces[best].mem;
    *ulIndex = (uint32_t)best;
    pthread_mutex_unlock(&lock);
    return SURF_SUCCESS;
}

intptr_t ReturnSurface(void *uipMemoryAddress, uint32_t ulIndex)
{
    int i, found = -1;

    if (uipMemoryAddress == NULL)
        return SURF_ERROR;
    pthread_mutex_lock(&lock);
    /* Callers often pass index 0, so the address decides. */
    if (ulIndex < (uint32_t)surfaceCount && surfaces[ulIndex].used && surfaces[ulIndex].mem == uipMemoryAddress)
        found = (int)ulIndex;
    for (i = 0; found < 0 && i < surfaceCount; i++)
        if (surfaces[i].used && surfaces[i].mem == uipMemoryAddress)
            found = i;
    if (found < 0) {
        pthread_mutex_unlock(&lock);
        return SURF_ERROR;
    }
    surfaces[found].used = 0;
    if (surfaces[found].dropped)
        emptySlot(found);
    pthread_mutex_unlock(&lock);
    return SURF_SUCCESS;
}

/* Adds one surface to the area given in *pIndex and hands back the new surface's index. */
intptr_t AddSurface(uint32_t *pIndex)
{
    int i, slot;
    uint32_t area;

    if (pIndex == NULL || *pIndex < 1 || *pIndex > AREA_COUNT)
        return SURF_ERROR;
    area = *pIndex;
    pthread_mutex_lock(&lock);
    for (i = 0; i < surfaceCount; i++) {
        if (surfaces[i].added && !surfaces[i].dropped && surfaces[i].area == (int)area) {
            pthread_mutex_unlock(&lock);
            return SURF_ADD_MEMORY_USE;
        }
    }
    slot = areaSize[area] == 0 ? -1 : addSlot((int)area, 1);
    if (slot < 0) {
        pthread_mutex_unlock(&lock);
        return SURF_MEMORY_FULL;
    }
    *pIndex = (uint32_t)slot;
    pthread_mutex_unlock(&lock);
    return SURF_SUCCESS;
}

/* Drops the added surfaces; one still handed out is freed when it comes back. */
intptr_t DeleteAddSurface(void)
{
    int i, inUse = 0;

    pthread_mutex_lock(&lock);
    for (i = 0; i < surfaceCount; i++) {
        if (surfaces[i].area == 0 || !surfaces[i].added || surfaces[i].dropped)
            continue;
        if (surfaces[i].used) {
            surfaces[i].dropped = 1;
            inUse = 1;
        } else {
            emptySlot(i);
        }
    }
    pthread_mutex_unlock(&lock);
    return inUse ? SURF_ADD_MEMORY_USE : SURF_SUCCESS;
}

intptr_t EndSurface(void)
{
    pthread_mutex_lock(&lock);
    freeAll();
    memset(areaSize, 0, sizeof(areaSize));
    pthread_mutex_unlock(&lock);
    return SURF_SUCCESS;
}
