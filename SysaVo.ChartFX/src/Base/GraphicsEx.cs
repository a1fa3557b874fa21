/*
 * Implements IGraphicsEx over a GDI+ Graphics, mostly by forwarding each call. The Smooth setter
 * turns SmoothFlags into SmoothingMode and TextRenderingHint and sets noFillSmoothing. Every
 * wrapped fill except FillRectangles and FillPath reads that flag, turning antialiasing off for
 * the fill and back on afterwards. Angled text moves the transform to a pivot, rotates, draws and
 * restores the saved matrix, while Clip keeps the region it was given alongside the Graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// Wraps a GDI+ Graphics and applies the chosen smoothing. It disposes the Graphics only when
	/// it owns it; an image handed to FromImage stays the caller's.
	/// </summary>
	public sealed class GraphicsEx : IGraphicsEx
	{
		private Graphics gdi;
		private SmoothFlags smooth;
		/// <summary>
		/// True only while Smooth has Border without Fill; the fill wrappers then set
		/// SmoothingMode.None and afterwards AntiAlias, which is the mode the Smooth setter chose
		/// in that case.
		/// </summary>
		private bool noFillSmoothing;
		private Region clip;
		private Image ownedImage;
		private bool ownsGraphics;

		public GraphicsEx(Graphics graphics)
		{
			gdi = graphics;
			noFillSmoothing = false;
			// A wrapper made with this constructor disposes the Graphics in Dispose; passing owner
			// false to the other constructor keeps it alive.
			ownsGraphics = true;
		}

		public GraphicsEx(Graphics graphics, bool owner, object control) : this(graphics)
		{
			// Make sure the Graphics object is disposed of only if we are its owner...

			ownsGraphics = owner;
		}

		/// <summary>
		/// The Graphics created here is owned by the wrapper and disposed with it.
		/// </summary>
		public static GraphicsEx FromImage (Image img)
		{
			Graphics g = Graphics.FromImage (img);
			GraphicsEx tmp = new GraphicsEx (g);
			// The image was supplied by the caller, who saves or shows it after this wrapper is
			// disposed.
			tmp.ownedImage = img;

			return tmp;
		}

		#region IGraphicsEx Members

		/// <summary>
		/// Reports support for regions and saved states, matching Clip, Save and Restore.
		/// </summary>
		public GraphicsExCaps Caps
		{get { return GraphicsExCaps.Region|GraphicsExCaps.States;}}

		public Graphics Graphics
		{
			get
			{
				return gdi;
			}
			set
			{
				gdi = value;
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// An owned Graphics is disposed and cleared, so the wrapper cannot draw afterwards; an
		/// unowned one stays referenced and open.
		/// </summary>
		public void Dispose()
		{
			if (gdi != null && ownsGraphics)
			{
				gdi.Dispose ();
				gdi = null;
			}

			// The image stays the caller's: the wrapper only lets go of it.
			ownedImage = null;
		}

		#endregion

		public void FillRectangle(Brush brush, Rectangle r)
		{
			// Goes through the int overload so that the fill smoothing switch applies.
			FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
		}

		public void FillRectangle(Brush brush, RectangleF r)
		{
			FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
		}

		public SizeF MeasureString(string s, Font font)
		{
			return gdi.MeasureString(s, font);
		}

		public void DrawLine(Pen pen, int x, int y, int x2, int y2)
		{
			gdi.DrawLine(pen, x, y, x2, y2);
		}

		public void DrawLine(Pen pen, float x, float y, float x2, float y2)
		{
			gdi.DrawLine(pen, x, y, x2, y2);
		}

		public void DrawRectangle(Pen pen, int x, int y, int w, int h)
		{
			gdi.DrawRectangle(pen, x, y, w, h);
		}

		public void DrawRectangle(Pen pen, float x, float y, float w, float h)
		{
			gdi.DrawRectangle(pen, x, y, w, h);
		}

		public void DrawRectangle(Pen pen, Rectangle r)
		{
			gdi.DrawRectangle(pen, r);
		}

		public void DrawRectangle(Pen pen, RectangleF r)
		{
			// Coordinates are truncated to ints, so 1.7 becomes 1.
			DrawRectangle(pen, (int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
		}

		public void FillRectangle(Brush brush, int x, int y, int w, int h)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillRectangle(brush, x, y, w, h);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillRectangle(Brush brush, float x, float y, float w, float h)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillRectangle(brush, x, y, w, h);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillRectangles(Brush brush, Rectangle[] rects)
		{
			gdi.FillRectangles(brush, rects);
		}

		public void DrawEllipse(Pen pen, int x, int y, int w, int h)
		{
			gdi.DrawEllipse(pen, x, y, w, h);
		}


		public void DrawEllipse(Pen pen, float x, float y, float w, float h)
		{
			gdi.DrawEllipse(pen, x, y, w, h);
		}

		public float GetFontHeight(Font font)
		{
			// Passing the Graphics makes the height follow its resolution.
			return (float) font.GetHeight(gdi);
		}

		public void DrawString(string s, Font font, Brush brush, RectangleF r, StringFormat format)
		{
			gdi.DrawString(s, font, brush, r, format);
		}

		public void DrawString(string s, Font font, Brush brush, float x, float y, StringFormat format)
		{
			gdi.DrawString(s, font, brush, x, y, format);
		}

		public void DrawString(string s, Font font, Brush brush, int x, int y, StringFormat format)
		{
			// The int position is converted to float for the GDI+ call.
			gdi.DrawString(s, font, brush, (float)x, (float)y, format);
		}

		public void DrawStringAngle(string s, Font font, Brush brush, RectangleF rect, StringFormat format, float angle, PointF ptCenter)
		{
			// The transform is saved, the origin moved to ptCenter and rotated, and rect shifted
			// by minus ptCenter so that before rotation it sits where it was; the saved matrix is
			// put back after drawing.
			Matrix tmpMatrix = gdi.Transform;

			gdi.TranslateTransform (ptCenter.X, ptCenter.Y);
			gdi.RotateTransform (angle);

			rect.Offset (-ptCenter.X, -ptCenter.Y);

			gdi.DrawString (s, font, brush, rect, format);

			gdi.Transform = tmpMatrix;
		}

		public void DrawStringAngle(string s, Font font, Brush brush, PointF p, StringFormat format, float angle)
		{
			// The string is drawn at the new origin, so p is both the pivot and the text's anchor.
			Point pt = new Point(0, 0);
			Matrix oldTransform = gdi.Transform;

			gdi.TranslateTransform(p.X, p.Y);
			gdi.RotateTransform(angle);
			gdi.DrawString(s, font, brush, (PointF) pt, format);
			gdi.Transform = oldTransform;
		}

		public void FillPolygon(Brush brush, Point[] p)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillPolygon(brush, p);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillPolygon(Brush brush, PointF[] p)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillPolygon(brush, p);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillEllipse(Brush brush, int x, int y, int w, int h)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillEllipse(brush, x, y, w, h);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillEllipse(Brush brush, float x, float y, float w, float h)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillEllipse(brush, x, y, w, h);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void DrawArc(Pen pen, int x, int y, int w, int h, double dStartAngle, double dSweepAngle)
		{
			gdi.DrawArc(pen, x, y, w, h, (float)dStartAngle, (float)dSweepAngle);
		}

		public void DrawArc(Pen pen, float x, float y, float w, float h, double dStartAngle, double dSweepAngle)
		{
			gdi.DrawArc(pen, x, y, w, h, (float)dStartAngle, (float)dSweepAngle);
		}

		public void DrawPie(Pen pen, Rectangle r, double dStartAngle, double dSweepAngle)
		{
			gdi.DrawPie(pen, r, (float)dStartAngle, (float)dSweepAngle);
		}

		public void FillPie(Brush brush, Rectangle r, double dStartAngle, double dSweepAngle)
		{
			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.None;

			gdi.FillPie(brush, r, (float)dStartAngle, (float)dSweepAngle);

			if (noFillSmoothing)
				gdi.SmoothingMode = SmoothingMode.AntiAlias;
		}

		public void FillPath(Brush brush, GraphicsPath path)
		{
			gdi.FillPath(brush, path);
		}

		public void DrawPath(Pen pen, GraphicsPath path)
		{
			gdi.DrawPath(pen, path);
		}

		public void DrawCurve(Pen pen, Point[] pt, int nStart, int nCount, float fTension)
		{
			gdi.DrawCurve(pen, pt, nStart, nCount, fTension);
		}

		public void SetOrigin(int x, int y)
		{
			// Adds to the current transform, so offsets accumulate: two calls with (5,5) move the
			// origin by (10,10).
			gdi.TranslateTransform((float) x, (float) y);
		}

		public void DrawPolygon(Pen pen, PointF[] p)
		{
			gdi.DrawPolygon(pen, p);
		}

		public void DrawImage(Image image, float x, float y)
		{
			gdi.DrawImage(image, x, y);
		}

		public void DrawImage(Image image, RectangleF r)
		{
			// The source is the whole image in pixels, so the image is scaled to fill r.
			gdi.DrawImage (image, r, new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
		}

		public void DrawImage(Image image, float x, float y, RectangleF src)
		{
			gdi.DrawImage(image, x, y, src, GraphicsUnit.Pixel);
		}

		public void DrawImage(Image image, RectangleF rTarget, float x, float y, float w, float h, GraphicsUnit graphicsUnit, ImageAttributes imgAttr)
		{
			// The float target is truncated to an int rectangle before drawing.
			gdi.DrawImage (image, new Rectangle((int) rTarget.X, (int) rTarget.Y, (int) rTarget.Width, (int) rTarget.Height), x, y, w, h, graphicsUnit, imgAttr);
		}

		public void DrawStringAngle (string s, Font font, Brush brush, RectangleF rect, StringFormat format, float angle)
		{
			StringAlignment align = format.Alignment;
			StringAlignment lineAlign = format.LineAlignment;

			// The pivot follows the alignment: rect (10,20,100,30) centred on both axes gives
			// (10+101/2, 20+31/2) = (60.5, 35.5); Near under DirectionRightToLeft uses the right
			// edge.
			float x;

			if (align == StringAlignment.Center)
				x = rect.X + (rect.Width + 1.0f) / 2.0f;
			else if (align == StringAlignment.Near && (format.FormatFlags & StringFormatFlags.DirectionRightToLeft) == 0)
				x = rect.X;
			else
				x = rect.Right;

			float y;

			if (lineAlign == StringAlignment.Center)
				y = rect.Y + (rect.Height + 1.0f) / 2.0f;
			else if (lineAlign == StringAlignment.Near)
				y = rect.Y;
			else
				y = rect.Bottom;

			DrawStringAngle (s, font, brush, rect, format, angle, new PointF (x, y));
		}

		public void DrawPolygon(Pen pen, Point[] p)
		{
			gdi.DrawPolygon(pen, p);
		}

		public void DrawImage(Image image, int x, int y)
		{
			gdi.DrawImage(image, x, y);
		}

		public void DrawImage(Image image, int x, int y, Rectangle src)
		{
			gdi.DrawImage(image, x, y, src, GraphicsUnit.Pixel);
		}
		public void DrawImage(Image image, Rectangle rTarget, int x, int y, int w, int h, GraphicsUnit graphicsUnit, ImageAttributes imgAttr)
		{
			gdi.DrawImage (image, rTarget, x, y, w, h, graphicsUnit, imgAttr);
		}

		public SmoothFlags Smooth
		{
			get
			{
				return smooth;
			}
			set
			{
				// None turns off shape smoothing and uses system text. Otherwise SmoothingMode
				// changes only when Border is set and stays as it was when Border is absent;
				// TextSystem wins over Text, and with neither the text is grid-fitted without
				// antialiasing.
				smooth = value;

				if (smooth == SmoothFlags.None)
				{
					gdi.SmoothingMode = SmoothingMode.None;
					gdi.TextRenderingHint = TextRenderingHint.SystemDefault;
					noFillSmoothing = false;
				}
				else
				{
					noFillSmoothing = false;

					if ((smooth & SmoothFlags.Border) != 0)
					{
						gdi.SmoothingMode = SmoothingMode.AntiAlias;

						// fills stay unsmoothed unless Fill is requested

						if ((smooth & SmoothFlags.Fill) == 0)
							noFillSmoothing = true;
					}

					gdi.TextRenderingHint =
						((smooth & SmoothFlags.TextSystem) != 0) ? TextRenderingHint.SystemDefault :
						((smooth & SmoothFlags.Text) != 0) ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;
				}
			}
		}

		public object CurrentObject
		{
			// No current object is tracked: the getter returns null and the setter discards the
			// value.
			get {return null;}
			set {}
		}

		public IPaintDCHost CurrentHost
		{
			// The host is not tracked either: null is returned and the value is ignored.
			get {return null;}
			set {}
		}

		public Region Clip
		{
			get {return clip;}
			set 
			{
				// A null region resets clipping; the getter returns the stored region, not the one
				// the Graphics holds.
				if (value != null)
					gdi.Clip = value;
				else	
					gdi.ResetClip ();

				clip = value;
			}
		}

		public void MultiplyTransform(Matrix matrix, MatrixOrder matrixOrder)
		{
			gdi.MultiplyTransform (matrix, matrixOrder);
		}

		public void RotateTransform(float angle, MatrixOrder matrixOrder)
		{
			gdi.RotateTransform (angle, matrixOrder);
		}

		public void ScaleTransform(float sx, float sy, MatrixOrder matrixOrder)
		{
			gdi.ScaleTransform (sx, sy, matrixOrder);
		}

		public void TranslateTransform(float dx, float dy, MatrixOrder matrixOrder)
		{
			gdi.TranslateTransform (dx, dy, matrixOrder);
		}

		public Matrix Transform
		{
			get
			{
				return gdi.Transform;
			}
			set
			{
				// Replacing the transform also drops any offsets added by SetOrigin and the
				// transform methods.
				gdi.Transform = value;
			}
		}

		public GraphicsState Save()
		{
			// The returned state belongs to this Graphics and is brought back through Restore.
			return gdi.Save ();
		}

		public void Restore(GraphicsState state)
		{
			gdi.Restore (state);
		}

		public static GraphicsEx FromScreen()
		{
			// Uses the Graphics for window handle zero, which is the screen, and owns it, so
			// Dispose releases it.
			return new GraphicsEx(Graphics.FromHwnd (IntPtr.Zero));
		}
	}
}
