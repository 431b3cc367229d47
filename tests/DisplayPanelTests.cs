/*
 * Checks DisplayPanel on its own: zoom-to-fit and the mapping from client points to image pixels,
 * painting of the image and the checkerboard around it, and the two image buffers. It also covers
 * calls from another thread, and overlays drawn, grabbed, removed, cancelled and rendered at image
 * scale. TestPanel reaches the protected mouse handlers, so Press, Drag and Release act as real
 * mouse input. Show puts a panel on a form when a test needs handles or painting.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class DisplayPanelTests
    {
        // Mouse input as WinForms delivers it, and MainForm's MouseDown: grab a handle, else draw a line.
        class TestPanel : DisplayPanel
        {
            public Overlay Completed;

            public TestPanel()
            {
                Size = new Size(200, 150);
                MouseDown += (s, e) => { if (!OverlayHitTest(e) && !IsOverlayDragging) OverlayAdd(new OverlayLine(), e); };
                // Completed stays null until a drag ends, which tells a finished overlay from one
                // still being drawn.
                OverlayDragComplete += o => Completed = o;
            }

            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            /// <summary>
            /// A move with zero clicks and the left button held continues a drag.
            /// </summary>
            public void Drag(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }

            public bool HasHandleAt(int x, int y)
            {
                bool hit = OverlayHitTest(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
                // The hit test grabs the handle it finds, so the grab is cancelled to leave the
                // panel as it was.
                OverlayCancel();
                return hit;
            }
        }

        static Form Show(TestPanel p)
        {
            Form f = new Form { ClientSize = new Size(300, 300) };
            f.Controls.Add(p);
            f.Show();
            // DoEvents lets the form create its handles and paint before the test goes on.
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void ZoomToFit_FitsTheImageAndMapsClientPointsToImagePixels()
        {
            TestPanel p = new TestPanel();
            p.SetBuffer(1, new Bitmap(400, 200));

            // The 400x200 buffer is the shown image. Fitting it into 200x150 takes the smaller of
            // 200/400 and 150/200, which is 50%, so client (10, 20) maps to image (20, 40).
            p.ZoomToFit();
            Overlay o = new Overlay();
            p.OverlayAdd(o, new Point(10, 20));

            Assert.Equal(50, p.Zoom);
            Assert.Equal(new Point(20, 40), o.Location);
            // BotRight follows the client area rather than the image: its y of 298 lies past the
            // image's 200 rows.
            Assert.Equal(new Point(398, 298), p.BotRight);
        }

        [Fact]
        public void Paint_ShowsTheImageAtItsZoomAndTheCheckerboardBeyondIt()
        {
            TestPanel p = new TestPanel { GridCellSize = 10, BackColor = Color.White, GridColorAlternate = Color.Black };
            Bitmap img = new Bitmap(20, 10);
            using (Graphics g = Graphics.FromImage(img))
                g.Clear(Color.Red);
            p.Image = img;
            // At 200% the 20x10 red image covers client 40x20, so (35, 15) is red. Below the image
            // the 10-pixel cells alternate from BackColor, white at (5, 45), to black at (15, 45).
            p.Zoom = 200;

            using (Form f = Show(p))
            {
                Bitmap shot = new Bitmap(200, 150);
                p.DrawToBitmap(shot, new Rectangle(0, 0, 200, 150));
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(35, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), shot.GetPixel(5, 45).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(15, 45).ToArgb());
            }
        }

        [Fact]
        public void SwapBuffers_ShowsTheBackBufferAndFillsTheOtherNext()
        {
            TestPanel p = new TestPanel();
            Bitmap b0 = new Bitmap(4, 4), b1 = new Bitmap(4, 4);
            p.SetBuffer(0, b0);
            p.SetBuffer(1, b1);
            // With back buffer 0 the panel shows buffer 1; swapping shows b0 and makes 1 the back
            // buffer.
            Assert.Equal(0, p.BackBuffer());
            Assert.Same(b1, p.Image);

            p.SwapBuffers();

            Assert.Equal(1, p.BackBuffer());
            Assert.Same(b0, p.Image);
        }

        [Fact]
        public void CallsFromAnotherThread_ArePostedToTheControlsThread()
        {
            TestPanel p = new TestPanel();
            using (Form f = Show(p))
            {
                Bitmap b0 = new Bitmap(400, 300), b1 = new Bitmap(400, 300);
                Thread camera = new Thread(() =>
                {
                    p.LockImage();
                    p.SetBuffer(1, b1);
                    p.SetBuffer(0, b0);
                    p.SwapBuffers();
                    p.ReleaseImage();
                    p.ZoomToFit();
                    p.OverlayClear();
                    p.OverlayAdd(new OverlayText("x"), new Point(30, 30));
                    p.Invalidate();
                });
                camera.Start();
                camera.Join();
                // After Join, nothing has run yet and the zoom is still the default 100. DoEvents
                // then runs the posted calls in order, giving b0, the 50% fit of 400x300 into
                // 200x150, and the text at (30, 30).
                Assert.Equal(100, p.Zoom);

                Application.DoEvents();

                Assert.Same(b0, p.Image);
                Assert.Equal(50, p.Zoom);
                Assert.True(p.HasHandleAt(30, 30));
            }
        }

        [Fact]
        public void OverlayAdd_DrawsTheLineWithTheMouseAndReportsItOnRelease()
        {
            TestPanel p = new TestPanel { Zoom = 200 };

            // At 200%, client (10, 10) and (50, 30) are image (5, 5) and (25, 15), so the line is
            // sqrt(20^2 + 10^2) long.
            p.Press(10, 10);
            p.Drag(50, 30);
            Assert.True(p.IsOverlayDragging);
            Assert.Null(p.Completed);
            p.Release(50, 30);

            Assert.False(p.IsOverlayDragging);
            OverlayLine line = Assert.IsType<OverlayLine>(p.Completed);
            Assert.Equal(new Point(5, 5), line.Location);
            Assert.Equal(System.Math.Sqrt(20 * 20 + 10 * 10), line.GetLength(), 6);
        }

        [Fact]
        public void OverlayHitTest_GrabsTheHandleUnderTheMouseAndDragsIt()
        {
            TestPanel p = new TestPanel();
            OverlayLine line = new OverlayLine();
            p.OverlayAddPixel(line, new Point(10, 10));
            line.MovePoint(1, new Point(40, 10));

            // (42, 12) is within reach of the end at (40, 10). Dragging that end to (40, 50) makes
            // the line from (10, 10) 50 long, and the handle is then found only at its new place.
            p.Press(42, 12);
            p.Drag(40, 50);
            p.Release(40, 50);

            Assert.Same(line, p.Completed);
            Assert.Equal(50, line.GetLength(), 6);
            Assert.False(p.HasHandleAt(42, 12));
            Assert.True(p.HasHandleAt(40, 50));
        }

        [Fact]
        public void Undo_RemovesTheLastOverlay()
        {
            TestPanel p = new TestPanel();
            p.OverlayAddPixel(new OverlayText("a"), new Point(20, 20));
            p.OverlayAddPixel(new OverlayText("b"), new Point(100, 100));

            // This removes b, the last one added, and leaves a.
            p.OverlayClearLast();

            Assert.True(p.HasHandleAt(20, 20));
            Assert.False(p.HasHandleAt(100, 100));
        }

        [Fact]
        public void Delete_RemovesTheSelectedOverlay()
        {
            TestPanel p = new TestPanel();
            p.OverlayAddPixel(new OverlayText("a"), new Point(20, 20));
            p.OverlayAddPixel(new OverlayText("b"), new Point(100, 100));
            // The click on a selects it, so OverlayRemoveCurrent removes a rather than the last
            // overlay.
            p.Press(20, 20);
            p.Release(20, 20);

            p.OverlayRemoveCurrent();

            Assert.False(p.HasHandleAt(20, 20));
            Assert.True(p.HasHandleAt(100, 100));
        }

        [Fact]
        public void Esc_DropsTheOverlayBeingDrawn()
        {
            TestPanel p = new TestPanel();
            p.Press(20, 20);
            p.Drag(60, 20);

            // Cancelling mid-drag drops the line, and the release after it completes nothing.
            p.OverlayCancel();
            p.Release(60, 20);

            Assert.False(p.IsOverlayDragging);
            Assert.Null(p.Completed);
            Assert.False(p.HasHandleAt(20, 20));
        }

        [Fact]
        public void OverlayRenderToBitmap_DrawsAtImageScale()
        {
            TestPanel p = new TestPanel { Zoom = 50 };
            OverlayLine line = new OverlayLine { Color = Color.Red, Thickness = 4 };
            p.OverlayAddPixel(line, new Point(10, 50));
            line.MovePoint(1, new Point(90, 50));
            Bitmap bmp = new Bitmap(100, 100);

            // Rendering ignores the 50% zoom: the line lands on y 50 at x 80, while (40, 25),
            // where (80, 50) would fall at 50%, stays transparent.
            p.OverlayRenderToBitmap(bmp);

            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(80, 50).ToArgb());
            Assert.Equal(0, bmp.GetPixel(40, 25).ToArgb());
        }
    }
}
