using System;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class AutoCalibrateTests
    {
        // A light frame with a dark disc of radius 50 at (330, 250) whose edge ramps over 4 px.
        static unsafe ImgDisp Frame(bool withDisc, int bytesPerPixel = 3)
        {
            ImgDisp img = new ImgDisp();
            img.Create(640, 480, bytesPerPixel);
            for (int y = 0; y < 480; y++)
                for (int x = 0; x < 640; x++)
                {
                    double d = Math.Sqrt((x - 330) * (x - 330) + (y - 250) * (y - 250));
                    byte v = (byte)(withDisc ? 40 + 160 * Math.Min(1, Math.Max(0, (d - 48) / 4)) : 200);
                    byte* p = img.GetDataPtr(x, y);
                    p[0] = p[1] = p[2] = v;
                }
            return img;
        }

        [Fact]
        public void FindCircle_FindsTheDiscAtItsRadiusAndTheFinePassPlacesItsCentre()
        {
            AutoCalibrate cal = new AutoCalibrate();
            // The search region of the calibration dialog: the central three quarters of the frame.
            cal.Init(Frame(false));
            Assert.False(cal.FindCircle(50, 80, 560, 60, 420));

            cal.Init(Frame(true));
            Assert.True(cal.FindCircle(50, 80, 560, 60, 420));
            CIRCLE coarse = cal.BestCircle;
            Assert.InRange(coarse.X, 328, 332);
            Assert.InRange(coarse.Y, 248, 252);
            // A smaller radius finds no peak; a larger one finds a weaker one.
            Assert.False(cal.FindCircle(35, 80, 560, 60, 420));
            Assert.True(cal.FindCircle(60, 80, 560, 60, 420) && cal.BestCircle.Q < coarse.Q);

            Assert.True(cal.FindCircleFine(50, coarse.X - 10, coarse.X + 10, coarse.Y - 10, coarse.Y + 10));
            Assert.InRange(cal.BestCircle.X, 329, 331);
            Assert.InRange(cal.BestCircle.Y, 249, 251);

            // Four-byte pixels give the same gradients.
            cal.Init(Frame(true, 4));
            Assert.True(cal.FindCircle(50, 80, 560, 60, 420));
            Assert.InRange(cal.BestCircle.X, 328, 332);
            Assert.InRange(cal.BestCircle.Y, 248, 252);
        }
    }
}
