/*
 * End-to-end tests of the program's annotation features, each starting MainForm through AppDriver
 * and driving it as a user would: private click handlers are invoked by reflection, mouse events
 * are raised on the display, and dialogs are answered by timers armed before the click that opens
 * them. The tests then check the overlays on the display, the pixels of the saved JPEG, the scale
 * read back from a loaded file and the section captions. TheImager is a shared singleton, so its
 * settings are captured when each test object is built and written back in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Capture.Model;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so every test starts
    /// from the settings captured just before it and leaves them restored even when it fails.
    /// </summary>
    public class AnnotationTests : IDisposable
    {
        private static TheImager Imager { get { return TheImager.Instance; } }
        /// <summary>
        /// The order here is the index order Dispose reads back; a setting added to one list must
        /// be added to the other at the same position, with the matching cast.
        /// </summary>
        private readonly object[] _kept = { Imager.SavePath, Imager.LettersOnly, Imager.NumbersOnly, Imager.SectionsAreNumbers, Imager.SectionLetterFirst, Imager.SectionUseSeparator, Imager.NoLine, Imager.NoText, Imager.DisplayQualityMode, Imager.SavePathBackup, Imager.EnableBackupPath };

        public void Dispose()
        {
            Imager.SavePath = (string)_kept[0];
            Imager.LettersOnly = (bool)_kept[1];
            Imager.NumbersOnly = (bool)_kept[2];
            Imager.SectionsAreNumbers = (bool)_kept[3];
            Imager.SectionLetterFirst = (bool)_kept[4];
            Imager.SectionUseSeparator = (bool)_kept[5];
            Imager.NoLine = (bool)_kept[6];
            Imager.NoText = (bool)_kept[7];
            Imager.DisplayQualityMode = (int)_kept[8];
            Imager.SavePathBackup = (string)_kept[9];
            Imager.EnableBackupPath = (bool)_kept[10];
        }

        #region Driving the program
        /// <summary>
        /// The sample file sits in a Data folder beside the test assembly; the Load test expects it
        /// to be 64 pixels wide and to carry a scale of 2.5 microns per pixel.
        /// </summary>
        private static string TestJpeg { get { return Path.Combine(Path.GetDirectoryName(typeof(AnnotationTests).Assembly.Location), "Data", "scale2.5.jpg"); } }

        // Live frames are on the display, so the camera has connected.
        private static bool Live(MainForm form)
        {
            // Passed as the first step of Run: returning false makes Run try again on its next 100
            // ms tick, until the 90 s deadline.
            return form.m_ImgDisp[0].Width() > 0;
        }

        // A one-point calibration at the current zoom, then Annotate with no thumbnail: the live frame
        // freezes; shown at 100 % so client points are image pixels.
        private static void Annotate(MainForm form, float micronsPerPixel)
        {
            // Replacing the whole list leaves only this point, so the scale used at this zoom is
            // exactly micronsPerPixel, for example 2 microns per pixel in the first test.
            form.CurrentCalibration.SourceList = new List<PointF> { new PointF(form.m_nCurrentZoom, micronsPerPixel) };
            // The handler is private, so it is called by reflection with the form as sender.
            AppDriver.Call(form, "btnAnnotate_Click", form, EventArgs.Empty);
            // Set after Annotate, so this zoom is the one the frozen frame is shown at.
            form.Display.Zoom = 100;
        }

        // A click and drag with the left button on the display.
        private static void Drag(MainForm form, int x1, int y1, int x2, int y2)
        {
            // The move to the midpoint puts a move event between the press and the release; for a
            // zero-length drag, as used to place a scale bar, all four events fall on the same
            // point.
            Mouse(form, "OnMouseDown", x1, y1);
            Mouse(form, "OnMouseMove", (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse(form, "OnMouseMove", x2, y2);
            Mouse(form, "OnMouseUp", x2, y2);
        }

        private static void Mouse(MainForm form, string handler, int x, int y)
        {
            // The handlers are protected members of Control; invoking them on form.Display
            // dispatches to the display's own overrides. Every event is a single left-button press
            // with no wheel delta.
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form.Display, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        private static void Click(MainForm form, string button)
        {
            // Single makes the lookup throw unless exactly one control anywhere under the form has
            // this name.
            AppDriver.Find<Button>(form, button).PerformClick();
        }

        private static T Tool<T>(MainForm form, string name) where T : ToolStripItem
        {
            // Tool strip items are not in the Controls tree, so they are read from the form's
            // field of that name.
            return AppDriver.Field<T>(form, name);
        }

        private static List<Overlay> Overlays(MainForm form)
        {
            // This returns the display's own list, so reads made after later drags see the
            // overlays added since.
            return AppDriver.Field<List<Overlay>>(form.Display, "m_Overlays");
        }

        // Mono's file dialog: the name typed into its file name box, then Open/Save.
        private static void OnFileDialog(string path)
        {
            AppDriver.OnForm<Form>(dialog =>
            {
                // The file name box is the only combo box that is not a drop-down list; the dialog
                // is matched by its type name.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        private static void OnScaleBarOptions(decimal length, int units, int placement)
        {
            AppDriver.OnForm<FormScaleBarOptions>(d =>
            {
                AppDriver.Find<NumericUpDown>(d, "nudLength").Value = length;
                AppDriver.Find<ComboBox>(d, "comboUnits").SelectedIndex = units;
                // Placement is an index into these names: for example, 2 selects rbTopRight and 0
                // selects manual placement.
                AppDriver.Find<RadioButton>(d, new[] { "rbManual", "rbTopLeft", "rbTopRight", "rbBottomLeft", "rbBottomRight" }[placement]).Checked = true;
                AppDriver.Find<Button>(d, "btnOK").PerformClick();
            });
        }

        private static bool Near(Color c, Color expected)
        {
            // A tolerance below 70 on each channel allows for JPEG artefacts and antialiasing:
            // (200, 30, 30) counts as red, while (130, 0, 0) does not, since its red channel is
            // 125 away.
            return Math.Abs(c.R - expected.R) < 70 && Math.Abs(c.G - expected.G) < 70 && Math.Abs(c.B - expected.B) < 70;
        }

        private static byte[] Pixels(Overlay overlay)
        {
            // Each overlay is drawn alone on a white 640x480 bitmap, so two overlays give equal
            // arrays only when they draw identical pixels.
            using (Bitmap bmp = new Bitmap(640, 480, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    overlay.Draw(g);
                }
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, 640, 480), ImageLockMode.ReadOnly, bmp.PixelFormat);
                // At 32 bits per pixel a row is 2560 bytes with no padding, so the array holds
                // 2560 * 480 = 1228800 bytes.
                byte[] bytes = new byte[data.Stride * data.Height];
                Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                bmp.UnlockBits(data);
                return bytes;
            }
        }
        #endregion

        [Fact]
        public void Annotate_EachToolDrawsOnTheFrozenFrame_AndResumeSavesTheAnnotatedJpegAndItsBackup_ThenTheThumbnailOpensIt()
        {
            using (AppDriver app = new AppDriver())
            {
                // Both the saved file and the backup folder sit under the driver's temporary
                // folder, which its Dispose deletes.
                string saved = Path.Combine(app.Folder, "annotated.jpg");
                string backup = Directory.CreateDirectory(Path.Combine(app.Folder, "backup")).FullName;
                OverlayScaleBar bar = null;
                app.Run(true, true, Live, form =>
                {
                    Imager.SavePath = app.Folder;
                    Imager.SavePathBackup = backup;
                    Imager.EnableBackupPath = true;
                    Annotate(form, 2f);
                    Tool<ToolStripComboBox>(form, "tsComboLine").ComboBox.SelectedIndex = 8;   // 9 px
                    // Each tool in its own colour: red, green, blue, yellow, magenta, cyan, white.
                    string[] tools = { "btnLine", "btnArrow", "btnCircle", "btnRectangle", "btnText", "btnSectionAdd", "btnMeasure" };
                    // Each rectangle is a drag from (X, Y) to (Right, Bottom): a zero height gives
                    // a horizontal stroke, for example the line from (40, 40) to (200, 40), and a
                    // zero size gives a single click, as for the text.
                    Rectangle[] drags = { new Rectangle(40, 40, 160, 0), new Rectangle(40, 100, 160, 0), new Rectangle(420, 100, 60, 0),
                        new Rectangle(300, 250, 150, 100), new Rectangle(40, 300, 0, 0), new Rectangle(40, 180, 160, 0), new Rectangle(40, 230, 200, 0) };
                    AppDriver.Find<TextBox>(form, "tbText").Text = "Hello";
                    Tool<ToolStripComboBox>(form, "tscomboFontSize").SelectedIndex = 4;         // 32
                    Tool<ToolStripButton>(form, "tsbtnFontBold").Checked = true;
                    for (int i = 0; i < tools.Length; i++)
                    {
                        // For i from 0 to 6 this gives indices 5 to 10 and then 11 % 11 = 0 for
                        // the measuring line.
                        Tool<ToolStripComboBox>(form, "tscomboColour").ComboBox.SelectedIndex = (i + 5) % 11;
                        Click(form, tools[i]);
                        Drag(form, drags[i].X, drags[i].Y, drags[i].Right, drags[i].Bottom);
                    }
                    // Armed before the click that opens the dialog: a 100 micron bar placed top
                    // right.
                    OnScaleBarOptions(100, 2, 2);
                    Click(form, "btnScaleBar");
                    Drag(form, 320, 240, 320, 240);
                    // Kept so that the bar's location can be checked against the saved JPEG after
                    // the run.
                    bar = (OverlayScaleBar)Overlays(form).Last();
                    Assert.Equal(new[] { "Hello" }, AppDriver.Find<ListBox>(form, "listBoxText").Items.Cast<string>());
                    // Overlay 5 is the sixth drag, the section tool, which takes the first
                    // caption, A1.
                    Assert.Equal("A1", Overlays(form)[5].Label);

                    // All three answers are armed before Resume is clicked; each one matches only
                    // its own form, so the order in which they are armed does not matter. The
                    // error text stays null unless a JPEG problem box appears.
                    AppDriver.OnMessageBox("Save annotated image", "Yes");
                    string error = null;
                    AppDriver.OnMessageBox("Problem saving JPEG", "OK", text => error = text);
                    OnFileDialog(saved);
                    Click(form, "btnAnnotate");
                    Assert.Null(error);
                    Assert.True(form.IsUpdateDisplayOn);
                    // After Resume the display buffer is the live bitmap again, and the overlays
                    // have been cleared.
                    Assert.Same(form.m_ImgDisp[0].m_Bitmap, AppDriver.Field<Image[]>(form.Display, "m_Buffers")[0]);
                    Assert.Empty(Overlays(form));

                    // Opening the first thumbnail puts the program back into annotating that
                    // image, so the button reads Resume again.
                    AppDriver.Call(AppDriver.Find<ThumbNailImageStrip>(form, "thumbNailImageStrip1"), "PictureBox_Click", AppDriver.Find<PictureBox>(form, "Thumbnail 0"), EventArgs.Empty);
                    Assert.Equal("Resume", AppDriver.Find<Button>(form, "btnAnnotate").Text);
                    Assert.Equal("Macro-imager -annotated.jpg", form.Text);
                    return true;
                });

                // The backup copy must match the saved file byte for byte.
                Assert.Equal(File.ReadAllBytes(saved), File.ReadAllBytes(Path.Combine(backup, "annotated.jpg")));
                using (Bitmap jpeg = new Bitmap(saved))
                {
                    // Each sample lies on one shape: (120, 40) is midway along the red line, (360,
                    // 100) is 60 px left of where the circle's 60 px drag started, and (375, 248)
                    // is just above the rectangle's top edge, inside the 9 px stroke.
                    Assert.True(Near(jpeg.GetPixel(120, 40), Color.Red));
                    Assert.True(Near(jpeg.GetPixel(150, 100), Color.Green));
                    Assert.True(Near(jpeg.GetPixel(360, 100), Color.Blue));
                    Assert.True(Near(jpeg.GetPixel(375, 248), Color.Yellow));
                    // The exact glyph pixels of the text are not fixed, so the test counts magenta
                    // pixels in a 120x45 box of 5400 pixels and accepts between 200 and 3000.
                    int magenta = 0;
                    for (int x = 40; x < 160; x++)
                        for (int y = 300; y < 345; y++)
                            magenta += Near(jpeg.GetPixel(x, y), Color.Magenta) ? 1 : 0;
                    Assert.InRange(magenta, 200, 3000);
                    Assert.True(Near(jpeg.GetPixel(120, 180), Color.Cyan));
                    Assert.True(Near(jpeg.GetPixel(140, 230), Color.White));
                    // A point 25 px right of and 2 px below the bar's location must be black.
                    Assert.True(Near(jpeg.GetPixel(bar.Location.X + 25, bar.Location.Y + 2), Color.Black));
                }
            }
        }

        [Fact]
        public void Load_ReadsTheScaleFromTheExif_AndAMeasuredLineUsesIt()
        {
            using (AppDriver app = new AppDriver())
            {
                app.Run(true, true, Live, form =>
                {
                    OnFileDialog(TestJpeg);
                    Click(form, "btnLoad");
                    // The loaded image replaces the frozen frame, so the annotated image has the
                    // file's width.
                    Assert.Equal(64, form.m_ImgAnnotated[0].Width());
                    form.Display.Zoom = 100;
                    Click(form, "btnMeasure");
                    Drag(form, 10, 10, 50, 10);
                    OverlayLine line = (OverlayLine)Overlays(form).Single();
                    Assert.Equal(2.5, line.MicronsPerPixel);
                    // The 40 px line at 2.5 microns per pixel gives 40 * 2.5 = 100 microns,
                    // compared to 3 decimal places.
                    Assert.Equal(100, line.GetLengthMicrons(), 3);
                    return true;
                });
            }
        }

        [Fact]
        public void DisplayMenu_SetsTheDrawingQuality_AndTheChoiceIsKeptForTheNextStart()
        {
            using (AppDriver app = new AppDriver())
            {
                app.Run(true, true, Live, form =>
                {
                    form.Display.ContextMenuStrip.Items["toolStripMenuItemBilinear"].PerformClick();
                    Assert.Equal(System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear, form.Display.InterpolationMode);
                    return true;
                });
                // Clearing the in-memory value between the runs means the second run can only show
                // bilinear if the program kept the choice in its settings folder, which this same
                // driver holds until it is disposed.
                Imager.DisplayQualityMode = 0;
                app.Run(true, true, Live, form =>
                {
                    Assert.Equal(System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear, form.Display.InterpolationMode);
                    form.Display.ContextMenuStrip.Items["toolStripMenuItemNearestNeighbour"].PerformClick();
                    Assert.Equal(System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor, form.Display.InterpolationMode);
                    return true;
                });
            }
        }

        // Options: letters only, numbers only, sections are numbers, letter first, separator.
        // Captions: at the start, after a section is added, after Next, after Skip, after Reset.
        [Theory]
        [InlineData(true, false, false, true, false, "A B B C A")]
        [InlineData(false, true, false, true, false, "1 2 2 3 1")]
        [InlineData(false, false, false, true, false, "A1 A2 B1 B2 A1")]
        [InlineData(false, false, true, false, true, "1-A 1-B 2-A 2-B 1-A")]
        public void SectionCaptions_FollowTheSectionOptions(bool lettersOnly, bool numbersOnly, bool sectionsAreNumbers, bool letterFirst, bool separator, string captions)
        {
            // No program run is needed here: the driver is used only to set the settings folder
            // aside and restore it, and AnnotationControls is hosted on a bare form.
            using (new AppDriver())
            using (Form form = new Form())
            {
                AnnotationControls ctrl = new AnnotationControls();
                form.Controls.Add(ctrl);
                form.Show();
                AppDriver.OnForm<FormSectionOptions>(d =>
                {
                    AppDriver.Find<RadioButton>(d, lettersOnly ? "rbLettersOnly" : numbersOnly ? "rbNumbersOnly" : "rbLetterAndNumber").Checked = true;
                    AppDriver.Find<RadioButton>(d, sectionsAreNumbers ? "rbSectionsAreNumbers" : "rbSectionsAreLetters").Checked = true;
                    AppDriver.Find<RadioButton>(d, letterFirst ? "rbLetterFirst" : "rbNumberFirst").Checked = true;
                    AppDriver.Find<CheckBox>(d, "cbUseSeparator").Checked = separator;
                    AppDriver.Find<TextBox>(d, "tbSeparator").Text = "-";
                    AppDriver.Find<Button>(d, "btnOK").PerformClick();
                });
                AppDriver.Find<Button>(ctrl, "btnSectionOptions").PerformClick();

                // The first caption is read before any action; for the third row the sequence is
                // A1, then A2 after a subsection is added, then B1, B2 and A1 after Next, Skip and
                // Reset.
                List<string> seen = new List<string> { ctrl.SectionCaption };
                ctrl.IncrementSubSection();
                seen.Add(ctrl.SectionCaption);
                foreach (string button in new[] { "btnNextSection", "btnSkipSection", "btnSectionReset" })
                {
                    AppDriver.Find<Button>(ctrl, button).PerformClick();
                    seen.Add(ctrl.SectionCaption);
                }
                Assert.Equal(captions, string.Join(" ", seen));
                // The Add button's text follows the current caption.
                Assert.Equal("Add Section " + seen.Last(), AppDriver.Find<Button>(ctrl, "btnSectionAdd").Text);
            }
        }

        [Fact]
        public void ScaleBar_TakesTheOptionsLengthUnitsAndPlacement_AndRefusesTooShortOrUncalibrated()
        {
            using (AppDriver app = new AppDriver())
            {
                List<string> messages = new List<string>();
                app.Run(true, true, Live, form =>
                {
                    Annotate(form, 2f);
                    // length, units (cm, mm, um), placement (manual, top left, top right, bottom left, bottom right)
                    object[][] bars = { new object[] { 1m, 0, 0 }, new object[] { 0.5m, 1, 1 }, new object[] { 100m, 2, 4 }, new object[] { 10m, 2, 0 } };
                    for (int i = 0; i < bars.Length; i++)
                    {
                        OnScaleBarOptions((decimal)bars[i][0], (int)bars[i][1], (int)bars[i][2]);
                        if (i == 3)
                            AppDriver.OnMessageBox("", "OK", messages.Add);
                        Click(form, "btnScaleBar");
                        // The bars are placed at x = 100, 200, 300 and 400, all at y = 300.
                        Drag(form, 100 + 100 * i, 300, 100 + 100 * i, 300);
                    }
                    // Emptying the calibration makes the next bar fail with the not-calibrated
                    // message.
                    form.CurrentCalibration.SourceList.Clear();
                    OnScaleBarOptions(100m, 2, 0);
                    AppDriver.OnMessageBox("", "OK", messages.Add);
                    Click(form, "btnScaleBar");
                    Drag(form, 500, 300, 500, 300);

                    OverlayScaleBar[] made = Overlays(form).Cast<OverlayScaleBar>().ToArray();
                    // Only three bars were made, with lengths converted to microns: 1 cm = 10000,
                    // 0.5 mm = 500 and 100 um = 100.
                    Assert.Equal(new[] { 10000, 500, 100 }, made.Select(o => o._LengthInMicrons).ToArray());
                    Assert.Equal(new[] { Overlay.SCALEUNITS.SU_CM, Overlay.SCALEUNITS.SU_MM, Overlay.SCALEUNITS.SU_UM }, made.Select(o => o._Units).ToArray());
                    // The overlays are rendered once before the placement checks.
                    using (Bitmap bmp = new Bitmap(640, 480))
                        form.Display.OverlayRenderToBitmap(bmp);
                    Assert.Equal(new Point(100, 300), made[0].Location);
                    Assert.InRange(made[1].Location.X, 640 * 0.02, 320);
                    Assert.InRange(made[1].Location.Y, 480 * 0.02, 240);
                    // The 100 micron bar is 100 / 2 = 50 px wide, so its right end must lie within
                    // the bottom right quarter, inside the 2 % margin.
                    Assert.InRange(made[2].Location.X + 50, 320, 640 * 0.98);
                    Assert.InRange(made[2].Location.Y, 240, 480 * 0.98);
                    return true;
                });
                Assert.Equal(2, messages.Count);
                Assert.Contains("Scale bar is too short to display!", messages[0]);
                Assert.Contains("This objective is not calibrated", messages[1]);
            }
        }

        [Fact]
        public void MeasuredLine_ShowsItsLengthAtTheCalibrationsScaleInTheChosenUnits()
        {
            using (AppDriver app = new AppDriver())
            {
                app.Run(true, true, Live, form =>
                {
                    // At 25 microns per pixel, a 400 px drag measures 10000 microns, which is 1
                    // cm, 10 mm or 10000 um.
                    Annotate(form, 25f);
                    Click(form, "btnMeasure");
                    string[] expected = { "1 cm", "10 mm", "10000 um" };
                    for (int units = 0; units < 3; units++)
                    {
                        Tool<ToolStripComboBox>(form, "tsComboUnits").SelectedIndex = units;
                        Drag(form, 100, 100 + 100 * units, 500, 100 + 100 * units);
                        OverlayLine line = (OverlayLine)Overlays(form).Last();
                        // The same line with the expected text as its label draws the same pixels.
                        OverlayLine labelled = new OverlayLine { Label = expected[units], ShowText = true, Color = line.Color, Thickness = line.Thickness, FontSize = line.FontSize };
                        labelled.Create(new Point(100, 100 + 100 * units));
                        labelled.MovePoint(1, new Point(500, 100 + 100 * units));
                        // Identical pixels show that the measured line drew exactly the expected
                        // text, in the same colour, thickness and font size.
                        Assert.Equal(Pixels(labelled), Pixels(line));
                    }
                    return true;
                });
            }
        }
    }
}
