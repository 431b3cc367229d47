/* Stand-in for vxImgDisp.dll (image routines): the grey conversion and histogram stretch ImgDisp calls, done in place. */
enum { VXCR_OK = 0, VXCR_ERR_PARAM = 5 };

/* Each pixel of 3 or more channels (BGR first) becomes its luma, written to its first three channels. */
int vxdispConvertToGrey(unsigned char *pData, int Width, int Pitch, int Height, int Channels)
{
    if (Channels < 3) return VXCR_ERR_PARAM;
    for (int y = 0; y < Height; y++) {
        unsigned char *p = pData + y * Pitch;
        for (int x = 0; x < Width; x++, p += Channels)
            p[0] = p[1] = p[2] = (unsigned char)((29 * p[0] + 150 * p[1] + 77 * p[2] + 128) >> 8);
    }
    return VXCR_OK;
}

/* Maps GreyMin..GreyMax onto 0..255 in every byte of the pixels; values outside are clipped. */
int vxdispHistStretch(int GreyMin, int GreyMax, unsigned char *pData, int Width, int Pitch, int Height, int Channels)
{
    if (GreyMax <= GreyMin) return VXCR_ERR_PARAM;
    for (int y = 0; y < Height; y++) {
        unsigned char *p = pData + y * Pitch;
        for (int x = 0; x < Width * Channels; x++) {
            int v = (p[x] - GreyMin) * 255 / (GreyMax - GreyMin);
            p[x] = (unsigned char)(v < 0 ? 0 : (v > 255 ? 255 : v));
        }
    }
    return VXCR_OK;
}
