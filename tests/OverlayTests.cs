/*
 * Checks hit testing and handle dragging on four overlay shapes. Each test creates a shape at a
 * point, usually drags handle 1 to give it size, then asserts which handle index HitTest returns
 * for given points, with -1 meaning none. It also checks how MovePoint changes the size and
 * position. An index with no handle makes MovePoint return false. Expected values follow from the
 * earlier moves, so the asserts within a test must stay in order.
 */
using System.Drawing;
using Xunit;
using ZENNERIO;

namespace Capture.Tests
{
    public class OverlayTests
    {
        [Fact]
        public void Line_HitsItsEndsWithinTheToleranceAndMovesEitherEnd()
        {
            OverlayLine line = new OverlayLine();
            // Created at (10,10), with handle 1 as the end point. Dragging the end to (110,60)
            // gives an extent of 100x50.
            line.Create(new Point(10, 10));
            Assert.True(line.MovePoint(1, new Point(110, 60)));

            Assert.Equal(new Size(100, 50), line.Size);
            // (18,17) is 8 and 7 pixels from the start and still hits it. The midpoint (60,35)
            // lies on the line but hits no handle.
            Assert.Equal(0, line.HitTest(new Point(18, 17)));
            Assert.Equal(1, line.HitTest(new Point(102, 53)));
            Assert.Equal(-1, line.HitTest(new Point(60, 35)));
            Assert.False(line.MovePoint(2, new Point(0, 0)));

            // The start dragged past the end: the size stays the absolute extent.
            Assert.True(line.MovePoint(0, new Point(200, 100)));
            // The start at (200,100) and the end still at (110,60) give an extent of 90x40.
            Assert.Equal(new Size(90, 40), line.Size);
            Assert.Equal(0, line.HitTest(new Point(200, 100)));
            Assert.Equal(1, line.HitTest(new Point(110, 60)));

            // On a line shorter than the tolerance the start wins.
            line.MovePoint(1, new Point(205, 105));
            // (205,105) is exactly the end point, yet index 0 is returned.
            Assert.Equal(0, line.HitTest(new Point(205, 105)));
        }

        [Fact]
        public void Circle_HitsCentreAndEdgeHandlesAndResizesOnOneAxisDownToFivePixels()
        {
            OverlayCircle circle = new OverlayCircle();
            circle.Create(new Point(100, 100));

            // A new circle has radius 64 about the given point. Handles 1 to 4 sit 64 pixels out
            // to the left, right, top and bottom.
            Assert.Equal(64, circle.R);
            Assert.Equal(0, circle.HitTest(new Point(100, 100)));
            Assert.Equal(1, circle.HitTest(new Point(36, 100)));
            Assert.Equal(2, circle.HitTest(new Point(164, 100)));
            Assert.Equal(3, circle.HitTest(new Point(100, 36)));
            Assert.Equal(4, circle.HitTest(new Point(100, 164)));
            // (145,145) lies about 64 pixels out on the diagonal, near the rim, but no handle is
            // there.
            Assert.Equal(-1, circle.HitTest(new Point(145, 145)));

            // Dragging the right handle to x=130 sets the radius to 30 from the horizontal
            // distance alone, so the y of 77 is ignored.
            Assert.True(circle.MovePoint(2, new Point(130, 77)));
            Assert.Equal(30, circle.R);
            // The bottom handle at y=140 gives radius 40 whatever its x. Size is then the diameter
            // on both axes.
            Assert.True(circle.MovePoint(4, new Point(0, 140)));
            Assert.Equal(40, circle.R);
            Assert.Equal(new Size(80, 80), circle.Size);

            // The left handle 2 pixels from the centre would give radius 2, which is held at the
            // 5-pixel minimum.
            Assert.True(circle.MovePoint(1, new Point(102, 100)));
            Assert.Equal(5, circle.R);
            Assert.Equal(new Size(10, 10), circle.Size);
            // The handles now overlap the centre, which wins.
            Assert.Equal(0, circle.HitTest(new Point(105, 100)));

            // Handle 0 moves the centre. Location then equals the new point, and the radius is
            // kept.
            Assert.True(circle.MovePoint(0, new Point(50, 60)));
            Assert.Equal(new Point(50, 60), circle.Location);
            Assert.Equal(5, circle.R);
            Assert.False(circle.MovePoint(5, new Point(0, 0)));
        }

