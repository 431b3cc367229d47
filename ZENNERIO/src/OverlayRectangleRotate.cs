/*
 * Draws a rectangle that can be rotated. It is held as three corners: _location, the adjacent
 * _rotpoint and the opposite _endpoint, and the fourth corner is derived to complete a
 * parallelogram. HitTest turns a mouse point into a handle index (0 start, 1 end, 2 center, 3
 * rotate), DrawHighlight marks the same indices, and MovePoint uses them to move, resize or rotate
 * the shape. Each accepted MovePoint then resets _size from _location and _endpoint.
 */
namespace ZENNERIO
{
	public class OverlayRectangleRotate : Overlay
	{
		/// <summary>
		/// Corner diagonally opposite _location; Center() and _size both depend on it.
		/// </summary>
		protected System.Drawing.Point _endpoint;

		/// <summary>
		/// Corner next to _location; the direction from _location to this point sets the rotation,
		/// and rotation pivots on _location.
		/// </summary>
		protected System.Drawing.Point _rotpoint;

		public override void Create(System.Drawing.Point StartingLocation)
		{
			// A click at (10,10) gives _location (8,8), _rotpoint (12,8) and _endpoint (12,12), a
			// 5x5 square.
			base._location.X = StartingLocation.X - 2;
			base._location.Y = StartingLocation.Y - 2;
			this._rotpoint.X = StartingLocation.X + 2;
			this._rotpoint.Y = StartingLocation.Y - 2;
			this._endpoint.X = StartingLocation.X + 2;
			this._endpoint.Y = StartingLocation.Y + 2;
			base._size = new System.Drawing.Size(5, 5);
		}

		public System.Drawing.Point Center()
		{
			// Uses integer division; for the starting square this gives (10,10).
			return new System.Drawing.Point((base._location.X + this._endpoint.X) / 2, (base._location.Y + this._endpoint.Y) / 2);
		}

		public System.Drawing.Point BottomLeft()
		{
			// Subtracts the _location-to-_rotpoint edge from _endpoint, so for the starting square
			// (12,12) - (4,0) gives (8,12).
			int dx = this._rotpoint.X - base._location.X;
			int dy = this._rotpoint.Y - base._location.Y;
			return new System.Drawing.Point(this._endpoint.X - dx, this._endpoint.Y - dy);
		}

