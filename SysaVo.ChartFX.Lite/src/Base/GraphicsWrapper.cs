using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SysaVo.ChartFX.Lite.Base
{
	/// <summary>
	/// IGraphicsEx implementation that draws on a Graphics object.
	/// </summary>
	internal sealed class GraphicsWrapper : IGraphicsEx
	{
		Graphics				mvarGraphics;
		private SmoothFlags	mvarSmooth;
		private bool			mvarFakeDoubleBuffer;
		private Region			mvarClip;

		public GraphicsWrapper(Graphics graphics)
		{
			mvarGraphics = graphics;
			mvarFakeDoubleBuffer = false;
			mvarSmooth = SmoothFlags.None;
		}

		/// <summary>
		/// Exposes real graphics caps
		/// </summary>
		public GraphicsExCaps Caps
		{
			get
			{
				return GraphicsExCaps.Curve;
			}
		}

		/// <summary>
		/// the Graphics object
		/// </summary>
		public Graphics Graphics
		{
			get
			{
				return mvarGraphics;
			}
			set 
			{
				mvarGraphics = value;
			}
		}

		/// <summary>
		/// This disposes the wrapped Graphics, so a wrapper must not be used around a Graphics that
		/// something else still owns.
		/// </summary>
		public void Dispose()
		{
			if (mvarGraphics != null)
			{
				mvarGraphics.Dispose();
				mvarGraphics = null;
			}
		}

		#region IGraphicsEx Members

		/// <param name="pen">Pen Data</param>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="x2">x coordinate</param>
		/// <param name="y2">y coordinate</param>
		public void DrawLine(Pen pen, int x, int y, int x2, int y2)
		{
			mvarGraphics.DrawLine(pen, x, y, x2, y2);
		}
	
		/// <param name="brush">Brush to fill the rectangle with</param>
		/// <param name="r">Rectangle structure that contains the height, width,
		/// and upper-left corner coordinates of the object to fill</param>
		public void FillRectangle(Brush brush, Rectangle r)
		{
			FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
		}

		public void FillRectangle(Brush brush, int x, int y, int w, int h)
		{
			// mvarFakeDoubleBuffer is only ever false here, so these toggles never run. When it is
			// true, fills are drawn without anti-aliasing and anti-aliasing is switched back on
			// afterwards.
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.None;
			mvarGraphics.FillRectangle(brush, x, y, w, h);
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.AntiAlias;
		}

		/// <param name="brush">Brush to use to fill the rectangles</param>
		/// <param name="rects">Array of Rectangle structures that represents the rectangles to fill</param>
		public void FillRectangles(Brush brush, Rectangle[] rects)
		{
			mvarGraphics.FillRectangles(brush, rects);
		}

		/// <param name="pen">Pen</param>
		/// <param name="x">x coordinate</param>
		/// <param name="y">y coordinate</param>
		/// <param name="w">Width</param>
		/// <param name="h">Height</param>
		/// <remarks>This method draws the outline of a rectangle. Details
		/// about the rectangle are specified by its upper-left corner, height, and width.</remarks>
		public void DrawRectangle(Pen pen, int x, int y, int w, int h)
		{
			mvarGraphics.DrawRectangle(pen, x, y, w, h);
		}
		
		public int GetFontHeight(Font font)
		{
			// Casting to int truncates: a height of 13.8 becomes 13.
			return (int) font.GetHeight(mvarGraphics);
		}

		public SizeF MeasureString(string s, Font font)
		{
			return mvarGraphics.MeasureString(s, font);
		}

		public void DrawString(string s, Font font, Brush brush, Rectangle r, StringFormat format)
		{
			mvarGraphics.DrawString(s, font, brush, r, format);
		}

		public void DrawString(string s, Font font, Brush brush, int x, int y, StringFormat format)
		{
			mvarGraphics.DrawString(s, font, brush, x, y, format);
		}
		
		public void DrawStringAngle(string s, Font font, Brush brush, Rectangle rect, StringFormat format, float angle, Point ptCenter)
		{
			// Moving the origin to the pivot before rotating makes the text turn about ptCenter.
			// The rectangle is shifted by the same amount so it stays where it was on screen.
			GraphicsState state = mvarGraphics.Save();
			mvarGraphics.TranslateTransform(ptCenter.X, ptCenter.Y);
			mvarGraphics.RotateTransform(angle);
			rect.Offset(-ptCenter.X, -ptCenter.Y);
			mvarGraphics.DrawString(s, font, brush, rect, format);
			// Restoring the saved state keeps any origin set earlier through SetOrigin and drops
			// only the rotation added here.
			mvarGraphics.Restore(state);
		}

		public void DrawStringAngle(string s, Font font, Brush brush, Rectangle rect, StringFormat format, float angle)
		{
			StringAlignment horzFlag = format.Alignment;
			StringAlignment vertFlag = format.LineAlignment;

			Point ptCenter = new Point();

			// The pivot is the anchor point picked by the alignment, so the text turns about where
			// it is anchored. For a centred X with X 10 and Width 20, the pivot X is 10 + 21/2 =
			// 20.
			if (horzFlag == StringAlignment.Center)
				ptCenter.X = rect.X + (rect.Width + 1) / 2;
			else if (horzFlag == StringAlignment.Near)
				ptCenter.X = rect.X;
			else
				ptCenter.X = rect.Right;

			if (vertFlag == StringAlignment.Center)
				ptCenter.Y = rect.Y + (rect.Height + 1) / 2;
			else if (vertFlag == StringAlignment.Near)
				ptCenter.Y = rect.Y;
			else
				ptCenter.Y = rect.Bottom;

			DrawStringAngle(s, font, brush, rect, format, angle, ptCenter);
		}

		public void DrawStringAngle(string s, Font font, Brush brush, Point p, StringFormat format, float angle)
		{
			Point ptZero = new Point(0, 0);
			GraphicsState state = mvarGraphics.Save();
			mvarGraphics.TranslateTransform(p.X, p.Y);
			// The text is drawn at (0,0) in rotated space, so it is anchored at p in page space.
			mvarGraphics.RotateTransform(angle);
			mvarGraphics.DrawString(s, font, brush, ptZero, format);
			mvarGraphics.Restore(state);
		}

		public void FillPolygon(Brush brush, Point[] p)
		{
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.None;
			mvarGraphics.FillPolygon(brush, p);
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.AntiAlias;
		}
		
		public void DrawPolygon(Pen pen, Point[] p)
		{
			mvarGraphics.DrawPolygon(pen, p);
		}

		public void FillEllipse(Brush brush, int x, int y, int w, int h)
		{
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.None;
			mvarGraphics.FillEllipse(brush, x, y, w, h);
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void DrawEllipse(Pen pen, int x, int y, int w, int h)
		{
			mvarGraphics.DrawEllipse(pen, x, y, w, h);
		}

		public void DrawArc(Pen pen, int x, int y, int w, int h, double dStartAngle, double dSweepAngle)
		{
			mvarGraphics.DrawArc(pen, x, y, w, h,(float) dStartAngle, (float) dSweepAngle);
		}
		
		public void DrawPie(Pen pen, ref Rectangle r, double dStartAngle, double dSweepAngle)
		{
			mvarGraphics.DrawPie(pen, r, (float)dStartAngle, (float)dSweepAngle);
		}
		
		public void FillPie(Brush brush, ref Rectangle r, double dStartAngle, double dSweepAngle)
		{
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.None;
			mvarGraphics.FillPie(brush, r, (float)dStartAngle, (float)dSweepAngle);
			if (mvarFakeDoubleBuffer)
				mvarGraphics.SmoothingMode = SmoothingMode.AntiAlias;
		}
		
		public void DrawImage(Image image, int x, int y)
		{
			// The image is drawn at its pixel size, which ignores its DPI scaling.
			mvarGraphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
		}

		public void DrawImage(Image image, Rectangle r)
		{
			mvarGraphics.DrawImage(image, r);
		}

		public void FillPath(Brush brush, GraphicsPath path)
		{
			mvarGraphics.FillPath(brush, path);
		}

		public void DrawPath(Pen pen, GraphicsPath path)
		{
			mvarGraphics.DrawPath(pen, path);
		}

		public void DrawCurve(Pen pen, Point[] pt, int nStart, int nCount, float fTension)
		{
			mvarGraphics.DrawCurve(pen, pt, nStart, nCount, fTension);
		}

        #endregion

		#region IGraphicsEx Members

		public SmoothFlags Smooth
		{
			get { return mvarSmooth; }
			// These setters drop whatever is assigned to them. Smooth always reports None.
			set {}
		}

		#endregion

		#region IGraphicsEx Members

		public object CurrentObject
		{
			get { return null; }
			set {}
		}

		#endregion

		#region IGraphicsEx Members

		public IPaintDCHost CurrentHost
		{
			get { return null; }
			set {}
		}
		#endregion

		#region IGraphicsEx Members

		public Region Clip
		{
			get { return mvarClip; }
			// mvarClip remembers the caller's Region. Graphics.Clip stores a copy, so later
			// changes to that Region do not reach the Graphics.
			set 
			{
				if (value != null)
					mvarGraphics.Clip = value;
				else
					mvarGraphics.ResetClip();
				mvarClip = value;
			}
		}

		#endregion

		#region IGraphicsEx Members

		public void SetOrigin(int x, int y)
		{
			// The translation adds to the current transform, so repeated calls add up.
			mvarGraphics.TranslateTransform(x,y);
		}

		#endregion
	}
}