        [Fact]
        public void Rectangle_ResizesFromACornerAndTranslatesFromItsCentre()
        {
            OverlayRectangle rect = new OverlayRectangle();
            // Created at (10,10). Handle 1 is the opposite corner and handle 2 the centre.
            rect.Create(new Point(10, 10));
            Assert.True(rect.MovePoint(1, new Point(110, 60)));

            Assert.Equal(new Size(100, 50), rect.Size);
            Assert.Equal(0, rect.HitTest(new Point(10, 10)));
            Assert.Equal(1, rect.HitTest(new Point(110, 60)));
            Assert.Equal(2, rect.HitTest(new Point(60, 35)));
            // (30,50) is inside the rectangle but far from all three handles.
            Assert.Equal(-1, rect.HitTest(new Point(30, 50)));

            // Dragging the centre from (60,35) to (160,135) shifts the whole box by (100,100), so
            // the corners become (110,110) and (210,160).
            Assert.True(rect.MovePoint(2, new Point(160, 135)));
            Assert.Equal(new Size(100, 50), rect.Size);
            Assert.Equal(-1, rect.HitTest(new Point(10, 10)));
            Assert.Equal(0, rect.HitTest(new Point(110, 110)));
            Assert.Equal(1, rect.HitTest(new Point(210, 160)));

            // The start dragged past the end: the size stays positive and the centre follows.
            Assert.True(rect.MovePoint(0, new Point(310, 210)));
            Assert.Equal(new Size(100, 50), rect.Size);
            Assert.Equal(2, rect.HitTest(new Point(260, 185)));
            Assert.False(rect.MovePoint(3, new Point(0, 0)));
        }

        [Fact]
        public void RotatableRectangle_ResizesAlongItsEdgeRotatesAboutItsStartAndMoves()
        {
            OverlayRectangleRotate rect = new OverlayRectangleRotate();
            // Although the shape is created at (102,102), the centre and corner assertions below
            // place the start at (100,100).
            rect.Create(new Point(102, 102));
            Assert.True(rect.MovePoint(1, new Point(200, 150)));

            Assert.Equal(new Size(100, 50), rect.Size);
            Assert.Equal(new Point(150, 125), rect.Center());
            // Handle 0 is the start corner, 1 the opposite corner, 2 the centre and 3 the rotate
            // handle. The rotate handle sits at the corner reached from the start along its first
            // edge, here (200,100).
            Assert.Equal(new Point(100, 150), rect.BottomLeft());
            Assert.Equal(1, rect.HitTest(new Point(200, 150)));
            Assert.Equal(0, rect.HitTest(new Point(100, 100)));
            Assert.Equal(2, rect.HitTest(new Point(150, 125)));
            Assert.Equal(3, rect.HitTest(new Point(200, 100)));
            Assert.Equal(-1, rect.HitTest(new Point(130, 140)));

            // A turn under 2 degrees is ignored.
            Assert.True(rect.MovePoint(3, new Point(200, 103)));
            Assert.Equal(3, rect.HitTest(new Point(200, 100)));
            Assert.Equal(new Point(100, 150), rect.BottomLeft());

            // The rotate handle dragged to straight below the start turns the box a quarter clockwise.
            Assert.True(rect.MovePoint(3, new Point(100, 200)));
            Assert.Equal(3, rect.HitTest(new Point(100, 200)));
            Assert.Equal(1, rect.HitTest(new Point(50, 200)));
            Assert.Equal(new Point(50, 100), rect.BottomLeft());
            // Size reports the turned extent, with width and height swapped.
            Assert.Equal(new Size(50, 100), rect.Size);

            // Resizing keeps the rotated edge: the rotate handle slides along it.
            Assert.True(rect.MovePoint(1, new Point(20, 260)));
            Assert.Equal(3, rect.HitTest(new Point(100, 260)));
            Assert.Equal(new Point(20, 100), rect.BottomLeft());
            Assert.Equal(new Size(80, 160), rect.Size);

            // The start corner and the centre both translate the whole box.
            Assert.True(rect.MovePoint(0, new Point(0, 0)));
            Assert.Equal(new Point(-40, 80), rect.Center());
            Assert.Equal(new Point(-80, 0), rect.BottomLeft());
            // Dragging the centre from (-40,80) to (60,180) shifts the box back by (100,100),
            // restoring the start (100,100) and the far corner (20,260).
            Assert.True(rect.MovePoint(2, new Point(60, 180)));
            Assert.Equal(0, rect.HitTest(new Point(100, 100)));
            Assert.Equal(1, rect.HitTest(new Point(20, 260)));
            Assert.Equal(new Size(80, 160), rect.Size);
            Assert.False(rect.MovePoint(4, new Point(0, 0)));
        }
    }
}