		public override void Draw(System.Drawing.Graphics g)
		{
			System.Drawing.Brush brush = new System.Drawing.SolidBrush(base._color);
			DrawRotatedRect(g, base._location, this._rotpoint, this._endpoint);
			if (ShowText)
			{
				// The font is built the first time text is drawn and kept in m_Font for later
				// calls.
				if (m_Font == null)
				{
					m_Font = new System.Drawing.Font("Arial", _FontSize, _Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
				}
				System.Drawing.Point center = Center();
				g.DrawString(Label, m_Font, brush, center.X, center.Y);
			}
			brush.Dispose();
		}

		protected void DrawRotatedRect(System.Drawing.Graphics g, System.Drawing.Point TL, System.Drawing.Point TR, System.Drawing.Point BR)
		{
			System.Drawing.Pen pen = new System.Drawing.Pen(base._color, base._thickness);
			// TL is repeated at the end to close the outline. The fourth corner comes from
			// BottomLeft(), which reads the fields, not these parameters.
			System.Drawing.Point[] points = new System.Drawing.Point[5]
			{
				TL,
				TR,
				BR,
				BottomLeft(),
				TL
			};
			g.DrawLines(pen, points);
			pen.Dispose();
		}

		public override void DrawHighlight(System.Drawing.Graphics g, int nIndex)
		{
			// Indices match HitTest results and MovePoint arguments; only the rotation handle uses
			// ROTATE.
			if (nIndex == 0)
			{
				DrawHighlightPoint(g, base._location, HIGHLIGHTTYPE.MOVE);
			}
			if (nIndex == 1)
			{
				DrawHighlightPoint(g, this._endpoint, HIGHLIGHTTYPE.MOVE);
			}
			if (nIndex == 2)
			{
				DrawHighlightPoint(g, Center(), HIGHLIGHTTYPE.MOVE);
			}
			if (nIndex == 3)
			{
				DrawHighlightPoint(g, this._rotpoint, HIGHLIGHTTYPE.ROTATE);
			}
		}

		public override int HitTest(System.Drawing.Point p)
		{
			// Handles are tested by Manhattan distance against _HitTestTol in the order end,
			// start, center, rotate, so where handles overlap the earlier one wins; -1 means no
			// hit.
			int dxEnd = System.Math.Abs(p.X - this._endpoint.X);
			if (dxEnd + System.Math.Abs(p.Y - this._endpoint.Y) <= base._HitTestTol)
			{
				return 1;
			}
			int dxStart = System.Math.Abs(p.X - base._location.X);
			if (dxStart + System.Math.Abs(p.Y - base._location.Y) <= base._HitTestTol)
			{
				return 0;
			}
			System.Drawing.Point center = Center();
			int dxCenter = System.Math.Abs(p.X - center.X);
			if (dxCenter + System.Math.Abs(p.Y - center.Y) <= base._HitTestTol)
			{
				return 2;
			}
			int dxRot = System.Math.Abs(p.X - this._rotpoint.X);
			if (dxRot + System.Math.Abs(p.Y - this._rotpoint.Y) <= base._HitTestTol)
			{
				return 3;
			}
			return -1;
		}

		public override bool MovePoint(int p, System.Drawing.Point Pos)
		{
			if (p > 3 || p < 0)
			{
				return false;
			}
			// Moves the start corner and shifts the other two by the same offset, so the shape
			// moves without changing form.
			if (p == 0)
			{
				System.Drawing.Point offset = default(System.Drawing.Point);
				offset.X = Pos.X - base._location.X;
				offset.Y = Pos.Y - base._location.Y;
				base._location = Pos;
				this._endpoint.X += offset.X;
				this._endpoint.Y += offset.Y;
				this._rotpoint.X += offset.X;
				this._rotpoint.Y += offset.Y;
			}
			if (p == 1)
			{
				// Projects Pos onto the line through _location and _rotpoint so the top edge keeps
				// its direction. From (8,8) and (12,8) with Pos (20,15), t is 3 and _rotpoint
				// becomes (20,8).
				this._rotpoint = ClosestPointToSegment(Pos, base._location, this._rotpoint);
				this._endpoint = Pos;
			}
			if (p == 2)
			{
				System.Drawing.Point offset = default(System.Drawing.Point);
				// Both Center() calls run before any field changes, so they give the same value.
				offset.X = Pos.X - Center().X;
				offset.Y = Pos.Y - Center().Y;
				base._location.X += offset.X;
				base._location.Y += offset.Y;
				this._endpoint.X += offset.X;
				this._endpoint.Y += offset.Y;
				this._rotpoint.X += offset.X;
				this._rotpoint.Y += offset.Y;
			}
			if (p == 3)
			{
				// Turns _rotpoint onto the ray from _location toward Pos, keeping its distance,
				// and turns _endpoint by the same angle.
				double angle = AngleBetweenLines(base._location, Pos, this._rotpoint);
				this._rotpoint = RotatePoint(base._location, this._rotpoint, angle);
				this._endpoint = RotatePoint(base._location, this._endpoint, angle);
				System.Console.WriteLine(" ");
			}
			// Axis-aligned gap, not rotated edge lengths; after the resize example it is 12x7.
			base._size = new System.Drawing.Size(System.Math.Abs(base._location.X - this._endpoint.X), System.Math.Abs(base._location.Y - this._endpoint.Y));
			return true;
		}

		/// <summary>
		/// Unsigned angle at A from the dot product, or 0 if either vector is shorter than one
		/// pixel.
		/// </summary>
		private double AngleBetweenLinesDot(System.Drawing.Point A, System.Drawing.Point B, System.Drawing.Point C)
		{
			System.Drawing.Point ab = new System.Drawing.Point(B.X - A.X, B.Y - A.Y);
			System.Drawing.Point ac = new System.Drawing.Point(C.X - A.X, C.Y - A.Y);
			double lengthAB = System.Math.Sqrt(ab.X * ab.X + ab.Y * ab.Y);
			double lengthAC = System.Math.Sqrt(ac.X * ac.X + ac.Y * ac.Y);
			if (System.Math.Abs(lengthAB) < 1.0 || System.Math.Abs(lengthAC) < 1.0)
			{
				return 0.0;
			}
			return System.Math.Acos((float)(ab.X * ac.X + ab.Y * ac.Y) / (lengthAB * lengthAC));
		}

		private double AngleBetweenLines(System.Drawing.Point A, System.Drawing.Point B, System.Drawing.Point C)
		{
			System.Drawing.Point ab = new System.Drawing.Point(B.X - A.X, B.Y - A.Y);
			System.Drawing.Point ac = new System.Drawing.Point(C.X - A.X, C.Y - A.Y);
			if (System.Math.Abs(ab.X) < 1 && System.Math.Abs(ab.Y) < 1)
			{
				return 0.0;
			}
			if (System.Math.Abs(ac.X) < 1 && System.Math.Abs(ac.Y) < 1)
			{
				return 0.0;
			}
			// Signed angle: C's direction minus B's, from atan2.
			double angle = System.Math.Atan2(ac.Y, ac.X) - System.Math.Atan2(ab.Y, ab.X);
			if (angle == double.NaN)
			{
				return 0.0;
			}
			// Differences under 0.0349 radians, two degrees, count as no rotation.
			if (System.Math.Abs(angle) < 0.034906585039886591)
			{
				return 0.0;
			}
			return angle;
		}

		private static System.Drawing.Point RotatePoint(System.Drawing.Point Pivot, System.Drawing.Point A, double angle)
		{
			System.Drawing.Point offset = new System.Drawing.Point(A.X - Pivot.X, A.Y - Pivot.Y);
			if (offset.X == 0 && offset.Y == 0)
			{
				return new System.Drawing.Point(A.X, A.Y);
			}
			// This moves the point's atan2 angle back by angle, so MovePoint's turn lands on Pos's
			// direction. For pivot (0,0), A (10,0) and angle -π/2 the result is (0,10).
			double x = Pivot.X + offset.X * System.Math.Cos(angle) + offset.Y * System.Math.Sin(angle);
			double y = Pivot.Y - offset.X * System.Math.Sin(angle) + offset.Y * System.Math.Cos(angle);
			return new System.Drawing.Point((int)System.Math.Round(x), (int)System.Math.Round(y));
		}

		private static System.Drawing.Point ClosestPointToSegment(System.Drawing.Point P, System.Drawing.Point A, System.Drawing.Point B)
		{
			System.Drawing.Point ap = new System.Drawing.Point(P.X - A.X, P.Y - A.Y);
			System.Drawing.Point ab = new System.Drawing.Point(B.X - A.X, B.Y - A.Y);
			float lengthSquared = (float)(ab.X * ab.X + ab.Y * ab.Y);
			// If B sits on A, every point projects to A.
			if (System.Math.Abs(lengthSquared) < 1f)
			{
				return new System.Drawing.Point(A.X, A.Y);
			}
			// t is not clamped, so the result can lie beyond either end of AB.
			float t = (float)((ap.X * ab.X + ap.Y * ab.Y) / (double)lengthSquared);
			System.Drawing.Point result = new System.Drawing.Point((int)System.Math.Round(A.X + ab.X * (double)t), (int)System.Math.Round(A.Y + ab.Y * (double)t));
			// A result within 2 pixels of A's row or of P's column is set exactly onto it.
			if (System.Math.Abs(result.Y - A.Y) <= 2)
			{
				result.Y = A.Y;
			}
			if (System.Math.Abs(result.X - P.X) <= 2)
			{
				result.X = P.X;
			}
			return result;
		}
	}
}
