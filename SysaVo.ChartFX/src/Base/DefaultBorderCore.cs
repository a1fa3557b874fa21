/*
 * Draws bevelled borders as one-pixel bands and shrinks rectangles to match. DrawEdge derives four
 * shades from one base color through Paint3D.Calculate3DColors, then calls DrawOuterEdge and
 * DrawInnerEdge. Each of those picks a top-left and a bottom-right color from the wEdge bits,
 * paints its band with DrawEdgeLines and then calls CalcEdge, so the next band or the Middle fill
 * lands inside it. With a null IGraphicsEx the two band methods only shrink the rectangle, and
 * nothing is kept between calls.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace SysaVo.ChartFX.Base
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct DefaultBorderCore
	{
		/// <summary>
		/// b counts how many of the Outer and Inner groups wEdge touches, so each side moves in by
		/// 0, 1 or 2 pixels; with both groups and the Rect flag, a rectangle (0,0,10,10) becomes
		/// (2,2,6,6).
		/// </summary>
		public static void CalcEdge(ref Rectangle r, BorderCoreType wEdge, BorderCoreFlag wFlags, bool bFlat)
		{
			int b = 0;

			if ((wEdge & BorderCoreType.Outer) != 0)
				b += 1;

			if ((wEdge & BorderCoreType.Inner) != 0)
				b += 1;

			if ((wFlags & BorderCoreFlag.Rect) == BorderCoreFlag.Rect)
				r.Inflate(-b, -b);
			else {
				if ((wFlags & BorderCoreFlag.Left) != 0) {
					r.X += b;
					r.Width -= b;
				}

				if ((wFlags & BorderCoreFlag.Top) != 0) {
					r.Y += b;
					r.Height -= b;
				}

				// Right and bottom sides are trimmed only when wEdge lacks Flat, while left and
				// top sides are trimmed either way.
				if ((wEdge & BorderCoreType.Flat) == 0) {
					if ((wFlags & BorderCoreFlag.Right) != 0) {
						if (bFlat)
							r.X += b;

						r.Width -= b;
					}

					if ((wFlags & BorderCoreFlag.Bottom) != 0)  {
						if (bFlat)
							r.Y += b;
						r.Height -= b;
					}
				}
			}
		}

		internal static void DrawOuterEdge (IGraphicsEx gx, ref Rectangle r, BorderCoreType wEdge, BorderCoreFlag wFlags, Color clrFace, Color clrShadow, Color clrDarkShadow, Color clrLight, Color clrHighlight)
		{
			Color clrTopLeft, clrBottomRight;

			// Raised is tested before sunken; with neither, a single color (shadow, light or face)
			// is used for both halves, which gives a flat band.
			if ((wEdge & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter)
			{
				clrTopLeft = clrLight;
				clrBottomRight = clrDarkShadow;
			}
			else if ((wEdge & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter)
			{
				clrTopLeft = clrShadow;
				clrBottomRight = clrLight;
			}
			else
			{
				if ((wEdge & BorderCoreType.DarkOuter) == BorderCoreType.DarkOuter)
					clrTopLeft = clrShadow;
				else if ((wEdge & BorderCoreType.LightOuter) == BorderCoreType.LightOuter)
					clrTopLeft = clrLight;
				else
					clrTopLeft = clrFace;

				clrBottomRight = clrTopLeft;
			}

			if (gx != null)
				DrawEdgeLines(gx, r, clrTopLeft, clrBottomRight, wFlags, wEdge);

			CalcEdge(ref r, BorderCoreType.Outer, wFlags, false);
		}

		internal static void DrawInnerEdge (IGraphicsEx gx, ref Rectangle r, BorderCoreType wEdge, BorderCoreFlag wFlags, Color clrFace, Color clrShadow, Color clrDarkShadow, Color clrLight, Color clrHighlight)
		{
			Color clrTopLeft, clrBottomRight;

			if ((wEdge & BorderCoreType.RaisedInner) == BorderCoreType.RaisedInner)
			{
				// The inner band takes the brighter highlight only when the outer band is raised
				// too; any wEdge without RaisedInner is painted sunken.
				clrTopLeft = (wEdge & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter ? clrHighlight : clrLight;
				clrBottomRight = clrShadow;
			}
			else
			{
				clrTopLeft = clrDarkShadow;
				clrBottomRight = (wEdge & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter ? clrHighlight : clrLight;
			}

			if (gx != null)
				DrawEdgeLines(gx, r, clrTopLeft, clrBottomRight, wFlags, wEdge);

			CalcEdge(ref r, BorderCoreType.Inner, wFlags, false);
		}

		public static void DrawEdge (IGraphicsEx gx, ref Rectangle rSrc, BorderCoreType wEdge, BorderCoreFlag wFlags, Color clr, bool bForceSystem)
		{
			Color c1, c2, c3, c4;

			// The four shades go to the band methods' clrShadow, clrDarkShadow, clrLight and
			// clrHighlight parameters, in that order.
			Paint3D.Calculate3DColors(clr, out c1, out c2, out c3, out c4);

			Rectangle rArea = rSrc;

			// With Swap the inner band is painted first; when an outer band follows, the area is
			// first inset by one pixel at each end (vertically when Left is set, horizontally
			// otherwise) and widened back afterwards.
			if ((wFlags & BorderCoreFlag.Swap) != 0)
			{
				if ((wEdge & BorderCoreType.Inner) != 0)
				{
					if ((wEdge & BorderCoreType.Outer) != 0)
					{
						if ((wFlags & BorderCoreFlag.Left) != 0)
							rArea.Inflate(0, -1);
						else
							rArea.Inflate(-1, 0);
					}

					DrawInnerEdge(gx, ref rArea, wEdge, wFlags, clr, c1, c2, c3, c4);

					if ((wEdge & BorderCoreType.Outer) != 0)
					{
						if ((wFlags & BorderCoreFlag.Left) != 0)
							rArea.Inflate(0, 1);
						else
							rArea.Inflate(1, 0);
					}
				}

				if ((wEdge & BorderCoreType.Outer) != 0)
					DrawOuterEdge(gx, ref rArea, wEdge, wFlags, clr, c1, c2, c3, c4);
			}
			else
			{
				if ((wEdge & BorderCoreType.Outer) != 0)
					DrawOuterEdge(gx, ref rArea, wEdge, wFlags, clr, c1, c2, c3, c4);

				if ((wEdge & BorderCoreType.Inner) != 0)
					DrawInnerEdge(gx, ref rArea, wEdge, wFlags, clr, c1, c2, c3, c4);
			}

			// Middle fills whatever area the bands left and calls gx directly, so it needs a
			// non-null gx.
			if ((wFlags & BorderCoreFlag.Middle) != 0)
			{
				Brush br = new SolidBrush(clr);
				gx.FillRectangle(br, rArea);
				br.Dispose();
			}

			// Only with Adjust does the caller's rectangle receive the shrunk area; otherwise rSrc
			// is left as passed.
			if ((wFlags & BorderCoreFlag.Adjust) != 0)
				rSrc = rArea;
		}

		internal static void DrawEdgeLines (
			IGraphicsEx gx, Rectangle r, Color clrTopLeft, Color clrBottomRight,
			BorderCoreFlag wFlags, BorderCoreType wEdge)
		{
			Brush brTopLeft = new SolidBrush(clrTopLeft);
			Brush brBottomRight = new SolidBrush(clrBottomRight);

			int left = r.X;
			int top = r.Y;
			// right and bottom are the last column and row inside r: for (0,0,10,10) the lines sit
			// at x=9 and y=9, and the bottom line is width+1 = 10 long so it covers the corner
			// pixel.
			int right = r.Right - 1;
			int bottom = r.Bottom - 1;
			int width = r.Width - 1;
			int height = r.Height - 1;

			if ((wFlags & BorderCoreFlag.Rect) == BorderCoreFlag.Rect) {
				gx.FillRectangle (brTopLeft, left, top, 1, height);
				gx.FillRectangle (brTopLeft, left, top, width, 1);
				gx.FillRectangle (brBottomRight, right, top, 1, height);
				gx.FillRectangle (brBottomRight, left, bottom, width + 1, 1);
			}
			else {
				if ((wFlags & BorderCoreFlag.Left) != 0) {
					// Swap moves the left line to the right column, and the swapped values carry
					// into the top, right and bottom lines drawn after it.
					if ((wFlags & BorderCoreFlag.Swap) != 0) {
						int x = left;
						left = right;
						right = x;
					}

					gx.FillRectangle (brTopLeft, left, top, 1, height);
				}

				if ((wFlags & BorderCoreFlag.Top) != 0) {
					if ((wFlags & BorderCoreFlag.Swap) != 0) {
						int y = top;
						top = bottom;
						bottom = y;
					}
					gx.FillRectangle (brTopLeft, left, top, width, 1);
				}

				if ((wEdge & BorderCoreType.Flat) == 0) {
					if ((wFlags & BorderCoreFlag.Right) != 0)
						gx.FillRectangle(brBottomRight, right, top, 1, height);
					if ((wFlags & BorderCoreFlag.Bottom) != 0)
						gx.FillRectangle (brBottomRight, left, bottom, width + 1, 1);
				}
			}

			brTopLeft.Dispose();
			brBottomRight.Dispose();
		}
	}

}
