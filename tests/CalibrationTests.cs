/*
 * Checks the zoom-to-scale table of Calibration. A table built from five points returns a stored
 * point's scale exactly, fitted values between and beyond the points, and a fixed scale for zoom
 * -1. A table saved under a comma-decimal culture loads back the same. The save test uses the
 * shared files in the common application data folder, and afterwards writes back, or deletes,
 * whatever was there before.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace Capture.Tests
{
    public class CalibrationTests
    {
        // Points on 50 - 0.005 z + 1e-7 z^2, which the cubic fit reproduces.
        static readonly PointF[] Points = { new PointF(0, 50f), new PointF(1000, 45.1f), new PointF(2000, 40.4f), new PointF(3000, 35.9f), new PointF(4000, 31.6f) };

        /// <summary>
        /// Each call gives a new table from the same points. Initialise is called first, here and
        /// before Load, with the same 0 and 16383, so the saved and the loaded table are set up
        /// alike.
        /// </summary>
        static Calibration Built()
        {
            Calibration cal = new Calibration();
            cal.Initialise(0, 16383);
            cal.BuildCalibration(Points);
            return cal;
        }

        [Fact]
        public void GetScale_TakesAnExactPointThenTheFittedTableAndMinusOneTakesTheFixedScale()
        {
            Calibration cal = Built();

            Assert.Equal(45.1f, cal.GetScale(1000));
            // 1500 lies between stored points, so the fit gives 50 - 0.005*1500 + 1e-7*1500^2 = 50
            // - 7.5 + 0.225 = 42.725. At 5000, past the last point, it gives 50 - 25 + 2.5 = 27.5.
            Assert.Equal(42.725, cal.GetScale(1500), 1e-3);
            Assert.Equal(27.5, cal.GetScale(5000), 1e-3);
            // Zoom -1 reads the fixed scale, which is 1 until SetFixedScale changes it; stored
            // points keep their own scale.
            Assert.Equal(1f, cal.GetScale(-1));
            cal.SetFixedScale(2.5f);
            Assert.Equal(2.5f, cal.GetScale(-1));
            Assert.Equal(45.1f, cal.GetScale(1000));
        }

        [Fact]
        public void SaveThenLoad_RestoresTheTableAndTheExactPoints()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Allatec");
            string[] files = { Path.Combine(dir, "Calibration.cal"), Path.Combine(dir, "Calibration.step") };
            byte[][] kept = new byte[2][];
            // Any existing files are read first so that finally can put them back.
            for (int i = 0; i < 2; i++)
                kept[i] = File.Exists(files[i]) ? File.ReadAllBytes(files[i]) : null;
            // A culture whose decimal separator is the comma that separates zoom and scale.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Built().Save();
                Calibration loaded = new Calibration();
                loaded.Initialise(0, 16383);
                loaded.Load();

                Assert.Equal(Points, loaded.SourceList);
                Assert.Equal(45.1f, loaded.GetScale(1000));
                Assert.Equal(42.725, loaded.GetScale(1500), 1e-3);
                Assert.Equal(27.5, loaded.GetScale(5000), 1e-3);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                for (int i = 0; i < 2; i++)
                {
                    if (kept[i] != null)
                        File.WriteAllBytes(files[i], kept[i]);
                    else
                        File.Delete(files[i]);
                }
            }
        }
    }
}
