/* Stand-in for vxCapture_PLA.dll (the camera and its driver): renders 640x480 BGR frames of a dark disc on a light background from a thread to the registered callback. */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>

enum { VXCR_OK = 0, VXCR_ERR = 1, VXCR_ERR_ALLOC = 2, VXCR_ERR_CAMINIT = 3, VXCR_ERR_GRABBING = 6, VXCR_ERR_INVALID_PARAM = 16 };
enum {
    VXCP_AUTOEXPOSURETGT_ACT = 0x100, VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR = 0x800,
    VXCP_ZOOM_STOP = 0x100001, VXCP_ZOOM_INCREASE_START = 0x100002, VXCP_ZOOM_DECREASE_START = 0x100003, VXCP_ZOOM_SET_ABSOLUTE = 0x100006,
    VXCP_FOCUS_STOP = 0x200001, VXCP_FOCUS_INCREASE_START = 0x200002, VXCP_FOCUS_DECREASE_START = 0x200003, VXCP_FOCUS_AUTO_ACT = 0x200006
};

#define WIDTH 640
#define HEIGHT 480
#define PITCH (WIDTH * 3)
#define ZOOM_MAX 16384
#define ZOOM_STEP 256
#define FOCUS_MAX 1000
#define FOCUS_STEP 10
#define NUM_PARAMS 4
#define NUM_SETS 4

#pragma pack(push, 4)
typedef struct { int32_t dwCameraID; int32_t dwInUse; char *szCamSerial; char *szName; } VXCAMINFO;
#pragma pack(pop)
typedef struct { void *pYData, *pRData, *pGData, *pBData; int nWidth, nPitch, nHeight, nImgLength, nChannels, fPAR; } CAPIMG;
typedef struct { int nRingBufIndx; int nRingBufLength; CAPIMG CapImg; } CBDATA;
typedef void (*GrabCallback)(CBDATA *pCBData);

/* The parameter table: the ids get/set reach, with their defaults. */
static const int ParamIds[NUM_PARAMS] = { VXCP_AUTOEXPOSURETGT_ACT, VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, VXCP_ZOOM_SET_ABSOLUTE, VXCP_FOCUS_AUTO_ACT };
enum { P_AUTOEXP, P_COMP, P_ZOOM, P_FOCUS_AUTO };
static const int ParamDefaults[NUM_PARAMS] = { 0, 7, 0, 0 };

typedef struct {
    int nCam;
    int Params[NUM_PARAMS];
    int nFocus, nZoomDir, nFocusDir;
    GrabCallback pCB;
    pthread_t Thread;
    volatile int bGrabbing;
    pthread_mutex_t Lock;
    unsigned char Frame[PITCH * HEIGHT];
} CAM;

/* Per camera, kept while the library is loaded: whether it is open, and its user sets of the table. */
static int InUse[64];
static int SetsMade[64];
static int UserSets[64][NUM_SETS][NUM_PARAMS];

static int NumCams(void)
{
    const char *s = getenv("VXCAPTURE_CAMERAS");
    int n = s ? atoi(s) : 1;
    return n < 0 ? 0 : (n > 64 ? 64 : n);
}

static int ParamIndex(int id)
{
    for (int i = 0; i < NUM_PARAMS; i++)
        if (ParamIds[i] == id) return i;
    return -1;
}

static int Clamp(int v, int lo, int hi) { return v < lo ? lo : (v > hi ? hi : v); }

/* Light warm background whose level follows the exposure compensation level (0..14), a dark disc in the middle whose
   radius grows with the zoom position and whose soft edge is 4 pixels wide in focus (focus at the middle of its travel)
   and wider away from it, and a small dark square sliding along the bottom. */
static void Render(CAM *c, unsigned nFrame)
{
    double base = 60 + 13 * Clamp(c->Params[P_COMP], 0, 14);
    double dark = base / 5;
    double r = 20 + 160.0 * c->Params[P_ZOOM] / ZOOM_MAX;
    double ramp = 4 + abs(c->nFocus - FOCUS_MAX / 2) / 25.0;
    int sx = (nFrame * 8) % (WIDTH - 16);
    for (int y = 0; y < HEIGHT; y++) {
        unsigned char *p = c->Frame + y * PITCH;
        for (int x = 0; x < WIDTH; x++, p += 3) {
            double t = (sqrt((x - WIDTH / 2) * (x - WIDTH / 2) + (y - HEIGHT / 2) * (y - HEIGHT / 2)) - (r - ramp / 2)) / ramp;
            double v = dark + (base - dark) * (t < 0 ? 0 : (t > 1 ? 1 : t));
            if (y >= 448 && y < 464 && x >= sx && x < sx + 16) v = dark;
            p[0] = (unsigned char)(v * 0.85);
            p[1] = (unsigned char)(v * 0.95);
            p[2] = (unsigned char)v;
        }
    }
}

static void *GrabThread(void *arg)
{
    CAM *c = arg;
    CBDATA cb;
    unsigned nFrame = 0;
    struct timespec ts = { 0, 100000000 };
    memset(&cb, 0, sizeof cb);
    cb.nRingBufLength = 1;
    cb.CapImg.pYData = c->Frame;
    cb.CapImg.nWidth = WIDTH;
    cb.CapImg.nPitch = PITCH;
    cb.CapImg.nHeight = HEIGHT;
    cb.CapImg.nImgLength = PITCH * HEIGHT;
    cb.CapImg.nChannels = 3;
    cb.CapImg.fPAR = 1;
    while (c->bGrabbing) {
        pthread_mutex_lock(&c->Lock);
        c->Params[P_ZOOM] = Clamp(c->Params[P_ZOOM] + c->nZoomDir * ZOOM_STEP, 0, ZOOM_MAX);
        int nFocusDir = c->Params[P_FOCUS_AUTO] ? (c->nFocus < FOCUS_MAX / 2) - (c->nFocus > FOCUS_MAX / 2) : c->nFocusDir;
        c->nFocus = Clamp(c->nFocus + nFocusDir * FOCUS_STEP, 0, FOCUS_MAX);
        Render(c, nFrame++);
        pthread_mutex_unlock(&c->Lock);
        if (c->pCB) c->pCB(&cb);
        nanosleep(&ts, NULL);
    }
    return NULL;
}

