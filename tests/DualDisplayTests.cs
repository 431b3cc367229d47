/*
 * Checks how DualDisplay moves images between its live pane, its other panes and its thumbnail
 * strip: through Snap, through drops of one pane on another, and through clicks on a thumbnail.
 * Each test shows the control on a form first. Images are one-colour bitmaps compared by the ARGB
 * of their top-left pixel, and protected event methods are raised through reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Capture.Tests
{
    public class DualDisplayTests
    {
        static Bitmap Solid(Color c)
        {
            Bitmap b = new Bitmap(8, 6);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(c);
            return b;
        }

        static int Argb(Image img)
        {
            return ((Bitmap)img).GetPixel(0, 0).ToArgb();
        }

        // Shown, so that the control's and its thumbnail strip's Load have run.
        static Form Show(DualDisplay dd)
        {
            Form f = new Form { ClientSize = dd.Size };
            f.Controls.Add(dd);
            f.Show();
            Application.DoEvents();
            return f;
        }

        static ThumbNailImageStrip Strip(DualDisplay dd)
        {
            return (ThumbNailImageStrip)dd.Controls.Find("thumbNailImageStrip1", false)[0];
        }

        static int ThumbArgb(DualDisplay dd, int n)
        {
            Bitmap b;
            string name = "";
            // This reads the strip's n-th thumbnail; the name it returns is not checked.
            Strip(dd).GetPicBoxImage(n, out b, ref name);
            return Argb(b);
        }

        static void Raise(Control c, string onEvent, EventArgs e)
        {
            // Reflection reaches Control's protected On... methods, so events fire without real
            // input.
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void Snap_InsertsACopyOfTheLiveImageAndMovesTheOldOneToTheStrip()
        {
            DualDisplay dd = new DualDisplay();
            using (Show(dd))
            {
                dd.GetDisplayPanel(0).Image = Solid(Color.Red);
                dd.GetDisplayPanel(1).Image = Solid(Color.Blue);

                // Snap puts a copy of the red live image in pane 1, and the blue image it replaces
                // becomes thumbnail 0.
                dd.Snap();

                Assert.Equal(Color.Red.ToArgb(), Argb(dd.GetDisplayPanel(1).Image));
                Assert.NotSame(dd.GetDisplayPanel(0).Image, dd.GetDisplayPanel(1).Image);
                Assert.Equal(Color.Blue.ToArgb(), ThumbArgb(dd, 0));

                // The strip keeps copies: the images they replace are released.
                Bitmap shifted;
                string name = "";
                Strip(dd).GetPicBoxImage(0, out shifted, ref name);
                dd.Snap();
                // A second Snap pushes blue on to thumbnail 1 and disposes the bitmap held before;
                // reading Width of a disposed Bitmap throws ArgumentException.
                Assert.Throws<ArgumentException>(() => shifted.Width);
                Assert.Equal(Color.Blue.ToArgb(), ThumbArgb(dd, 1));
            }
        }

        [Fact]
        public void DropOfOnePaneOnAnother_SwapsTheirImages()
        {
            DualDisplay dd = new DualDisplay();
            using (Show(dd))
            {
                dd.SetDisplayLayout(DualDisplay.DisplayLayout.QuadWindow);
                dd.GetDisplayPanel(1).Image = Solid(Color.Red);
                dd.GetDisplayPanel(2).Image = Solid(Color.Blue);

                // A drop carrying 2 onto pane 2 swaps panes 1 and 2. The same drop onto empty pane
                // 3 moves blue from pane 1, which leaves pane 1 null.
                Raise(dd.GetDisplayPanel(2), "OnDragDrop", new DragEventArgs(new DataObject(2), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.Equal(Color.Blue.ToArgb(), Argb(dd.GetDisplayPanel(1).Image));
                Assert.Equal(Color.Red.ToArgb(), Argb(dd.GetDisplayPanel(2).Image));

                // Onto a pane that is still empty the image moves.
                Raise(dd.GetDisplayPanel(3), "OnDragDrop", new DragEventArgs(new DataObject(2), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.Equal(Color.Blue.ToArgb(), Argb(dd.GetDisplayPanel(3).Image));
                Assert.Null(dd.GetDisplayPanel(1).Image);
            }
        }

        [Fact]
        public void ThumbnailClick_SwapsTheThumbnailWithTheRightPane()
        {
            DualDisplay dd = new DualDisplay();
            using (Show(dd))
            {
                dd.InsertImage(Solid(Color.Green), 5);
                dd.GetDisplayPanel(1).Image = Solid(Color.Yellow);

                // Thumbnail 0 is the inserted green image, and clicking it swaps it with pane 1's
                // yellow.
                Raise(Strip(dd).Controls.Find("Thumbnail 0", false)[0], "OnClick", EventArgs.Empty);

                Assert.Equal(Color.Green.ToArgb(), Argb(dd.GetDisplayPanel(1).Image));
                Assert.Equal(Color.Yellow.ToArgb(), ThumbArgb(dd, 0));
            }
        }
    }
}
