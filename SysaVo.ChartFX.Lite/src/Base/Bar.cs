/*
 * Holds the data shapes that the bar, layout and axis code pass around: a size request for a
 * docked bar, the arguments of a bar layout event, a set of drawing tools for command items, a
 * four-edge integer rectangle, and an abstract axis base. RECT can act as a rectangle with edges,
 * or as four margin thicknesses that grow or shrink a System.Drawing.Rectangle. The axis grid-line
 * helpers read PlotRect and the depth fields, so those must be set before any grid line is drawn.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	public sealed class BarBestSize
	{
		public Size size, sizeAvail;
		public Docked nDockPos, nCurrDockPos;

		public Rectangle rTotal;

		public IGraphicsEx GraphicsContext;
		public bool bPrint;
	}

	public sealed class BarLayoutEventArgs : EventArgs
	{
		public IAdornment m_adornment;
		public IAdornmentHost m_host;
		public Rectangle m_rect, m_rectBack, m_rectFull, m_rectDraw;
		public IGraphicsEx m_gx;
		public Rectangle m_rectLastBar, m_rectLastBarClient;
		public bool m_bCalcDraw, m_bFixDraw;
		public LayoutFlag m_flags;


		/// <summary>
		/// The one rectangle seeds the draw, working and full rectangles, and both draw flags start
		/// true; m_rectBack and the two last-bar rectangles stay empty. The ref parameter is only
		/// read.
		/// </summary>
		public BarLayoutEventArgs(IAdornment adornment, IAdornmentHost host, ref Rectangle r, IGraphicsEx gx, LayoutFlag flags)
		{
			m_adornment = adornment;
			m_host = host;
			m_rectDraw = r;
			m_rect = r;
			m_rectFull = r;
			m_gx = gx;
			m_bFixDraw = true;
			m_bCalcDraw = true;
			m_flags = flags;
		}
	}
	
	public struct CommandPaint : IDisposable
	{
		public Brush brushBack;
		public Pen penBorder;
		public Brush brushText;
		public SolidBrush brushTextDisabled;
		public Font fontText;
		public int xGapText;
		public CommandStyle cmdStyle;
		public int imageGap;

		/// <summary>
		/// Disposes only the border pen, back brush and disabled-text brush, nulling each so a
		/// second call does nothing; brushText and fontText are left alone, as PaintXP fills them
		/// with a system brush and a shared font.
		/// </summary>
		public void Dispose()
		{
			if(penBorder != null)
			{
				penBorder.Dispose();
				penBorder = null;
			}
			if(brushBack != null)
			{
				brushBack.Dispose();
				brushBack = null;
			}
			if(brushTextDisabled != null)
			{
				brushTextDisabled.Dispose();
				brushTextDisabled = null;
			}
		}
	}

	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public RECT(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// True only when width and height are both zero, so a zero-width but tall rectangle is not
		/// empty.
		/// </summary>
		public bool IsEmpty()
		{
			return left == right && top == bottom;
		}

		public int Width
		{
			get { return right - left; }
		}

		public int Height
		{
			get { return bottom - top; }
		}

		public void Inflate(int nx, int ny)
		{
			left -= nx;
			right += nx;
			top -= ny;
			bottom += ny;
		}

		/// <summary>
		/// Edges become origin and size: (10,20,110,70) gives X 10, Y 20, width 100, height 50.
		/// </summary>
		public static implicit operator Rectangle(RECT r)
		{
			return new Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
		}

		public override string ToString()
		{
			return string.Format("{0},{1},{2},{3}", left, top, right, bottom);
		}

		public void SetEmpty()
		{
			left = top = right = bottom = 0;
		}

		public void SetRect(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}

		/// <summary>
		/// Inclusive on all four edges, unlike Rectangle.Contains, so a point on the right or
		/// bottom edge counts as inside.
		/// </summary>
		public bool Contains(Point p)
		{
			return p.X >= left && p.X <= right && p.Y >= top && p.Y <= bottom;
		}

		/// <summary>
		/// Here the four fields are margin thicknesses, and the Rectangle grows by each on its own
		/// side.
		/// </summary>
		public void InflateRectangle(ref Rectangle r)
		{
			r.X -= left;
			r.Y -= top;
			r.Width += left + right;
			r.Height += top + bottom;
		}

		/// <summary>
		/// Margins shrink the Rectangle: (2,3,4,5) applied to (10,10,100,50) gives (12,13,94,42).
		/// </summary>
		public void DeflateRectangle(ref Rectangle r)
		{
			r.X += left;
			r.Y += top;
			r.Width -= left + right;
			r.Height -= top + bottom;
		}

		public void DeflateRectangle(ref Rectangle r, bool bHorz, bool bVert)
		{
			if(bHorz)
			{
				r.X += left;
				r.Width -= left + right;
			}
			if(bVert)
			{
				r.Y += top;
				r.Height -= top + bottom;
			}
		}

		/// <summary>
		/// Equal RECTs always give equal sums, which keeps this consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return left + top + right + bottom;
		}

		public override bool Equals(object obj)
		{
			// Only a boxed RECT can be equal; null or any other type returns false.
			if(obj == null || GetType() != obj.GetType())
				return false;

			RECT comp = (RECT)obj;
			return this.left == comp.left && this.top == comp.top && this.right == comp.right && this.bottom == comp.bottom;
		}
	}

	internal abstract class AxisBase2
	{ 
		public bool ShowGrid;
		public bool ShowTicks;
		public int TickCount;
		public int TickLength;
		public int LabelGap;
		public bool ShowLabels;
		public int LabelCount;
		public int MinorTickCount;
		public int MajorStep;
		public int MinorStep;
		public int LabelSpacing;
		public int LabelSize;
		public int TickOffset;
		public RECT OuterRect;
		public RECT PlotRect;
		public int BorderWidth;
		public bool IsInverted;
		public int DefaultDepth;
		public int LabelDepth;
		public int ZeroLevel;
		public int Baseline;
		public int LineSpacing;
		public int Margin;
		public bool IsReversed;
		public int ScrollOffset;
		public int ScrollCount;
		public int StartIndex;
		public int EndIndex;
		public int ViewCount;
		public int ViewStart;
		public int FaceOffset;
		public int FaceDepth;
		public int SideIndex;
		public int PaintOrder;
		public bool InvertDepthSide;
		public int HitRadius;
		public int HitCount;

		public GalleryProp GalleryProperties;
		public PaintBar BarPainter;
		public ScaleFlag ScaleMode;

		// Set by the layout pass: the plot edges along the category axis (ClipLeft, ClipRight)
		// and the value axis (ClipTop at the minimum, ClipBottom at the maximum), in pixels.
		public int ClipLeft;
		public int ClipTop;
		public int ClipRight;
		public int ClipBottom;
		public int PointWidthRemainder;
		public bool HasXValues;
		public bool MixedStacking;
		public bool IsOverlapped;
		// 3D walls: the floor is drawn when the top of things faces the viewer, and the back
		// wall lies on the side AxisDirectionZ points to.
		public bool HasBottomFrame;
		public int AxisDirectionZ;

		/// <summary>
		/// A paint of the client image alone paints the backgrounds only when its flags ask.
		/// </summary>
		public bool IsPartialPaint
		{
			get { return (BarPainter & PaintBar.ClientImage) != 0; }
		}
		public abstract string GetInfoString(ChartElement ch, string sDefault, HitType hitTest, int nHitResult1, int nHitResult2, GetInfoStringFlag flags, object data);
		public abstract Color GetSeriesColor(int nElement);
		public abstract Color GetElementColor(ElementColor elem, Color color);
		public abstract string ResolveText(string sOld);

		/// <summary>
		/// In 3D, draws the line across the plot at depth z, then a second line running along the
		/// depth axis from 0 to DefaultDepth; in 2D, one flat line across PlotRect.
		/// </summary>
		public void DrawHorizontalGridLine(ChartElement ch, IGraphicsEx dx, Pen pen, int y, bool bSecondaryContent)
		{
			if(ch.IsChartType(ChartType.Show3D))
			{
				// Secondary content sits at FaceDepth; otherwise the line uses depth 0 when
				// FaceDepth is set and DefaultDepth when it is zero.
				int z = bSecondaryContent ? FaceDepth : (FaceDepth != 0 ? 0 : DefaultDepth);
				// The depth line sits at FaceOffset for secondary content, else on the left plot
				// edge when SideIndex is positive and on the last pixel inside the right edge
				// otherwise.
				int xsc = bSecondaryContent ? FaceOffset : (SideIndex > 0 ? PlotRect.left : PlotRect.right - 1);
				ch.renderer3D.DrawLine(dx, pen, PlotRect.left, y, z, PlotRect.right, y, z);
				ch.renderer3D.DrawLine(dx, pen, xsc, y, 0, xsc, y, this.DefaultDepth);
				
			}
			else
				dx.DrawLine(pen, PlotRect.left, y, PlotRect.right, y);
		}

		public void DrawVerticalGridLine(ChartElement ch, IGraphicsEx dx, Pen pen, int x, bool bSecondaryContent)
		{
			if(ch.IsChartType(ChartType.Show3D))
			{
				int z = bSecondaryContent ? FaceDepth : (FaceDepth != 0 ? 0 : DefaultDepth);
				// InvertDepthSide flips the edge: with it false, primary content uses
				// PlotRect.bottom and secondary content PlotRect.top.
				int yBottom = (InvertDepthSide ? bSecondaryContent : !bSecondaryContent) ? PlotRect.bottom : PlotRect.top;
				ch.renderer3D.DrawLine(dx, pen, x, PlotRect.bottom, z, x, PlotRect.top, z);
				ch.renderer3D.DrawLine(dx, pen, x, yBottom, 0, x, yBottom, this.DefaultDepth);
				
			}
			else
				dx.DrawLine(pen, x, PlotRect.top, x, PlotRect.bottom);
		}
	}
}
