using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class ImgDispTests
    {
        [Fact]
        public void Bitmap_OfThreeBytePixels_FollowsBufferWritesAndCanBeDrawnIntoAndSaved()
        {
            ImgDisp img = new ImgDisp();
            img.Create(8, 4, 3);
            byte[] frame = new byte[8 * 3 * 4];
            frame[2] = 200; // red at (0, 0), shown at (7, 0) when mirrored
            GCHandle handle = GCHandle.Alloc(frame, GCHandleType.Pinned);
            CaptureDevice.CBDATA data = new CaptureDevice.CBDATA();
            data.CapImg.pYData = handle.AddrOfPinnedObject();
            data.CapImg.nWidth = 8;
            data.CapImg.nHeight = 4;
            data.CapImg.nPitch = 24;
            data.CapImg.nChannels = 3;

            img.Copy(ref data, true, false);
            handle.Free();
            Assert.Equal(Color.FromArgb(255, 200, 0, 0), img.m_Bitmap.GetPixel(7, 0));

            using (Graphics g = Graphics.FromImage(img.m_Bitmap))
            {
                g.FillRectangle(Brushes.Blue, 0, 2, 2, 2);
            }
            MemoryStream png = new MemoryStream();
            img.m_Bitmap.Save(png, ImageFormat.Png);
            using (Bitmap saved = new Bitmap(png))
            {
                Assert.Equal(Color.FromArgb(255, 200, 0, 0), saved.GetPixel(7, 0));
                Assert.Equal(Color.FromArgb(255, 0, 0, 255), saved.GetPixel(1, 3));
                Assert.Equal(Color.FromArgb(255, 0, 0, 0), saved.GetPixel(4, 1));
            }

            img.ZeroImage();
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), img.m_Bitmap.GetPixel(7, 0));
        }
    }
}
