/*
 * Defines a family of annotation shapes that are painted with GDI+ onto a Graphics surface and
 * edited through numbered handles: a base Overlay plus line, arrow, rectangle, circle, text and
 * scale-bar shapes. The handle indices tie three calls together. HitTest maps a point to a handle
 * index, or -1 for none. DrawHighlight draws a marker on the handle with a given index. MovePoint
 * moves that handle and recomputes derived state such as _size, the rectangle centre or the circle
 * radius. Location, size, colour, thickness and the label font live in the base class and are
 * shared by every subclass; lengths stay in pixels until they are turned into label text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENNERIO
{
    /// <summary>
    /// Base shape whose default behaviour treats it as a rectangle anchored at _location with
    /// extent _size, having a single handle 0.
    /// </summary>
    public class Overlay
    {
        /// <summary>
        /// Units for length text; lengths are held in microns and divided by 1000 for millimetres
        /// or 10000 for centimetres when formatted.
        /// </summary>
        public enum SCALEUNITS { SU_CM, SU_MM, SU_UM };
        /// <summary>
        /// Selects the marker drawn by DrawHighlightPoint: a square with a red inner outline for
        /// MOVE, a square with an orange inner outline for RESIZE, or a circle with a yellow inner
        /// outline for ROTATE.
        /// </summary>
        public enum HIGHLIGHTTYPE  {MOVE, RESIZE, ROTATE};
        /// <summary>
        /// Starts at the origin with zero size, black colour and no highlight; Create supplies the
        /// real anchor afterwards.
        /// </summary>
        public Overlay( )
        {
            _size = new System.Drawing.Size(0, 0);
            _color = Color.Black;
            _location.X = 0;
            _location.Y = 0;
            _highlight = false;
        }

        //default version, just a rectangle etc
        public virtual void Create(Point StartingLocation)
        {
            // Only the anchor is set; _size keeps its 0x0 value until MovePoint with handle 1
            // gives it an extent.
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
        }

        public bool Temp
        {

            get { return _temporary; }
            set { _temporary = value; }
        }

        public bool Highlight
        {

            get { return _highlight; }
            set { _highlight = value; }
        }

        public Size Size
        {

            get { return _size; }
            set { _size = value; }
        }
        public Color Color
        {

            get { return _color; }
            set { _color = value; }
        }
        public Point Location
        {

            get { return _location; }
            set { _location = value; }
        }
        /// <summary>
        /// Pen width in pixels, 6 by default; subclasses also use it to offset text from the
        /// stroke, enlarge arrow heads and set scale-bar height.
        /// </summary>
        public float Thickness
        {

            get { return _thickness; }
            set { _thickness = value; }
        }
        /// <summary>
        /// Text drawn by the subclasses' Draw methods when ShowText is set.
        /// </summary>
        public String Label = "";
        public bool ShowText; //default false;
        /// <summary>
        /// Shared label font; Bold and FontSize rebuild it, and most Draw methods recreate it if it
        /// is null.
        /// </summary>
        protected System.Drawing.Font m_Font = new System.Drawing.Font("Arial", 12, FontStyle.Regular);

        public bool Bold
        {
            get { return _Bold; }
            // Disposes the current font and builds a new Arial font from the current _FontSize and
            // the new bold flag, so any other reference to the previous Font object becomes
            // unusable.
            set {_Bold=value;if (m_Font != null) m_Font.Dispose();m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold):(FontStyle.Regular));}
        }
        /// <summary>
        /// Get/Set font size for labels where appropriate
        /// </summary>
        public int FontSize
        {
            get { return _FontSize; }
            // Same rebuild as Bold; the size goes to the Font constructor, which measures it in
            // points.
            set {_FontSize=value;if (m_Font != null) m_Font.Dispose();m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold):(FontStyle.Regular));}
        }



        // Show Dotted/not (i.e. only length annotation is displayed for OverlayLengthLine which is a descendant of OverlayLine
        // Applies to OverlayLengthLine
        public bool NoLine { get; set; }
        // Show no Lengthtext at all inside a OverlayLengthLine, orOverlayLine
        public bool NoLengthText { get; set; }



        /// <summary>
        /// The base shape paints nothing; each subclass supplies its own drawing.
        /// </summary>
        public virtual void Draw(Graphics g)
        {
            //empty virtual
        }

        /// <summary>
        /// The base shape has only handle 0 at the anchor, so any other index draws nothing.
        /// </summary>
        public virtual void DrawHighlight(Graphics g, int nIndex)
        {
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
        }
        /// <summary>
        /// Draws two nested outlines centred on P: an outer black one with side 2*r+1 and an inner
        /// coloured one with side 2*(r-2)+1. With the default radius of 8 that is a 17-pixel black
        /// outline around a 13-pixel coloured one.
        /// </summary>
        protected virtual void DrawHighlightPoint(Graphics g, Point P, HIGHLIGHTTYPE type = HIGHLIGHTTYPE.MOVE)
        {
            switch (type)
            {
                case HIGHLIGHTTYPE.MOVE:
                    // The pen variable is declared in the first case and reused by the later ones,
                    // because all cases of a switch share one scope.
                    Pen p = new Pen(Color.Black);
                    g.DrawRectangle(p, new Rectangle(P.X - _highlightRadius, P.Y - _highlightRadius, (_highlightRadius * 2) + 1, (_highlightRadius * 2) + 1));
                    p = new Pen(Color.Red);
                    g.DrawRectangle(p, new Rectangle(P.X - (_highlightRadius - 2), P.Y - (_highlightRadius - 2), 2 * (_highlightRadius - 2) + 1, 2 * (_highlightRadius - 2) + 1));
                    break;
                case HIGHLIGHTTYPE.RESIZE:
                    p = new Pen(Color.Black);
                    g.DrawRectangle(p, new Rectangle(P.X - _highlightRadius, P.Y - _highlightRadius, (_highlightRadius * 2) + 1, (_highlightRadius * 2) + 1));
                    p = new Pen(Color.Orange);
                    g.DrawRectangle(p, new Rectangle(P.X - (_highlightRadius - 2), P.Y - (_highlightRadius - 2), 2 * (_highlightRadius - 2) + 1, 2 * (_highlightRadius - 2) + 1));
                    break;
                case HIGHLIGHTTYPE.ROTATE:
                    p = new Pen(Color.Black);
                    g.DrawEllipse(p, new Rectangle(P.X - _highlightRadius, P.Y - _highlightRadius, (_highlightRadius * 2) + 1, (_highlightRadius * 2) + 1));
                    p = new Pen(Color.Yellow);
                    g.DrawEllipse(p, new Rectangle(P.X - (_highlightRadius - 2), P.Y - (_highlightRadius - 2), 2 * (_highlightRadius - 2) + 1, 2 * (_highlightRadius - 2) + 1));
                    break;
            }


        }

        /// <summary>
        /// Handle 0 moves the anchor and leaves _size alone, so the far corner moves with it.
        /// Handle 1 stores the signed offset from the anchor, which is negative when dragged up or
        /// left. Every index returns true, even the ones that change nothing.
        /// </summary>
        public virtual bool MovePoint(int p, Point Pos)
        {
            //Overlays defined by 2 points and the size as first instance so this is default call for most object types (Rectnagle,Ellipse)
            if (p == 0)
                _location = Pos; //pointer 1 = the starting location
            if (p == 1) //and pointer 2 is which point is moveable for the object
                _size = new Size(Pos.X - _location.X, Pos.Y - _location.Y);
            return true;
        }

        /// <summary>
        /// Any point inside the rectangle counts as handle 0. Rectangle.Contains finds nothing in a
        /// rectangle with negative width or height, so a shape dragged up or left cannot be hit
        /// here.
        /// </summary>
        public virtual int HitTest(Point p)
        {
            Rectangle r = new Rectangle(_location, _size);
            if (r.Contains(p)) // and is in the rectangle
            {
                return 0; //Loc point is the manipulation point
            }
            else
                return -1;
        }
        protected Size _size;
        protected Color _color;
        protected Point _location;
        protected bool _highlight;
        protected bool _temporary;
        /// <summary>
        /// Largest Manhattan distance (|dx|+|dy|) in pixels at which HitTest picks a handle; an
        /// offset of (10,5) sums to 15 and hits, (10,6) misses.
        /// </summary>
        protected int _HitTestTol = 15;
        protected float _thickness = 6;
        protected bool _Bold = false;
        protected int _FontSize = 12;
        /// <summary>
        /// Half-size of the handle marker; at 2 or more the inner outline still has a positive
        /// side.
        /// </summary>
        protected int _highlightRadius = 8;
    }

    /// <summary>
    /// Arrow with its head at _location and its tail at _endpoint, since the head polygon is built
    /// at _location pointing back along the line. Handles, hit testing and length come from
    /// OverlayLine.
    /// </summary>
    public class OverlayArrow : OverlayLine
    {
        public OverlayArrow()
        {
            _size = new System.Drawing.Size(0, 0);
        }

        /// <summary>
        /// Both ends start on the click, so the first drag of handle 1 stretches the arrow out from
        /// that point.
        /// </summary>
        public override void Create(Point StartingLocation)
        {
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            _endpoint.X = StartingLocation.X;
            _endpoint.Y = StartingLocation.Y;
            _size = new Size(1, 1);
        }

        public override void Draw(Graphics g)
        {
            Pen p = new Pen(this._color, this._thickness);
            Brush b = new SolidBrush(_color);
            int L = 10;//Arrow head length
            int W = 4;//Arrow head width
            // dX and dY point from the tail toward the head.
            double dX = _location.X - _endpoint.X;
            double dY = _location.Y - _endpoint.Y;
            // With NoLine clear, an arrow whose Manhattan length is at most the head length of 10
            // gets only a plain line, with no head and no label; e.g. an offset of (6,4) sums to
            // 10 and takes this path. Otherwise the label and head branch runs, in which NoLine
            // suppresses the head.
            if (Math.Abs(dX) + Math.Abs(dY) <= L && !NoLine) //check hypothenose is at least as long as _length else draw straight line
                g.DrawLine(p, _location, _endpoint);
            else
            {
                // The label uses the same placement rule that OverlayLine uses for its length
                // texts.
                if (ShowText)
                {
                    if (m_Font == null)
                        m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                    this.GetLength();

                    SizeF sz = g.MeasureString(Label, m_Font);
                    Point TextDrawPoint = GetSensibleTextDrawPoint(sz);

                    g.DrawString(Label, m_Font, b, TextDrawPoint.X, TextDrawPoint.Y);
                }
                if (!NoLine)
                {
                    // h is non-zero here: with NoLine clear, reaching the else branch means the
                    // Manhattan length exceeded 10.
                    double h = Math.Sqrt(dX * dX + dY * dY);
                    dX /= h;//normalized vector
                    dY /= h;
                    // The head grows with length and pen width. For h=200 and thickness 6:
                    // L=10+4=14, W=(int)(14/2.5)=5, then L=14+12=26 and W=5+12=17.
                    L += (int)(h / 50);//take length into consideration for bigger arrow heads.
                    W = (int)(L / 2.5);
                    L += (int)(2 * (_thickness));//ajust head size to line thickness
                    W += (int)(2 * (_thickness));//ajust head size to line thickness
                    // The shaft is drawn from L-1 pixels behind the tip, so it ends under the
                    // filled head instead of reaching the point, where the wide pen would blunt
                    // it.
                    Point[] p3 = new Point[3];
                    //draw polygon
                    g.DrawLine(p, _location.X - (int)((L - 1) * dX), _location.Y - (int)((L - 1) * dY), _endpoint.X, _endpoint.Y);
                    p3[0].X = _location.X;
                    p3[0].Y = _location.Y;
                    // The two base corners sit L pixels back along the line and W pixels to either
                    // side along the perpendicular (-dY, dX).
                    p3[1].X = _location.X - (int)(L * dX - W * dY);
                    p3[1].Y = _location.Y - (int)(L * dY + W * dX);
                    p3[2].X = _location.X - (int)(L * dX + W * dY);
                    p3[2].Y = _location.Y - (int)(L * dY - W * dX);
                    g.FillPolygon(b, p3);
                }
            }

        }

    };

    /// <summary>
    /// Measurement line from _location (handle 0) to _endpoint (handle 1). It can draw a pixel
    /// length, a scaled length and a label, each placed beside its midpoint.
    /// </summary>
    public class OverlayLine : Overlay
    {
        //defines what is measured
        protected Point _endpoint;

        // Flags to allow selective display of delineation overlay line components (e.g. end points)
        public bool bShowLengthPix;
        /// <summary>
        /// bShowLengthPix draws the length in pixels; bShowLengthScaled draws GetLengthMicrons
        /// converted into Units.
        /// </summary>
        public bool bShowLengthScaled;

        // Annotation scale
        public double MicronsPerPixel = 1.0;
        /// <summary>
        /// With MicronsPerPixel left at 1 the scaled length equals the pixel length in microns.
        /// </summary>
        public Overlay.SCALEUNITS Units = SCALEUNITS.SU_UM;


        public OverlayLine()
        {
            _size = new System.Drawing.Size(0, 0);
        }

        public override void Create(Point StartingLocation)
        {
            // Both ends start on the click, so the length is 0 until handle 1 is moved.
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            _endpoint.X = StartingLocation.X;
            _endpoint.Y = StartingLocation.Y;
            _size = new Size(1, 1);
        }

        public double GetLength()
        {
            // Euclidean pixel distance between the two ends; e.g. (0,0) to (3,4) gives 5.
            double dY = _endpoint.Y - _location.Y;
            double dX = _endpoint.X - _location.X;
            double length = Math.Sqrt(dX * dX + dY * dY);

            return length;
        }

        public double GetLengthMicrons()
        {
            // Scales the pixel length; 5 pixels at 2.5 microns per pixel gives 12.5.
            return GetLength() * MicronsPerPixel;
        }
        /// <summary>
        /// Returns the top-left corner for a text box of the given size next to the line's
        /// midpoint, pushed off by half the pen width to clear the stroke. It splits by direction
        /// (near-horizontal, near-vertical, diagonal) and by whether the line runs rightward, and
        /// picks a side of the line from that.
        /// </summary>
        protected Point GetSensibleTextDrawPoint(SizeF fStringSize)
        {
            float X, Y;
            float MidX = (_endpoint.X + _location.X) / 2.0f;
            float MidY = (_endpoint.Y + _location.Y) / 2.0f;
            float dX = _endpoint.X - _location.X;
            float dY = _endpoint.Y - _location.Y;
            float thickoffset = _thickness / 2.0f;

            // Rightward or vertical lines; the else branch handles leftward lines and flips which
            // side horizontal and diagonal text goes.
            if (_endpoint.X >= _location.X)
            {
                // Near-horizontal when |dY|/(|dX|+1) < 0.1; the +1 keeps the ratio finite when dX
                // is zero. E.g. dX=100, dY=5 gives 0.05, so the text is centred above the midpoint.
                if ((Math.Abs(dY) / (Math.Abs(dX) + 1)) < 0.1)
                {
                    X = MidX - (fStringSize.Width / 2);
                    Y = MidY - (thickoffset * 1 + (fStringSize.Height));
                }
                else if ((Math.Abs(dX) / (Math.Abs(dY) + 1)) < 0.1)
                {
                    // Near-vertical when |dX|/(|dY|+1) < 0.1: text sits right of the midpoint,
                    // centred vertically. E.g. dX=3, dY=80 gives about 0.037.
                    X = MidX + thickoffset;
                    Y = MidY - (fStringSize.Height / 2);
                }
                else if (_endpoint.Y >= _location.Y)
                {
                    // Diagonal going down-right in screen coordinates, where Y grows downward:
                    // text goes right of and above the midpoint.
                    X = MidX + thickoffset;
                    Y = MidY - (thickoffset * 1 + (fStringSize.Height));
                }
                else
                {
                    // Diagonal going up-right: text goes right of and below the midpoint.
                    X = MidX + thickoffset;
                    Y = MidY + thickoffset;
                }
            }
            else
            {
                // A leftward near-horizontal line puts its text centred below the midpoint instead
                // of above it.
                if ((Math.Abs(dY) / (Math.Abs(dX) + 1)) < 0.1)
                {
                    X = MidX - (fStringSize.Width / 2);
                    Y = MidY + thickoffset;
                }
                else if ((Math.Abs(dX) / (Math.Abs(dY) + 1)) < 0.1)
                {
                    X = MidX + thickoffset;
                    Y = MidY - (fStringSize.Height / 2);
                }
                else if (_endpoint.Y >= _location.Y)
                {
                    // Leftward and downward diagonal: text right of and below the midpoint.
                    X = MidX + thickoffset;
                    Y = MidY + thickoffset;
                }
                else
                {
                    X = MidX + thickoffset;
                    Y = MidY - (thickoffset * 1 + (fStringSize.Height));
                }
            }
            // The cast truncates toward zero, so fractional positions lose their fraction.
            return new Point((int)X, (int)Y);
        }
        /// <summary>
        /// Draws the stroke, then up to three texts: pixel length, label and scaled length. Each is
        /// measured and passed to GetSensibleTextDrawPoint on its own, so texts that are switched
        /// on together are placed around the same midpoint.
        /// </summary>
        public override void Draw(Graphics g)
        {
            Pen p = new Pen(this._color, this._thickness);


            if (!NoLine)
                g.DrawLine(p, this._location, _endpoint);


            // The pixel length is rounded to whole pixels by "F0"; e.g. 12.6 becomes "13pixels".
            if ((bShowLengthPix) && !NoLengthText)
            {
                if (m_Font == null)
                    m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                Brush b = new SolidBrush(_color);
                double length = GetLength();
                String StrLength = length.ToString("F0") + "pixels";

                if (b != null)
                {

                    SizeF sz = g.MeasureString(StrLength, m_Font);
                    Point TextDrawPoint = GetSensibleTextDrawPoint(sz);

                    g.DrawString(StrLength, m_Font, b, TextDrawPoint.X, TextDrawPoint.Y);
                }
            }
            // Draw Text Lable
            if (ShowText && !NoLengthText)
            {

                if (m_Font == null)
                    m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                Brush b = new SolidBrush(_color);
                double length = GetLength();

                if (b != null)
                {

                    // The label is measured and placed the same way as the length texts.
                    SizeF sz = g.MeasureString(Label, m_Font);
                    Point TextDrawPoint = GetSensibleTextDrawPoint(sz);

                    g.DrawString(Label, m_Font, b, TextDrawPoint.X, TextDrawPoint.Y);
                }
            }
            if ((bShowLengthScaled) && !NoLengthText)
            {
                if (m_Font == null)
                    m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                Brush b = new SolidBrush(_color);
                // Length in microns before conversion to the chosen unit.
                double length = GetLengthMicrons();
                String Suffix = "us";
                // "F0" drops decimals after conversion. For example, 1500 pixels at 2 microns per
                // pixel is 3000 um, which shows as "3 mm" or "0 cm" since 0.3 rounds to 0.
                switch (Units)
                {
                    case Overlay.SCALEUNITS.SU_MM:
                        Suffix = " mm";
                        length /= 1000;
                        break;
                    case Overlay.SCALEUNITS.SU_CM:
                        Suffix = " cm";
                        length /= 10000;
                        break;
                    case Overlay.SCALEUNITS.SU_UM:
                        Suffix = " um";
                        break;
                    default:
                        Suffix = " ?m";
                        break;
                }
                String StrLength = length.ToString("F0") + Suffix;

                if (b != null)
                {

                    SizeF sz = g.MeasureString(StrLength, m_Font);
                    Point TextDrawPoint = GetSensibleTextDrawPoint(sz);

                    g.DrawString(StrLength, m_Font, b, TextDrawPoint.X, TextDrawPoint.Y);
                }
            }
        }

        /// <summary>
        /// Handle 0 marks the start point, handle 1 the end point.
        /// </summary>
        public override void DrawHighlight(Graphics g, int nIndex)
        {
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
            if (nIndex == 1)
                DrawHighlightPoint(g, this._endpoint, HIGHLIGHTTYPE.MOVE);
        }

        /// <summary>
        /// The start point is tested first, so on a line short enough for both ends to be within
        /// tolerance, handle 0 wins.
        /// </summary>
        public override int HitTest(Point p)
        {

            int dX = Math.Abs(p.X - this._location.X);
            int dY = Math.Abs(p.Y - this._location.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 0;
            }
            dX = Math.Abs(p.X - this._endpoint.X);
            dY = Math.Abs(p.Y - this._endpoint.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 1;
            }
            else
                return -1;
        }


        public override bool MovePoint(int p, Point Pos)
        {
            if (p > 1 || p < 0)  //Only 2 points in a line (start (_location) and end(_endpoint)...
                return false;
            if (p == 0)
                _location = Pos; //pointer 1 = the starting location
            if (p == 1)  //and pointer 2 is which point is moveable for the object
                _endpoint = Pos;
            // Unlike the base class, _size here holds the absolute extent of the bounding box and
            // is never negative.
            _size = new Size(Math.Abs(_location.X - _endpoint.X), Math.Abs(_location.Y - _endpoint.Y));
            return true;
        }
    }

    /// <summary>
    /// Rectangle spanned by opposite corners _location (handle 0) and _endpoint (handle 1). A
    /// centre handle 2 moves the whole rectangle.
    /// </summary>
    public class OverlayRectangle : Overlay
    {
        public OverlayRectangle()
        {

        }


        //defines what is measured
        protected Point _endpoint;
        /// <summary>
        /// Midpoint of the two corners, kept in step by MovePoint.
        /// </summary>
        protected Point _centerpoint;


        //default version, just a rectangle etc
        public override void Create(Point StartingLocation)
        {
            // All three points start on the click with a 1x1 size, so dragging handle 1 grows the
            // rectangle from there.
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            _endpoint.X = StartingLocation.X;
            _endpoint.Y = StartingLocation.Y;
            _centerpoint.X = StartingLocation.X;
            _centerpoint.Y = StartingLocation.Y;
            _size = new Size(1, 1);
        }

        public override void Draw(Graphics g)
        {
            //create the rectangle
            Pen p = new Pen(this._color, this._thickness);
            Brush b = new SolidBrush(this._color);
            Rectangle q = new Rectangle(_location.X, _location.Y, _size.Width, _size.Height);

            //draw rectangle
            int X = Math.Min(_location.X, _endpoint.X);
            int Y = Math.Min(_location.Y, _endpoint.Y);
            // X and Y come from the smaller coordinate of each corner pair, and _size holds
            // absolute extents from MovePoint. So a rectangle dragged up or left still draws with
            // positive width and height.
            g.DrawRectangle(p, X, Y, _size.Width, _size.Height);

            // Draw Text Lable
            if (ShowText)
            {

                if (m_Font == null)
                    m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                SizeF sz = g.MeasureString(Label, m_Font);
                // The label's top-left corner is placed at the rectangle's centre.
                Point p1 = new Point(X + _size.Width / 2, Y + _size.Height / 2);
                g.DrawString(Label, m_Font, b, p1.X, p1.Y);
            }
        }

        /// <summary>
        /// Handles 0 and 1 are the corners, handle 2 the centre.
        /// </summary>
        public override void DrawHighlight(Graphics g, int nIndex)
        {
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
            if (nIndex == 1)
                DrawHighlightPoint(g, this._endpoint, HIGHLIGHTTYPE.MOVE);
            if (nIndex == 2)
                DrawHighlightPoint(g, this._centerpoint, HIGHLIGHTTYPE.MOVE);
        }

        /// <summary>
        /// Checked in order: start corner, end corner, centre. When the rectangle is small enough
        /// for several handles to be in tolerance, the lowest index wins.
        /// </summary>
        public override int HitTest(Point p)
        {
            int dX = Math.Abs(p.X - this._location.X);
            int dY = Math.Abs(p.Y - this._location.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 0;
            }
            dX = Math.Abs(p.X - this._endpoint.X);
            dY = Math.Abs(p.Y - this._endpoint.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 1;
            }
            else
            {
                dX = Math.Abs(p.X - this._centerpoint.X);
                dY = Math.Abs(p.Y - this._centerpoint.Y);
                if (dX + dY <= _HitTestTol)
                {
                    return 2;
                }
                else
                    return -1;
            }

        }


        public override bool MovePoint(int p, Point Pos)
        {
            if (p > 2 || p < 0)  //Only 3 points to a rectangle...
                return false;
            if (p == 0)
            {
                _location = Pos; //pointer 1 = the starting location
                // Moving a corner recomputes the centre with integer division, which truncates;
                // e.g. X values 3 and 6 give a centre X of 4.
                _centerpoint.X = (_location.X + _endpoint.X) / 2;
                _centerpoint.Y = (_location.Y + _endpoint.Y) / 2;
            }
            if (p == 1)  //and pointer 2 is which point is moveable for the object
            {
                _endpoint = Pos;
                _centerpoint.X = (_location.X + _endpoint.X) / 2;
                _centerpoint.Y = (_location.Y + _endpoint.Y) / 2;
            }
            if (p == 2)  //only moving the middle point...all other points held constant...
            {
                // The corner offsets from the old centre are captured before the centre moves, so
                // the shape is translated without resizing. E.g. corners (0,0) and (10,10) with
                // centre (5,5), moved to (25,5), end up at (20,0) and (30,10).
                int dXl = _location.X - _centerpoint.X;
                int dYl = _location.Y - _centerpoint.Y;
                int dXe = _endpoint.X - _centerpoint.X;
                int dYe = _endpoint.Y - _centerpoint.Y;
                _centerpoint = Pos;
                _location.X = _centerpoint.X + dXl;
                _location.Y = _centerpoint.Y + dYl;
                _endpoint.X = _centerpoint.X + dXe;
                _endpoint.Y = _centerpoint.Y + dYe;
            }
            // Absolute extents, recomputed after every handle move so Draw gets a positive width
            // and height.
            _size = new Size(Math.Abs(_location.X - _endpoint.X), Math.Abs(_location.Y - _endpoint.Y));
            return true;
        }
    }

    /// <summary>
    /// Circle centred on _location with radius Radius. It has five handles: 0 is the centre, 1 and
    /// 2 the left and right points, 3 and 4 the top and bottom points.
    /// </summary>
    public class OverlayCircle : Overlay
    {
        protected double Radius;

        public override void Create(Point StartingLocation)
        {
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            // Default radius of 64 pixels, giving a 128x128 _size.
            Radius = 64;
            _size = new Size((int)(2 * Radius), (int)(2 * Radius));
        }


        public double R
        {

            get { return Radius; }
            // Setting R does not update _size; only Create and MovePoint recompute it.
            set { Radius = value; }
        }

        public override void Draw(Graphics g)
        {
            Brush b = new SolidBrush(this._color);
            // The bounding box's left and top are truncated to int before going to float, while
            // the diameter keeps the fractional radius.
            Pen p = new Pen(this._color, this._thickness);


            //draw circle
            g.DrawEllipse(p, (float)(int)(_location.X - Radius), (float)(int)(_location.Y - Radius), (float)(2 * Radius), (float)(2 * Radius));

            // Draw Text Lable
            if (ShowText)
            {
                if (m_Font == null)
                    m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold?(FontStyle.Bold) : (FontStyle.Regular));

                SizeF sz = g.MeasureString(Label, m_Font);
                // The label is centred on the circle's centre using its measured size.
                Point p1 = new Point((int)(_location.X - sz.Width / 2), (int)(_location.Y - sz.Height / 2));
                g.DrawString(Label, m_Font, b, p1.X, p1.Y);
            }
        }

        /// <summary>
        /// Indices 1 to 4 are computed at the same compass points that HitTest checks, so each
        /// marker shows where its handle can be grabbed.
        /// </summary>
        public override void DrawHighlight(Graphics g, int nIndex)
        {
            Point P;
            P = new Point();
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
            if (nIndex == 1)
            {
                P = new Point();
                P.X = (int)(_location.X - Radius);
                P.Y = _location.Y;
                DrawHighlightPoint(g, P, HIGHLIGHTTYPE.MOVE);
            }
            if (nIndex == 2)
            {
                P = new Point();
                P.X = (int)(_location.X + Radius);
                P.Y = _location.Y;
                DrawHighlightPoint(g, P, HIGHLIGHTTYPE.MOVE);
            }
            if (nIndex == 3)
            {
                P = new Point();
                P.X = _location.X;
                P.Y = (int)(_location.Y - Radius);
                DrawHighlightPoint(g, P, HIGHLIGHTTYPE.MOVE);
            }
            if (nIndex == 4)
            {
                P = new Point();
                P.X = _location.X;
                P.Y = (int)(_location.Y + Radius);
                DrawHighlightPoint(g, P, HIGHLIGHTTYPE.MOVE);
            }
        }

        /// <summary>
        /// Tested in order: centre, left, right, top, bottom. The first handle within tolerance is
        /// returned.
        /// </summary>
        public override int HitTest(Point p)
        {

            int dX = Math.Abs(p.X - this._location.X);
            int dY = Math.Abs(p.Y - this._location.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 0;
            }
            dX = Math.Abs(p.X - (int)(_location.X - Radius));
            dY = Math.Abs(p.Y - _location.Y);
            if (dX + dY <= _HitTestTol)
            {
                return 1;
            }
            else
            {
                dX = Math.Abs(p.X - (int)(_location.X + Radius));
                dY = Math.Abs(p.Y - _location.Y);
                if (dX + dY <= _HitTestTol)
                {
                    return 2;
                }
                else
                {
                    dX = Math.Abs(p.X - _location.X);
                    dY = Math.Abs(p.Y - (int)(_location.Y - Radius));
                    if (dX + dY <= _HitTestTol)
                    {
                        return 3;
                    }
                    else
                    {
                        dX = Math.Abs(p.X - _location.X);
                        dY = Math.Abs(p.Y - (int)(_location.Y + Radius));
                        if (dX + dY <= _HitTestTol)
                        {
                            return 4;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
            }
        }


        public override bool MovePoint(int p, Point Pos)
        {
            if (p > 4 || p < 0)
                return false;
            if (p == 0)
                _location = Pos; //pointer 1 = the starting location
            // The left and right handles set the radius from horizontal distance only, and the top
            // and bottom handles from vertical distance only. So dragging a side handle diagonally
            // changes the radius by one axis alone.
            if (p == 1 || p == 2)  //and pointer 2 is which point is moveable for the object...only X makes sense for changing radius in circles...
                Radius = Math.Abs(_location.X - Pos.X);
            if (p == 3 || p == 4)
                Radius = Math.Abs(_location.Y - Pos.Y);

            // The radius never drops below 5; dragging handle 2 to 3 pixels right of the centre
            // gives radius 5 and a 10x10 size.
            Radius = Math.Max(5, Radius);
            _size = new Size((int)(2 * Radius), (int)(2 * Radius));
            return true;
        }


    }



    /// <summary>
    /// Free text drawn with its top-left at _location; its only handle is 0 at that point.
    /// </summary>
    public class OverlayText : Overlay
    {
        public String m_String = "Text";

        public OverlayText(String initialstring)
        {
            // The starting text replaces the "Text" default.
            m_String = initialstring;
        }
        public override void Create(Point StartingLocation)
        {
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            _size = new System.Drawing.Size(1, 1);
        }


        public override void Draw(Graphics g)
        {
            Pen p = new Pen(this._color, this._thickness);
            Brush b = new SolidBrush(this._color);
            // Uses m_Font directly; unlike the other shapes, this Draw does not recreate the font
            // when it is null.
            g.DrawString(m_String, m_Font, b, (PointF)_location);
            // _size follows the measured text after each draw, so it reflects the most recent Draw
            // call.
            _size = g.MeasureString(m_String, m_Font).ToSize();
        }

        public override void DrawHighlight(Graphics g, int nIndex)
        {
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
        }

        /// <summary>
        /// Only a click near the top-left anchor hits, not one anywhere on the text.
        /// </summary>
        public override int HitTest(Point p)
        {
            int dX = Math.Abs(p.X - this._location.X);
            int dY = Math.Abs(p.Y - this._location.Y);
            if (dX + dY <= _HitTestTol)
                return 0;
            else
                return -1;
        }

        public override bool MovePoint(int p, Point Pos)
        {
            // Index 1 passes this check and returns true, but changes nothing.
            if (p > 1 || p < 0)
                return false;
            if (p == 0)
                _location = Pos; //pointer 1 = the starting location
            return true;
        }
    }

    /// <summary>
    /// Filled scale bar L pixels long, where L = _LengthInMicrons / _PixelScaleMicronsPerPix. It
    /// can have a label and background, and is drawn at _location or placed in a corner of the
    /// image with a 2% margin.
    /// </summary>
    public class OverlayScaleBar : Overlay
    {
        /// <summary>
        /// Left at its default of Manual, the bar is drawn at _location as given.
        /// </summary>
        public PLACEMENT _Placement;
        public enum PLACEMENT { Manual, TopLeft, TopRight, BottomLeft, BottomRight };

        //defines the distance to the opposite corner from starting corner...
        protected Point _endpoint;
        /// <summary>
        /// When true, a rectangle in BackColour is filled behind the bar and label before they are
        /// drawn.
        /// </summary>
        public Boolean _Background = true;

        //These 4 are properties of the scale bar, kept here but also defined with the drawn estimate
        private String m_String = "1.0mm";
        /// <summary>
        /// Bar length in microns; with _PixelScaleMicronsPerPix at 2.0, 100 microns gives a
        /// 50-pixel bar.
        /// </summary>
        public int _LengthInMicrons = 1;
        public Overlay.SCALEUNITS _Units = SCALEUNITS.SU_MM;
        public double _PixelScaleMicronsPerPix = 1.0;
        /// <summary>
        /// Image width (X) and height (Y) in pixels, used only for corner placement.
        /// </summary>
        public Point _ImageSize = new Point(640, 480);
        public Color BackColour = Color.White;


        /// <summary>
        /// This takes extra arguments, so it overloads the base Create rather than overriding it;
        /// calling Create(Point) runs the base version instead. It also rebuilds m_Font as regular
        /// at _FontSize, so a bold setting made earlier is replaced.
        /// </summary>
        public void Create(Point StartingLocation, int micronlength, SCALEUNITS units)
        {
            _location.X = StartingLocation.X;
            _location.Y = StartingLocation.Y;
            _size = new Size(1, 1);
            _LengthInMicrons = micronlength;
            _Units = units;
            m_Font = new System.Drawing.Font("Arial", _FontSize, FontStyle.Regular);

        }

        /// <summary>
        /// Draws the overlay. 
        /// At run time here work out where it goes based on bits set
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(Graphics g)
        {
            Brush b = new SolidBrush(_color);
            Brush b1 = new SolidBrush(BackColour);


            // Calculate size and position 
            // Where length is in pix.
            Int32 L = (int)(_LengthInMicrons / _PixelScaleMicronsPerPix);
            // dx is horizontal padding around the bar.
            Int32 dx = (int)_thickness;
            // Height added to the box for text; it is replaced by the measured text height when
            // ShowText is set.
            Int32 VerticalWidthAdjust = (int)(2 * _thickness);
            Int32 AdjustX = 0;

            if (ShowText)
            {
                // Draw the Text Label
                m_String = UnitString(_Units);

                SizeF sz = g.MeasureString(m_String, m_Font);
                // When the label is wider than the bar, AdjustX is half the overhang; text 80
                // pixels wide on a 50-pixel bar gives AdjustX=15.
                VerticalWidthAdjust = (int)(sz.Height + 1);
                if (sz.Width > L)
                    AdjustX = (int)((sz.Width - L) / 2);

            }

            // Box size including padding. E.g. L=100 and thickness 6 with no text gives 112 by 18.
            _size = new Size((L + 2 * dx + (2 * AdjustX)), (int)(_thickness + VerticalWidthAdjust));

            // this requires inputs from DataSet (maximum image size) ...and corner placement

            switch (_Placement)
            {
                case PLACEMENT.TopLeft:
                    // Left and top margins are 2% of the image; for a 640x480 image the bar starts
                    // at X=12+dx+AdjustX and Y=9+dx.
                    _location.X = (int)(_ImageSize.X * 0.02) + dx + AdjustX;
                    _location.Y = (int)(_ImageSize.Y * 0.02) + dx;
                    break;
                case PLACEMENT.TopRight:
                    // The right edge of the box sits at 98% of the image width.
                    _location.X = (int)(_ImageSize.X * 0.98 - _size.Width) + dx + AdjustX;
                    _location.Y = (int)(_ImageSize.Y * 0.02) + dx;
                    break;
                case PLACEMENT.BottomLeft:
                    _location.X = (int)(_ImageSize.X * 0.02) + dx + AdjustX;
                    // Bottom placements put the box bottom at 98% of the image height without
                    // adding dx.
                    _location.Y = (int)(_ImageSize.Y * 0.98 - _size.Height);
                    break;
                case PLACEMENT.BottomRight:
                    _location.X = (int)(_ImageSize.X * 0.98 - _size.Width) + dx + AdjustX;
                    _location.Y = (int)(_ImageSize.Y * 0.98 - _size.Height);
                    break;
                case PLACEMENT.Manual:
                    break;
            }

            // The background is shifted left by dx+AdjustX and up by 2*dx from the bar's position,
            // so it frames both the padding and any overhanging label.
            if (_Background)
                g.FillRectangle(b1, _location.X - (dx + AdjustX), _location.Y - (dx * 2) - 0, _size.Width, _size.Height);

            // Draw the bar itself - 
            g.FillRectangle(b, _location.X, _location.Y, L, (int)(_thickness * 2));

            // Draw the Text Label
            if (ShowText)
            {
                // The label is centred horizontally on the bar, with its top at _location.Y +
                // _thickness; the bar is 2*_thickness tall, so the text starts halfway down the
                // bar.
                m_String = UnitString(_Units);
                SizeF sz = g.MeasureString(m_String, m_Font);
                g.DrawString(m_String, m_Font, b, _location.X + (L / 2) - (sz.Width / 2), _location.Y + _thickness);
            }
        }

        /// <summary>
        /// Converts the micron length into the chosen unit with "F0", which drops decimals; e.g.
        /// 3000 microns gives "3 mm" or "0 cm".
        /// </summary>
        private String UnitString(SCALEUNITS su)
        {
            float FStrLabel = 0.0f;
            switch (su)
            {
                case Overlay.SCALEUNITS.SU_CM:
                    FStrLabel = (_LengthInMicrons) / 10000.0f;
                    return FStrLabel.ToString("F0") + " cm";
                case Overlay.SCALEUNITS.SU_MM:
                    FStrLabel = (_LengthInMicrons) / 1000.0f;
                    return FStrLabel.ToString("F0") + " mm";
                case Overlay.SCALEUNITS.SU_UM:
                    FStrLabel = _LengthInMicrons;
                    return FStrLabel.ToString("F0") + " um";
                default:
                    return FStrLabel.ToString("F0") + " um";
            }
        }


        public override void DrawHighlight(Graphics g, int nIndex)
        {
            // Only the anchor handle is marked, matching the single handle HitTest returns.
            if (nIndex == 0)
                DrawHighlightPoint(g, this._location, HIGHLIGHTTYPE.MOVE);
        }

        /// <summary>
        /// A bar placed in a corner returns -1 for any point, so it cannot be grabbed; only a
        /// Manual bar can be hit near its anchor.
        /// </summary>
        public override int HitTest(Point p)
        {
            // if the annotation is automatically placed do not allow movement...
            if (_Placement != PLACEMENT.Manual)
                return -1;

            int dX = Math.Abs(p.X - this._location.X);
            int dY = Math.Abs(p.Y - this._location.Y);

            if (dX + dY <= _HitTestTol)
            {
                return 0;
            }
            else
                return -1;
        }
    }
}
