/*
 * Maps integer zoom levels to scale factors through a 16384-entry lookup table in which -1 marks
 * an entry not yet set. The table is filled in one of two ways: point by point with linear
 * interpolation and extrapolation, or all at once from a fitted cubic polynomial. GetScale answers
 * zoom -1 with the fixed scale. For other levels it first looks for an exact stepwise point in
 * SourceList and otherwise reads the table. Initialise must run first, since it allocates the
 * table that every other method reads. Load and Save persist the table and the point list as two
 * text files under the common application data folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.IO;
using MathNet.Numerics;

namespace Capture
{
    public class Calibration
    {
        /// <summary>
        /// Stepwise points with X as zoom level and Y as scale; GetScale checks these before the
        /// table, and both Load and BuildCalibration replace the list.
        /// </summary>
        public List<PointF> SourceList
        {
            get { return _sourceList; }
            set { _sourceList = value; }
        }

        /// <summary>
        /// Returned by GetScale for zoom -1; stays 1 until SetFixedScale is called.
        /// </summary>
        private float _fixedScale = 1;
        /// <summary>
        /// Indexed by zoom level; null until Initialise, so any earlier SetCalibrationPoint,
        /// ExtendCalibration, Load, BuildCalibration or table lookup would fail.
        /// </summary>
        private float[] scale;
        private int _minZoom;
        private int _maxZoom;
        /// <summary>
        /// Set only by a non-interpolating SetCalibrationPoint call; ExtendCalibration extrapolates
        /// downward from here.
        /// </summary>
        private int firstZoom;
        /// <summary>
        /// Set by every SetCalibrationPoint call; ExtendCalibration extrapolates upward from the
        /// last one.
        /// </summary>
        private int _lastZoom;
        private List<PointF> _sourceList = new List<PointF>();

        public void Initialise(int minZoom, int maxZoom)
        {
            _maxZoom = maxZoom;
            _minZoom = minZoom;
            scale = new float[16384];
            for (int idx = 0; idx < scale.Length; idx++)
                scale[idx] = -1;
        }

        public float GetScale(int zoomLevel)
        {
            float result = 1;
            // Zoom -1 bypasses both the stepwise points and the table.
            if (zoomLevel == -1)
            {
                result = _fixedScale;
            }
            else
            {
                // find exact match from stepwise calibration
                foreach (PointF p in SourceList)
                {
                    // Exact float comparison, so only a point whose X equals the integer level
                    // matches, and the first such point in the list wins.
                    if (p.X == zoomLevel)
                    {
                        result = p.Y;
                        System.Diagnostics.Trace.WriteLine("GetScale is calibration point " + p.X + " " + p.Y);
                        return result;
                    }
                }

                // no match, so use interpolated scale
                result = scale[Math.Min(zoomLevel, scale.Length-1)];
            }

            return result;
        }

        public void SetCalibrationPoint(int zoomLevel, float scaleFactor, bool interpolate)
        {
            scale[zoomLevel] = scaleFactor;
            // A call without interpolation starts a new sweep and becomes the lower anchor for
            // ExtendCalibration.
            if (!interpolate)
                firstZoom = zoomLevel;

            int lower = zoomLevel - 1;

            if (interpolate && lower >= 0)
            {
                while (scale[lower] < 0 && lower >= 0) lower--;

                int range = zoomLevel - lower;
                // E.g. scale[10]=2.0 and a new point at 14 with 3.0: range 4, step 0.25, giving
                // 2.0, 2.25, 2.5, 2.75 for levels 10 to 13, with 14 already holding 3.0.
                float step = (scaleFactor - scale[lower]) / range;

                for (int idx = 0; idx < range; idx++)
                {
                    scale[lower + idx] = scale[lower] + idx * step;
                }
            }

            _lastZoom = zoomLevel;
        }

        // linear extension of plot for values beyond calibration
        public void ExtendCalibration()
        {
            // The slope comes from firstZoom and the entry above it, so that entry must already be
            // set, usually by interpolation. E.g. scale[5]=1.0 and scale[6]=1.2 give step 0.2 and
            // scale[0]=0.0.
            float step = scale[firstZoom + 1] - scale[firstZoom];
            for (int idx = 0; idx < firstZoom; idx++)
            {
                scale[idx] = scale[firstZoom] - (firstZoom - idx) * step;
            }

            // The slope comes from the last two entries, so _lastZoom must be at least 1; the loop
            // rewrites _lastZoom itself with its own value and overwrites everything above it.
            step = scale[_lastZoom] - scale[_lastZoom - 1];
            for (int idx = _lastZoom; idx < 16384; idx++)
            {
                scale[idx] = scale[_lastZoom] + (idx - _lastZoom) * step;
            }
        }

        internal void SetFixedScale(float fixedScale)
        {
            _fixedScale = fixedScale;
        }

        internal void Load()
        {
            // Load and Save share this folder; Load creates it if absent.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            path += "\\Calibration.cal";

            if (File.Exists(path))
            {
                using (StreamReader fs = File.OpenText(path))
                {
                    string s;
                    // Index advances only on lines that parse, so a bad line is skipped and the
                    // values after it shift down one slot; lines beyond the table length throw
                    // inside the try and are dropped.
                    int index = 0;
                    do
                    {
                        s = fs.ReadLine();
                        if (s != null)
                        {
                            try
                            {
                                // Parsed in the current culture, matching Save, which writes
                                // floats in the current culture.
                                float scaleValue = float.Parse(s);

                                scale[index] = scaleValue;
                                index++;
                            }

                            catch (Exception)
                            {
                                // do nothing
                            }
                        }
                    }
                    while (s != null);

                }
            }

            path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
            // Stepwise points are stored as "zoom,scale" lines in the invariant culture, whose
            // decimal point is not the separator; malformed lines are dropped.
            path += "\\Calibration.step";
            // Cleared first, so a missing file leaves no stepwise points.
            SourceList.Clear();
            if (File.Exists(path))
            {
                using (StreamReader fs = File.OpenText(path))
                {
                    string s;

                    do
                    {
                        s = fs.ReadLine();
                        if (s != null)
                        {
                            try
                            {
                                string[] parts = s.Split(',');
                                // A line without a comma throws on parts[1] and is dropped by the
                                // catch; extra parts are ignored.
                                PointF p = new PointF(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
                                SourceList.Add(p);
                            }

                            catch (Exception)
                            {
                                // do nothing
                            }
                        }
                    }
                    while (s != null);

                }
            }
        }

        internal void Save()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path += "\\Calibration.cal";
            // File.Create truncates any old file; every entry is written one per line, unset -1
            // entries included.
            using (FileStream fs = File.Create(path))
            {
                StreamWriter sw = new StreamWriter(fs);

                for (int idx = 0; idx < scale.Length; idx++)
                    sw.WriteLine(scale[idx]);

                sw.Flush();
                sw.Close();
            }

            path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Allatec";
            path += "\\Calibration.step";
            using (FileStream fs = File.Create(path))
            {
                StreamWriter sw = new StreamWriter(fs);

                for (int idx = 0; idx < SourceList.Count; idx++)
                    sw.WriteLine(SourceList[idx].X.ToString(CultureInfo.InvariantCulture) + "," + SourceList[idx].Y.ToString(CultureInfo.InvariantCulture));

                sw.Flush();
                sw.Close();
            }
        }

        // used to calculate the complete calibration given an array of source points
        public void BuildCalibration(PointF[] sourcePoints)
        {
            // After this, GetScale returns the supplied Y exactly at each supplied X and the
            // polynomial value elsewhere.
            SourceList = sourcePoints.ToList();
            System.Diagnostics.Trace.WriteLine("Calibration Points");
            double[] xpoints = new double[sourcePoints.Length];
            double[] ypoints = new double[sourcePoints.Length];

            for (int index = 0; index < sourcePoints.Length; index++)
            {
                xpoints[index] = sourcePoints[index].X;
                ypoints[index] = sourcePoints[index].Y;
                System.Diagnostics.Trace.WriteLine(xpoints[index] + "," + ypoints[index]);
            }

            // calc polynomial on supplied points
            double[] coeff = Fit.Polynomial(xpoints, ypoints, 3);

            // calc rest of values
            for (int index = 0; index < scale.Length; index++)
            {
                // Overwrites every entry, including any set by SetCalibrationPoint or Load.
                scale[index] = (float)Evaluate(coeff, index);
            }
        }

        /// <summary>
        /// Sums coeffs[i]*x^i, with pow carrying x^i between iterations: coefficients [1,2,3] at
        /// x=2 give 1+4+12=17; an empty array gives 0.
        /// </summary>
        public static double Evaluate(double[] coeffs, double x)
        {
            double result = 0.0;
            double pow = 1.0;
            for (int i = 0; i < coeffs.Length; i++)
            {
                result += pow * coeffs[i];
                pow *= x;
            }
            return result;
        }
    }
}