int vxcapCheckForCameraDLL(void) { return 1; }

int vxcapGetVersion(void) { return 1; }

int vxcapGetNumCams(void) { return NumCams(); }

/* The caller hands in string buffers of 16 characters; the serial and name are written into them. */
int vxcapGetCamInfo(int nCam, VXCAMINFO *pInfo)
{
    if (nCam < 0 || nCam >= NumCams()) return VXCR_ERR_INVALID_PARAM;
    pInfo->dwCameraID = nCam;
    pInfo->dwInUse = InUse[nCam];
    snprintf(pInfo->szCamSerial, 17, "SIM%08d", nCam + 1);
    snprintf(pInfo->szName, 17, "PLA Stand-in %d", nCam + 1);
    return VXCR_OK;
}

int vxcapOpenCam(void **pHCap, int nCamID)
{
    if (nCamID < 0 || nCamID >= NumCams()) return VXCR_ERR_CAMINIT;
    if (InUse[nCamID]) return VXCR_ERR_CAMINIT;
    CAM *c = calloc(1, sizeof(CAM));
    if (!c) return VXCR_ERR_ALLOC;
    c->nCam = nCamID;
    c->nFocus = FOCUS_MAX / 2;
    memcpy(c->Params, ParamDefaults, sizeof c->Params);
    for (int i = 0; !SetsMade[nCamID] && i < NUM_SETS; i++) memcpy(UserSets[nCamID][i], ParamDefaults, sizeof c->Params);
    SetsMade[nCamID] = 1;
    pthread_mutex_init(&c->Lock, NULL);
    InUse[nCamID] = 1;
    *pHCap = c;
    return VXCR_OK;
}

int vxcapStopGrab(CAM *c)
{
    if (!c->bGrabbing) return VXCR_OK;
    c->bGrabbing = 0;
    pthread_join(c->Thread, NULL);
    return VXCR_OK;
}

int vxcapCloseCam(CAM *c)
{
    vxcapStopGrab(c);
    InUse[c->nCam] = 0;
    pthread_mutex_destroy(&c->Lock);
    free(c);
    return VXCR_OK;
}

int vxcapRegisterGrabCallback(CAM *c, GrabCallback pCB)
{
    c->pCB = pCB;
    return VXCR_OK;
}

int vxcapStartGrab(CAM *c)
{
    if (c->bGrabbing) return VXCR_ERR_GRABBING;
    c->bGrabbing = 1;
    if (pthread_create(&c->Thread, NULL, GrabThread, c) != 0) {
        c->bGrabbing = 0;
        return VXCR_ERR;
    }
    return VXCR_OK;
}

int vxLoadCamSettings(CAM *c, int nSet)
{
    if (nSet < 0 || nSet >= NUM_SETS) return VXCR_ERR_INVALID_PARAM;
    pthread_mutex_lock(&c->Lock);
    memcpy(c->Params, UserSets[c->nCam][nSet], sizeof c->Params);
    pthread_mutex_unlock(&c->Lock);
    return VXCR_OK;
}

int vxSaveCamSettings(CAM *c, int nSet)
{
    if (nSet < 0 || nSet >= NUM_SETS) return VXCR_ERR_INVALID_PARAM;
    pthread_mutex_lock(&c->Lock);
    memcpy(UserSets[c->nCam][nSet], c->Params, sizeof c->Params);
    pthread_mutex_unlock(&c->Lock);
    return VXCR_OK;
}

int vxcapGetParameter(CAM *c, int id, int *pValue)
{
    int i = ParamIndex(id);
    if (i < 0) return VXCR_ERR_INVALID_PARAM;
    pthread_mutex_lock(&c->Lock);
    *pValue = c->Params[i];
    pthread_mutex_unlock(&c->Lock);
    return VXCR_OK;
}

/* Start commands move the zoom or focus position by one step each frame until the matching stop; auto focus drives the
   focus back to the middle. */
int vxcapSetParameter(CAM *c, int id, int value)
{
    int ret = VXCR_OK;
    pthread_mutex_lock(&c->Lock);
    switch (id) {
    case VXCP_ZOOM_INCREASE_START: c->nZoomDir = 1; break;
    case VXCP_ZOOM_DECREASE_START: c->nZoomDir = -1; break;
    case VXCP_ZOOM_STOP: c->nZoomDir = 0; break;
    case VXCP_ZOOM_SET_ABSOLUTE: c->Params[P_ZOOM] = Clamp(value, 0, ZOOM_MAX); break;
    case VXCP_FOCUS_INCREASE_START: c->nFocusDir = 1; break;
    case VXCP_FOCUS_DECREASE_START: c->nFocusDir = -1; break;
    case VXCP_FOCUS_STOP: c->nFocusDir = 0; break;
    case VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR: c->Params[P_COMP] = Clamp(value, 0, 14); break;
    case VXCP_AUTOEXPOSURETGT_ACT: c->Params[P_AUTOEXP] = value != 0; break;
    case VXCP_FOCUS_AUTO_ACT: c->Params[P_FOCUS_AUTO] = value != 0; break;
    default: ret = VXCR_ERR_INVALID_PARAM;
    }
    pthread_mutex_unlock(&c->Lock);
    return ret;
}
