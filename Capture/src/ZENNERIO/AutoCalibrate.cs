/*
 * Finds the centre of a circle of known radius by Hough voting along image gradients. Init sizes
 * the work arrays from an image and computes each pixel's gradient once. FindCircle votes on a
 * half-resolution accumulator when the radius is 20 or more, and FindCircleFine always votes at
 * full resolution. Each search clears the shared Hough array, casts votes from strong-gradient
 * pixels and takes the peak inside a region through MaxHough. Init must run before either search,
 * and a peak above 10 votes is stored in BestCircle.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZENNERIO
{
    class AutoCalibrate
    {
        /// <summary>
        /// Only pixels whose rounded gradient magnitude is above this value cast votes; border
        /// cells that DoGradients never writes stay 0 and so never vote.
        /// </summary>
        private int m_nGradThresh = 20;
        /// <summary>
        /// Vote accumulator. After FindCircle with a step of 2, its cells are in half-resolution
        /// coordinates.
        /// </summary>
        private int[] Hough;
        /// <summary>
        /// DX, DY, DMAG and Hough share one layout: element y * m_nPitch + x, counted in ints,
        /// independent of the image's own byte pitch.
        /// </summary>
        private int[] DX;
        private int[] DY;
        private int[] DMAG;
        private GCHandle m_MemHandle;
        private IntPtr m_pData;
        /// <summary>
        /// Image width rounded up to a multiple of 4 elements, e.g. width 641 gives 644; the spare
        /// columns stay 0.
        /// </summary>
        private int m_nPitch;
        private int m_nWidth;
        private int m_nHeight;
        /// <summary>
        /// Written only by a successful search: X and Y in full-resolution pixels, Q the vote count
        /// at the peak. A failed search leaves the earlier values.
        /// </summary>
        public CIRCLE BestCircle;
        public CIRCLE FinalBestCircle;

        public AutoCalibrate()
        {
        }

        /// <summary>
        /// Always returns true. The arrays are reallocated and the gradients recomputed on each
        /// call.
        /// </summary>
        public bool Init(ImgDisp Img)
        {
            m_nWidth = Img.Width();
            m_nHeight = Img.Height();
            m_nPitch = m_nWidth;
            while (m_nPitch % 4 != 0) m_nPitch++;

            Hough = new int[m_nPitch * m_nHeight];
            DX = new int[m_nPitch * m_nHeight];
            DY = new int[m_nPitch * m_nHeight];
            DMAG = new int[m_nPitch * m_nHeight];

            DoGradients(Img);
            return true;
        }

        /// <summary>
        /// Reads only the byte at offset 1 of each pixel. Gx is the two pixels to the left minus
        /// the two to the right, and Gy the two rows above minus the two below, so (Gx, Gy) points
        /// from brighter toward darker. E.g. left bytes 200 and 200 with right bytes 50 and 50 give
        /// Gx = 300, Gy = 0 and DMAG = 300.
        /// </summary>
        private unsafe void DoGradients(ImgDisp Img)
        {
            int h = Img.Height();
            int w = Img.Width();
            int pitch = Img.Pitch();
            int bpp = Img.BytePerPix();
            int SafeStart = 2;
            int SafeEnd = h - 2;
            int SafeXStart = 2;
            int SafeXEnd = w - 2;

            int x, y;
            byte* pCur;

            int Gx, Gy;

            // Two-pixel margins keep the ±2 neighbour reads inside the image.
            for (y = SafeStart; y < SafeEnd; y++)
            {
                pCur = Img.GetDataPtr(SafeXStart,y) +1;
                for (x = SafeXStart; x < SafeXEnd; x++)
                {
                    Gx = *(pCur-bpp) + *(pCur - bpp*2) - ( *(pCur+bpp) + *(pCur + bpp * 2) );
                    Gy = *(pCur - pitch) + *(pCur - pitch*2) - ( *(pCur + pitch) + *(pCur + pitch * 2) );
                    DX[y * m_nPitch + x] = Gx;
                    DY[y * m_nPitch + x] = Gy;
                    DMAG[y * m_nPitch + x] = (int)(Math.Sqrt(Gx*Gx+Gy*Gy) + 0.5);
                    pCur += bpp;
                }
            }
        }

        public void ClearHough()
        {
            if (Hough == null)
            {
                return;
            }
            for (int i = 0; i < m_nPitch * m_nHeight; i++)
            {
                Hough[i] = 0;
            }
        }

        /// <summary>
        /// Lower bounds are raised to at least 5. A cell must beat the running maximum, which
        /// starts at Hough[0], so ties keep the first cell in row order; if no cell beats it, (0,
        /// 0) is returned.
        /// </summary>
        public int MaxHough(ref int Maxx, ref int Maxy, int roixmin, int roixmax, int roiymin, int roiymax)
        {
            if (Hough == null)
            {
                return 0;
            }

            roiymin = Math.Max(5, roiymin);
            roixmin = Math.Max(5, roixmin);

            int Max = Hough[0];
            Maxx = 0;
            Maxy = 0;

            for (int y = roiymin; y < roiymax; y++)
            {
                for (int x = roixmin; x < roixmax; x++)
                {
                    if (Hough[y * m_nPitch + x] > Max)
                    {
                        Max = Hough[y * m_nPitch + x];
                        Maxx = x;
                        Maxy = y;
                    }
                }
            }
            return Max;
        }

        public bool DrawHough(ImgDisp Img)
        {
            return false;
        }

        // This will scan the image for circles.
        //
        public bool FindCircle(double R, int XMin, int XMax, int YMin, int YMax)
        {
            int a, b;
            Int32 MaxX = 0;
            Int32 MaxY = 0;
            // Assume xmin > 5 ymin > 5 etc

            int IterStep = 2;
            if (R < 20)
            {
                IterStep = 1;
            }
            ClearHough();

            for (int y = 5; y < m_nHeight - 5; y += IterStep)
            {
                for (int x = 5; x < m_nWidth - 5; x += IterStep)
                {
                    int grad = DMAG[y * m_nPitch + x];
                    if (grad > m_nGradThresh)
                    {
                        // R times DX is truncated to int, then divided as integers: R = 30, DX =
                        // 300, grad = 300 gives dx = 30, a step of about R toward the darker side.
                        int dx = (int)(R * DX[y * m_nPitch + x]) / grad;
                        int dy = (int)(R * DY[y * m_nPitch + x]) / grad;

                        // With IterStep 2, x = 100, y = 80, dx = 30 and dy = 0 vote at cell (65,
                        // 40).
                        a = (dx + x) / IterStep;
                        b = (dy + y) / IterStep;

                        if ( a > 0 && a < m_nWidth && b > 0 && b < m_nHeight)
                        Hough[b * m_nPitch + a]++;
                    }
                }

            }
            // The region is scaled into the reduced coordinates and the peak is scaled back, so
            // cell (65, 40) becomes centre (130, 80).
            int Max = MaxHough(ref MaxX, ref MaxY, XMin / IterStep, XMax / IterStep, YMin / IterStep, YMax / IterStep);

            if (Max > 10)
            {
                BestCircle.Q = Max;
                BestCircle.X = MaxX * IterStep;
                BestCircle.Y = MaxY * IterStep;
                BestCircle.Radius = R;
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each estimate strictly inside the limits adds one vote to the 3x3 block around it. These
        /// writes reach one cell past the estimate, so the limits must lie inside the image.
        /// </summary>
        public bool FindCircleFine(double R, int XMin, int XMax, int YMin, int YMax)
        {
            int a, b;
            Int32 MaxX = 0;
            Int32 MaxY = 0;
            // Assume xmin > 5 ymin > 5 etc

            ClearHough();

            for (int y = 5; y < m_nHeight - 5; y++)
            {
                for (int x = 5; x < m_nWidth - 5; x++)
                {
                    int grad = DMAG[y * m_nPitch + x];
                    if (grad > m_nGradThresh)
                    {

                        int dx = (int)(R * DX[y * m_nPitch + x]) / grad;
                        int dy = (int)(R * DY[y * m_nPitch + x]) / grad;


                        // MaxX and MaxY hold the current estimate here; MaxHough later overwrites
                        // them with the peak.
                        MaxX = dx + x;
                        MaxY = dy + y;

                        if (MaxX > XMin && MaxX < XMax && MaxY > YMin && MaxY < YMax)
                        {

                            for (a = -1; a <= 1; a++)
                            {
                                for (b = -1; b <= 1; b++)
                                {
                                    Hough[(MaxY + a) * m_nPitch + (MaxX + b)]++;
                                }

                            }
                        }
                    }
                }

            }
            int Max = MaxHough(ref MaxX, ref MaxY, XMin, XMax, YMin, YMax);

            if (Max > 10)
            {
                BestCircle.Q = Max;
                BestCircle.X = MaxX;
                BestCircle.Y = MaxY;
                BestCircle.Radius = R;
                return true;
            }

            return false;
        }
    }
}
