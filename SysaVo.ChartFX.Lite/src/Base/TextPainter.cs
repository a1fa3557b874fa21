/*
 * Bundles a StringFormat, a solid brush and rotation settings so text can be drawn through
 * IGraphicsEx. The constructors turn TextFormatFlags and an escapement in tenths of a degree into
 * StringFormat options and an angle. Create first maps the alignment bits to StringAlignment
 * values. DrawText and DrawTextAt choose between rotated and plain drawing, and the Aligned
 * variants swap LineAlignment only for a single call. Because this is a struct holding references,
 * its copies share one brush and one format.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace SysaVo.ChartFX.Lite.Base
{
	/// <summary>
	/// Text Attributes
	/// </summary>
	internal struct TextPainter : IDisposable
	{
		/// <summary>
		/// Horizontal alignment flags.
		/// </summary>
		public const TextFormatFlags HorizontalMask = TextFormatFlags.LEFT | TextFormatFlags.CENTER | TextFormatFlags.RIGHT;
		/// <summary>
		/// Vertical alignment flags
		/// </summary>
		public const TextFormatFlags VerticalMask = TextFormatFlags.TOP | TextFormatFlags.VCENTER | TextFormatFlags.BOTTOM;

		private StringFormat mvarFormat;
		private SolidBrush mvarBrush;
		private bool mvarRotated;
		/// <summary>
		/// Only the main constructor sets this, so default(TextPainter) reports IsEmpty and has
		/// null brush and format.
		/// </summary>
		private bool mvarArbitraryInit;
		/// <summary>
		/// Rotation in degrees handed to DrawStringAngle.
		/// </summary>
		private float mvarAngle;
		private bool mvarRotateCenter;

		/// <summary>
		/// constructor
		/// </summary>
		public TextPainter(Color clr, StringAlignment alignment, StringAlignment lineAlignment,
			TextFormatFlags wDT, int nEscapement, int nOrientation)
		{
			mvarFormat   = new StringFormat();
			mvarFormat.Alignment       = alignment;
			mvarFormat.Trimming        = StringTrimming.None;
			// The escapement is negated and divided by ten, so 900 becomes -90.0 and 5 becomes
			// -0.5.
			mvarAngle    = (float)(- nEscapement /10.0);
			mvarRotated  = (nEscapement != 0);
			mvarRotateCenter = false;
			if ((wDT & TextFormatFlags.NOCLIP) != 0)
				mvarFormat.FormatFlags |= StringFormatFlags.NoClip;
			// Wrapping is allowed only when WORDBREAK is set and SINGLELINE is not; SINGLELINE
			// alone, or no flags at all, gives NoWrap.
			if (((wDT & TextFormatFlags.SINGLELINE) != 0) || ((wDT & TextFormatFlags.WORDBREAK) == 0))
				mvarFormat.FormatFlags |= StringFormatFlags.NoWrap;
			mvarFormat.LineAlignment   = lineAlignment;
			mvarBrush    = new SolidBrush(clr);
			mvarArbitraryInit = true;
		}

		/// <summary>
		/// constructor
		/// </summary>
		public TextPainter(Color clr, StringAlignment alignment, StringAlignment lineAlignment)
			: this(clr, alignment, lineAlignment, TextFormatFlags.SINGLELINE, 0, 0)
		{
		}

		/// <summary>
		/// constructor
		/// </summary>
		public TextPainter(Color clr, StringAlignment alignment, StringAlignment lineAlignment,
			TextFormatFlags wDT, int nEscapement, int nOrientation, bool bRotateCenter)
			: this(clr, alignment, lineAlignment, wDT, nEscapement, nOrientation)
		{
			// With this set, DrawText pivots around the rectangle's midpoint instead of a point
			// derived from the alignment.
			mvarRotateCenter = true;
		}

		/// <summary>
		/// constructor
		/// </summary>
		public static TextPainter Create(Color b, TextFormatFlags d, int e,int f)
		{
			// CENTER takes priority over RIGHT, and VCENTER over BOTTOM; when neither bit is set,
			// Near is used, so CENTER with BOTTOM gives Center and Far.
			StringAlignment c = StringAlignment.Near;
			if ((d & TextFormatFlags.CENTER) != 0)
				c = StringAlignment.Center;
			else if ((d & TextFormatFlags.RIGHT) != 0)
				c = StringAlignment.Far;
			StringAlignment g = StringAlignment.Near;
			if ((d & TextFormatFlags.VCENTER) != 0)
				g = StringAlignment.Center;
			else if ((d & TextFormatFlags.BOTTOM) != 0)
				g = StringAlignment.Far;
			TextPainter infinity = new TextPainter(b, c, g, d , e ,f);
			return infinity;
		}

		/// <summary>
		/// constructor
		/// </summary>
		public static TextPainter CreateSimple(Color b, TextFormatFlags d)
		{
			// Zero escapement gives an unrotated painter.
			TextPainter infinity = Create(b, d, 0, 0);
			return infinity;
		}

        /// <summary>
        /// Releases unmanaged resources associated with this instance.
        /// </summary>
        public void Dispose()
        {
            if (mvarBrush != null)
                mvarBrush.Dispose();
            if (mvarFormat != null)
                mvarFormat.Dispose();
        }

		/// <summary>
		/// draws text
		/// </summary>
		public void DrawText(IGraphicsEx g,Font f, string s, ref Rectangle rc)
		{
			// For the rectangle (10, 20, 100, 40), centred rotation pivots around (60, 40).
			if (mvarRotated)
			{
				if (mvarRotateCenter)
				{
					Point ptCenter = new Point((rc.X + rc.Right)/2, (rc.Y + rc.Bottom)/2);
					g.DrawStringAngle(s, f, mvarBrush, rc, mvarFormat, mvarAngle, ptCenter);
				}
				else
					g.DrawStringAngle(s, f, mvarBrush, rc, mvarFormat, mvarAngle);
			}
			else
				g.DrawString(s, f, mvarBrush, rc, mvarFormat);
		}
		/// <summary>
		/// draws text
		/// </summary>
		public void DrawTextAligned(IGraphicsEx g,Font f, string s, ref Rectangle rc, StringAlignment vert)
		{
			// The saved alignment is restored afterwards, so later calls keep the alignment chosen
			// at construction.
			StringAlignment b = mvarFormat.LineAlignment;
			mvarFormat.LineAlignment = vert;
			DrawText(g, f, s, ref rc);
			mvarFormat.LineAlignment = b;
		}

		/// <summary>
		/// draws text
		/// </summary>
		public void DrawTextAt(IGraphicsEx g,Font f, string s, Point p)
		{
			// Rotated text turns around p itself; mvarRotateCenter has no effect here.
			if (mvarRotated)
				g.DrawStringAngle(s, f, mvarBrush, p, mvarFormat, mvarAngle);
			else
				g.DrawString(s, f, mvarBrush, p.X, p.Y, mvarFormat);
		}

		/// <summary>
		/// draws text
		/// </summary>
		public void DrawTextAtAligned(IGraphicsEx g,Font f, string s, Point p, StringAlignment vert)
		{
			StringAlignment b = mvarFormat.LineAlignment;
			mvarFormat.LineAlignment = vert;
			DrawTextAt(g, f, s,p);
			mvarFormat.LineAlignment = b;
		}

		/// <summary>
		/// True if this instance was not set up by a constructor, false otherwise
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return !mvarArbitraryInit;
			}
		}
		/// <summary>
		/// gets/sets color
		/// </summary>
		public Color TextColor
		{
			get
			{
				// Requires a constructed instance, because on a default instance mvarBrush is
				// null.
				return mvarBrush.Color;
			}

			set
			{
				// A new brush is created only when the colour actually changes, and the old brush
				// is disposed first.
				if (mvarBrush.Color != value)
				{
					if (mvarBrush != null)
						mvarBrush.Dispose();
					mvarBrush = new SolidBrush(value);
				}
			}
		}
	}
}
