/*
 * End-to-end session tests that drive MainForm and its dialogs through AppDriver. They cover the
 * settings dialog opened with Ctrl+T, a full session from the start dialog through two saved
 * images to done, and the start dialog's date buttons and number filter. Settings are written into
 * the shared TheImager singleton and stored, so ResetSettings puts fixed values back in each
 * finally block. Dialog handlers are registered with OnForm before the action that opens the
 * dialog. Run is given readiness conditions, each followed by the step to run once it holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Capture.Model;
using Xunit;

namespace Capture.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Presses the named buttons in the given order, which the date buttons depend on.
        /// </summary>
        private static void Click(Form form, params string[] buttons)
        {
            foreach (string name in buttons)
                AppDriver.Find<Button>(form, name).PerformClick();
        }

        // The first quantisation table of a JPEG: all ones at quality 100.
        private static byte[] QuantisationTable(string file)
        {
            // Scans for the first FF DB marker. A file without one ends in an index exception.
            byte[] bytes = File.ReadAllBytes(file);
            int i = 0;
            while (bytes[i] != 0xFF || bytes[i + 1] != 0xDB)
                i++;
            // Skips the two marker bytes, the two-byte length and the precision and table byte,
            // then reads 64 single-byte values, which matches an 8-bit table.
            return bytes.Skip(i + 5).Take(64).ToArray();
        }

        private static void ResetSettings()
        {
            // Fixed values rather than the ones read at start, so later runs see a known state.
            TheImager imager = TheImager.Instance;
            imager.DefaultZoom = 1;
            imager.SavePath = "C:\\";
            imager.SavePathBackup = "C:\\";
            imager.EnableBackupPath = false;
            imager.CreateSpecialityDirectory = false;
            imager.JpgQuality = 80;
        }

        [Fact]
        public void SettingsDialog_CtrlT_OffersTheCurrentZoomAndTheCamera_AndSavesTheSettings()
        {
            using (AppDriver app = new AppDriver())
            {
                // Written inside the dialog handler and checked after the run, once the form is
                // gone.
                bool camera = false;
                try
                {
                    app.Run(false, false,
                        form => AppDriver.Find<Button>(form, "btnStartSession").Enabled,
                        form =>
                        {
                            // A zoom no default would have, so a match after reloading shows that
                            // cbUseCurrentZoom took the form's current zoom.
                            form.m_nCurrentZoom = 4321;
                            AppDriver.OnForm<FormSaveOptions>(dialog =>
                            {
                                camera = AppDriver.Find<Button>(dialog, "btnSaveCamSettings").Enabled;
                                AppDriver.Find<TextBox>(dialog, "tbSavePath").Text = app.Folder;
                                AppDriver.Find<CheckBox>(dialog, "cbEnableBackupPath").Checked = true;
                                AppDriver.Find<CheckBox>(dialog, "cbUseCurrentZoom").Checked = true;
                                AppDriver.Find<Button>(dialog, "btnOK").PerformClick();
                            });
                            // Ctrl+T goes through ProcessCmdKey and opens the dialog that the
                            // handler above fills in.
                            AppDriver.Call(form, "ProcessCmdKey", new Message(), Keys.Control | Keys.T);
                            return true;
                        });

                    // Overwriting the singleton before Load means the values asserted next must
                    // have come from storage, not from what the dialog left in memory.
                    ResetSettings();
                    TheImager.Instance.Load();
                    Assert.True(camera);
                    Assert.Equal(app.Folder, TheImager.Instance.SavePath);
                    Assert.True(TheImager.Instance.EnableBackupPath);
                    Assert.Equal(4321, TheImager.Instance.DefaultZoom);
                }
                finally
                {
                    ResetSettings();
                }
            }
        }

        [Fact]
        public void Session_TwoSnapshots_SavedInBothFoldersWithThumbnailsAndLabel_FolderOpens_DoneClears()
        {
            using (AppDriver app = new AppDriver())
            {
                // With the speciality folder on and session number A/B, images go to
                // save/Dermatology/A_B, and to the same path under backup.
                string save = Path.Combine(app.Folder, "save"), backup = Path.Combine(app.Folder, "backup");
                string session = Path.Combine(save, "Dermatology", "A_B"), backupSession = Path.Combine(backup, "Dermatology", "A_B");
                // An explorer.exe of the test's own on PATH notes the folder it is given.
                string bin = Directory.CreateDirectory(Path.Combine(app.Folder, "bin")).FullName;
                // The script writes its first argument, without a newline, to a file named opened
                // beside itself. The run's second condition waits for that file.
                File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\nprintf '%s' \"$1\" > \"$(dirname \"$0\")/opened\"\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                // Putting bin first makes this explorer.exe the one found. The old PATH is
                // restored in the finally block.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);

                List<string> labels = new List<string>();
                string[] thumbs = new string[3];
                bool thumbsAfterDone = true;
                string locationAfterDone = null;
                // A message box (a failed save) is noted and closed, so that the flow goes on to its checks.
                List<string> boxes = new List<string>();
                // Polls every 100 ms on the UI thread. ToList copies the open forms first, because
                // closing a box changes Application.OpenForms.
                System.Windows.Forms.Timer boxCloser = new System.Windows.Forms.Timer { Interval = 100 };
                boxCloser.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        boxes.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
                        box.Close();
                    }
                };
                boxCloser.Start();
                // Reads the display panel's private overlay list, keeping the text overlays. label
                // joins the text of all of them with commas.
                Func<MainForm, ZENNERIO.OverlayText[]> overlays = form => AppDriver.Field<List<ZENNERIO.Overlay>>(AppDriver.Find<Control>(form, "displayPanel"), "m_Overlays").OfType<ZENNERIO.OverlayText>().ToArray();
                Func<MainForm, string> label = form => string.Join(",", overlays(form).Select(o => o.m_String));
                ZENNERIO.OverlayText started = null;
                try
                {
                    app.Run(false, false,
                        form => AppDriver.Find<Button>(form, "btnStartSession").Enabled,
                        form =>
                        {
                            Directory.CreateDirectory(save);
                            Directory.CreateDirectory(backup);
                            TheImager imager = TheImager.Instance;
                            imager.SavePath = save;
                            imager.SavePathBackup = backup;
                            imager.EnableBackupPath = true;
                            imager.CreateSpecialityDirectory = true;
                            // Quality 100 makes every quantisation value 1, which is checked on
                            // the first saved file.
                            imager.JpgQuality = 100;
                            // MainForm reads SessionOptions.xml beside the running exe, here the test host's:
                            // the file shipped beside Capture.exe is handed over as it would read it.
                            using (StreamReader reader = new StreamReader(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SessionOptions.xml")))
                                form.GetType().GetField("_loadedSessionOptions", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, new XmlSerializer(typeof(SessionOptions)).Deserialize(reader));

                            // The handler picks the first specialty, sub-specialty and person from
                            // the loaded options, enters A/B as the number, checks rbSampleNumBR,
                            // picks colour 5 and size 3, then sets today's date and confirms.
                            AppDriver.OnForm<FormSessionStart>(dialog =>
                            {
                                AppDriver.Find<ListBox>(dialog, "lbSpecialty").SelectedIndex = 0;
                                AppDriver.Find<ListBox>(dialog, "lbSubSpecialty").SelectedIndex = 0;
                                AppDriver.Find<ListBox>(dialog, "lbPeople").SelectedIndex = 0;
                                AppDriver.Find<TextBox>(dialog, "tbSessionNum").Text = "A/B";
                                AppDriver.Find<RadioButton>(dialog, "rbSampleNumBR").Checked = true;
                                AppDriver.Find<ComboBox>(dialog, "comboColour").SelectedIndex = 5;
                                AppDriver.Find<ComboBox>(dialog, "comboTextSize").SelectedIndex = 3;
                                Click(dialog, "btnToday", "btnOK");
                            });
                            AppDriver.Find<Button>(form, "btnStartSession").PerformClick();
                            // Starting the session adds exactly one text overlay. It is kept so
                            // its colour, size and place can be checked.
                            started = overlays(form).Single();
                            // The label shows the number the next image will take: #001 at start,
                            // #002 after the snapshot, and #003 after Ctrl+Q, which saves the
                            // second image.
                            labels.Add(label(form));
                            AppDriver.Find<Button>(form, "btnSnapshot").PerformClick();
                            labels.Add(label(form));
                            AppDriver.Call(form, "MainForm_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.Q));
                            labels.Add(label(form));

                            ThumbNailImageStrip strip = AppDriver.Field<ThumbNailImageStrip>(form, "thumbNailImageStrip1");
                            // Reads three thumbnail slots, recording a slot without a bitmap as
                            // null. So the third must be empty, and the newest image comes first.
                            for (int i = 0; i < thumbs.Length; i++)
                            {
                                Bitmap bmp;
                                string file = null;
                                strip.GetPicBoxImage(i, out bmp, ref file);
                                thumbs[i] = bmp == null ? null : file;
                            }
                            // Clicking the save location label hands the session folder to
                            // explorer.exe, so the next condition waits for the script's file.
                            AppDriver.Field<ToolStripStatusLabel>(form, "tssSaveLocation").PerformClick();
                            return true;
                        },
                        form => File.Exists(Path.Combine(bin, "opened")),
                        form =>
                        {
                            // Done must clear the label, the thumbnails and the save location
                            // text.
                            AppDriver.Find<Button>(form, "btnSessionDone").PerformClick();
                            labels.Add(label(form));
                            thumbsAfterDone = AppDriver.Field<ThumbNailImageStrip>(form, "thumbNailImageStrip1").HasImages();
                            locationAfterDone = AppDriver.Field<ToolStripStatusLabel>(form, "tssSaveLocation").Text;
                            return true;
                        });
                }
                finally
                {
                    // Runs even if a step fails. Disposing the timer stops it closing forms in
                    // later tests.
                    boxCloser.Dispose();
                    Environment.SetEnvironmentVariable("PATH", path);
                    ResetSettings();
                }

                // Any box caught by the timer means a save or other step failed, so none may have
                // appeared.
                Assert.Empty(boxes);
                // The names end in today's date as dd_MMMM_yyyy, using the current culture's month
                // name, followed by the default user and Dermatology_General from the options
                // file.
                string name = "_" + DateTime.Now.ToString("dd_MMMM_yyyy") + "_Default_User_Dermatology_General.jpg";
                string[] names = { "A_B_001" + name, "A_B_002" + name };
                // Sorting makes the check independent of directory order. Both folders must hold
                // exactly the two images.
                Assert.Equal(names, Directory.GetFiles(session).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Equal(names, Directory.GetFiles(backupSession).Select(Path.GetFileName).OrderBy(n => n));
                Assert.All(QuantisationTable(Path.Combine(session, names[0])), q => Assert.Equal(1, q));
                // Newest first: slot 0 holds the second image, and slot 2 is empty.
                Assert.Equal(new[] { Path.Combine(session, names[1]), Path.Combine(session, names[0]), null }, thumbs);
                Assert.Equal(new[] { "A_B #001", "A_B #002", "A_B #003", "" }, labels);
                // Red, 24 points, in the bottom right quarter of the 640x480 frame.
                Assert.Equal(Color.Red, started.Color);
                Assert.Equal(24, started.FontSize);
                // The place is only checked to be past the middle of the frame on both axes. The
                // message shows the location on failure.
                Assert.True(started.Location.X > 320 && started.Location.Y > 240, started.Location.ToString());
                // The script was given the session folder itself.
                Assert.Equal(session, File.ReadAllText(Path.Combine(bin, "opened")));
                Assert.False(thumbsAfterDone);
                Assert.Equal("", locationAfterDone);
            }
        }

        [Fact]
        public void SessionStart_BuildsTheDateFromTheButtonsInAMonthFirstCulture_AndMakesTheNumberFileSafe()
        {
            // The invariant culture writes month names in English, which the expected strings rely
            // on. The old culture is restored in the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (new AppDriver())
                using (FormSessionStart form = new FormSessionStart(new SessionOptions()))
                {
                    form.Show();
                    TextBox date = AppDriver.Find<TextBox>(form, "tbDate");
                    DateTime now = DateTime.Now;

                    // Each digit shifts into the two-digit day: from today's day, 0 then 5 gives 05.
                    Click(form, "btnDate0", "btnDate5", "btnDateMar");
                    // A date after today is taken as last year, so the expected year depends on
                    // whether 5 March has already passed.
                    Assert.Equal("05 March " + (new DateTime(now.Year, 3, 5) > now ? now.Year - 1 : now.Year), date.Text);

                    Click(form, "btnDate3", "btnDate1", "btnDateFeb");
                    // 31 February is not a date. The text falls back to day/abbreviated
                    // month/year, keeps this year and turns pale violet red.
                    Assert.Equal("31/Feb/" + now.Year, date.Text);
                    Assert.Equal(Color.PaleVioletRed, date.BackColor);

                    Click(form, "btnToday");
                    // Today replaces the typed digits with today's full date.
                    Assert.Equal(now.ToString("dd MMMM yyyy"), date.Text);

                    TextBox number = AppDriver.Find<TextBox>(form, "tbSessionNum");
                    // The slash and the dot are replaced by underscores as the text is set.
                    number.Text = "A/B.1";
                    Assert.Equal("A_B_1", number.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
