/*
 * Implements the chart's drawing surface: a Windows Forms control that paints the owner Chart
 * through its layout state and finds which chart element lies under a point. OnPaint draws the
 * border, the layout and the frame in turn, each on the rectangle the previous stage left, and can
 * overlay an animated callout. HitTestAt renders into a throwaway 1x1 bitmap shifted so the query
 * point lands on its only pixel, then hands a GalleryRenderer to series or axis-gallery testing.
 * The mouse handlers feed those results into the Chart's double-click and mouse-down events.
 * HitKind is shared state: HitTestAt writes it and GetColor and HitType read it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	// Description
	//	Control that paints the chart and hit tests it.
	internal sealed partial class ChartSurface : System.Windows.Forms.Control, IUIObject, IHitTest
	{
		/// <summary>
		/// Source of layout state, renderers, palette and the events raised from mouse input.
		/// </summary>
		internal Chart OwnerChart;
		internal ChartDisplayInfo ChartLayout;
		/// <summary>
		/// Client area less the border adornment, recomputed in OnResize and returned by
		/// DisplayRectangle; it stays empty until the first resize.
		/// </summary>
		internal Rectangle ContentBounds;
		/// <summary>
		/// Reset to Background by each HitTestAt and set to InsideArea when the point is in the
		/// widened plot rectangle of an axis gallery.
		/// </summary>
		internal HitType HitKind;
		internal IUIObject ActiveObject;
		internal IUIObjectTrack ActiveTrack;
		internal object ActiveTag;
		/// <summary>
		/// Non-null only while the animated callout runs; OnPaint draws it over the chart.
		/// </summary>
		private AnimatedCallout callout;
        public ChartSurface(Chart chart)
        {
            OwnerChart = chart;
            ChartLayout = OwnerChart.DisplayInfoState;
			// With AllPaintingInWmPaint and UserPaint the background erase is skipped and OnPaint
			// draws everything; ResizeRedraw repaints the whole control on every size change.
			SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw | ControlStyles.StandardClick
				| ControlStyles.StandardDoubleClick, true );
			ActiveObject = null;
			ActiveTrack = null;
			ActiveTag = null;
        }

		// Overrides
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		// Overidden: Paint the control
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			IGraphicsEx gr = new GraphicsWrapper(e.Graphics);
			// r is passed by ref through DrawBorder, PaintLayout and PaintFrame, so each stage
			// draws inside what the previous one left; the PaintBar returned here must reach
			// PaintFrame.
			PaintBar pb = OwnerChart.LayoutEngineState.DrawBorder(gr, ref r, PaintBar.Mouse | PaintBar.Right);
			ChartLayout.PaintLayout(gr, false, ref r, 0);
			OwnerChart.PaintFrame(pb, gr, ref r);
			if (callout != null)
			{
				// The watermark is drawn before the callout so the callout stays on top of it.
				OwnerChart.DisplayInfoState.DrawWatermark(gr, 0.4f);
				callout.DrawCallout(e.Graphics);
			}
		}


		// Hit Testing...


		public override Rectangle DisplayRectangle
		{
			get
			{
				return ContentBounds;
			}
		}

		// Overridable: Update layout on size changes
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Starting from the full client area on every resize means the adornment adjusts the
			// current size rather than the result of an earlier resize.
			ContentBounds = ClientRectangle;
			IFrame border = OwnerChart.LayoutEngineState;
			// Only a partial border lets the adornment change ContentBounds; rec is a scratch copy
			// for the second ref argument.
			if (!border.FullBorder)
			{
				IAdornment adornment = border.Adornment;
				if (adornment != null)
				{
					Rectangle rec = ContentBounds;
					adornment.RecalcLayout(AdornmentItem.Border,ref ContentBounds,ref rec,0);
				}
			}
			RequestRedraw(true);
		}

		// Description
		//	Marks the layout for recalculation and optionally invalidates the control.
		internal void RequestRedraw(bool bRefresh)
		{
			// While this flag is set, HitTestAt returns the surface itself without testing
			// anything.
			ChartLayout.ShowGrid = true;
			if (bRefresh)
			{
				// Passing true also invalidates any child controls.
				Invalidate( true );
			}
		}

		// Description
		//	Helper to expose protected method.
		internal void SetControlStyle(ControlStyles cs, bool bSet)
		{
			// SetStyle is protected, so this is the only way code outside the control can change
			// its styles.
			SetStyle(cs, bSet);
		}

		/// <summary>
		/// Titles first, then the displayed series. When bFindSet is false the point lies outside
		/// the widened plot rectangle and the surface itself is the answer. Otherwise the renderer
		/// is positioned on the series under the current scroll state and its gallery handler
		/// decides whether the point counts as a hit.
		/// </summary>
		private IUIObject HitTestSeries(GalleryRenderer rd, bool bFindSet, int x, int y, ref object oHTInfo)
		{
            // With bAnnot false the axes, header and footer branch is skipped, so this finds only
            // titles and only when bFindSet is false; with bFindSet true it always returns null.
            IUIObject uio = HitTestElements(rd, rd.graphicsContext, bFindSet, x, y, false, ref oHTInfo);
			if (uio != null)
				return uio;
            if (!bFindSet)
                return this;


			// Tests only the series that is shown, the one DrawLabels paints.
			rd.leftMargin = rd.paddingRight = ChartLayout.ScrollOffset;
			rd.paddingBottom = ChartLayout.ScrollCount;
			rd.LayoutCell(1,-1,100);
			rd.SwitchSeries(rd.leftMargin);
			rd.PrepareLabelFormat(true);

			// hot is the index the gallery handler receives in both branches below.
			int hot = rd.CurrentSeriesInfo.Dimensions;
			IGalleryHandler vl = rd.CurrentSeriesInfo.Axis;
			bool bCanHit = false;
			IHitTestHandler vl2 = vl as IHitTestHandler;
			IUIObject oResult = this;
			// A handler that implements IHitTestHandler does its own test and may put its own
			// object in oResult.
			if (vl2 != null)
			{
				if (vl2.TryHitTest(hot, rd, x, y, ref oResult))
					bCanHit = true;
			}
			else
			{
				// The range query runs with isVisible cleared and 3D suspended, and 3D is resumed
				// right after; a range of exactly 0 and 0 counts as a hit.
				rd.isVisible = false;
				rd.Suspend3D();
				int c0, c1;
				vl.GetSeriesRange(hot, rd, out c0, out c1);
				rd.Resume3D();
				if (c0 == 0 && c1 == 0)
					bCanHit = true;
			}

			// The object casts compare references, so a new ChartHitObject is built only when the
			// handler left oResult as the surface; an object the handler supplied is returned
			// unchanged.
			if (bCanHit && (object)oResult == (object)this)
			{
				ChartHitObject n = new ChartHitObject(OwnerChart, rd.leftMargin, rd.rightMargin);
				n.hitType = (rd.paintFlags & PaintMarkFlags.InBetween) == 0 ? HitType.Point : HitType.Between;
				// Callers get the series and point indexes as a Point in the hint, X being the
				// series.
				oHTInfo = new Point(n.seriesIndex, n.pointIndex);
				oResult = n;
			}
			return oResult;
		}

		// Description
		//	Helper, hit tests a bar.
		//	bHT == true -> returns the bar's bounds in rTarget and reports no hit.
		internal bool TestBarHit(GalleryRenderer rd, Point p, bool bHT, out Rectangle rTarget, bool bFront)
		{
			RECT rec = default(RECT);
			RECT recSet;
			int param, nPos;
			int scanLen;
			Point pt;

			// A connected gallery whose rightMargin equals LineSpacing + Margin - 1 scans a strip
			// 1 unit wide; every other case uses ZeroLevel + 1.
			if (rd.rightMargin == ChartLayout.LineSpacing + ChartLayout.Margin - 1 && (rd.galleryProperty & GalleryProp.Connected) != 0)
				scanLen = 1;
			else
				scanLen = ChartLayout.ZeroLevel+1;
			// For connected galleries the strip is flipped when the sign of paddingLeft disagrees
			// with legend visibility: negative with no legend, or positive with one.
			if ((rd.galleryProperty & GalleryProp.Connected) != 0)
				if (rd.paddingLeft < 0 && !rd.isLegendVisible ||
					rd.paddingLeft > 0 && rd.isLegendVisible)
					scanLen = -scanLen;
			if (bFront)
				recSet = ChartLayout.OuterRect;
			else
				recSet = ChartLayout.PlotRect;
			// In bounds mode the bar position and depth are recomputed before the rectangle is
			// built.
			if (bHT)
			{
				rd.gapWidth = rd.ComputeBarPosition
					(rd.pointCount,rd.leftMargin,rd.rightMargin,out rd.rangeValue);
				rd.origin3D.z = 0;
				rd.pieSliceIndex = ChartLayout.DefaultDepth;
			}
			nPos = rd.gapWidth;
			// Centered, unconnected galleries shift the strip back by half its label span; with
			// LabelSize 10 and ZeroLevel 3, nPos moves left by 15.
			if ((rd.galleryProperty & GalleryProp.Centered) != 0 &&
				(rd.galleryProperty & GalleryProp.Connected) == 0)
				nPos -= ChartLayout.LabelSize * ChartLayout.ZeroLevel / 2;
			if (rd.IsChartType( ChartType.Show3D ))
			{
				Point3D[] rgPoint = new Point3D[8];
				// Sentinel extremes so the min/max loop below takes its values from the projected
				// corners.
				rec.left = 20000;
				rec.top = 20000;
				rec.right = 0;
				rec.bottom = 0;
				// The eight corners of a box scanLen wide, as tall as recSet and pieSliceIndex
				// deep from origin3D.z; the inverted branch lays the same box horizontally.
				if (!ChartLayout.IsInverted)
				{
					rgPoint[0].x = nPos;
					rgPoint[0].y = recSet.top;
					rgPoint[0].z = rd.origin3D.z;
					rgPoint[1].x = rgPoint[0].x + scanLen;
					rgPoint[1].y = rgPoint[0].y;
					rgPoint[1].z = rgPoint[0].z;
					rgPoint[2].x = rgPoint[0].x;
					rgPoint[2].y = rgPoint[0].y;
					rgPoint[2].z = rgPoint[0].z + rd.pieSliceIndex;
					rgPoint[3].x = rgPoint[1].x;
					rgPoint[3].y = rgPoint[1].y;
					rgPoint[3].z = rgPoint[2].z;
					rgPoint[4].x = rgPoint[0].x;
					rgPoint[4].y = recSet.bottom;
					rgPoint[4].z = rgPoint[0].z;
					rgPoint[5].x = rgPoint[1].x;
					rgPoint[5].y = rgPoint[4].y;
					rgPoint[5].z = rgPoint[1].z;
					rgPoint[6].x = rgPoint[2].x;
					rgPoint[6].y = rgPoint[4].y;
					rgPoint[6].z = rgPoint[2].z;
					rgPoint[7].x = rgPoint[3].x;
					rgPoint[7].y = rgPoint[4].y;
					rgPoint[7].z = rgPoint[3].z;
				}
				else
				{
					rgPoint[0].x = recSet.left;
					rgPoint[0].y = nPos;
					rgPoint[0].z = rd.origin3D.z;
					rgPoint[1].x = rgPoint[0].x;
					rgPoint[1].y = rgPoint[0].y - scanLen;
					rgPoint[1].z = rgPoint[0].z;
					rgPoint[2].x = rgPoint[0].x;
					rgPoint[2].y = rgPoint[0].y;
					rgPoint[2].z = rgPoint[0].z + rd.pieSliceIndex;
					rgPoint[3].x = rgPoint[1].x;
					rgPoint[3].y = rgPoint[1].y;
					rgPoint[3].z = rgPoint[2].z;
					rgPoint[4].x = recSet.right;
					rgPoint[4].y = rgPoint[0].y;
					rgPoint[4].z = rgPoint[0].z;
					rgPoint[5].x = recSet.right;
					rgPoint[5].y = rgPoint[1].y;
					rgPoint[5].z = rgPoint[1].z;
					rgPoint[6].x = recSet.right;
					rgPoint[6].y = rgPoint[2].y;
					rgPoint[6].z = rgPoint[2].z;
					rgPoint[7].x = recSet.right;
					rgPoint[7].y = rgPoint[3].y;
					rgPoint[7].z = rgPoint[3].z;
				}

				// The hit rectangle is the screen bounding box of the eight projected corners.
				for (param=0; param<8; param++)
				{
					pt = rd.renderer3D.Proyect(ref rgPoint[param]);
					if (pt.X > rec.right)
						rec.right = pt.X;
					if (pt.X < rec.left)
						rec.left = pt.X;
					if (pt.Y > rec.bottom)
						rec.bottom = pt.Y;
					if (pt.Y < rec.top)
						rec.top = pt.Y;
				}
			}
			else
			{
				// In 2D an inverted chart gets a horizontal strip rising scanLen from nPos;
				// otherwise a vertical strip, e.g. nPos 40 and scanLen 5 give left 40, right 45,
				// spanning recSet from top to bottom.
				if ( ChartLayout.IsInverted )
				{
					rec.left = recSet.left;
					rec.right = recSet.right;
					rec.bottom = nPos;
					rec.top = rec.bottom - scanLen;
				}
				else
				{
					rec.left = nPos;
					rec.right = nPos + scanLen;
					rec.top = recSet.top;
					rec.bottom = recSet.bottom;
				}
			}

			if (bHT)
			{
				rTarget = rec;
				return false; // nothing was hit
			}
			rTarget = Rectangle.Empty;
			return rec.Contains(p);
		}

		// Description
		//	Helper, hit tests the chart elements around the plot area.
		private IUIObject HitTestElements(GalleryRenderer rd, IGraphicsEx GR,bool bFind, int nAbsX, int nAbsY,
			bool bAnnot, ref object oHTInfo)
		{
			IUIObject uio;
			Rectangle[] rgRec = ChartLayout.GetMarginRects();
			// Axes win over header and footer, and header over footer; the first non-null object
			// is returned.
			if (bAnnot && !rd.HasChartTypeEx(ChartTypeEx.OnlyChart))
			{
				uio = OwnerChart.Axes.GetUIObject(rd, GR, rgRec, nAbsX, nAbsY, ref oHTInfo);
				if (uio != null)
					return uio;
				if (bFind)
				{
					if (OwnerChart.HeaderElement != null)
					{
						uio = OwnerChart.HeaderElement.CreateUIObject(rd, GR);
						if (uio != null)
							return uio;
					}
					if (OwnerChart.FooterElement != null)
					{
						uio = OwnerChart.FooterElement.CreateUIObjectFlagged(rd, GR, true);
						if (uio != null)
							return uio;
					}
				}
			}
			// Titles are tested only when not in find mode.
			if (!bFind && OwnerChart.ChartTitles != null)
			{
				uio = OwnerChart.ChartTitles.GetHitObject(rd, GR, rgRec);
				if (uio != null)
					return uio;
			}

			return null;
		}

		// Description
		//	Helper, hit tests the footer element when tracking.
		private IUIObject HitTestFooter(GalleryRenderer rd, IGraphicsEx GR,bool bTrack,bool bDGPick)
		{
			// The footer is offered only while tracking, with the flag set to false, unlike the
			// true passed in HitTestElements.
			if (bTrack && OwnerChart.FooterElement != null)
			{
				IUIObject uio = OwnerChart.FooterElement.CreateUIObjectFlagged(rd, GR, false);
				if (uio != null)
					return uio;
			}
			return null;
		}


		// Finds the object under the given point
		internal IUIObject HitTestAt(int x, int y, ref object oRef)
		{
			// Cleared on every call so GetColor never sees the kind left by an earlier test.
			HitKind = HitType.Background;

			// While the layout is pending or the chart reports a non-zero state, the surface
			// answers for every point.
			if (ChartLayout.ShowGrid || OwnerChart.GetChartState() != 0)
				return this;

			// A non-background hit from the 3D renderer takes priority over all 2D testing.
			IUIObject res = OwnerChart.Renderer3D.HitTest(x,y);
			if (res != null && res.HitType != HitType.Background)
				return res;

			bool bAxis;
			Point ptT = new Point(x, y);
			Rectangle recTemp = new Rectangle( ChartLayout.PlotRect.left, ChartLayout.PlotRect.top,
				ChartLayout.PlotRect.Width, ChartLayout.PlotRect.Height);
			// The plot rectangle grows up and to the right by the border width while its bottom
			// stays put: plot (10,20,100,50) with BorderWidth 2 becomes (10,18,102,52).
			recTemp.Width += ChartLayout.BorderWidth;
			recTemp.Height += ChartLayout.BorderWidth;
			recTemp.Y -= ChartLayout.BorderWidth;
			bAxis = recTemp.Contains(ptT);

			// Create a renderer on a dummy graphics object
			Bitmap b = new Bitmap( 1, 1 );
			b.SetPixel( 0, 0, Color.White );
			Graphics efx = Graphics.FromImage( b );
			// Translate the Graphics object so that 0,0 is easier for 2D hit testing
			efx.TranslateTransform( (float)(-x),(float)( -y ) );
			IGraphicsEx GR = new GraphicsWrapper(efx);
			GR.Smooth = SmoothFlags.None;
			Rectangle r = DisplayRectangle;
			GalleryRenderer rd = new GalleryRenderer(OwnerChart, true, true);
			rd.graphicsContext = GR;
			rd.bitmap = b;
			// The renderer receives the query point through these two fields.
			rd.legendColumns = x;
			rd.legendRows= y;
			if (bAxis && (ChartLayout.GalleryProperties & GalleryProp.Axis)!=0 )
				HitKind = HitType.InsideArea;
			// When the renderer cannot be enabled, the surface itself is the result.
			if (!rd.SetEnabled(true))
				res = this;
			else
			{
				// All hit drawing is black, and the border pen is at least 3 pixels wide, wider if
				// the frame line is.
				rd.borderPen = new Pen( Color.Black, (float)Math.Max(3,OwnerChart.Frame.Line.Width));
				rd.fillBrush = Brushes.Black;
				rd.gridPen = Pens.Black;
				rd.axisPen = Pens.Black;

				if ((rd.galleryProperty & GalleryProp.Axis)==0)
					res = HitTestSeries(rd, bAxis, x, y, ref oRef);
				else
					res = HitTestAxisGallery(rd, bAxis, x, y, ref ptT, ref oRef);
				// Renderer cleanup runs before the bitmap and graphics it draws on are disposed.
				rd.borderPen.Dispose();
			}
			rd.ResetLayout();
			rd.FinishPaint();
			b.Dispose();
			efx.Dispose();

			return res;
		}

		// Hit testing again
		object IHitTest.HitTest(int x, int y, ref object oHint)
		{
			return HitTestAt(x,y,ref oHint);	 
		}


		// Description
		//	Starts or stops the animated callout; returns false when the click started it.
		private bool HandleCalloutClick(MouseEventArgs e)
		{
			// Any mouse press while the callout runs stops it, restores double-buffering to the
			// chart's own flag and repaints; true lets the press go on to normal handling.
			if (callout != null)
			{
				callout.Dispose();
				SetStyle( ControlStyles.DoubleBuffer,
					(OwnerChart.ChartTypeFlags & ChartTypeEx.DoubleBuffer) != 0);
				callout = null;
				Refresh();
			}
			else if (e.Clicks == 2 && ((int)(Control.ModifierKeys &
				(Keys.Alt|Keys.Shift|Keys.Control))) ==
				(int)(Keys.Alt|Keys.Shift|Keys.Control))
			{
				SetStyle( ControlStyles.DoubleBuffer, true);
				callout = new AnimatedCallout(this, OwnerChart.Palette, 2);
				return false;
			}
			return true;
		}


		// Overridable: Called to handle a mouse down event.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!HandleCalloutClick(e))
				return;
			switch (e.Button)
			{
				case MouseButtons.Left:
					// Only a left double click and a right single click reach the Chart; a left
					// single click and other buttons raise nothing here.
					if (e.Clicks > 1)
					{
						object xHTInfo = null;
						IUIObject uio1 = HitTestAt(e.X, e.Y, ref xHTInfo);
						OwnerChart.RaiseDoubleClick(new MouseEventArgsX(e, uio1, xHTInfo));
					}
					break;

				case MouseButtons.Right:
					if (e.Clicks == 1)
					{
						object xHTInfo = null;
						IUIObject uio2 = HitTestAt(e.X, e.Y, ref xHTInfo);
						OwnerChart.RaiseMouseDown(new MouseEventArgsX(e, uio2, xHTInfo));
					}
					break;
			}
		}


		// IUIObject Implementation

		// IUIObject.GetString
		string IUIObject.GetString(UIString id)
		{
			return String.Empty;
		}

		// IUIObject.GetColor
		System.Drawing.Color IUIObject.GetColor(UIColor id)
		{
			switch (id)
			{
				case UIColor.Default:
				{
					// The default color follows where the last hit test landed: inside the plot
					// area of an axis gallery or on the background.
					if (HitKind == HitType.InsideArea)
					{
						return OwnerChart.InsideColor;
					}
					return OwnerChart.BackColor;
				}
			}
			return System.Drawing.Color.Empty;
		}

		// IUIObject.OnEvent
		// Description
		//	Passes the command on to the object it was issued for
		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs e)
		{
			// A command aimed at the surface itself stops here, which keeps the forwarding below
			// from coming back to this method.
			if(e.objExtra == this)
				return;
			if (!OwnerChart.ToolHost.HandleCommandArgs(e))
				return;
			if(e.nNotify == CommandEventNotify.Click)
			{
		 		IUIObject uio = e.objExtra as IUIObject;
				if (uio != null)
				{
					// bContinue is cleared before forwarding so the target can set it again to
					// pass the command on to the tool host.
					e.bContinue = false;
					uio.OnCommandEvent(sender,e);
					if (e.bContinue)
						OwnerChart.ToolHost.OnCommandEvent(null,e);
				}
			}
		}

		// IUIObject.GetCommandMenu
		int IUIObject.GetCommandMenu(object sender, int XOff, int YOff)
		{
			return 37;
		}

		// IUIObject.GetHitType
		HitType IUIObject.HitType
		{
			get
			{
				return HitKind;
			}
		}

		// IUIObject.MouseTrack
		bool IUIObject.MouseTrack(int nX, int nY)
		{
			return false;
		}
	}

	/// <summary>
	/// Animated callout drawn over the chart
	/// </summary>
	internal partial class AnimatedCallout : IDisposable
	{
		private static int nameIndex = 0;
		private static int colorIndex = 0;
		private static int directionIndex = 0;
		private static string[] names = new string[]
									 {	"The Chart FX for .NET\nTeam",
										"AlexB",
										"BenK",
										"CaraL",
										"DanM",
										"EvaN",
										"FinnO",
										"GinaP",
										"HugoR",
										"IdaS",
										"JonT",
										"KimU",
										"LeoV" };

		private const int DefaultSize = 150;
		private const int StepInterval = 50;
		private const int StepSize = 1;

		private Color fillColor;
		private Color textColor;
		private int fontSize;
		private int direction;
		private Rectangle bounds;
		private String text;
		private System.Windows.Forms.Timer timer;
		private int stepCount;
		private int generation;
		private System.Windows.Forms.Control host;
		private AnimatedCallout next;
		private ColorPalette palette;

		private void OnTimerTick(Object o, System.EventArgs ea)
		{
			// Checked before the increment, so at step 100 a callout with generation above zero
			// creates one successor with generation one lower, so generation 2 yields at most
			// three callouts.
			if( generation > 0 && next == null && stepCount == 100)
				next = new AnimatedCallout( host, palette, generation - 1);

			// When the callout has left the client area completely, its timer stops and the chart
			// is repainted without it.
			if( Rectangle.Intersect( host.ClientRectangle, bounds ).IsEmpty )
			{
				Stop();
				host.Refresh();		// Repaint chart
				return;
			}

			stepCount ++;				// step

			// Each tick moves the bounds one pixel: 0 right, 1 down, 2 left, 3 up.
			switch( direction )
			{
				case 0 : 
					bounds.X += 1;
					break;
				case 1 :
					bounds.Y += 1;
					break;
				case 2:
					bounds.X -= 1;
					break;
				case 3:
					bounds.Y -= 1;
					break;
			}
			
			// Once a successor exists, only the last callout in the chain repaints the host, so
			// each tick causes a single refresh.
			if( next == null )
				host.Refresh();
		}

		public void DrawCallout( System.Drawing.Graphics g)
		{	
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			int sX=0, sY=0, fX=0, fY=0;
			// The tail runs from half the host's size behind the ellipse to its trailing edge;
			// moving right with host width 400 and bounds left 100, top 50, bottom 200, it goes
			// from (-100,125) to (100,125).
			switch( direction )
			{
				case 0:
					sX = bounds.Left - host.Width / 2;
					sY = (bounds.Top + bounds.Bottom) / 2;
					fX = bounds.Left;
					fY = sY;
					break;

				case 1:
					sX = (bounds.Left + bounds.Right) / 2;
					sY = bounds.Top - host.Height / 2;
					fX = sX;
					fY = bounds.Top;
					break;

				case 2:
					sX = bounds.Right;
					sY = (bounds.Top + bounds.Bottom) / 2;
					fX = bounds.Right + host.Width / 2;
					fY = sY;
					break;

				case 3:
					sX = (bounds.Left + bounds.Right) / 2;
					sY = bounds.Bottom + host.Height / 2;
					fX = sX;
					fY = bounds.Bottom;
					break;

			}
			Pen p = new Pen( fillColor, 3 );
			SolidBrush sb = new SolidBrush( fillColor );
			g.FillEllipse( sb, bounds );
			g.DrawEllipse( p, bounds );
			g.DrawLine( p, new Point( sX, sY ), new Point( fX, fY ) );
			sb.Dispose();
			p.Dispose();

			sb = new SolidBrush( textColor );
			Font f = new Font("Arial",fontSize,FontStyle.Bold);
			StringFormat sf = new StringFormat();
			sf.LineAlignment = StringAlignment.Center;
			sf.Alignment = StringAlignment.Center;
			g.DrawString(text,f,sb,bounds,sf);
			sf.Dispose();
			sb.Dispose();
			f.Dispose();
			
			// Later callouts in the chain are drawn after this one, so they appear on top.
			if( next != null)
				next.DrawCallout(g);
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();

			// Disposal follows the chain so every successor's timer is stopped too.
			if(next != null)
				next.Dispose();
		}

	}
}
