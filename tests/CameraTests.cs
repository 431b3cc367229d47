/*
 * Drives the whole program through AppDriver against the number of cameras given in
 * VXCAPTURE_CAMERAS. It checks the live display, camera selection and the no-camera prompts, the
 * brightness, focus and zoom controls, and zoom steps read from calibration points. Run writes
 * configuration.xml and Calibration.step into the settings folder before starting, then hands the
 * program flow steps that look at or act on the MainForm; steps that wait return false until their
 * condition holds. TheImager is shared between tests, so Run puts back the properties a settings
 * file can change. One test uses two CaptureManager objects directly, without the program.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Capture.Model;
using Xunit;
using P = ZENNERIO.CaptureDevice.VXCAMPARAM;

namespace Capture.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// These are the TheImager properties that the settings strings in this class set; Run
        /// saves and restores each one by reflection.
        /// </summary>
        private static readonly string[] Touched = { "MonoMode", "MirrorY", "MinZoom", "MaxZoom", "DefaultZoom", "ExposureIncrementSize" };

        // Starts the program with `cameras` cameras, these configuration.xml properties ("Name=Value ...") and
        // calibration points ("zoom,scale" lines). TheImager is one shared instance: what the file set is put back.
        private static void Run(string cameras, string settings, string steps, params Func<MainForm, bool>[] flow)
        {
            // The values are read before the program starts, so finally restores what was there
            // before any settings file was loaded.
            object[] kept = Touched.Select(n => typeof(TheImager).GetProperty(n).GetValue(TheImager.Instance)).ToArray();
            try
            {
                using (AppDriver app = new AppDriver())
                {
                    // A null value, as most tests pass, removes the variable.
                    Environment.SetEnvironmentVariable("VXCAPTURE_CAMERAS", cameras);
                    // Each space-separated Name=Value becomes one Property element, so "MonoMode=1
                    // MirrorY=True" gives <Imager><Property Name="MonoMode" Value="1" /><Property
                    // Name="MirrorY" Value="True" /></Imager>.
                    if (settings != null)
                        File.WriteAllText(Path.Combine(AppDriver.SettingsFolder, "configuration.xml"), "<Imager>" + string.Concat(settings.Split(' ').Select(s =>
                            "<Property Name=\"" + s.Split('=')[0] + "\" Value=\"" + s.Split('=')[1] + "\" />")) + "</Imager>");
                    // Each line is one zoom,scale calibration point; with null, no file is written
                    // here.
                    if (steps != null)
                        File.WriteAllText(Path.Combine(AppDriver.SettingsFolder, "Calibration.step"), steps);
                    app.Run(false, false, flow);
                }
            }
            finally
            {
                // This runs even when a step's assertion fails, so later tests see TheImager as it
                // was.
                for (int i = 0; i < Touched.Length; i++)
                    typeof(TheImager).GetProperty(Touched[i]).SetValue(TheImager.Instance, kept[i]);
            }
        }

        private static bool Live(MainForm form)
        {
            // Live means a camera is connected and the display is being updated; steps that need
            // frames or camera parameters wait on it.
            return form.Camera != null && form.IsUpdateDisplayOn;
        }

        private static int Param(MainForm form, P id)
        {
            // The result of GetCamParameter is ignored, so -1 is returned whenever the call does
            // not write value.
            int value = -1;
            form.Camera.GetCamParameter(id, ref value);
            return value;
        }

        private static void Mouse(MainForm form, string button, bool down)
        {
            // This calls the button's protected OnMouseDown or OnMouseUp as a left press at (5,
            // 5), so a zoom button can be held across steps and released later.
            AppDriver.Call(AppDriver.Find<Button>(form, button), down ? "OnMouseDown" : "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        private static void Key(MainForm form, Keys keys, bool down = true)
        {
            // The keys go to the form's OnKeyDown or OnKeyUp. A release can pass only the key, as
            // Keys.E, without the modifier.
            AppDriver.Call(form, down ? "OnKeyDown" : "OnKeyUp", new KeyEventArgs(keys));
        }

        // The first dark pixel of a row of the shown frame: the sliding square of the camera's bottom rows.
        private static int DarkAt(MainForm form, int y)
        {
            Bitmap shown = (Bitmap)form.Display.Image;
            // A pixel counts as dark when its red is below 60; DefaultIfEmpty turns a row with no
            // dark pixel into -1.
            return Enumerable.Range(0, shown.Width).Where(x => shown.GetPixel(x, y).R < 60).DefaultIfEmpty(-1).First();
        }

        [Fact]
        public void LiveView_GreyAndMirroredFramesChangeOnTheDisplay_WithConnectionAndResolutionInTheStatusBar()
        {
            int square = -1;
            // The first step waits for a 640x480 frame with the square on row 24 and a Connected
            // status, and keeps the square's x. The second step waits until the square has moved,
            // which shows that new frames reach the display.
            Run(null, "MonoMode=1 MirrorY=True", null,
                form => AppDriver.Field<ToolStripStatusLabel>(form, "lblStatusResolution").Text == "640x480" && (square = DarkAt(form, 24)) >= 0
                    && AppDriver.Field<ToolStripStatusLabel>(form, "StatusStripLabel").Text == "Connected",
                form => DarkAt(form, 24) >= 0 && DarkAt(form, 24) != square,
                form =>
                {
                    Color pixel = ((Bitmap)form.Display.Image).GetPixel(5, 5);
                    // MonoMode=1 gives grey frames, with R = G = B.
                    Assert.True(pixel.R == pixel.G && pixel.G == pixel.B);
                    // With MirrorY the camera's bottom rows appear at the top, so row 455 has no
                    // square.
                    Assert.Equal(-1, DarkAt(form, 455));
                    StatusStrip status = AppDriver.Find<StatusStrip>(form, "statusStrip1");
                    Assert.False(AppDriver.Field<ToolStripStatusLabel>(form, "lblStatusFPS").Visible);
                    // The status strip lies clear of the annotation tool strip and inside its
                    // parent, and neither the FPS label nor the progress window is showing.
                    Assert.False(status.Bounds.IntersectsWith(AppDriver.Find<ToolStrip>(form, "toolStripAnnotationOptions").Bounds));
                    Assert.True(status.Bottom <= status.Parent.Height);
                    Assert.False(AppDriver.Field<FormProgress>(form, "FP").Visible);
                    return true;
                });
        }

        [Fact]
        public void TwoCameras_TheSelectorShowsOverTheProgressWindow_AndTheChosenCameraConnects()
        {
            bool progressShown = false;
            // The handler is registered before Run and runs once the selector opens; it records
            // whether the progress window is visible beneath it.
            AppDriver.OnForm<FormCamSelector>(selector =>
            {
                progressShown = Application.OpenForms.OfType<FormProgress>().Any(f => f.Visible);
                Button second = AppDriver.Find<Button>(selector, "btnCamera2");
                // The click is posted rather than made, so it runs from the selector's message
                // loop after this handler returns.
                selector.BeginInvoke(new MethodInvoker(second.PerformClick));
            });
            // With two cameras the selector is shown, and choosing its second button connects the
            // camera whose ID is 1.
            Run("2", null, null, form => Live(form) && form.Camera.m_CamInfo.vxCamInfo.dwCameraID == 1);
            Assert.True(progressShown);
        }

        [Fact]
        public void NoCamera_TheRetryPromptConnectsOnceACameraIsThere()
        {
            // Before answering Retry the handler sets one camera, so the retry finds it and the
            // program goes live with btnIn enabled.
            AppDriver.OnMessageBox("No camera detected!", "Retry", text => Environment.SetEnvironmentVariable("VXCAPTURE_CAMERAS", "1"));
            Run("0", null, null, form => Live(form) && AppDriver.Find<Button>(form, "btnIn").Enabled);
        }

        [Fact]
        public void NoCamera_Cancel_LeavesTheCameraControlsOff()
        {
            AppDriver.OnMessageBox("No camera detected!", "Cancel");
            Run("0", null, null, form =>
            {
                // The step waits until the progress window has closed and the status has left No
                // Image, then checks the state that Cancel leaves.
                if (AppDriver.Field<FormProgress>(form, "FP").Visible || AppDriver.Field<ToolStripStatusLabel>(form, "StatusStripLabel").Text == "No Image")
                    return false;
                Assert.Null(form.Camera);
                Assert.False(AppDriver.Find<Button>(form, "btnIn").Enabled);
                Assert.Equal("Unable to connect to camera", AppDriver.Field<ToolStripStatusLabel>(form, "StatusStripLabel").Text);
                return true;
            });
        }

        [Fact]
        public void ACameraInUse_LeavesTheSecondManagerUnconnected_AndAParameterTheDriverRefusesGivesFalse()
        {
            // Two managers compete for camera 0. While the first holds it, the second fails to
            // connect and stays unconnected.
            ZENNERIO.CaptureManager first = new ZENNERIO.CaptureManager(), second = new ZENNERIO.CaptureManager();
            try
            {
                Assert.True(first.ConnectToCamera(0));
                Assert.False(second.ConnectToCamera(0));
                Assert.False(second.IsConnected());

                int value = 5;
                // The driver refuses reading VXCP_ZOOM_STOP and setting VXCP_SENSOR_GAIN, and both
                // calls return false, whereas an absolute zoom of 100 is set and read back.
                Assert.False(first.Device(0).GetCamParameter(P.VXCP_ZOOM_STOP, ref value));
                Assert.False(first.Device(0).SetCamParameter(P.VXCP_SENSOR_GAIN, 1));
                Assert.True(first.Device(0).SetCamParameter(P.VXCP_ZOOM_SET_ABSOLUTE, 100));
                Assert.True(first.Device(0).GetCamParameter(P.VXCP_ZOOM_SET_ABSOLUTE, ref value) && value == 100);
            }
            finally
            {
                // Both managers are disconnected even after a failed assertion, which ends the
                // first one's hold on camera 0.
                first.DisconnectAll();
                second.DisconnectAll();
            }
        }

        [Fact]
        public void CameraControls_MoveTheCamerasBrightnessZoomAndFocus()
        {
            // DefaultZoom 3000 is applied once the camera is live, and ExposureIncrementSize 2
            // sets the step of the brightness buttons.
            Run(null, "MinZoom=0 MaxZoom=16384 DefaultZoom=3000 ExposureIncrementSize=2", null,
                form =>
                {
                    if (!Live(form))
                        return false;
                    Assert.Equal(3000, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                    form.Camera.SetCamParameter(P.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR, 7);
                    AppDriver.Find<Button>(form, "btnBrightnessUp").PerformClick();
                    // From 7, one press up gives 7 + 2 = 9, and two presses down give 9 - 2 - 2 =
                    // 5.
                    Assert.Equal(9, Param(form, P.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR));
                    AppDriver.Find<Button>(form, "btnBrightnessDown").PerformClick();
                    AppDriver.Find<Button>(form, "btnBrightnessDown").PerformClick();
                    Assert.Equal(5, Param(form, P.VXCP_AUTOEXPOSURE_COMP_LEVEL_CUR));
                    AppDriver.Find<CheckBox>(form, "cbAutoBrightness").Checked = true;
                    // Checking auto brightness sets VXCP_AUTOEXPOSURETGT_ACT to 1, and a manual
                    // press on brightness up sets it back to 0.
                    Assert.Equal(1, Param(form, P.VXCP_AUTOEXPOSURETGT_ACT));
                    AppDriver.Find<Button>(form, "btnBrightnessUp").PerformClick();
                    Assert.Equal(0, Param(form, P.VXCP_AUTOEXPOSURETGT_ACT));

                    AppDriver.Find<CheckBox>(form, "cbFocusAuto").Checked = true;
                    Assert.Equal(1, Param(form, P.VXCP_FOCUS_AUTO_ACT));
                    // While autofocus is on, the manual focus button is disabled.
                    Assert.False(AppDriver.Find<Button>(form, "btnFocusPlus").Enabled);
                    AppDriver.Find<CheckBox>(form, "cbFocusAuto").Checked = false;
                    Assert.Equal(0, Param(form, P.VXCP_FOCUS_AUTO_ACT));
                    Assert.True(AppDriver.Find<Button>(form, "btnFocusPlus").Enabled);

                    // btnIn stays held across steps; the next step waits until the zoom has
                    // reached 3512 or more.
                    Mouse(form, "btnIn", true);
                    return true;
                },
                form => Param(form, P.VXCP_ZOOM_SET_ABSOLUTE) >= 3512,
                form =>
                {
                    Mouse(form, "btnIn", false);
                    // Ctrl+E zooms the other way, and the step after waits until the zoom is at or
                    // below 3000.
                    Key(form, Keys.Control | Keys.E);
                    return true;
                },
                form => Param(form, P.VXCP_ZOOM_SET_ABSOLUTE) <= 3000,
                form =>
                {
                    Key(form, Keys.E, false);
                    int stopped = Param(form, P.VXCP_ZOOM_SET_ABSOLUTE);
                    Assert.Equal(stopped, form.m_nCurrentZoom);
                    // After E is released, the zoom and m_nCurrentZoom agree, and 300 ms later the
                    // camera has not moved, so zooming stopped on release.
                    System.Threading.Thread.Sleep(300);
                    Assert.Equal(stopped, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                    // btnZoomDefault returns both the camera and m_nCurrentZoom to DefaultZoom.
                    AppDriver.Find<Button>(form, "btnZoomDefault").PerformClick();
                    Assert.Equal(3000, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                    Assert.Equal(3000, form.m_nCurrentZoom);
                    return true;
                });
        }

        [Fact]
        public void ZoomButtons_StopWithinOneCameraStepPastMaxAndMinZoom_AndAPressPastMaxStartsFromMax()
        {
            // With MinZoom 1000 and MaxZoom 2000, each held button zooms until _zooming turns
            // false.
            Run(null, "MinZoom=1000 MaxZoom=2000 DefaultZoom=1500", null,
                form =>
                {
                    if (!Live(form))
                        return false;
                    Mouse(form, "btnIn", true);
                    return true;
                },
                form => !AppDriver.Field<bool>(form, "_zooming"),
                form =>
                {
                    // Zooming in stops 1 to 256 past MaxZoom, within 2001 to 2256; zooming out
                    // stops the same distance below MinZoom, within 744 to 999.
                    Assert.InRange(Param(form, P.VXCP_ZOOM_SET_ABSOLUTE), 2001, 2256);
                    Mouse(form, "btnIn", false);
                    Mouse(form, "btnOut", true);
                    return true;
                },
                form => !AppDriver.Field<bool>(form, "_zooming"),
                form =>
                {
                    Assert.InRange(Param(form, P.VXCP_ZOOM_SET_ABSOLUTE), 744, 999);
                    Mouse(form, "btnOut", false);
                    // The press starts from 3000, already past MaxZoom, yet still ends within 2001
                    // to 2256, so the zoom goes from MaxZoom rather than from 3000.
                    form.Camera.SetCamParameter(P.VXCP_ZOOM_SET_ABSOLUTE, 3000);
                    Mouse(form, "btnIn", true);
                    return true;
                },
                form => !AppDriver.Field<bool>(form, "_zooming"),
                form =>
                {
                    Assert.InRange(Param(form, P.VXCP_ZOOM_SET_ABSOLUTE), 2001, 2256);
                    Mouse(form, "btnIn", false);
                    return true;
                });
        }

        [Fact]
        public void ZoomSteps_ListTheCalibrationPoints_AndCtrlSAndCtrlDStepThroughThemWithinTheList()
        {
            // The four zoom,scale points become zoom steps numbered 1 to 4 in cbZoomStep.
            Run(null, "MinZoom=0 MaxZoom=16384", "1000,40\n1500,30\n2500,20\n3000,10\n", form =>
            {
                if (!Live(form))
                    return false;
                ComboBox steps = AppDriver.Find<ComboBox>(form, "cbZoomStep");
                Assert.Equal(new[] { "1", "2", "3", "4" }, steps.Items.Cast<string>());
                // Ctrl+D at the start selects the first step, zoom 1000. Four Ctrl+S from there
                // stop at the last index, 3 with zoom 3000, instead of going past it. One more
                // Ctrl+D goes back to 2500, and m_nCurrentZoom follows.
                Key(form, Keys.Control | Keys.D);
                Assert.Equal(0, steps.SelectedIndex);
                Assert.Equal(1000, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                for (int i = 0; i < 4; i++)
                    Key(form, Keys.Control | Keys.S);
                Assert.Equal(3, steps.SelectedIndex);
                Assert.Equal(3000, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                Key(form, Keys.Control | Keys.D);
                Assert.Equal(2500, Param(form, P.VXCP_ZOOM_SET_ABSOLUTE));
                Assert.Equal(2500, form.m_nCurrentZoom);
                return true;
            });
        }
    }
}
