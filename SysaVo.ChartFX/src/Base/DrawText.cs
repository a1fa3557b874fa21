/*
 * Turns DT flags, alignments and an escapement into a StringFormat plus a brush, and draws strings
 * through IGraphicsEx, rotating them when the escapement is non-zero. FromDT maps the flags to
 * alignments before calling the main constructor. The DrawString overloads that take a color or a
 * line alignment swap that state in, draw, and put it back, so one instance can serve many calls.
 * The instance owns its brush and format until Dispose.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public class DrawText : IDisposable
	{
		public const DT DT_HMASK = DT.LEFT | DT.CENTER | DT.RIGHT;
		public const DT DT_VMASK = DT.TOP | DT.VCENTER | DT.BOTTOM;

		private StringFormat format;
		private SolidBrush brush;
		private bool rotated;
		private float angle;
		private bool rotateCenter;

		public DrawText(DrawText reference, Color clr)
		{
			rotated = reference.rotated;
			angle = reference.angle;
			rotateCenter = reference.rotateCenter;
			format = (StringFormat)reference.format.Clone();
			brush = new SolidBrush(clr);
		}

		public DrawText(Color clr, StringAlignment alignment,
			StringAlignment lineAlignment, DT wDT, int nEscapement, int nOrientation)
		{
			// Escapement is in tenths of a degree and negated: 900 gives an angle of -90.
			angle = (float)(-nEscapement / 10.0);
			rotated = !(nEscapement == 0);
			rotateCenter = false;

			// Only unrotated Far text with RIGHTALIGNBUG starts from GenericTypographic minus
			// FitBlackBox, LineLimit and NoClip; NoClip can still be added back from DT.NOCLIP
			// below.
			if (alignment == StringAlignment.Far && (wDT & DT.RIGHTALIGNBUG) != 0 && !rotated)
			{
				format = new StringFormat(StringFormat.GenericTypographic);
				format.FormatFlags &= ~(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
			}
			else
				format = new StringFormat();
				
			format.Alignment = alignment;
			format.Trimming = StringTrimming.None;

			if ((wDT & DT.NOCLIP) != 0)
				format.FormatFlags |= StringFormatFlags.NoClip;

			// if DrawText flags are missing, assume single line output

			if ((wDT & DT.SINGLELINE) != 0 || (wDT & DT.WORDBREAK) == 0)
				format.FormatFlags |= StringFormatFlags.NoWrap;

			format.LineAlignment = lineAlignment;

			brush = new SolidBrush(clr);
		}

		public DrawText(Color clr, StringAlignment alignment, StringAlignment lineAlignment) : this(clr, alignment, lineAlignment, DT.SINGLELINE, 0, 0)
		{
		}

		public DrawText(Color clr, StringAlignment alignment,
			StringAlignment lineAlignment, DT wDT, int nEscapement, int nOrientation, bool bRotateCenter) : this(clr, alignment, lineAlignment, wDT, nEscapement, nOrientation)
		{
			rotateCenter = true;
		}

		public static DrawText FromDT(Color clr, DT wDT, int nEscapement, int nOrientation)
		{
			StringAlignment ha;

			// CENTER wins over RIGHT and VCENTER over BOTTOM; with neither set on an axis the text
			// is Near on that axis.
			if ((wDT & DT.CENTER) != 0)
				ha = StringAlignment.Center;
			else if ((wDT & DT.RIGHT) != 0)
				ha = StringAlignment.Far;
			else
				ha = StringAlignment.Near;

			StringAlignment va;

			if ((wDT & DT.VCENTER) != 0)
				va = StringAlignment.Center;
			else if ((wDT & DT.BOTTOM) != 0)
				va = StringAlignment.Far;
			else
				va = StringAlignment.Near;

			return new DrawText(clr, ha, va, wDT, nEscapement, nOrientation);
		}

		public static DrawText FromDT(Color clr, DT wDT)
		{
			return FromDT(clr, wDT, 0, 0);
		}

		public void Dispose()
		{
			if (brush != null)
				brush.Dispose();

			if (format != null)
				format.Dispose();
		}

		public void DrawString(IGraphicsEx gx, Font font, string s, ref Rectangle r, Color clrText)
		{
			SolidBrush sb;

			// empty color = use current brush
			if (!clrText.IsEmpty)
			{
				// The stored brush is set aside, the call draws with a temporary one, and the
				// temporary is disposed before the stored brush is put back.
				sb = brush;
				brush = new SolidBrush(clrText);
			}
			else
				sb = null;

			DrawString(gx, font, s, ref r);

			if (sb != null)
			{
				brush.Dispose();
				brush = sb;
			}
		}

		public void DrawString(IGraphicsEx gx, Font font, string s, ref Rectangle r)
		{
			if (rotated)
			{
				if (rotateCenter)
				{
					// The pivot is the rectangle's centre by integer division: r (10,20,21,11)
					// gives (41/2, 51/2) = (20,25).
					Point c = new Point((r.X + r.Right) / 2, (r.Y + r.Bottom) / 2);

					gx.DrawStringAngle(s, font, brush, r, format, angle, c);
				}
				else
					gx.DrawStringAngle(s, font, brush, r, format, angle);
			}
			else
				gx.DrawString(s, font, brush, r, format);
		}

		public void DrawString(IGraphicsEx gx, Font font, string s, ref Rectangle r, StringAlignment newlineAlignment)
		{
			// The shared format is changed for this one call, and its old line alignment is
			// restored afterwards.
			StringAlignment tmp = format.LineAlignment;

			format.LineAlignment = newlineAlignment;
			DrawString(gx, font, s, ref r);
			format.LineAlignment = tmp;
		}

		public void DrawString(IGraphicsEx gx, Font font, string s, Point p)
		{
			if (rotated)
				gx.DrawStringAngle(s, font, brush, p, format, angle);
			else
				gx.DrawString(s, font, brush, p.X, p.Y, format);
		}

		public void DrawString(IGraphicsEx gx, Font font, string s, Point p, StringAlignment newlineAlignment)
		{
			StringAlignment tmp = format.LineAlignment;

			format.LineAlignment = newlineAlignment;
			DrawString(gx, font, s, p);
			format.LineAlignment = tmp;
		}

		public Color Color
		{
			get {return brush.Color;}
			// Setting the same color keeps the existing brush; any other color disposes it and
			// makes a new one.
			set
			{
				if (brush != null)
				{
					if (brush.Color == value) 
						return;

					brush.Dispose();
				}

				brush = new SolidBrush(value);
			}
		}

		public StringAlignment Alignment 
		{get {return format.Alignment;}}

		public StringAlignment LineAlignment
		{get {return format.LineAlignment;}}
	}
}
