/*
 * Lays out and paints a frame made of bars, an optional border adornment and an optional
 * background adornment; subclasses supply the bar sequence and the client rectangle. LayoutInto
 * lets each visible bar take its room from one shared BarLayoutEventArgs, records the border,
 * background and main rectangles, and hands the result to the client. PaintBars then draws the
 * background, the border and the bars in two passes from those rectangles, so a layout must come
 * before painting. The frameState bits carry state between calls: Right enables layout, Bottom
 * marks a postponed full layout, Left mirrors a full-border adornment, and Top records that the
 * border goes around the whole frame. Rendering to bitmaps and metafiles runs a layout, a paint
 * and a relayout in that order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal abstract partial class FrameBase : IPersistable, IFrame
	{
		/// <summary>
		/// Per-side gaps reported by docked bars. They are rebuilt on every layout and compared
		/// with the previous values to decide whether the client gets a PreLayout call.
		/// </summary>
		internal RECT				DockMargins;
		internal IFrameClient		client;
		internal IAdornmentHost	host;
		internal IAdornment			borderAdornment;
		internal IAdornment			backAdornment;
		/// <summary>
		/// The rectangle the border is drawn around; backRect is the area the background adornment
		/// fills. LayoutInto sets both.
		/// </summary>
		internal Rectangle			drawRect;
		internal Rectangle			backRect;
		/// <summary>
		/// Top-left corner of the area left over after all bars took their space in the last
		/// layout.
		/// </summary>
		internal Point					layoutLocation;
		internal ViewFlags		frameState;
		/// <summary>
		/// The area left for the client's own content. A NoVisible layout replaces it completely,
		/// while a visible layout only resizes it.
		/// </summary>
		internal Rectangle			mainRect;

		/// <summary>
		/// While this is non-zero, LayoutInto returns at once without changing any state.
		/// </summary>
		private int					ignoreLayout;
		/// <summary>
		/// A title whose Border flag, and on reset also its BarBottom flag, is cleared before the
		/// border and bars paint. It is set through SetTitle and dropped again by ResetTitle(true).
		/// </summary>
		private Title				renderTitleVeto;

		protected abstract System.Collections.IEnumerable Bars { get; }
		protected abstract Rectangle ClientRectangle { get; }
		public abstract void AddBar(IBar bar, bool known, bool disabled);
		public abstract void BarChanged(IBar bar);

		internal void DisposeAdornments()
		{
			// The counter is raised but not lowered here, so layouts stay suppressed from now on
			// unless IgnoreLayout is reset.
			this.ignoreLayout++;

			if ( this.borderAdornment != null )
			{
				this.borderAdornment.Dispose();
				this.borderAdornment = null;
			}
			if ( this.backAdornment != null )
			{
				this.backAdornment.Dispose();
				this.backAdornment = null;
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
		public IAdornment Adornment
		{
			set
			{
				this.borderAdornment = value;
				if ( this.borderAdornment != null )
				{
					this.borderAdornment.Host = this.host;
				}
				this.UpdateFullBorderFlag(this.borderAdornment);

				// A new border changes the full-border flag and the space the bars get, so the
				// host is asked to lay out again.
				this.host.RecalcLayout(true);
			}
			get
			{
				return this.borderAdornment;
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
		public IAdornment BackAdornment
		{
			set
			{
				this.backAdornment = value;
				if ( this.backAdornment != null )
				{
					// The background adornment is fitted to the rectangles from the last layout
					// right away, without a new layout pass.
					this.backAdornment.RecalcLayout(AdornmentItem.Background, ref this.drawRect, ref this.backRect, 0);
				}
			}
			get
			{
				return this.backAdornment;
			}
		}

		IFrameAmbient IFrame.Ambient
		{
			get
			{
				return this.client;
			}
		}

		bool IFrame.FullBorder
		{
			get
			{
				return ((this.frameState & ViewFlags.Top) != 0);
			}
		}

		public int IgnoreLayout
		{
			get
			{
				return this.ignoreLayout;
			}
			set
			{
				this.ignoreLayout = value;
			}
		}

		public IAdornment GetAdornmentInfo(ref AdornmentInfo info)
		{
			this.client.GetAdornmentInfo(ref info);
			return this.borderAdornment;
		}

		/// <summary>
		/// Recalcs layout within the current client rectangle.
		/// </summary>
		public void RecalcLayout(IGraphicsEx gx, LayoutFlag flags)
		{
			Rectangle client = this.ClientRectangle;
			LayoutInto(gx, flags, ref client);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public void LayoutInto(IGraphicsEx graphics, LayoutFlag layoutFlags, ref Rectangle clientRectangle)
		{
			if ( this.ignoreLayout != 0 )
			{
				return;
			}

			IAdornment borderAdornment = this.borderAdornment;
			if ( (this.frameState & ViewFlags.Right) == 0 )
			{
				// layouts are disabled
				if ( (layoutFlags & LayoutFlag.FullLayout) != 0 )
				{
					// postpone until layouts are enabled again
					this.frameState |= ViewFlags.Bottom;
				}
				return;
			}

			// An empty client area has nothing to lay out. The Bottom flag is left as it is, so a
			// postponed full layout stays pending.
			if ( clientRectangle.Width == 0 || clientRectangle.Height == 0 )
			{
				return;
			}

			// BuiltinBorder substitutes a fresh default border for this pass only, while the field
			// keeps the original adornment. A full layout is forced because the border's insets
			// change.
			if ( (layoutFlags & LayoutFlag.BuiltinBorder) != 0 )
			{
				// we're in non-printable adornment that must be replaced with standard border
				borderAdornment = this.CreateDefaultBorder();
				layoutFlags |= LayoutFlag.FullLayout;
			}

			// A pending Bottom flag turns this pass into a full one; the full-border flag is then
			// re-derived from the border actually in use.
			if ( (layoutFlags & LayoutFlag.FullLayout) != 0 || (this.frameState & ViewFlags.Bottom) != 0 )
			{
				// discard the previous layout
				this.frameState &= ~ViewFlags.Bottom;
				this.UpdateFullBorderFlag(borderAdornment);
			}

			RECT prev = this.DockMargins;

			bool renderDocked;

			this.ComputeDockMargins();
			// full records whether the adornment itself wants the full border. renderDocked starts
			// from that value and later also becomes true when a bar takes the border.
			var full = renderDocked = ((this.frameState & ViewFlags.Left) != 0);

			this.drawRect = clientRectangle;
			this.backRect = clientRectangle;
			// The border shrinks clientRectangle in place to its inner area, so the bars are laid
			// out inside the border; the background rectangle is adjusted with it.
			if ( borderAdornment != null )
			{
				// calculate the inner rectangle based on the total rect
				borderAdornment.RecalcLayout(AdornmentItem.Border, ref clientRectangle, ref this.backRect, 0);
			}

			// All bars share this one object: each bar takes its space from m_rect, and afterwards
			// m_rect holds what is left for the client.
			BarLayoutEventArgs layoutInfo = new BarLayoutEventArgs(borderAdornment, this.host, ref clientRectangle, graphics, layoutFlags);
			layoutInfo.m_rectBack = this.backRect;

			if ( renderDocked )
			{
				layoutInfo.m_bFixDraw = false;
			}

			// PreLayout reaches the client only when the docked gaps changed since the previous
			// layout.
			if ( !this.DockMargins.Equals(prev) )
			{
				this.client.LayoutClient(layoutInfo, LayoutClientState.PreLayout);
			}

			PaintBar paint = 0;
			// Print takes precedence over PrintLike. When either is set, only bars whose PaintTest
			// accepts that mode take part.
			if (( layoutFlags & (LayoutFlag.PrintLike | LayoutFlag.Print)) != 0)
			{	
				if ( (layoutFlags & LayoutFlag.Print) != 0)
				{
					paint |= PaintBar.Print;
				}
				else
				{
					paint |= PaintBar.PrintLike;
				}
			}

			// Now layout real controls.
			foreach (var coB in this.Bars)
			{
				var bar = coB as IBar;
				if (bar == null || !bar.Visible)
				{
					continue;
				}

				if (paint == 0 || bar.PaintTest(paint))
				{
					bar.RecalcLayout(layoutInfo);

					// Only the first bar that reports m_bCalcDraw as false takes the border. Its
					// m_rectDraw becomes the border rectangle, and later bars no longer change it.
					if (!renderDocked && !layoutInfo.m_bCalcDraw)
					{
						// the bar takes the border - use its drawing rectangle
						renderDocked = true;
						this.drawRect = layoutInfo.m_rectDraw;
					}
				}
			}

			// Only in print-like layouts where neither the adornment nor a bar claimed the border
			// is it fitted again, around what the bars left, with mode 1 instead of 0.
			if ((layoutFlags & LayoutFlag.PrintLike) != 0 && !full && !renderDocked)
			{
				// no bar took the border - recalc the border around the remaining rectangle
				var clientRect = layoutInfo.m_rect;
				this.drawRect = layoutInfo.m_rect;
				if ( borderAdornment != null )
				{
					// calculate the inner rectangle based on the total rect
					borderAdornment.RecalcLayout(AdornmentItem.Border, ref layoutInfo.m_rect, ref clientRect, 1);
				}
			}

			// DrawBorder and PaintBars read this bit later to decide how the border is drawn.
			if ( renderDocked )
			{
				// we need a border
				this.frameState |= ViewFlags.Top;
			}
			else
			{
				this.frameState &= ~ViewFlags.Top;
			}

			// update the background area
			this.backRect = layoutInfo.m_rectBack;
			if ( this.backAdornment != null )
			{
				this.backAdornment.RecalcLayout(AdornmentItem.Background, ref this.drawRect, ref this.backRect, 0);
			}

			this.layoutLocation = layoutInfo.m_rect.Location;

			// A NoVisible layout stores the whole main rectangle for a following paint without
			// invalidating. A visible layout applies the result, invalidates the client and keeps
			// mainRect's position, updating only its size.
			if ((layoutFlags & LayoutFlag.NoVisible) != 0)
			{
				// not visible - keep the layout for painting
				this.client.LayoutClient(layoutInfo, LayoutClientState.LayoutPaint);
				this.mainRect = layoutInfo.m_rect;
			}
			else
			{
				// visible - apply the layout
				this.client.LayoutClient(layoutInfo, LayoutClientState.Layout);
				this.client.Invalidate();
				this.mainRect.Size = layoutInfo.m_rect.Size;
			}
		}
		
		/// <summary>
		/// Bars are written as a sequence of records, each made of "_Pos"=1, "_ID" and "_Contents",
		/// and the sequence ends with "_Pos"=0. The two adornments follow and are read or written
		/// by the same calls in both directions.
		/// </summary>
		void IPersistable.Serialize(bool save, IPersistBase reader )
		{
			// first handle bars
			var checkBarPos = (short)1;
			if ( save )
			{
				foreach (var coB in this.Bars)
				{
					var bar = coB as IBar;
					if (bar == null)
					{
						continue;
					}
					
					reader.Serialize("_Pos", ref checkBarPos, 0);
					int id;
					// Only bars flagged FrameKnown keep their id. Other bars are stored as -1 and
					// are read back into a plain BarControl.
					if ((bar.Flags & BarFlags.FrameKnown) != 0)
					{
						id = bar.BarId;
					}
					else
					{
						id = -1;
					}
					reader.Serialize("_ID", ref id, 0);
					reader.Serialize("_Contents", bar, "DockableBar", ObjFlags.NoCode);
				}
				checkBarPos = 0;
				reader.Serialize("_Pos", ref checkBarPos, 0);
			}
			else
			{
				int id = 0;
				// Loading reads records until a "_Pos" of 0. Each restored bar goes through
				// AddBar, so it is placed by level and attached like a newly added bar.
				while ( true)
				{
					reader.Serialize("_Pos", ref checkBarPos, 0);
					if ( checkBarPos == 0 )
					{
						break;
					}

					reader.Serialize("_ID", ref id, 0);
					IBar bar;
					bool known;
					if ( id != -1 )
					{
						bar = this.client.CreateKnownBar(id);
						known = true;
					}
					else
					{
						bar = new BarControl(); // dummy
						known = false;
					}
					// The bar that gets added is whatever object the reader returns, cast to IBar,
					// not necessarily the prepared instance.
					bar = reader.Serialize("_Contents", bar, "DockableBar", ObjFlags.NoCode) as IBar;
					this.AddBar(bar, known, false);
				}
			}

			// adornment
			this.borderAdornment = reader.Serialize("_Adornment", this.borderAdornment, null, ObjFlags.NoCode | ObjFlags.External) as IAdornment;

			// back adornment
			this.backAdornment = reader.Serialize("_AdornmentBack", this.backAdornment, null, ObjFlags.NoCode | ObjFlags.External) as IAdornment;

			// After loading, the border is attached to this frame's host and the full-border flag
			// is re-derived from it.
			if (!save)
			{
				if (this.borderAdornment != null )
				{
					this.borderAdornment.Host = host;
				}
				this.UpdateFullBorderFlag(this.borderAdornment);
			}
		}

		internal IAdornment CreateDefaultBorder()
		{
			IAdornment defaultBorder = new DefaultBorder();
			defaultBorder.Host = this.host;
			return defaultBorder;
		}

		/// <summary>
		/// ResetTitle(true) clears both title flags and drops the title, so later paints skip it;
		/// false clears only Border and keeps the title. renderTitleVeto must be non-null, and the
		/// callers here check that first.
		/// </summary>
		internal void ResetTitle(bool enable)
		{
			if (enable)
			{
				this.renderTitleVeto.titleFlags &= ~(TitleFlag.BarBottom | TitleFlag.Border);
				this.renderTitleVeto = null;
			}
			else
			{
				this.renderTitleVeto.titleFlags &= ~TitleFlag.Border;
			}
		}

		internal PaintBar DrawBorder(IGraphicsEx gx, ref Rectangle rectDraw, PaintBar paintTest)
		{
			// Draws the border only when no full border is in effect (Top is clear) and an
			// adornment exists. paintTest is returned unchanged.
			if ((this.frameState & ViewFlags.Top) == 0 && this.borderAdornment != null)
			{
				var paintInfo = new PaintInfo { gx = gx };
				this.GetAdornmentInfo(ref paintInfo.adornmentInfo);
				if (this.renderTitleVeto != null)
				{
					this.ResetTitle(true);
				}

				this.borderAdornment.Draw(
					AdornmentItem.Border,
					gx,
					ref rectDraw, 
					ref paintInfo.adornmentInfo, 
					ref paintInfo
				);
			}
			return paintTest;
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public PaintBar PaintBars(IGraphicsEx gx, ref Rectangle rectDraw, PaintBar paintTest)
		{
			var paintInfo = new PaintInfo { gx = gx, rMain = this.mainRect };
			PaintBar paintTestBar;

			var renderDocked = ((this.frameState & ViewFlags.Left) != 0);
			var adornment = this.borderAdornment;

			// When printing without an explicit Border request, a non-printable adornment is
			// swapped for a default border treated as full. This matches the BuiltinBorder layout
			// set up by PreparePaintLayout.
			if ((paintTest & PaintBar.Border) == 0 && (paintTest & (PaintBar.PrintLike | PaintBar.Print)) != 0 && adornment != null && (adornment.Flags & AdornmentFlags.Printable) == 0) {
				adornment = this.CreateDefaultBorder();
				renderDocked = true;
			}

			if ((paintTest & PaintBar.Background) != 0)
			{
				paintTest |= PaintBar.FullBackground;
			}
			// This is the value returned to the caller; it loses Border once the background has
			// been handled here.
			var paintTestOriginal = paintTest;

			paintInfo.adornment = adornment;

			this.client.GetAdornmentInfo(ref paintInfo.adornmentInfo);
			if ((paintTest & PaintBar.ClientImage) != 0)
			{
				// ClientImage forces white as the external color.
				paintInfo.adornmentInfo.clrExternal = Color.White;
			}

			var colorBack = paintInfo.adornmentInfo.clrBack;
			var adornmentBack = paintInfo.adornmentInfo.adornmentBack;

			// background

			if ((paintTest & PaintBar.Background) != 0)
			{
				paintTestOriginal &= ~PaintBar.Border;
				paintTestBar = paintTest | PaintBar.UseBorder;

				if (this.renderTitleVeto != null)
				{
					this.ResetTitle(true);
				}

				if (adornment == null)
				{
					// no border
					RenderUtils.FillAdornedBackground(ref paintInfo, ref this.backRect, this.backAdornment, colorBack);
				}
				else
				{
					// Only a full border gets a background fill and a bar background pass here.
					// With a non-full border, nothing is filled in this step.
					if (renderDocked)
					{
						// full border
						paintInfo.adornmentInfo.rBack = rectDraw;
						var backgroundArea = rectDraw;

						// The border's inner area is computed with mode 1 into rBack, so the bars
						// paint their backgrounds inside the border; in this pass they get
						// FullBorder without UseBorder.
						adornment.RecalcLayout(AdornmentItem.Border, ref backgroundArea, ref paintInfo.adornmentInfo.rBack, 1);

						// draw background
						RenderUtils.FillAdornedBackground(ref paintInfo, ref this.backRect, this.backAdornment, colorBack);

						paintTestBar |= PaintBar.FullBorder;
						paintTestBar &= ~PaintBar.UseBorder;

						// let the bars paint their background
						foreach (var coB in this.Bars)
						{
							var bar = coB as IBar;
							if (bar == null || !bar.Visible)
							{
								continue;
							}

							if ((paintTest & (PaintBar.PrintLike | PaintBar.Print)) == 0 || bar.PaintTest(paintTest))
							{
								bar.Paint(paintTestBar, ref paintInfo);
							}
						}
					}
				}
			}


			// border
			if ((this.frameState & ViewFlags.Top) != 0 || (paintTest & PaintBar.Dispatch) != 0)
			{
				// The border is drawn when the last layout gave a full border, or when the caller
				// set Dispatch, as PaintClientArea always does. With a full border, the client's
				// background adornment is restored and bNoBack is set, since the step above
				// already filled the background in that case.
				paintInfo.adornmentInfo.clrBack = colorBack;
				paintInfo.adornmentInfo.bNoBack = renderDocked;
				if (renderDocked)
				{
					paintInfo.adornmentInfo.adornmentBack = adornmentBack;
				}
				paintInfo.adornmentInfo.toolBorder = ToolBorder.None;

				// rectDraw starts as the layout's border rectangle and, after Draw, holds whatever
				// the adornment returns in it; the bars paint into that.
				rectDraw = this.drawRect;
				if (adornment != null)
				{
					adornment.Draw(AdornmentItem.Border, paintInfo.gx, ref rectDraw, ref paintInfo.adornmentInfo, ref paintInfo);
				}
			}

			if ( this.renderTitleVeto != null )
			{
				this.ResetTitle(false);
			}

			// second trip - render real bars (now we know the background)
			paintTestBar = paintTest | PaintBar.UseBorder | PaintBar.Border;
			// In the second pass every bar gets UseBorder and Border, plus FullBorder when the
			// border goes around the whole frame.
			if (renderDocked)
			{
				paintTestBar |= PaintBar.FullBorder;
			}

			paintInfo.r = rectDraw;

			foreach (var coB in this.Bars)
			{
				var bar = coB as IBar;
				if (bar == null || !bar.Visible)
				{
					continue;
				}

				if ((paintTest & (PaintBar.PrintLike | PaintBar.Print)) == 0 || bar.PaintTest(paintTest))
				{
					bar.Paint(paintTestBar, ref paintInfo);
				}
			}

			// On return rectDraw holds the main rectangle, the area left for the client's content.
			rectDraw = this.mainRect;
			return paintTestOriginal;
		}

		protected void ComputeDockMargins()
		{
			// calc docked space
			this.DockMargins.left = this.DockMargins.top = 
				this.DockMargins.right = this.DockMargins.bottom = 0;
			// Each side keeps the gap of the last visible bar docked there, not a sum of gaps.
			// Bars with any Float bit, or docked anywhere other than the four sides, are ignored.
			foreach (var coB in this.Bars)
			{
				var bar = coB as IBar;
				if (bar == null || !bar.Visible)
				{
					continue;
				}

				var docked = bar.Docked;

				// floating bars do not take dock space
				if ((docked & Docked.Float) != 0)
					continue;

				var gap = bar.BarEvent(BarEvent.GetGap, null);

				switch (docked)
				{
					default:
						// bar does not reduce the free area
						continue;
					case Docked.Left:
						this.DockMargins.left = gap; break;
					case Docked.Top:
						this.DockMargins.top = gap; break;
					case Docked.Right:
						this.DockMargins.right = gap; break;
					case Docked.Bottom:
						this.DockMargins.bottom = gap; break;
				}
			}
		}

		protected void UpdateFullBorderFlag(IAdornment borderAdornment)
		{
			if (borderAdornment != null && (borderAdornment.Flags & AdornmentFlags.FullBorder) != 0)
			{
				this.frameState |= ViewFlags.Left;
			}
			else
			{
				this.frameState &= ~ViewFlags.Left;
			}
		}

		protected int FindInsertIndex(IBar bar)
		{
			// Level 0 means no preferred order, so -1 is returned and the bar is appended.
			var level = bar.BarEvent(BarEvent.Level, null);
			if (level == 0)
			{
				return -1;
			}

			int position = 0;
			// Returns the index of the first child with a higher level, so a bar goes after others
			// of equal level: with levels 1, 1, 3, a new level-2 bar gets index 2. The scan stops
			// at the first child that is not a bar.
			foreach (var other in this.Bars)
			{
				var barOther = other as IBar;
				if (barOther == null)
				{
					break;
				}
				if (barOther.BarEvent(BarEvent.Level, null) > level)
				{
					return position;
				}
				position++;
			}
			return position; // very last position
		}

		/// <summary>
		/// Lays out for painting, paints, then lays out again with the post flags. After rendering,
		/// the stored layout is therefore recomputed for the frame's own client rectangle without
		/// invalidating.
		/// </summary>
		public void PaintWithLayout(IGraphicsEx gx, ref Rectangle clientRectangle, PaintBar paint)
		{
			LayoutFlag layoutFlag, paintLayotFlag;
			this.PreparePaintLayout(gx, ref clientRectangle, paint, out layoutFlag, out paintLayotFlag);
			this.PaintClientArea(gx, ref clientRectangle, paint, layoutFlag);
			this.RecalcLayoutOnly(gx, paintLayotFlag);
		}

		public void PreparePaintLayout(IGraphicsEx gx, ref Rectangle rectFrame, PaintBar paint, out LayoutFlag layoutFlags, out LayoutFlag layoutFlagsPost)
		{
			// mods for metafile and the like

			layoutFlags = LayoutFlag.LayoutPaint;
			layoutFlagsPost = LayoutFlag.NoVisible;


			if ((paint & PaintBar.Print) != 0)
			{
				layoutFlags |= LayoutFlag.Print;
			}
			else if ((paint & PaintBar.PrintLike) != 0)
			{
				layoutFlags |= LayoutFlag.PrintLike;
			}

			if ((paint & PaintBar.Border) == 0 && (paint & (PaintBar.PrintLike | PaintBar.Print)) != 0)
			{
				// a non-printable adornment is replaced with the built-in border
				if (this.borderAdornment != null && (this.borderAdornment.Flags & AdornmentFlags.Printable) == 0)
				{
					layoutFlags |= LayoutFlag.BuiltinBorder;
				}
				// FullLayout in the post flags makes the relayout after painting re-derive the
				// full-border flag from the real adornment rather than the substituted one.
				layoutFlagsPost |= LayoutFlag.FullLayout;
			}

			Rectangle clientRectangle = rectFrame;
			this.LayoutInto(gx, layoutFlags, ref clientRectangle);

			// The client's PreLayoutPaint call receives mainRect from the layout just done, not
			// the frame rectangle.
			var layoutInfo = new BarLayoutEventArgs(this.borderAdornment, this.host, ref this.mainRect, gx, layoutFlags);
			this.client.LayoutClient(layoutInfo, LayoutClientState.PreLayoutPaint);
		}

		public void PaintClientArea(IGraphicsEx gx, ref Rectangle rectFrame, PaintBar paint, LayoutFlag layoutFlags)
		{
			var paintNormal = this.PaintBars(gx, ref rectFrame, paint | PaintBar.Normal | PaintBar.Dispatch);
			this.client.PaintClient(paintNormal, gx, ref this.mainRect);
		}

		public void RecalcLayoutOnly(IGraphicsEx gx, LayoutFlag layoutFlags)
		{
			this.RecalcLayout(gx, layoutFlags);
		}

		public Bitmap CreateBitmap(Size s)
		{
			// The bitmap is taken from the provider before the graphics objects are disposed.
			// Painting is print-like, with background, border and normal bars.
			GraphicsProvider graphicsProvider = new BitmapGraphicsProvider();
			Rectangle r = new Rectangle(0, 0, s.Width, s.Height);
			Graphics g = graphicsProvider.CreateGraphics(null, s.Width, s.Height);
			GraphicsWrapper gx = new GraphicsWrapper(g);
			this.PaintWithLayout(gx, ref r, PaintBar.PrintLike | PaintBar.Background | PaintBar.Border | PaintBar.Normal);

			Bitmap result = graphicsProvider.TakeBitmap(true);
			gx.Dispose();
			graphicsProvider.Dispose();
			return result;
		}

		public Metafile PaintToMetafile(Metafile metafile, Size s)
		{
			Graphics gdiMet = Graphics.FromImage(metafile);
			GraphicsWrapper gx = new GraphicsWrapper(gdiMet);
			Rectangle r = new Rectangle(0, 0, s.Width, s.Height);

			// Fills the metafile area, one pixel beyond the requested size, with a transparent
			// brush before painting.
			gx.FillRectangle(Brushes.Transparent, 0, 0, s.Width + 1, s.Height + 1);
			this.PaintWithLayout(gx, ref r, PaintBar.PrintLike | PaintBar.Background | PaintBar.Border | PaintBar.Normal);
			gx.Dispose();

			return metafile;
		}

		public void SetTitle(Title title)
		{
			this.renderTitleVeto = title;
		}
	}
}
