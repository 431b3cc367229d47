/*
 * Keeps one image buffer that callers fill from capture callback data, another ImgDisp or a
 * Bitmap, with channel conversion and optional mirroring. Create sizes the buffer and Bitmap. The
 * Copy, CopyColorise and AddColorise methods accept a source only when its width and height match.
 * They then dispatch through CopyData, CopyDataColorise or AddDataColorise to a static per-format
 * row loop and call Refresh. Channel pairs with no row loop leave the buffer as it was, and
 * exceptions thrown during most copies are caught and dropped.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZENNERIO
{
    /// <summary>
    /// Owns a pinned, row-padded pixel buffer with a Bitmap that shows it. Four-byte pixels share
    /// the buffer's memory; three-byte pixels are shown through a 32bpp copy that each write
    /// through ImgDisp's own methods brings up to date.
    /// </summary>
    public class ImgDisp
    {
        [DllImport("vxImgDisp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern CaptureDevice.VXCAPRETCODE DisplayUpdate(IntPtr hWnd, IntPtr pImgData, int Width, int Pitch, int Height, int Channels);

        /// <summary>
        /// The instance HistStretch calls Refresh right after this call, treating the buffer passed
        /// by pointer as changed in place.
        /// </summary>
        [DllImport("vxImgDisp.dll", EntryPoint = "vxdispHistStretch", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern CaptureDevice.VXCAPRETCODE _HistStretch(int GreyMin, int GreyMax, IntPtr pData, int Width, int Pitch, int Height, int Channels);

        [DllImport("vxImgDisp.dll", EntryPoint = "vxdispConvertToGrey", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern CaptureDevice.VXCAPRETCODE _ConvertToGrey(IntPtr pData, int Width, int Pitch, int Height, int Channels);

        //Bitmap Members  
        public Bitmap m_Bitmap;
        /// <summary>
        /// Managed storage behind m_pData: Height rows of m_nPitch bytes each.
        /// </summary>
        private byte[] bits;

        //Memory Handle
        private GCHandle m_MemHandle;
        /// <summary>
        /// Stays IntPtr.Zero until the first Create, and the copy methods and ZeroImage test for
        /// that before touching memory.
        /// </summary>
        private IntPtr m_pData;
        /// <summary>
        /// For three-byte pixels, m_pBitmap points into this second buffer. Otherwise it equals
        /// m_pData, so a four-byte Bitmap reads the main buffer directly.
        /// </summary>
        private GCHandle m_BitmapHandle;
        private IntPtr m_pBitmap;

        //Bitmap Attributes
        private int m_nBytesPerPixel;
        /// <summary>
        /// Bytes per row: Width * bytes per pixel rounded up to a multiple of 4, e.g. 641 * 3 =
        /// 1923 becomes 1924. The extra bytes are padding.
        /// </summary>
        private int m_nPitch;
        private int m_nWidth;
        private int m_nHeight;


        /// <summary>
        /// With m_pData zero, every copy returns early until Create succeeds with a real size.
        /// </summary>
        public ImgDisp()
        {
            m_nWidth = 0;
            m_nHeight = 0;
            m_nPitch = 0;
            m_nBytesPerPixel = 0;
            m_pData = IntPtr.Zero;
        }

        public int Width()
        {
            return m_nWidth;
        }
        public int Height()
        {
            return m_nHeight;
        }
        public int BytePerPix()
        {
            return m_nBytesPerPixel;
        }
        public int Pitch()
        {
            return m_nPitch;
        }
        /// <summary>
        /// Create uses this to skip reallocation; it also compares the pixel size.
        /// </summary>
        public bool IsSameSize(int Width, int Height, int BytesPerPixel)
        {
            if (m_nWidth == Width && m_nHeight == Height && m_nBytesPerPixel == BytesPerPixel)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Copies compare only width and height, because CopyData handles differing channel counts.
        /// </summary>
        public bool IsSameSize(int Width, int Height)
        {
            if (m_nWidth == Width && m_nHeight == Height)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Performs the same test as the three-argument IsSameSize.
        /// </summary>
        public bool IsSameFormat(int Width, int Height, int Bpp)
        {
            if (m_nWidth == Width && m_nHeight == Height && m_nBytesPerPixel == Bpp)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// These pointers address the pinned buffer with no bounds checks; callers must stay within
        /// Height rows of m_nPitch bytes.
        /// </summary>
        public unsafe byte* GetDataPtr()
        {
            return (byte*)m_pData;
        }

        public unsafe byte* GetDataPtr(int y)
        {
            return (byte*)m_pData + y*m_nPitch;
        }

        /// <summary>
        /// Offset is y * pitch + x * bytes per pixel: x = 10, y = 2, pitch 1924 and 3 bytes give
        /// 3848 + 30 = 3878.
        /// </summary>
        public unsafe byte* GetDataPtr(int x, int y)
        {
            return (byte*)m_pData + y * m_nPitch + x*m_nBytesPerPixel;
        }


        /// <summary>
        /// Returns early when the size and format already match, so the existing buffer and Bitmap
        /// stay in place. A new buffer is pinned on each reallocation, and the earlier handle is
        /// not freed here: the display may still show the earlier Bitmap until its owner hands it
        /// the new one.
        /// </summary>
        public bool Create(int Width, int Height, int BytesPerPixel)
        {

            if (IsSameSize(Width, Height, BytesPerPixel))
            {
                return true;
            }

            // Everything below rebuilds the buffer; any change in width, height or pixel size
            // reaches this point.
            m_nBytesPerPixel = BytesPerPixel;
            m_nPitch = Width * m_nBytesPerPixel;
            m_nWidth = Width;
            m_nHeight = Height;

            while (m_nPitch % 4 != 0) m_nPitch++;

            // A new byte array is zero-filled by the runtime, so a fresh image starts black,
            // padding included.
            bits = new byte[m_nPitch * Height];
            // Pinning fixes the array's address, which the Bitmap and the native routines use
            // through raw pointers.
            m_MemHandle = GCHandle.Alloc(bits, GCHandleType.Pinned);
            m_pData = Marshal.UnsafeAddrOfPinnedArrayElement(bits, 0);

            //Pointer to the image
            PixelFormat pf = PixelFormat.Format24bppRgb;
            // One byte per pixel gets a buffer but no Bitmap.
            if (BytesPerPixel == 1)
            {
                // Returning false is the only signal that m_Bitmap was not rebuilt for this size.
                pf = PixelFormat.Format8bppIndexed;
                return false;
            }
            if (BytesPerPixel == 4)
            {
                // With four bytes per pixel, the Bitmap is built over m_pData, so writes to the
                // buffer appear without Refresh.
                pf = PixelFormat.Format32bppPArgb;
            }
            // libgdiplus reads a Format24bppRgb Bitmap over this memory as 32 bits per pixel, so
            // three-byte pixels get a 32bpp Bitmap over a second pinned buffer, which Refresh
            // rewrites from the three-byte buffer. The earlier handle is not freed here either.
            m_pBitmap = m_pData;
            if (BytesPerPixel == 3)
            {
                // Width * 4 bytes per row with no extra padding, matching the stride given to the
                // Bitmap.
                m_BitmapHandle = GCHandle.Alloc(new byte[Width * 4 * Height], GCHandleType.Pinned);
                m_pBitmap = m_BitmapHandle.AddrOfPinnedObject();
                pf = PixelFormat.Format32bppPArgb;
            }
            //Create the actual bitmap
            m_Bitmap = new Bitmap(Width, Height, Width * 4, pf, m_pBitmap);
            // Fills the second buffer for three-byte pixels, with every alpha byte set to 255.
            Refresh();

            return true;
        }

        // Fills this with 0.
        public unsafe void ZeroImage()
        {
            // Does nothing before Create.
            if (m_pData == IntPtr.Zero)
            {
                return;
            }
            byte* pRes = (byte*)m_pData;
            try
            {
                // Clears every byte of every row up to the pitch, so any pixel size is fully
                // zeroed.
                ZeroData_RGB24(pRes, m_nWidth, m_nHeight, m_nPitch, m_nBytesPerPixel);
                Refresh();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Works directly on the callback's image rather than on this buffer, and only for
        /// single-channel data; other channel counts return unchanged.
        /// </summary>
        public static void HistStretch(ref CaptureDevice.CBDATA mStruct, int GMin, int GMax)
        {
            if (mStruct.CapImg.nChannels != 1)
            {
                // Not supported
                return;
            }

            _HistStretch(GMin, GMax, mStruct.CapImg.pYData, mStruct.CapImg.nWidth, mStruct.CapImg.nPitch, mStruct.CapImg.nHeight, 1);
        }

        /// <summary>
        /// Accepts only three-channel callback data and passes that channel count to the native
        /// routine.
        /// </summary>
        public static void ConvertToGrey(ref CaptureDevice.CBDATA mStruct)
        {
            if (mStruct.CapImg.nChannels != 3)
            {
                // Not supported
                return;
            }

            _ConvertToGrey(mStruct.CapImg.pYData, mStruct.CapImg.nWidth, mStruct.CapImg.nPitch, mStruct.CapImg.nHeight, mStruct.CapImg.nChannels);
        }

        /// <summary>
        /// Passes the instance's bytes per pixel as the channel count without checking it; Refresh
        /// then updates the 32bpp view for three-byte pixels.
        /// </summary>
        public void HistStretch(int GMin, int GMax)
        {
            _HistStretch(GMin, GMax, m_pData, m_nWidth, m_nPitch, m_nHeight, m_nBytesPerPixel);
            Refresh();
        }

        // Brings the 32bpp Bitmap of three-byte pixels up to date with the buffer.
        private unsafe void Refresh()
        {
            // Four-byte Bitmaps already share the buffer and one-byte images have no Bitmap, so
            // only three-byte pixels need this copy. It uses source pitch m_nPitch, destination
            // pitch Width * 4 and no flips.
            if (m_nBytesPerPixel == 3)
            {
                CopyData_24bgr_to_32abgr((byte*)m_pData, (byte*)m_pBitmap, m_nWidth, m_nHeight, m_nPitch, m_nWidth * 4, false, false);
            }
        }

        // Use FlipX and FlipY if necessary to do rotations and flips together with the copy.
        public unsafe void Copy(ref CaptureDevice.CBDATA mStruct, bool FlipX, bool FlipY)
        {
            // The source's channel count is not checked here. CopyData picks the conversion from
            // it and m_nBytesPerPixel, and does nothing for an unsupported pair.
            if (IsSameSize(mStruct.CapImg.nWidth, mStruct.CapImg.nHeight) == false)
            {
                // if were not the same then we cant do the copy 
                return;
            }

            if (m_pData == IntPtr.Zero)
            {
                return;
            }

            byte* pRes = (byte*)m_pData;
            byte* pSrc = (byte*)mStruct.CapImg.pYData;

            try
            {
                // The flips apply while copying: FlipY reads rows bottom-up and FlipX reads each
                // row right to left, so both together rotate the image 180 degrees.
                CopyData(pSrc, pRes, m_nWidth, m_nHeight, mStruct.CapImg.nPitch, m_nPitch, mStruct.CapImg.nChannels, m_nBytesPerPixel, FlipX, FlipY);
                Refresh();
            }
            catch
            {

            }
        }

        public unsafe void Copy(ImgDisp src)
        {
            // Assume channels are the same.
            // Could add support for more if required.

            if (IsSameSize(src.Width(), src.Height()) == false)
            {
                // if were not the same then we cant do the copy 
                return;
            }

            if (m_pData == IntPtr.Zero)
            {
                return;
            }
            byte* pRes = (byte*)m_pData;
            byte* pSrc = (byte*)src.m_pData;
            try
            {
                // Each side's own pitch and bytes per pixel are passed, so differing row padding
                // between the two images does not matter.
                CopyData(pSrc, pRes, m_nWidth, m_nHeight, src.m_nPitch, m_nPitch, src.m_nBytesPerPixel, m_nBytesPerPixel, false, false);
                Refresh();
            }
            catch
            {
            }
        }

        public unsafe void Copy(Bitmap src)
        {
            // Assume channels are the same.
            // Could add support for more if required.


            if (IsSameSize(src.Width, src.Height) == false)
            {
                // if were not the same then we cant do the copy 
                return;
            }

            if (m_pData == IntPtr.Zero)
            {
                return;
            }

            Rectangle BoundsRect = new Rectangle(0, 0, src.Width, src.Height);
            // The Bitmap is locked in its own pixel format so no conversion happens, and Stride
            // becomes the source pitch.
            BitmapData srcBmpData = src.LockBits(BoundsRect, ImageLockMode.ReadOnly, src.PixelFormat);

            byte* pRes = (byte*)m_pData;
            byte* pSrc = (byte*)srcBmpData.Scan0;

            int nChannels = 1;
            // Maps the locked format to the channel count that CopyData expects.
            switch (srcBmpData.PixelFormat)
            {
                // Eight-bit indexed pixels are copied as grey levels.
                case PixelFormat.Format8bppIndexed:
                    nChannels = 1;
                    break;
                case PixelFormat.Format24bppRgb:
                    nChannels = 3;
                    break;
                case PixelFormat.Format32bppRgb:
                    nChannels = 4;
                    break;
                case PixelFormat.Format32bppArgb:
                    nChannels = 4;
                    break;
                default:
                    // An unsupported pixel format
                    src.UnlockBits(srcBmpData);
                    return;
            }

            try
            {
                CopyData(pSrc, pRes, m_nWidth, m_nHeight, srcBmpData.Stride, m_nPitch, nChannels, m_nBytesPerPixel, false, false);
                Refresh();
            }
            catch
            {
            }
            // Also runs after an exception swallowed above, so the Bitmap is never left locked.
            src.UnlockBits(srcBmpData);

        }

        /// <summary>
        /// A negative DestChannel makes this a plain Copy. Otherwise each source value goes into
        /// only that byte of each three-byte pixel, and the other two bytes keep their contents, so
        /// repeated calls can build a colour image channel by channel.
        /// </summary>
        public unsafe void CopyColorise(ref CaptureDevice.CBDATA mStruct, bool FlipX, bool FlipY, int DestChannel)
        {
            if (IsSameSize(mStruct.CapImg.nWidth, mStruct.CapImg.nHeight) == false)
            {
                // if were not the same then we cant do the copy 
                return;
            }

            if (m_pData == IntPtr.Zero)
            {
                return;
            }

            byte* pRes = (byte*)m_pData;
            byte* pSrc = (byte*)mStruct.CapImg.pYData;

            // This path runs outside the try, so exceptions from it reach the caller.
            if (DestChannel < 0)
            {
                CopyData(pSrc, pRes, m_nWidth, m_nHeight, mStruct.CapImg.nPitch, m_nPitch, mStruct.CapImg.nChannels, m_nBytesPerPixel, FlipX, FlipY);
                Refresh();
                return;
            }


            try
            {
                CopyDataColorise(pSrc, pRes, m_nWidth, m_nHeight, mStruct.CapImg.nPitch, m_nPitch, mStruct.CapImg.nChannels, m_nBytesPerPixel, FlipX, FlipY, DestChannel);
                Refresh();
            }
            catch
            {

            }


        }
        /// <summary>
        /// A non-negative DestChannel adds each source value into that channel with saturation,
        /// e.g. 200 + 100 stores 255. A negative one overwrites the buffer as Copy does.
        /// </summary>
        public unsafe void AddColorise(ref CaptureDevice.CBDATA mStruct, bool FlipX, bool FlipY, int DestChannel)
        {
            if (IsSameSize(mStruct.CapImg.nWidth, mStruct.CapImg.nHeight) == false)
            {
                // if were not the same then we cant do the copy 
                return;
            }

            if (m_pData == IntPtr.Zero)
            {
                return;
            }

            byte* pRes = (byte*)m_pData;
            byte* pSrc = (byte*)mStruct.CapImg.pYData;

            if (DestChannel < 0)
            {
                CopyData(pSrc, pRes, m_nWidth, m_nHeight, mStruct.CapImg.nPitch, m_nPitch, mStruct.CapImg.nChannels, m_nBytesPerPixel, FlipX, FlipY);
                Refresh();
                return;
            }


            try
            {
                AddDataColorise(pSrc, pRes, m_nWidth, m_nHeight, mStruct.CapImg.nPitch, m_nPitch, mStruct.CapImg.nChannels, m_nBytesPerPixel, FlipX, FlipY, DestChannel);
                Refresh();
            }
            catch
            {

            }


        }

        /// <summary>
        /// Writes each grey byte into all three bytes of a destination pixel. FlipY reads source
        /// row Height - 1 - y, so with Height 480, row 0 comes from row 479. FlipX starts at the
        /// row's last source byte and walks back.
        /// </summary>
        public static unsafe void CopyData_8u_to_24bgr(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY)
        {
            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        // Width - 1 is the last pixel of the row because the source has one byte
                        // per pixel.
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            *((pCurDst) + 1) = *(pCurSrc);
                            *((pCurDst) + 2) = *(pCurSrc);
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        *((pCurDst) + 1) = *(pCurSrc);
                        *((pCurDst) + 2) = *(pCurSrc);
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        pCurSrc = Srcptr + y * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            *((pCurDst) + 1) = *(pCurSrc);
                            *((pCurDst) + 2) = *(pCurSrc);
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        *((pCurDst) + 1) = *(pCurSrc);
                        *((pCurDst) + 2) = *(pCurSrc);
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the first byte of each source pixel into byte DstChan of each destination pixel.
        /// DstChan outside 0 to 2 makes the call a no-op, and the other destination bytes are left
        /// alone.
        /// </summary>
        public static unsafe void CopyData_24bgr_to_24bgr_Overlay(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY, int DstChan)
        {
            if (DstChan < 0 || DstChan > 2)
                return;

            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        // 3 * (Width - 1) is the start of the last source pixel in the row;
                        // stepping back 3 bytes visits the pixels right to left.
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            pCurSrc -= 3;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        pCurSrc += 3;
                        pCurDst += 3;
                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + y * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            pCurSrc -= 3;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        pCurSrc += 3;
                        pCurDst += 3;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each grey byte into byte DstChan of the matching destination pixel, leaving the
        /// other two bytes unchanged.
        /// </summary>
        public static unsafe void CopyData_8u_to_24bgr_Overlay(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY, int DstChan)
        {
            if (DstChan < 0 || DstChan > 2)
                return;

            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + y * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = *(pCurSrc);
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = *(pCurSrc);
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
            }
        }

        /// <summary>
        /// The sum is formed as int before the cap, so it cannot wrap: 200 + 100 = 300, which is
        /// stored as 255.
        /// </summary>
        public static unsafe void CopyData_8u_to_24bgr_AddWithSat(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY, int DstChan)
        {
            if (DstChan < 0 || DstChan > 2)
                return;

            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = (byte)Math.Min(255, (*pCurDst) + (*pCurSrc));
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = (byte)Math.Min(255, (*pCurDst) + (*pCurSrc));
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + y * SrcPitch + Width - 1;
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = (byte)Math.Min(255, (*pCurDst) + (*pCurSrc));
                            pCurSrc--;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = (byte)Math.Min(255, (*pCurDst) + (*pCurSrc));
                        pCurSrc++;
                        pCurDst += 3;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the first byte of each source pixel into byte DstChan of the destination, capped at
        /// 255 as in the eight-bit version.
        /// </summary>
        public static unsafe void CopyData_24bgr_to_24bgr_AddWithSat(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY, int DstChan)
        {
            if (DstChan < 0 || DstChan > 2)
                return;

            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = (byte)Math.Min(255, *(pCurDst) + *(pCurSrc));
                            pCurSrc -= 3;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst) = (byte)Math.Min(255, *(pCurDst) + *(pCurSrc));
                        pCurSrc += 3;
                        pCurDst += 3;
                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch + DstChan;
                        pCurSrc = Srcptr + y * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst) = (byte)Math.Min(255, *(pCurDst) + *(pCurSrc));
                            pCurSrc -= 3;
                            pCurDst += 3;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch + DstChan;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {

                        *(pCurDst) = (byte)Math.Min(255, *(pCurDst) + *(pCurSrc));
                        pCurSrc += 3;
                        pCurDst += 3;
                    }
                }
            }
        }

        // Clears the destination buffer to 0. 24bit RGB. 
        public static unsafe void ZeroData_RGB24(byte* Dstptr, int Width, int Height, int DstPitch, int BytesPerPix)
        {
            int x, y;
            byte* pCurDst;

            for (y = 0; y < Height; y++)
            {
                pCurDst = Dstptr + y * DstPitch;
                for (x = 0; x < DstPitch; x++)
                {
                    *(pCurDst++) = 0;
                }
            }
        }

        /// <summary>
        /// Unflipped rows copy 3 * Width bytes and leave the destination's padding bytes untouched.
        /// </summary>
        public static unsafe void CopyData_24bgr_to_24bgr(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY)
        {
            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            // The three copies move the source pointer forward 3, so subtracting 6
                            // leaves it at the start of the previous pixel.
                            pCurSrc -= 6;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    // Vast speed up possible here by using an unmanaged function to do the copy.
                    // However it should never be required unless images are being flipped.
                    for (x = 0; x < 3 * Width; x++)
                    {
                        *(pCurDst + x) = *(pCurSrc + x);

                    }

                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        pCurSrc = Srcptr + y * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            pCurSrc -= 6;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < 3 * Width; x++)
                    {
                        *(pCurDst + x) = *(pCurSrc + x);

                    }
                }
            }
        }

        /// <summary>
        /// Expands each three-byte pixel to four, copying the three bytes in order and setting the
        /// fourth to 255. DstPitch is separate from SrcPitch, so the destination can be tightly
        /// packed at Width * 4.
        /// </summary>
        public static unsafe void CopyData_24bgr_to_32abgr(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, bool FlipX, bool FlipY)
        {
            int x, y;
            byte* pCurDst;
            byte* pCurSrc;

            if (FlipY == true)
            {
                if (FlipX == true)
                {
                    int YMax = Height - 1;
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        pCurSrc = Srcptr + (YMax - y) * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = 255; //Opaque
                            // Three bytes forward minus 6 moves the source to the previous pixel,
                            // as in the 24-bit copy.
                            pCurSrc -= 6;
                        }
                    }
                    return;
                }
                int YMax2 = Height - 1;
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + (YMax2 - y) * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = 255; //Opaque

                    }
                }
                return;
            }
            else
            {
                if (FlipX == true)
                {
                    for (y = 0; y < Height; y++)
                    {
                        pCurDst = Dstptr + y * DstPitch;
                        pCurSrc = Srcptr + y * SrcPitch + 3 * (Width - 1);
                        for (x = 0; x < Width; x++)
                        {
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = *(pCurSrc++);
                            *(pCurDst++) = 255; //Opaque
                            pCurSrc -= 6;
                        }
                    }
                    return;
                }
                for (y = 0; y < Height; y++)
                {
                    pCurDst = Dstptr + y * DstPitch;
                    pCurSrc = Srcptr + y * SrcPitch;
                    for (x = 0; x < Width; x++)
                    {
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = *(pCurSrc++);
                        *(pCurDst++) = 255; //Opaque
                    }
                }
            }
        }


        /// <summary>
        /// Only 1 to 3, 3 to 3 and 3 to 4 channels have row loops; any other pair returns without
        /// writing anything.
        /// </summary>
        public static unsafe void CopyData(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, int nSrcChannels, int nDstChannels, bool FlipX, bool FlipY)
        {
            switch (nSrcChannels)
            {
                case 1:
                    if (nDstChannels == 3)
                    {
                        CopyData_8u_to_24bgr(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY);
                    }
                    break;
                case 3:
                    switch (nDstChannels)
                    {
                        case 3:
                            CopyData_24bgr_to_24bgr(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY);
                            break;
                        case 4:
                            CopyData_24bgr_to_32abgr(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Needs a three-byte destination and a one- or three-channel source; otherwise nothing is
        /// written.
        /// </summary>
        public static unsafe void CopyDataColorise(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, int nSrcChannels, int nDstChannels, bool FlipX, bool FlipY, int DstChannel)
        {
            // This copy makes no sense except to produce BGR type outputs so leave for now
            if (nDstChannels != 3)
            {
                return;
            }
            // ok copy left hand side to BGR        
            if (nSrcChannels == 3)
            {
                CopyData_24bgr_to_24bgr_Overlay(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY, DstChannel);
            }
            if (nSrcChannels == 1)
            {
                CopyData_8u_to_24bgr_Overlay(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY, DstChannel);
            }
        }

        /// <summary>
        /// Uses the same channel rules as CopyDataColorise but adds with saturation instead of
        /// overwriting.
        /// </summary>
        public static unsafe void AddDataColorise(byte* Srcptr, byte* Dstptr, int Width, int Height, int SrcPitch, int DstPitch, int nSrcChannels, int nDstChannels, bool FlipX, bool FlipY, int DstChannel)
        {
            // This copy makes no sense except to produce BGR type outputs so leave for now
            if (nDstChannels != 3)
            {
                return;
            }


            // ok copy left hand side to BGR        
            if (nSrcChannels == 3)
            {
                CopyData_24bgr_to_24bgr_AddWithSat(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY, DstChannel);
            }
            if (nSrcChannels == 1)
            {
                CopyData_8u_to_24bgr_AddWithSat(Srcptr, Dstptr, Width, Height, SrcPitch, DstPitch, FlipX, FlipY, DstChannel);
            }
        }
    }
}
