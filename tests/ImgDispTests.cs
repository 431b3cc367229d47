/*
 * Exercises ImgDisp's unsafe pixel copy routines on small hand-built buffers, and its bitmap
 * wrapper fed through a CaptureDevice.CBDATA structure. Source builds a padded test image in which
 * every byte is predictable, so each test can work out the expected destination byte from the
 * coordinates, the mirroring and the channel counts. Padding bytes hold a marker value, so any
 * write past a row's pixels shows up. The colourise test chains its calls on one destination
 * buffer, so each expected array depends on every call before it.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class ImgDispTests
    {
        /// <summary>
        /// The image is 3x2. With 1 or 3 channels a row pads to 4 or 12 bytes and leaves marker
        /// bytes at its end. With 4 channels a row is exactly 12 bytes and has no padding.
        /// </summary>
        const int W = 3, H = 2, Pad = 0xEE;

        // Pixel (x, y) has grey value 10y+x+1; in BGR its channels are that value plus 0, 50 and 100.
        static byte[] Source(int channels, out int pitch)
        {
            // Rounds the row length up to a multiple of 4. For example, 3 channels give 9 bytes,
            // so the pitch is 12.
            pitch = (W * channels + 3) / 4 * 4;
            byte[] src = Enumerable.Repeat((byte)Pad, pitch * H).ToArray();
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    for (int c = 0; c < channels; c++)
                        src[y * pitch + x * channels + c] = (byte)(10 * y + x + 1 + 50 * c);
            return src;
        }

        /// <summary>
        /// Yields the three tested source and destination channel pairs (1 to 3, 3 to 3, 3 to 4),
        /// each with all four mirror combinations, for twelve cases. The low bit of f picks flipX
        /// and the next bit picks flipY.
        /// </summary>
        public static IEnumerable<object[]> Pairs()
        {
            foreach (int[] pair in new[] { new[] { 1, 3 }, new[] { 3, 3 }, new[] { 3, 4 } })
                for (int f = 0; f < 4; f++)
                    yield return new object[] { pair[0], pair[1], (f & 1) != 0, (f & 2) != 0 };
        }

        [Theory]
        [MemberData(nameof(Pairs))]
        public unsafe void CopyData_CopiesEachPixelMirroredAsAskedAndLeavesThePadding(int srcChannels, int dstChannels, bool flipX, bool flipY)
        {
            int srcPitch, dstPitch = (W * dstChannels + 3) / 4 * 4;
            byte[] src = Source(srcChannels, out srcPitch);
            byte[] dst = Enumerable.Repeat((byte)Pad, dstPitch * H).ToArray();

            fixed (byte* s = src, d = dst)
                ImgDisp.CopyData(s, d, W, H, srcPitch, dstPitch, srcChannels, dstChannels, flipX, flipY);

            // Works out the expected byte for every destination pixel. A flip is undone by reading
            // the source from the mirrored row or column. A grey source supplies its one byte to
            // all three colour bytes. A four-channel destination must hold 255 in its fourth byte.
            for (int y = 0; y < H; y++)
            {
                int sy = flipY ? H - 1 - y : y;
                for (int x = 0; x < W; x++)
                {
                    int sx = flipX ? W - 1 - x : x;
                    for (int c = 0; c < 3; c++)
                        Assert.Equal(src[sy * srcPitch + sx * srcChannels + (srcChannels == 1 ? 0 : c)], dst[y * dstPitch + x * dstChannels + c]);
                    if (dstChannels == 4)
                        Assert.Equal(255, dst[y * dstPitch + x * 4 + 3]);
                }
                // Bytes past the W pixels of each row must still hold the marker, so the test
                // fails if the copy writes through dstPitch padding.
                for (int i = W * dstChannels; i < dstPitch; i++)
                    Assert.Equal(Pad, dst[y * dstPitch + i]);
            }
        }

        [Fact]
        public unsafe void Colorise_WritesOrAddsWithSaturationIntoOneChannelOnly()
        {
            int greyPitch, bgrPitch;
            byte[] grey = Source(1, out greyPitch);
            byte[] bgr = Source(3, out bgrPitch);
            // Every byte starts at 240, so untouched channels stay visible and additions soon
            // reach the 255 limit.
            byte[] dst = Enumerable.Repeat((byte)240, bgrPitch * H).ToArray();
            byte[] before;
            fixed (byte* g = grey, b = bgr, d = dst)
            {
                // Grey into green, mirrored both ways: pixel (0,0) takes grey (2,1) = 13.
                ImgDisp.CopyDataColorise(g, d, W, H, greyPitch, bgrPitch, 1, 3, true, true, 1);
                // Pixel 1 takes grey (1,1) = 12 and pixel 2 takes grey (0,1) = 11. Blue and red
                // keep 240.
                Assert.Equal(new byte[] { 240, 13, 240, 240, 12, 240, 240, 11, 240 }, dst.Take(9));
                // BGR into red takes each source pixel's blue byte.
                ImgDisp.CopyDataColorise(b, d, W, H, bgrPitch, bgrPitch, 3, 3, false, false, 2);
                // Unmirrored, the blue bytes of row 0 are 1, 2 and 3 (the grey value plus 0), and
                // they land in the red byte. Green keeps the values from the previous call.
                Assert.Equal(new byte[] { 240, 13, 1, 240, 12, 2, 240, 11, 3 }, dst.Take(9));

                ImgDisp.AddDataColorise(g, d, W, H, greyPitch, bgrPitch, 1, 3, false, false, 0);
                // Grey row 0 (1, 2, 3) is added into blue, so 240 becomes 241, 242 and 243.
                Assert.Equal(new byte[] { 241, 13, 1, 242, 12, 2, 243, 11, 3 }, dst.Take(9));
                // Adding saturates at 255 (243 + 13) instead of wrapping.
                ImgDisp.AddDataColorise(b, d, W, H, bgrPitch, bgrPitch, 3, 3, false, true, 0);
                // Mirrored vertically, row 0 adds the blue bytes of source row 1, which are 11, 12
                // and 13: 241+11=252 and 242+12=254.
                Assert.Equal(new byte[] { 252, 13, 1, 254, 12, 2, 255, 11, 3 }, dst.Take(9));
                // Row 1, pixel 0, blue: 240 plus grey (0,1) = 11 from the unmirrored grey add,
                // plus the blue byte 1 of source row 0 from the flipped add, gives 252.
                Assert.Equal(252, dst[bgrPitch]);

                // A channel outside 0..2 or a pair of channel counts with no routine is left alone.
                before = (byte[])dst.Clone();
                // Channel 3 is outside the colour bytes. The next two calls ask for a four-channel
                // destination, which this test expects the colourise add and the grey copy to
                // ignore.
                ImgDisp.CopyDataColorise(g, d, W, H, greyPitch, bgrPitch, 1, 3, false, false, 3);
                ImgDisp.AddDataColorise(g, d, W, H, greyPitch, bgrPitch, 1, 4, false, false, 0);
                ImgDisp.CopyData(g, d, W, H, greyPitch, bgrPitch, 1, 4, false, false);
            }
            // Compared after the fixed block. None of the three calls may change any byte.
            Assert.Equal(before, dst);
        }

        [Fact]
        public void Bitmap_OfThreeBytePixels_FollowsBufferWritesAndCanBeDrawnIntoAndSaved()
        {
            ImgDisp img = new ImgDisp();
            // An 8x4 image with three bytes per pixel. The frame below is a packed buffer with a
            // 24-byte pitch, and frame[2] is the red byte of pixel (0,0) in BGR order.
            img.Create(8, 4, 3);
            byte[] frame = new byte[8 * 3 * 4];
            frame[2] = 200; // red at (0, 0), shown at (7, 0) when mirrored
            // Pinned so that its address stays valid while Copy reads it through pYData. The
            // handle is freed right after the copy.
            GCHandle handle = GCHandle.Alloc(frame, GCHandleType.Pinned);
            CaptureDevice.CBDATA data = new CaptureDevice.CBDATA();
            data.CapImg.pYData = handle.AddrOfPinnedObject();
            data.CapImg.nWidth = 8;
            data.CapImg.nHeight = 4;
            data.CapImg.nPitch = 24;
            data.CapImg.nChannels = 3;

            // The first flag mirrors horizontally, as the assertion that pixel (0,0) appears at
            // (7,0) shows.
            img.Copy(ref data, true, false);
            handle.Free();
            Assert.Equal(Color.FromArgb(255, 200, 0, 0), img.m_Bitmap.GetPixel(7, 0));

            // Drawing through Graphics on m_Bitmap and then saving as PNG checks that the bitmap
            // accepts drawing and encoding. Pixel (4,1) is untouched, so it stays black from the
            // zeroed frame.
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

            // ZeroImage clears the bitmap's pixels, so the mirrored red pixel reads black
            // afterwards.
            img.ZeroImage();
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), img.m_Bitmap.GetPixel(7, 0));
        }

        [Fact]
        public void Create_OfOneBytePixelsAfterALargerImage_TakesTheNewSize()
        {
            // Recreating the image smaller and with one channel must replace the earlier 640x480
            // size rather than keep it.
            ImgDisp img = new ImgDisp();
            img.Create(640, 480, 3);
            img.Create(32, 24, 1);
            Assert.Equal(32, img.Width());
            Assert.Equal(24, img.Height());
            img.ZeroImage();
        }
    }
}
