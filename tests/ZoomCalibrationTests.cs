/*
 * Runs the zoom calibration dialog end to end against a live main form, in automatic and manual
 * modes. Each test gives app.Run a series of steps that receive the MainForm and return false
 * while what they wait for has not happened yet. Live waits for the live title, Open sets up the
 * dialog, and later steps click its buttons and wait until Finished. Results are read from the
 * form's calibration points, from the step file in the settings folder and, in one test, from
 * Trace output captured by Lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Capture.Model;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class ZoomCalibrationTests
    {
        static readonly string StepFile = Path.Combine(AppDriver.SettingsFolder, "Calibration.step");

        /// <summary>
        /// The form counts as ready only once its title shows the live view, and the FormClosing
        /// handler is attached at that moment for the form the later steps use.
        /// </summary>
        static bool Live(MainForm form)
        {
            if (form.Text != "Macro Imager - Live")
                return false;
            // The program refuses to close while the dialog is open, as after a failed step: the
            // dialog is closed first.
            form.FormClosing += (s, e) =>
            {
                FormAutoCalibrate dlg = AppDriver.Field<FormAutoCalibrate>(form, "dlg");
                // With no dialog open the handler does nothing; otherwise a second Close is queued
                // with BeginInvoke to run after the dialog has been closed.
                if (dlg != null)
                {
                    dlg.Close();
                    form.BeginInvoke(new Action(form.Close));
                }
            };
            return true;
        }

        // Calibrate opens the dialog (modeless); its controls are set as a user would, min first
        // to 0 so that any new max is accepted.
        static FormAutoCalibrate Open(MainForm form, int mode, int max, int min, int steps)
        {
            AppDriver.Find<Button>(form, "btnCalibrate").PerformClick();
            // Clicking Calibrate returns nothing, so the dialog is read from the form's private
            // dlg field.
            FormAutoCalibrate dlg = AppDriver.Field<FormAutoCalibrate>(form, "dlg");
            AppDriver.Find<ComboBox>(dlg, "cbCalibrationMode").SelectedIndex = mode;
            AppDriver.Find<NumericUpDown>(dlg, "nudTargetSize").Value = 10;
            AppDriver.Find<NumericUpDown>(dlg, "nudMinZoom").Value = 0;
            AppDriver.Find<NumericUpDown>(dlg, "nudMaxZoom").Value = max;
            AppDriver.Find<NumericUpDown>(dlg, "nudMinZoom").Value = min;
            AppDriver.Find<NumericUpDown>(dlg, "nudCalibrationSteps").Value = steps;
            return dlg;
        }

        static void Click(Form dlg, string button)
        {
            AppDriver.Find<Button>(dlg, button).PerformClick();
        }

        // The run is over when Close is enabled again.
        static bool Finished(Form dlg)
        {
            return AppDriver.Find<Button>(dlg, "btnClose").Enabled;
        }

        static List<PointF> Points(MainForm form)
        {
            // Each point holds a zoom in X and the scale at that zoom in Y, as the GetScale check
            // in the manual test shows.
            return form.CurrentCalibration.SourceList;
        }

        // A drag on the display, as the mouse gives it.
        static void Drag(DisplayPanel display, int x1, int x2, int y)
        {
            // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so they are called
            // through reflection. The pointer goes down at x1, then moves and lifts at x2, all on
            // row y, which gives a horizontal stroke of x2 - x1 pixels.
            foreach (var ev in new[] { Tuple.Create("OnMouseDown", x1), Tuple.Create("OnMouseMove", x2), Tuple.Create("OnMouseUp", x2) })
                typeof(Control).GetMethod(ev.Item1, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(display, new object[] { new MouseEventArgs(MouseButtons.Left, 1, ev.Item2, y, 0) });
        }

        /// <summary>
        /// Records each traced line; Write without a newline is ignored so only whole messages are
        /// compared. The list is locked both when it is written and when the test reads it, because
        /// tracing may come from another thread.
        /// </summary>
        sealed class Lines : TraceListener
        {
            public readonly List<string> Seen = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { lock (Seen) Seen.Add(message); }
        }

        [Fact]
        public void Automatic_FindsTheDiscAtEachZoomStep_AbortSavesNothing_AndTheStepListFollows()
        {
            using (AppDriver app = new AppDriver())
            {
                FormAutoCalibrate dlg = null;
                app.Run(true, true,
                    form => Live(form),
                    form =>
                    {
                        dlg = Open(form, 0, 16384, 0, 4);
                        // A minimum at the maximum is kept one below it, and a maximum at the
                        // minimum one above it.
                        AppDriver.Find<NumericUpDown>(dlg, "nudMinZoom").Value = 16384;
                        Assert.Equal(16383, TheImager.Instance.MinZoom);
                        AppDriver.Find<NumericUpDown>(dlg, "nudMaxZoom").Value = 16383;
                        Assert.Equal(16384, TheImager.Instance.MaxZoom);
                        AppDriver.Find<NumericUpDown>(dlg, "nudMinZoom").Value = 0;
                        Click(dlg, "btnStartStop");
                        return true;
                    },
                    form =>
                    {
                        if (AppDriver.Find<Button>(dlg, "btnStartStop").Text != "Abort")
                            return false;
                        Click(dlg, "btnStartStop");
                        return true;
                    },
                    form =>
                    {
                        if (!Finished(dlg))
                            return false;
                        // The aborted run must not have written a step file; the same button then
                        // starts a full run.
                        Assert.False(File.Exists(StepFile));
                        Click(dlg, "btnStartStop");
                        return true;
                    },
                    form =>
                    {
                        if (!Finished(dlg))
                            return false;
                        // 16384 / 3 steps apart, the remainder lost at the top; the stand-in's
                        // disc has a radius of 20 + 160 * zoom / 16384 px and the target is 10 mm.
                        Assert.Equal(new float[] { 0, 5461, 10922, 16383 }, Points(form).Select(p => p.X));
                        foreach (PointF p in Points(form))
                            Assert.InRange(p.Y * 2 * (20 + 160 * p.X / 16384), 9700, 10300);
                        // The step file holds one X,Y line per point, in the same order as the
                        // list.
                        Assert.Equal(Points(form).Select(p => p.X + "," + p.Y), File.ReadAllLines(StepFile));

                        Click(dlg, "btnClose");
                        // After Close the zoom step box lists one entry per point, numbered from
                        // 1.
                        Assert.Equal(new[] { "1", "2", "3", "4" }, AppDriver.Find<ComboBox>(form, "cbZoomStep").Items.Cast<string>());
                        Assert.True(form.IsUpdateDisplayOn);
                        int zoom = -1;
                        form.Camera.GetCamParameter(CaptureDevice.VXCAMPARAM.VXCP_ZOOM_SET_ABSOLUTE, ref zoom);
                        // The camera's absolute zoom is read back and must equal the zoom the form
                        // holds as current.
                        Assert.Equal(form.m_nCurrentZoom, zoom);
                        return true;
                    });
            }
        }

        [Fact]
        public void Manual_TakesTheEnteredLengthOfALineAtEachStep_RedrawStaysAtTheZoom_AndAllIsBackAfterARestart()
        {
            using (AppDriver app = new AppDriver())
            {
                FormAutoCalibrate dlg = null;
                // Holds the length of every line finished on the display, in drawing order,
                // including the retried one.
                List<double> drawn = new List<double>();
                // The first line is redrawn; then 10, 8, 8, 6 and 5 mm over lines of one length:
                // the manual mode keeps a point whose scale does not shrink.
                object[] answers = { "btnRetry", 10m, 8m, 8m, 6m, 5m };
                var steps = new List<Func<MainForm, bool>>
                {
                    form => Live(form),
                    form =>
                    {
                        dlg = Open(form, 1, 2000, 1000, 5);
                        // Setting the steps in the dialog is already written to configuration.xml
                        // before the run starts.
                        Assert.Contains("<Property Name=\"CalibrationSteps\" Value=\"5\" />", File.ReadAllText(Path.Combine(AppDriver.SettingsFolder, "configuration.xml")));
                        form.Display.OverlayDragComplete += o => drawn.Add(((OverlayLine)o).GetLength());
                        Click(dlg, "btnStartStop");
                        return true;
                    }
                };
                // One step per answer: each waits for the line mode, registers the reply for the
                // length dialog, then draws the same 100 pixel stroke.
                foreach (object answer in answers)
                    steps.Add(form =>
                    {
                        // The worker sets the line mode when it waits for a line; it is reset
                        // after each one so the next wait shows.
                        if (form._AnnotationType != ANNOTATIONTYPE.CALIBRATIONLINE)
                            return false;
                        AppDriver.OnForm<FormEnterCalibrationLength>(d =>
                        {
                            if (answer is decimal)
                                AppDriver.Find<NumericUpDown>(d, "nudLength").Value = (decimal)answer;
                            Click(d, answer is decimal ? "btnOK" : "btnRetry");
                        });
                        Drag(form.Display, 50, 150, 100);
                        form._AnnotationType = ANNOTATIONTYPE.NONE;
                        return true;
                    });
                List<PointF> built = null;
                steps.Add(form =>
                {
                    if (!Finished(dlg))
                        return false;
                    built = Points(form).ToList();
                    // Worked: (2000 - 1000) / 4 gives 250, so the five steps are at 1000, 1250,
                    // 1500, 1750 and 2000.
                    Assert.Equal(new float[] { 1000, 1250, 1500, 1750, 2000 }, built.Select(p => p.X));
                    // drawn[0] is the retried line, so the answer for point i pairs with drawn[i +
                    // 1]. Each scale is the entered millimetres times 1000 over the line length.
                    Assert.Equal(new[] { 10, 8, 8, 6, 5 }.Select((mm, i) => mm * 1000f / (float)drawn[i + 1]), built.Select(p => p.Y));
                    Click(dlg, "btnClose");
                    return true;
                });
                app.Run(true, true, steps.ToArray());

                // These values are changed between the runs, so the next checks show that they
                // were reloaded at the restart and not left over in memory.
                TheImager.Instance.MinZoom = 0;
                TheImager.Instance.CalibrationSteps = 10;
                TheImager.Instance.CurrentCalibrationMode = TheImager.CalibrationModes.Automatic;
                app.Run(true, true,
                    form => Live(form),
                    form =>
                    {
                        // Saved as text to float precision.
                        Assert.Equal(built.Select(p => p.ToString()), Points(form).Select(p => p.ToString()));
                        Assert.Equal(1000, TheImager.Instance.MinZoom);
                        Assert.Equal(5, TheImager.Instance.CalibrationSteps);
                        Assert.Equal(TheImager.CalibrationModes.Manual, TheImager.Instance.CurrentCalibrationMode);
                        // Choosing the second zoom step moves to 1250, and the scale there must
                        // equal the second point's Y.
                        AppDriver.Find<ComboBox>(form, "cbZoomStep").SelectedIndex = 1;
                        Assert.Equal(1250, form.m_nCurrentZoom);
                        Assert.Equal(Points(form)[1].Y, form.CurrentCalibration.GetScale(form.m_nCurrentZoom));
                        return true;
                    });
            }
        }

        [Fact]
        public void Automatic_StepsAreSpacedByWholeZoomUnits_AndOnlyAShrinkingScaleIsKept()
        {
            Lines trace = new Lines();
            Trace.Listeners.Add(trace);
            try
            {
                using (AppDriver app = new AppDriver())
                {
                    FormAutoCalibrate dlg = null;
                    app.Run(true, true,
                        form => Live(form),
                        form =>
                        {
                            // Half a pixel of radius per step: neighbouring steps often read the
                            // same whole radius.
                            dlg = Open(form, 0, 460, 0, 10);
                            // Trace output from setting up the dialog is cleared, so only the
                            // run's own messages are counted.
                            lock (trace.Seen) trace.Seen.Clear();
                            Click(dlg, "btnStartStop");
                            return true;
                        },
                        form =>
                        {
                            if (!Finished(dlg))
                                return false;
                            List<string> seen;
                            lock (trace.Seen) seen = trace.Seen.ToList();
                            // 460 / 9 gives 51 apart, so the last step is at 459 (the first
                            // SetZoom is the Start button's own).
                            int[] zooms = Enumerable.Range(0, 10).Select(i => i * 51).ToArray();
                            Assert.Equal(new[] { 0 }.Concat(zooms).Select(z => "AutoCalibrate.SetZoom " + z), seen.Where(s => s.StartsWith("AutoCalibrate.SetZoom")));
                            // Each line starting with "Radius = " gives the radius found at one
                            // step, in order, and the text after those nine characters is parsed
                            // as a float.
                            float[] radii = seen.Where(s => s.StartsWith("Radius = ")).Select(s => float.Parse(s.Substring(9))).ToArray();
                            List<PointF> kept = new List<PointF>();
                            // Recomputes the expected list. A step is kept only if a radius was
                            // found (not -1) and its size, 10000 over the diameter, is below the
                            // last kept one. Where neighbouring steps read the same whole radius
                            // the size does not shrink, so the later step is dropped.
                            for (int i = 0; i < 10; i++)
                            {
                                float size = 10000 / (radii[i] * 2);
                                if (radii[i] != -1 && (kept.Count == 0 || size < kept[kept.Count - 1].Y))
                                    kept.Add(new PointF(zooms[i], size));
                            }
                            // A count between 4 and 9 shows that some steps were dropped but not
                            // all of them.
                            Assert.InRange(kept.Count, 4, 9);
                            Assert.Equal(kept, Points(form));
                            Click(dlg, "btnClose");
                            return true;
                        });
                }
            }
            finally
            {
                // Trace.Listeners is global to the process, so the listener is removed even if the
                // run fails.
                Trace.Listeners.Remove(trace);
            }
        }
    }
}
