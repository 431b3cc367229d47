/*
 * End-to-end tests that drive the real MainForm through AppDriver, change a setting in one run and
 * check it in the next. Restart clears TheImager's cached singleton through reflection, so the
 * next access builds a fresh instance. The constructor and Dispose both call Restart, so no test
 * sees another test's state. Up is the readiness condition passed to the runs. OnBox answers a
 * message box asynchronously, which is why it is registered before the action that raises the box.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class KeptSettingsTests : IDisposable
    {
        public KeptSettingsTests()
        {
            Restart();
        }

        public void Dispose()
        {
            Restart();
        }

        /// <summary>A new process: TheImager is made again and reads configuration.xml.</summary>
        private static void Restart()
        {
            // Reflection is needed because _instance is private. Both binding flags are required
            // to find a non-public static field.
            typeof(TheImager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Start-up is over: the camera is connected and its progress form gone.</summary>
        private static bool Up(MainForm form)
        {
            // The null-conditional compared with true means a form whose capture manager is not
            // yet created counts as not up, instead of throwing.
            return AppDriver.Field<ZENNERIO.CaptureManager>(form, "m_CapMngr")?.IsConnected() == true && !AppDriver.Field<FormProgress>(form, "FP").Visible;
        }

        /// <summary>
        /// Answers Mono's message box holding the text (it paints msgbox_text itself) with its
        /// first button, half a second later, as a user reading it would.
        /// </summary>
        private static void OnBox(string textPart, Action<string> seen = null)
        {
            // Registers a handler for the next matching form. The box is recognised by its type
            // name and by its text, which is read through the private msgbox_text field.
            AppDriver.OnForm<Form>(box =>
            {
                // The callback gets the full box text, so a test can pull details such as a file
                // path out of it.
                if (seen != null)
                    seen(AppDriver.Field<string>(box, "msgbox_text"));
                // A Windows Forms timer ticks on the UI thread, so the click runs there after the
                // box has shown. Disposing the timer in its first tick makes it fire only once.
                Timer read = new Timer { Interval = 500 };
                read.Tick += (s, e) => { read.Dispose(); box.Controls.OfType<Button>().First().PerformClick(); };
                read.Start();
            }, f => f.GetType().Name == "MessageBoxForm" && AppDriver.Field<string>(f, "msgbox_text").Contains(textPart));
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Flattens the control tree depth first, with each parent before its children, so that
            // controls nested inside a dialog's containers can be searched.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void CtrlShiftD_NextStartWritesTheEventLog_WithStartUpAndCameraLines()
        {
            using (AppDriver app = new AppDriver())
            {
                // The first run does nothing and returns false until Up holds. It then arranges
                // for the confirmation box to be acknowledged and sends Ctrl+Shift+D through
                // ProcessCmdKey.
                app.Run(false, false, form =>
                {
                    if (!Up(form))
                        return false;
                    OnBox("Diagnostics enabled");
                    AppDriver.Call(form, "ProcessCmdKey", new Message(), Keys.Control | Keys.Shift | Keys.D);
                    return true;
                });
                // The setting must carry over into a fresh singleton, so the second run starts
                // only after Restart.
                Restart();
                string log = null;
                // The box text names the log file after "in:". The regex captures the run of
                // non-space characters ending in .txt, and log stays null if no box appears.
                OnBox("Started Diagnotics Logger", text => log = Regex.Match(text, @"in:(\S+\.txt)").Groups[1].Value);
                try
                {
                    app.Run(false, false, Up);
                    // The log is expected under the common application data folder. After the run
                    // it must hold the start-up line, the camera line and the closing marker.
                    Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), log);
                    string text = File.ReadAllText(log);
                    Assert.Contains("INFO:Creating Capture Manager...", text);
                    Assert.Contains("INFO:Connected to camera ok.", text);
                    Assert.Contains("CLOSED LOG", text);
                }
                finally
                {
                    // Covers both a box that never appeared (null) and text without a match (empty
                    // group value), so Delete is only given a real path.
                    if (!string.IsNullOrEmpty(log))
                        File.Delete(log);
                }
            }
        }

        [Fact]
        public void RightClickOnCalibrate_PicksTheRecordingApplication_KeptInConfiguration()
        {
            using (AppDriver app = new AppDriver())
            {
                // An empty file stands in as the recorder. Only its path is compared after the
                // restart.
                string recorder = Path.Combine(app.Folder, "Recorder.exe");
                File.WriteAllText(recorder, "");
                app.Run(false, true, form =>
                {
                    if (!Up(form))
                        return false;
                    // Registered before the click, so the handler is in place when the dialog
                    // opens. It types the path into the editable combo box and presses Open,
                    // removing the & mnemonic marker from the button text before comparing.
                    AppDriver.OnForm<Form>(dialog =>
                    {
                        All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = recorder;
                        All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                    }, f => f.Text.StartsWith("Choose Recording Application"));
                    Button calibrate = AppDriver.Find<Button>(form, "btnCalibrate");
                    // OnMouseUp is protected, so it is invoked through reflection with a
                    // right-button event. That event is what opens the picker dialog above.
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(calibrate, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
                    return true;
                });
                Restart();
                // Load reads the stored configuration into the new singleton, where the chosen
                // path must reappear.
                TheImager.Instance.Load();
                Assert.Equal(recorder, TheImager.Instance.RecordingApp);
            }
        }

        [Fact]
        public void OnClose_AnnotationChoicesQualityMirrorAndRecentText_ComeBackAtTheNextStart()
        {
            using (AppDriver app = new AppDriver())
            {
                // Changes each kept setting away from its default: three combo indices, bold on,
                // bilinear interpolation, the horizontal mirror, and one recent annotation text
                // added through the button's handler.
                app.Run(true, false, form =>
                {
                    if (!Up(form))
                        return false;
                    AppDriver.Field<ToolStripComboBox>(form, "tscomboColour").SelectedIndex = 7;
                    AppDriver.Field<ToolStripComboBox>(form, "tsComboLine").SelectedIndex = 6;
                    AppDriver.Field<ToolStripComboBox>(form, "tscomboFontSize").SelectedIndex = 5;
                    AppDriver.Field<ToolStripButton>(form, "tsbtnFontBold").PerformClick();
                    AppDriver.Field<ToolStripMenuItem>(form, "toolStripMenuItemBilinear").PerformClick();
                    // The mirror flag is set straight on the private field rather than through a
                    // control.
                    form.GetType().GetField("m_bMirrorX", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                    AnnotationControls annotation = AppDriver.Field<AnnotationControls>(form, "_AnnotationCtrl");
                    annotation.AnnotationText = "Lesion edge";
                    AppDriver.Call(annotation, "btnText_Click", annotation.btnText, EventArgs.Empty);
                    return true;
                });
                Restart();
                // The second run starts after Restart and reads the values back. Each assertion
                // pairs with one change made in the first run.
                app.Run(true, false, form =>
                {
                    if (!Up(form))
                        return false;
                    Assert.Equal(7, AppDriver.Field<ToolStripComboBox>(form, "tscomboColour").SelectedIndex);
                    Assert.Equal(6, AppDriver.Field<ToolStripComboBox>(form, "tsComboLine").SelectedIndex);
                    Assert.Equal(5, AppDriver.Field<ToolStripComboBox>(form, "tscomboFontSize").SelectedIndex);
                    Assert.True(AppDriver.Field<ToolStripButton>(form, "tsbtnFontBold").Checked);
                    // Choosing the bilinear menu item must come back as HighQualityBilinear on the
                    // display panel.
                    Assert.Equal(InterpolationMode.HighQualityBilinear, form.displayPanel.InterpolationMode);
                    Assert.True(AppDriver.Field<bool>(form, "m_bMirrorX"));
                    // The recent texts live in the annotation control's private listBoxText, which
                    // must hold exactly the one text entered.
                    ListBox recent = AppDriver.Field<ListBox>(AppDriver.Field<AnnotationControls>(form, "_AnnotationCtrl"), "listBoxText");
                    Assert.Equal(new[] { "Lesion edge" }, recent.Items.Cast<string>());
                    return true;
                });
            }
        }
    }
}
