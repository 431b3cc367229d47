/*
 * Calibrates the camera's scale across its zoom range by measuring a known target at evenly spaced
 * zoom positions and handing the resulting (zoom, scale) points to the main form's calibration.
 * The Start button launches a background thread. The automatic thread finds a circle in each frame
 * through ZENNERIO.AutoCalibrate and CalibrateDot. The manual thread waits for the user to drag a
 * line and enter its length, which Display_OverlayDragComplete turns into a point. Both threads
 * share keyPoints, zoomDelta, _Abort and the main display, and move the lens through SetZoom,
 * which pauses for the lens to settle. Settings edited in the form go to TheImager.Instance and
 * are saved straight away, and Load switches the display to the raw image buffers until a run
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Capture.Model;
using Capture.Properties;
using ZENNERIO;

namespace Capture
{
    /// <summary>
    /// The constructor reads mainForm.Camera, so it needs a non-null MainForm, whose camera,
    /// display and image buffers the form then drives directly.
    /// </summary>
    public class FormAutoCalibrate : Form
    {
        /// <summary>
        /// Each access returns TheImager.Instance, so the zoom range, step count, target diameter
        /// and mode edited here live in that shared object rather than in this form.
        /// </summary>
        private TheImager Imager
        {
            get { return TheImager.Instance; }
        }

        private ZENNERIO.CaptureDevice _camera;
        private MainForm _mainForm;
        private int _currentZoom;
        /// <summary>
        /// Zoom distance between consecutive steps, computed once per Start and read by both worker
        /// threads.
        /// </summary>
        private int zoomDelta;
        private int currentStep;
        /// <summary>
        /// CalibrateDot uses this ring to show the radius being tried when nothing is found, and
        /// uses m_CalOverlayAutoBest to mark the best match. Both are created only by
        /// CalibrateThread, so CalibrateDot must not run before it.
        /// </summary>
        private ZENNERIO.OverlayCircle m_CalOverlayAuto;
        private ZENNERIO.OverlayCircle m_CalOverlayAutoBest;
        /// <summary>
        /// Pairs of (zoom, scale) collected across the steps of one run; cleared on each Start and
        /// passed whole to BuildCalibration.
        /// </summary>
        private List<PointF> keyPoints = new List<PointF>();
        private ZENNERIO.AutoCalibrate m_MetricCalibrator = new ZENNERIO.AutoCalibrate();
        private int targetSize;
        /// <summary>
        /// Written by the drag handler before it calls waitForLine.Set, and read by the manual loop
        /// after WaitOne returns.
        /// </summary>
        private bool _retry;
        /// <summary>
        /// Set by the button click and polled by the workers between steps and attempts; it does
        /// not cut short a SetZoom pause or a pending WaitOne.
        /// </summary>
        private bool _Abort;
        private Thread _WorkerCalibrationThread;
        private bool first;
        private bool wasLive;
        /// <summary>
        /// Starts at 1 and keeps the last accepted length for the life of the form, including
        /// across runs.
        /// </summary>
        private float _lastLength = 1;
        /// <summary>
        /// Created unsignalled; an AutoResetEvent lets one WaitOne through per Set, so each drawn
        /// line releases exactly one manual step.
        /// </summary>
        private AutoResetEvent waitForLine = new AutoResetEvent(false);
        /// <summary>
        /// Zoom of the current manual step, set by the manual loop and read by the drag handler as
        /// the point's X value; a retry leaves it unchanged.
        /// </summary>
        private int currentZoomLevel;

        public FormAutoCalibrate(MainForm mainForm)
        {
            _mainForm = mainForm;
            _camera = _mainForm.Camera;
            InitializeComponent();
        }

        #region UI Event Handlers
        /// <summary>
        /// One button both starts a run and requests an abort. While a worker is alive and no abort
        /// is pending, a click only sets _Abort and disables the button. The worker turns the
        /// button back into "Start" when it finishes.
        /// </summary>
        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // Abort?
            if (_WorkerCalibrationThread != null && _WorkerCalibrationThread.IsAlive && !_Abort)
            {
                _Abort = true;
                btnStartStop.Text = "Aborting...";
                btnStartStop.Enabled = false;
                return;
            }

            // Controls that could move the zoom or close the form are disabled here, and only the
            // worker's final UI update enables them again.
            btnStartStop.Enabled = false;
            btnClose.Enabled = false;
            btnIn.Enabled = false;
            btnOut.Enabled = false;

            // Cleared so points from an earlier run are not mixed into this one.
            keyPoints.Clear();
            Imager.TargetDiameter = (int) nudTargetSize.Value;
            Imager.Save();
            // Integer division spreads CalibrationSteps points from MinZoom to MaxZoom, with the
            // remainder lost at the top end. Example: 0 to 16384 in 10 steps gives 1820, so the
            // last step is at 16380, not 16384. The steps control has a minimum of 4, which keeps
            // the divisor above zero when the value comes from the form.
            zoomDelta = (Imager.MaxZoom - Imager.MinZoom)/(Imager.CalibrationSteps - 1);


            // SetZoom pauses for a second, and here that pause runs on the UI thread before the
            // worker starts; the worker's first step then sets MinZoom again.
            SetZoom(Imager.MinZoom);
            currentStep = 0;
            // The diameter in millimetres is scaled by 1000 so that the scale works out in
            // thousandths of a millimetre per pixel.
            targetSize = (int) nudTargetSize.Value*1000;
            _Abort = false;

            if (Imager.CurrentCalibrationMode == TheImager.CalibrationModes.Automatic)
            {
                // The measuring runs off the UI thread; the worker updates this form's controls
                // only through BeginInvoke.
                _WorkerCalibrationThread = new Thread(CalibrateThread);
                _WorkerCalibrationThread.Name = "CalibrateThread";
                _WorkerCalibrationThread.Start();
            }
            else
            {
                _WorkerCalibrationThread = new Thread(ManualCalibrateThread);
                _WorkerCalibrationThread.Name = "ManualCalibrateThread";
                _WorkerCalibrationThread.Start();

            }
        }

        /// <summary>
        /// Called from both the UI thread and the workers. The progress update is queued with
        /// BeginInvoke so it works from either thread, while the camera command and the pause run
        /// on the caller's thread.
        /// </summary>
        private void SetZoom(int zoom)
        {
            Trace.WriteLine("AutoCalibrate.SetZoom " + zoom);
            _currentZoom = zoom;
            // The progress bar's maximum matches the zoom range limit of 16384, so its value is
            // the raw zoom position.
            BeginInvoke(new Action(() => progressBar1.Value = zoom));
            _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, zoom);
            // Gives the lens time to reach the new zoom before the caller grabs a frame;
            // shortening it risks measuring mid-move.
            Thread.Sleep(1000);

        }

        /// <summary>
        /// Each step moves the zoom and reads circle radii until two successful readings in a row
        /// differ by under 3 px or five attempts pass. The radius is turned into a scale point. A
        /// finished run builds and saves the calibration; an aborted run skips that but still
        /// restores the display, zoom and buttons.
        /// </summary>
        private void CalibrateThread()
        {
            _Abort = false;
            BeginInvoke(new Action(() =>
            {
                btnStartStop.Enabled = true;
                btnStartStop.Text = "Abort";
            }));

            _mainForm.Display.OverlayClear();
            m_CalOverlayAuto = new OverlayCircle();
            // These overlay positions are only starting points; CalibrateDot moves both rings as
            // it searches.
            _mainForm.Display.OverlayAdd(m_CalOverlayAuto, new Point(320, 240));
            m_CalOverlayAutoBest = new OverlayCircle();
            _mainForm.Display.OverlayAdd(m_CalOverlayAutoBest, new Point(0, 0));

            // The calibration table is reset before any step, so an aborted run leaves it
            // initialised but not built or saved.
            _mainForm.CurrentCalibration.Initialise(Imager.MinZoom, Imager.MaxZoom);

            first = true;

            for (int i = 0; i < Imager.CalibrationSteps; i++)
            {
                if (_Abort)
                {
                    BeginInvoke(new Action(() =>
                    {
                        btnStartStop.Enabled = false;
                        btnStartStop.Text = "Stopping";
                    }));
                    break;
                }

                var zoom = Imager.MinZoom + (i*zoomDelta);
                SetZoom(zoom);

                // loop until we get two readings that are almost the same
                var lastValue = 0f;
                // The first successful reading only seeds lastValue and cannot end the loop by
                // itself.
                var checkAgain = true;
                var retries = 0;
                var done = false;
                float currentValue;
                do
                {
                    // Init is called on every attempt, so each try measures whatever is in the
                    // first display image at that moment.
                    m_MetricCalibrator.Init(_mainForm.m_ImgDisp[0]);
                    currentValue = CalibrateDot();
                    // -1 is the "no circle found" sentinel from CalibrateDot; a failed attempt
                    // waits 100 ms and still counts toward the 5 tries.
                    if (currentValue != -1f)
                    {
                        // Example: readings 40, 44, 42. The 40 seeds lastValue, 44 differs by 4
                        // and replaces it, 42 differs by 2 and ends the loop, so 42 is used.
                        if (checkAgain)
                            checkAgain = false;
                        else if (Math.Abs(lastValue - currentValue) < 3)
                        {
                            done = true;
                        }
                        lastValue = currentValue;
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                    retries++;
                    // After five attempts the latest reading is used even if it never matched the
                    // one before. If the fifth attempt found nothing, currentValue is -1 and the
                    // earlier good readings for this step are dropped.
                    if (retries == 5)
                        done = true;

                } while (!done && !_Abort);

                // If every attempt failed, currentValue is still -1 and this step adds no point.
                if (currentValue != -1f)
                {
                    // Radius is in pixels and targetSize is the diameter in thousandths of a
                    // millimetre, so size is thousandths of a millimetre per pixel. Example: a 10
                    // mm target gives 10000; a radius of 50 px gives 10000 / 100 = 100 per pixel.
                    var size = targetSize/(currentValue*2);
                    // A point is kept only if its scale is smaller than the last kept one, so the
                    // table stays strictly decreasing as zoom rises; a reading that does not
                    // shrink is dropped, and BuildCalibration may get fewer points than there are
                    // steps.
                    if (keyPoints.Count == 0 || size < keyPoints[keyPoints.Count - 1].Y)
                    {
                        keyPoints.Add(new PointF(zoom, size));
                    }
                    first = false;
                }
                Trace.WriteLine("Radius = " + currentValue);

            }
            // BuildCalibration gets however many points survived the ordering check, which can be
            // none if no step found a circle.
            if (!_Abort)
            {
                _mainForm.CurrentCalibration.BuildCalibration(keyPoints.ToArray());
                _mainForm.CurrentCalibration.Save();
            }
            _mainForm.Display.OverlayClear();
            // When the display was not live before the dialog opened, live updates are turned off
            // and the annotated images go back into the display buffers, undoing what Load set up.
            if (!wasLive)
            {
                _mainForm.IsUpdateDisplayOn = false;
                _mainForm.Display.LockImage();
                _mainForm.Display.SetBuffer(1, _mainForm.m_ImgAnnotated[0].m_Bitmap);
                _mainForm.Display.SetBuffer(0, _mainForm.m_ImgAnnotated[1].m_Bitmap);
                _mainForm.Display.ReleaseImage();
            }
            // Fills the bar to mark the end of the run, whatever zoom it stopped at.
            BeginInvoke(new Action(() => progressBar1.Value = progressBar1.Maximum));
            // Returns the camera to the zoom the main form was using before calibration.
            _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, _mainForm.m_nCurrentZoom);
            BeginInvoke(new Action(() =>
            {
                btnStartStop.Enabled = true;
                btnStartStop.Text = "Start";
                btnClose.Enabled = true;
                btnIn.Enabled = true;
                btnOut.Enabled = true;
            }));
        }

        /// <summary>
        /// Uses the same step layout as the automatic thread, but each step waits for the user to
        /// drag a calibration line on the main display. Display_OverlayDragComplete records the
        /// point and releases the wait.
        /// </summary>
        private void ManualCalibrateThread()
        {
            BeginInvoke(new Action(() =>
            {
                btnStartStop.Enabled = true;
                btnStartStop.Text = "Abort";
            }));

            _mainForm.Display.OverlayClear();
            // Subscribed before the first step so no drag is missed, and removed only as the very
            // last action of the thread.
            _mainForm.Display.OverlayDragComplete += Display_OverlayDragComplete;
            _mainForm.CurrentCalibration.Initialise(Imager.MinZoom, Imager.MaxZoom);

            first = true;
            // Cleared so a retry flag left over from an earlier run cannot make step 0 skip its
            // SetZoom.
            _retry = false;

            for (int i = 0; i < Imager.CalibrationSteps; i++)
            {
                if (_Abort)
                {
                    BeginInvoke(new Action(() =>
                    {
                        btnStartStop.Enabled = false;
                        btnStartStop.Text = "Stopping";
                    }));
                    break;
                }

                // A retry repeats the same i without moving the zoom, so the user redraws the line
                // at the same zoom level. The i-- undoes the loop's increment.
                if (_retry)
                {
                    i--;
                    _retry = false;
                    Trace.WriteLine("RETRY Step " + i);
                }
                else
                {
                    Trace.WriteLine("Step " + i);
                    currentZoomLevel = Imager.MinZoom + (i*zoomDelta);
                    SetZoom(currentZoomLevel);
                }
                // Invoke blocks until the UI thread has applied the cursor and enabled the panel,
                // so both are in place before the wait begins.
                _mainForm.displayPanel.Invoke(new Action(() => _mainForm.displayPanel.Cursor = Cursors.Cross));
                _mainForm.displayPanel.Invoke(new Action(() => _mainForm.displayPanel.Enabled = true));
                _mainForm._AnnotationType = ANNOTATIONTYPE.CALIBRATIONLINE;
                Trace.WriteLine("Wait for line complete");
                // Blocks this worker until Display_OverlayDragComplete signals, once per step.
                // Setting _Abort alone does not wake this wait, so the abort only takes effect
                // after the next line is drawn.
                waitForLine.WaitOne();
                // Removes the drawn line before the next step asks for a new one.
                _mainForm.Display.OverlayClear();
                Trace.WriteLine("Go get next measurement");
            }
            if (!_Abort)
            {
                _mainForm.CurrentCalibration.BuildCalibration(keyPoints.ToArray());
                _mainForm.CurrentCalibration.Save();
                _mainForm.Display.OverlayClear();
            }
            if (!wasLive)
            {
                _mainForm.IsUpdateDisplayOn = false;
                _mainForm.Display.LockImage();
                _mainForm.Display.SetBuffer(1, _mainForm.m_ImgAnnotated[0].m_Bitmap);
                _mainForm.Display.SetBuffer(0, _mainForm.m_ImgAnnotated[1].m_Bitmap);
                _mainForm.Display.ReleaseImage();
            }
            BeginInvoke(new Action(() => progressBar1.Value = progressBar1.Maximum));
            _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, _mainForm.m_nCurrentZoom);
            BeginInvoke(new Action(() =>
            {
                btnStartStop.Enabled = true;
                btnStartStop.Text = "Start";
                btnClose.Enabled = true;
                btnIn.Enabled = true;
                btnOut.Enabled = true;
            }));
            _mainForm.Display.OverlayDragComplete -= Display_OverlayDragComplete;
        }

        /// <summary>
        /// Runs once per finished line drag while the manual thread waits. It must always call
        /// waitForLine.Set, on both the retry and the accept paths, or the worker stays blocked.
        /// </summary>
        private void Display_OverlayDragComplete(Overlay overlay)
        {
            Trace.WriteLine("Drag Complete");
            // The last accepted length is offered as the default, so the user does not need to
            // retype a fixed reference length at each step.
            var form = new FormEnterCalibrationLength(_lastLength);
            // ShowDialog blocks this handler until the length dialog closes, and the worker stays
            // in WaitOne during that time.
            form.ShowDialog();
            _retry = form.Retry;
            if (!_retry)
            {
                _lastLength = form.LineLength;
                // The overlay is cast to OverlayLine, so while subscribed this handler expects
                // only line drags; any other overlay type would throw here.
                var lineLength = (float) ((OverlayLine) overlay).GetLength();
                // Same units as the automatic path: the entered length in millimetres times 1000,
                // over the drawn line length in pixels. Example: 5 mm drawn as 250 px gives 20 per
                // pixel. Unlike the automatic path, no ordering check is made before the point is
                // added.
                var size = (_lastLength*1000)/lineLength;
                keyPoints.Add(new PointF(currentZoomLevel, size));
            }
            else
            {
                Trace.WriteLine("RETRY");
            }
            Trace.WriteLine("Signal Ready");
            waitForLine.Set();
        }

        /// <summary>
        /// Returns the best circle radius in pixels, or -1 if none is found. A coarse pass scans
        /// radii from 10 px up to 80% of half the image height. The search is limited to the
        /// central three quarters of the frame. A fine pass then checks radii within ±5% of the
        /// best match, in a 20 px window around its centre.
        /// </summary>
        private float CalibrateDot()
        {
            // Same -1 sentinel that the calibration loop checks for.
            const float noCircle = -1f;
            if (m_MetricCalibrator == null)
            {
                return noCircle;
            }

            // Sizes come from the first display image, the same image the calibrator was just
            // initialised with.
            var width = _mainForm.m_ImgDisp[0].Width();
            var height = _mainForm.m_ImgDisp[0].Height();

            var xCentre = width/2;
            var yCentre = height/2;
            var radiusStep = 1;

            // Resetting Q to zero means any found circle beats it, and a Q still at zero after the
            // scan means nothing was found.
            m_MetricCalibrator.FinalBestCircle.Q = 0;

            // Example: for a 640 by 480 frame, radii run from 10 up to 191 (while below 192), and
            // the search box spans x 80 to 560 and y 60 to 420.
            int r = 10;
            while (r < (int) (yCentre*0.8))
            {
                // The radius step grows with the radius, from 1 px up to a cap of 10 px. Example:
                // r = 10 steps 2, and r = 95 steps 10. This keeps the coarse scan short on large
                // circles.
                radiusStep = Math.Min(10, (1 + (r/10)));
                // Find all the circles in a certain radius range
                if (m_MetricCalibrator.FindCircle(r, (width/8), width - (width/8), height/8, height - (height/8)))
                {
                    // With strict greater-than, a later radius of equal quality does not replace
                    // an earlier one, so ties go to the smaller radius.
                    if (m_MetricCalibrator.BestCircle.Q > m_MetricCalibrator.FinalBestCircle.Q)
                    {
                        m_MetricCalibrator.FinalBestCircle = m_MetricCalibrator.BestCircle;
                        m_CalOverlayAutoBest.R = m_MetricCalibrator.BestCircle.Radius;
                        m_CalOverlayAutoBest.Color = Color.Yellow;
                        m_CalOverlayAutoBest.Location = new Point(m_MetricCalibrator.FinalBestCircle.X,
                                                                  m_MetricCalibrator.FinalBestCircle.Y);
                    }
                }
                else
                {
                    // The red ring only shows the radius just tried, always at the frame centre;
                    // it does not track any found position.
                    m_CalOverlayAuto.R = r;
                    m_CalOverlayAuto.Color = Color.Red;
                    m_CalOverlayAuto.Location = new Point(xCentre, yCentre);
                }
                // Redraws after every radius so the search shows on screen as it runs; this call
                // is made from the worker thread.
                _mainForm.Display.Invalidate();
                r += radiusStep;
            }

            if (m_MetricCalibrator.FinalBestCircle.Q == 0)
            {
                return noCircle;
            }

            // Example: a coarse radius of 60 gives 57 and 63, so the fine pass tries radii 57 to
            // 62, since the upper bound is excluded.
            var lowRadius = (int) (m_MetricCalibrator.FinalBestCircle.Radius*0.95);
            var highRadius = (int) (m_MetricCalibrator.FinalBestCircle.Radius*1.05);
            var xStart = m_MetricCalibrator.FinalBestCircle.X;
            var yStart = m_MetricCalibrator.FinalBestCircle.Y;

            for (int radius = lowRadius; radius < highRadius; radius++)
            {
                // The fine search window reaches 10 px either side of the coarse centre on each
                // axis.
                if (m_MetricCalibrator.FindCircleFine(radius, (xStart - 10), (xStart + 10), (yStart - 10), (yStart + 10)))
                {
                    // Using >= here, where the coarse pass uses >, lets a fine match of equal
                    // quality replace the coarse one, so the refined centre and radius are
                    // preferred.
                    if (m_MetricCalibrator.BestCircle.Q >= m_MetricCalibrator.FinalBestCircle.Q)
                    {
                        m_MetricCalibrator.FinalBestCircle = m_MetricCalibrator.BestCircle;
                        m_CalOverlayAutoBest.R = m_MetricCalibrator.FinalBestCircle.Radius;
                        m_CalOverlayAutoBest.Color = Color.LightGreen;
                        m_CalOverlayAutoBest.Location = new Point(m_MetricCalibrator.FinalBestCircle.X,
                                                                  m_MetricCalibrator.FinalBestCircle.Y);
                        _mainForm.Display.Invalidate();
                    }
                }
            }
            // The radius comes from the fine pass if it matched at least as well as the coarse
            // pass, otherwise from the coarse pass.
            return (float) m_MetricCalibrator.FinalBestCircle.Radius;
        }

        /// <summary>
        /// Assigning stored settings to the controls raises their changed handlers wherever the
        /// value differs, so loading can save settings and move the zoom. The display is then
        /// switched to the raw image buffers with live updates on, and the lens goes to MinZoom.
        /// </summary>
        private void FormAutoCalibrate_Load(object sender, EventArgs e)
        {
            cbCalibrationMode.SelectedIndex = (int)Imager.CurrentCalibrationMode;
            nudTargetSize.Value = Imager.TargetDiameter;
            nudMinZoom.Value = Imager.MinZoom;
            nudMaxZoom.Value = Imager.MaxZoom;
            // Clamped to the control's minimum of 4, since assigning a smaller stored count would
            // throw.
            nudCalibrationSteps.Value = Math.Max(nudCalibrationSteps.Minimum, Imager.CalibrationSteps);
            // Remembers whether the display was live before this dialog forced it on, so both
            // calibration threads can restore the annotated buffers afterward.
            wasLive = _mainForm.IsUpdateDisplayOn;
            _mainForm.Display.LockImage();
            _mainForm.Display.SetBuffer(1, _mainForm.m_ImgDisp[1].m_Bitmap);
            _mainForm.Display.SetBuffer(0, _mainForm.m_ImgDisp[0].m_Bitmap);
            _mainForm.Display.ReleaseImage();
            _mainForm.IsUpdateDisplayOn = true;
            SetZoom(Imager.MinZoom);
        }

        private void nudMinZoom_ValueChanged(object sender, EventArgs e)
        {
            var zoom = (int) nudMinZoom.Value;
            // Keeps Min below Max. Setting Value here raises this event again with the corrected
            // value, and both calls store the corrected zoom.
            if (zoom >= nudMaxZoom.Value)
                zoom = (int)(nudMinZoom.Value = nudMaxZoom.Value - 1);
            // Each change also moves the lens, so the user sees the new end of the range.
            Imager.MinZoom = zoom;
            Imager.Save();
            SetZoom(zoom);
        }

        private void nudMaxZoom_ValueChanged(object sender, EventArgs e)
        {
            var zoom = (int) nudMaxZoom.Value;
            // Keeps Max above Min. The corrected Value raises this event again, and both calls
            // store the corrected zoom.
            if (zoom <= nudMinZoom.Value)
                zoom = (int)(nudMaxZoom.Value = nudMinZoom.Value + 1);
            Imager.MaxZoom = zoom;
            Imager.Save();
            SetZoom(zoom);
        }

        private void nudCalibrationSteps_ValueChanged(object sender, EventArgs e)
        {
            // Both worker loops read CalibrationSteps and MinZoom on every pass. A change made
            // during a run therefore alters its step count and positions, while zoomDelta keeps
            // its value from Start.
            Imager.CalibrationSteps = (int) nudCalibrationSteps.Value;
            Imager.Save();
        }

        private void nudTargetSize_ValueChanged(object sender, EventArgs e)
        {
            Imager.TargetDiameter = (int) nudTargetSize.Value;
            Imager.Save();
        }

        /// <summary>
        /// The In and Out buttons zoom continuously: MouseDown starts the motion and MouseUp sends
        /// the stop command. Both buttons are disabled during a run, so they cannot compete with
        /// SetZoom.
        /// </summary>
        private void btnOut_MouseUp(object sender, MouseEventArgs e)
        {
           _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
        }

        private void btnOut_MouseDown(object sender, MouseEventArgs e)
        {
           _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_DECREASE_START, 1);
        }

        private void btnIn_MouseUp(object sender, MouseEventArgs e)
        {
           _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_STOP, 1);
        }

        private void btnIn_MouseDown(object sender, MouseEventArgs e)
        {
           _camera.SetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_INCREASE_START, 1);
        }

        /// <summary>
        /// Reads the lens's current absolute zoom and passes it through nudMinZoom, so that
        /// control's changed handler checks it against Max, saves it and moves to it. A reading
        /// above the control's maximum of 16384 would be rejected with an exception.
        /// </summary>
        private void btnMinSet_Click(object sender, EventArgs e)
        {
            int zoom = 0;
           _camera.GetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref zoom );
            nudMinZoom.Value = zoom;
        }

        /// <summary>
        /// Same as the minimum button, but the reading goes through nudMaxZoom and its ordering
        /// check.
        /// </summary>
        private void BtnSetMax_Click(object sender, EventArgs e)
        {
            int zoom = 0;
           _camera.GetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref zoom);
            nudMaxZoom.Value = zoom;
        }

        private void cbCalibrationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to CalibrationModes, so the order of the combo
            // items, Automatic then Manual, must match the enum's numeric values.
            Imager.CurrentCalibrationMode = (TheImager.CalibrationModes) cbCalibrationMode.SelectedIndex;
            // The target diameter is used only by the automatic circle measurement; manual runs
            // take their lengths from the dialog.
            nudTargetSize.Enabled = Imager.CurrentCalibrationMode == TheImager.CalibrationModes.Automatic;

        }
        /// <summary>
        /// Close is disabled while a run is active, so the form cannot close while a worker is
        /// still using its controls.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutoCalibrate));
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudTargetSize = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudMinZoom = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudMaxZoom = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.nudCalibrationSteps = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.btnIn = new System.Windows.Forms.Button();
            this.btnOut = new System.Windows.Forms.Button();
            this.btnMinSet = new System.Windows.Forms.Button();
            this.BtnSetMax = new System.Windows.Forms.Button();
            this.cbCalibrationMode = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationSteps)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(236, 197);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(94, 40);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(284, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Place calibration target in front of camera and press \"Start\"";
            // 
            // btnStartStop
            // 
            this.btnStartStop.BackColor = System.Drawing.Color.LimeGreen;
            this.btnStartStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStartStop.Location = new System.Drawing.Point(453, 155);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(100, 45);
            this.btnStartStop.TabIndex = 2;
            this.btnStartStop.Text = "Start";
            this.btnStartStop.UseVisualStyleBackColor = false;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(18, 168);
            this.progressBar1.Maximum = 16384;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(429, 23);
            this.progressBar1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 131);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Target Diameter";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(230, 131);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "mm";
            // 
            // nudTargetSize
            // 
            this.nudTargetSize.Location = new System.Drawing.Point(104, 129);
            this.nudTargetSize.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.nudTargetSize.Name = "nudTargetSize";
            this.nudTargetSize.Size = new System.Drawing.Size(120, 20);
            this.nudTargetSize.TabIndex = 6;
            this.nudTargetSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTargetSize.ValueChanged += new System.EventHandler(this.nudTargetSize_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Zoom Range";
            // 
            // nudMinZoom
            // 
            this.nudMinZoom.Location = new System.Drawing.Point(69, 75);
            this.nudMinZoom.Maximum = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            this.nudMinZoom.Name = "nudMinZoom";
            this.nudMinZoom.Size = new System.Drawing.Size(59, 20);
            this.nudMinZoom.TabIndex = 9;
            this.nudMinZoom.ValueChanged += new System.EventHandler(this.nudMinZoom_ValueChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 78);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Minimum";
            // 
            // nudMaxZoom
            // 
            this.nudMaxZoom.Location = new System.Drawing.Point(273, 75);
            this.nudMaxZoom.Maximum = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            this.nudMaxZoom.Name = "nudMaxZoom";
            this.nudMaxZoom.Size = new System.Drawing.Size(59, 20);
            this.nudMaxZoom.TabIndex = 11;
            this.nudMaxZoom.Value = new decimal(new int[] {
            16384,
            0,
            0,
            0});
            this.nudMaxZoom.ValueChanged += new System.EventHandler(this.nudMaxZoom_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(216, 78);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Maximum";
            // 
            // nudCalibrationSteps
            // 
            this.nudCalibrationSteps.Location = new System.Drawing.Point(69, 101);
            this.nudCalibrationSteps.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudCalibrationSteps.Name = "nudCalibrationSteps";
            this.nudCalibrationSteps.Size = new System.Drawing.Size(59, 20);
            this.nudCalibrationSteps.TabIndex = 13;
            this.nudCalibrationSteps.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCalibrationSteps.ValueChanged += new System.EventHandler(this.nudCalibrationSteps_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(29, 105);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Steps";
            // 
            // btnIn
            // 
            this.btnIn.Image = ((System.Drawing.Image)(resources.GetObject("btnIn.Image")));
            this.btnIn.Location = new System.Drawing.Point(482, 68);
            this.btnIn.Name = "btnIn";
            this.btnIn.Size = new System.Drawing.Size(63, 53);
            this.btnIn.TabIndex = 24;
            this.btnIn.UseVisualStyleBackColor = true;
            this.btnIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnIn_MouseDown);
            this.btnIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnIn_MouseUp);
            // 
            // btnOut
            // 
            this.btnOut.Image = ((System.Drawing.Image)(resources.GetObject("btnOut.Image")));
            this.btnOut.Location = new System.Drawing.Point(413, 68);
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(63, 53);
            this.btnOut.TabIndex = 23;
            this.btnOut.UseVisualStyleBackColor = true;
            this.btnOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnOut_MouseDown);
            this.btnOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnOut_MouseUp);
            // 
            // btnMinSet
            // 
            this.btnMinSet.Location = new System.Drawing.Point(134, 74);
            this.btnMinSet.Name = "btnMinSet";
            this.btnMinSet.Size = new System.Drawing.Size(52, 22);
            this.btnMinSet.TabIndex = 25;
            this.btnMinSet.Text = "Set";
            this.btnMinSet.UseVisualStyleBackColor = true;
            this.btnMinSet.Click += new System.EventHandler(this.btnMinSet_Click);
            // 
            // BtnSetMax
            // 
            this.BtnSetMax.Location = new System.Drawing.Point(338, 74);
            this.BtnSetMax.Name = "BtnSetMax";
            this.BtnSetMax.Size = new System.Drawing.Size(52, 22);
            this.BtnSetMax.TabIndex = 26;
            this.BtnSetMax.Text = "Set";
            this.BtnSetMax.UseVisualStyleBackColor = true;
            this.BtnSetMax.Click += new System.EventHandler(this.BtnSetMax_Click);
            // 
            // cbCalibrationMode
            // 
            this.cbCalibrationMode.FormattingEnabled = true;
            this.cbCalibrationMode.Items.AddRange(new object[] {
            "Automatic",
            "Manual"});
            this.cbCalibrationMode.Location = new System.Drawing.Point(123, 6);
            this.cbCalibrationMode.Name = "cbCalibrationMode";
            this.cbCalibrationMode.Size = new System.Drawing.Size(121, 21);
            this.cbCalibrationMode.TabIndex = 27;
            this.cbCalibrationMode.SelectedIndexChanged += new System.EventHandler(this.cbCalibrationMode_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(15, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(102, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Calibration Mode";
            // 
            // FormAutoCalibrate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 250);
            this.ControlBox = false;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbCalibrationMode);
            this.Controls.Add(this.BtnSetMax);
            this.Controls.Add(this.btnMinSet);
            this.Controls.Add(this.btnIn);
            this.Controls.Add(this.btnOut);
            this.Controls.Add(this.nudCalibrationSteps);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudMaxZoom);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudMinZoom);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudTargetSize);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormAutoCalibrate";
            this.Text = "Auto Calibrate";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormAutoCalibrate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudTargetSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCalibrationSteps)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudTargetSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudMinZoom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudMaxZoom;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudCalibrationSteps;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnIn;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Button btnMinSet;
        private System.Windows.Forms.Button BtnSetMax;
        private System.Windows.Forms.ComboBox cbCalibrationMode;
        private System.Windows.Forms.Label label8;
    }
}
