/*
 * Holds the layout and paint state of one docked bar, and paints the bar's border, background,
 * titles and client area. Setters and SetDock record pending work as bits in LayoutChanges.
 * PaintBarContent reads those bits at paint time and calls SetApproxSize or GetClientMargins
 * before it works out any rectangle. It then narrows a working rectangle in stages and hands what
 * is left to the client's PaintClient: first the drawing-area margins and padding along the
 * length, then the cross-wise insets and the screen gap. Finally it removes the bar's own strip
 * from pi.r so the next bar paints in the remaining space. UpdatePaintFlags keeps the derived
 * CompactPaint bit in step with BorderStyle, Compact and DrawingArea.
 */
namespace SysaVo.ChartFX.Lite {
	using System;
	using System.Drawing;
	using SysaVo.ChartFX.Lite.Base;


	#region BarLayout
	internal partial struct BarLayout {
		public Docked Dock;
		public ToolBorder BorderStyle;
		public bool AutoSize;
		public TitleCollection Titles;
		public int ID;
		public RECT OuterMargins;
		public RECT InnerPadding;
		public Rectangle BorderBounds;
		public Rectangle FullBorderBounds;

		public Rectangle PaintArea;

		public int Spacing;
		public int Thickness;
		public IAdornment Adornment;
		public IDisplayInfo DisplayInfo;
		public BarFlags Flags;
		/// <summary>
		/// Holds ItemFlags bits used as pending-layout markers. PaintBarContent calls SetApproxSize
		/// when Hovered is set and GetClientMargins when Selected is set; Pressed is added whenever
		/// AutoSize is on.
		/// </summary>
		public ItemFlags LayoutChanges;

		/// <summary>
		/// Converted with DisplayInfo.XScrToPrn when nonzero, so a nonzero gap needs DisplayInfo to
		/// be set.
		/// </summary>
		internal int ScreenGap;
		internal Size FixedSize;
		int nSleep;

		/// <summary>
		/// Dock counts as side-docked when it has this bit; the side case changes Y and Height
		/// first, where the Top case changes X and Width.
		/// </summary>
		private const Docked SideDockBit = (Docked)0x200;

		public void ResetDefaults() {
			Dock = Docked.Top;
			// Hovered makes the first PaintBarContent call SetApproxSize.
			LayoutChanges = ItemFlags.Visible | ItemFlags.Hovered;
			BorderBounds = new Rectangle();
		}

		public void SerializeState(bool saving, IPersistBase store, ref IBarClient thisBar) {
			Dock = (Docked)store.Serialize("Docked", Dock, Docked.Top);
			BorderStyle = (ToolBorder)store.Serialize("ToolBorder", BorderStyle, ToolBorder.None);
			store.Serialize("AutoSize", ref AutoSize, true);
			if ((Flags & BarFlags.SupportTitles) != 0) {
				Titles = (TitleCollection)store.Serialize("Titles", Titles, "TitleCollection", ObjFlags.Collection);
			}
			// Passing ID as its own default means a missing entry on load leaves the current ID as
			// it is.
			store.Serialize("ID", ref ID, ID);
			// Paint flags are refreshed after a load so that the derived CompactPaint bit matches
			// the values just read.
			if (!saving)
				UpdatePaintFlags();
			// The bar client is stored without a name, after the named layout values.
			thisBar = (IBarClient)store.Serialize(null, thisBar, null, ObjFlags.NoName);
		}

#region Paint_functions
		private void PaintOneBorder(PaintBar uPaint, AdornmentItem borderItem,
			ref Rectangle r, ref PaintInfo pi, IBarClient barClient,
			bool bHasBack, bool bPaintBack, bool bBackOnly,
			ref Rectangle rBack) {

			// Uses the bar's own adornment if it has one, otherwise the adornment from the paint
			// info. The caller's adornmentBack is kept here so it can be put back after drawing.
			IAdornment useBorder = this.Adornment;
			IAdornment useBack = pi.adornmentInfo.adornmentBack;
			if (useBorder == null) {
				useBorder = pi.adornment;
			}
			if (bHasBack) {
				pi.adornmentInfo.clrBack = barClient.BackColor;

				int alpha = pi.adornmentInfo.clrBack.A;
				if ((uPaint & PaintBar.FullBorder) == 0) {
					// An opaque back color covers everything, so the host background is only
					// painted under a translucent color, and never during the FullBorder pass.
					if (bPaintBack && alpha != 255) {
					// need to call since bar did not call
						pi.adornmentInfo.host.PaintBackground(ref pi, ref rBack, BorderStyle);
					}
				}
				// For an opaque color or an External border, adornmentBack is cleared so the
				// border draw does not also lay the adornment background. It is put back once Draw
				// returns.
				if (!bBackOnly && (alpha == 255 || BorderStyle == ToolBorder.External)) {
					pi.adornmentInfo.adornmentBack = null;
				}
			}
			else {
				pi.adornmentInfo.clrBack = Color.Transparent;
				pi.adornmentInfo.bNoBack = true;
			}
			pi.adornmentInfo.bNoAdornment = (uPaint & PaintBar.Border) == 0;
			pi.adornmentInfo.toolBorder = BorderStyle;

			// The dock value is passed to the adornment through nParam.
			pi.adornmentInfo.nParam = (int)Dock;
			useBorder.Draw(borderItem, pi.gx, ref r, ref pi.adornmentInfo, ref pi);

			pi.adornmentInfo.adornmentBack = useBack;
		}

		public bool ShouldPaintForPrint(PaintBar uPaint) {
			// don't show only if flag says so
			if ((Flags & (BarFlags.DontShowInPrint | BarFlags.ShowInPrint)) == BarFlags.DontShowInPrint) {
				return false;
			}
			return true; // ok to do this!
		}

		public bool PaintBarContent(PaintBar uPaint, ref PaintInfo pi, IBarClient barClient) {
			Rectangle rTrueDraw = pi.r;
			// The frame's background pass (FullBorder) also paints the bar at its own bounds.
			if ((uPaint & (PaintBar.UseBorder | PaintBar.FullBorder)) != 0) {
				// rTrueDraw holds the caller's rectangle, but it is put back at the end only for
				// UseBorder, not for FullBorder.
				pi.r = BorderBounds;
			}

			bool bPaintBack = (uPaint & PaintBar.Background) != 0;
			// draw adornments if host did NOT previously or WAS called directly
			if (bPaintBack && (uPaint & PaintBar.Normal) == 0) {

				// draw external border
				if ((Flags & BarFlags.CompactPaint) == 0 && BorderStyle != ToolBorder.None) {

					Rectangle rBorder = pi.r;
					// On a FullBorder pass the background is painted over FullBorderBounds, while
					// the border itself still uses the current pi.r.
					Rectangle rBack = (uPaint & PaintBar.FullBorder) != 0 ? FullBorderBounds : rBorder;

					PaintOneBorder(uPaint, AdornmentItem.InternalBorder, ref rBorder, ref pi, barClient, bPaintBack, true, false, ref rBack);
					bPaintBack = false; // used!
					
				}

				if ((uPaint & PaintBar.Dispatch) == 0) {
					// Without Dispatch the call asked only for the background pass, so layout and
					// client painting are skipped.
					return true; // again - we called directly
				}

			}

			bool bDocked = (Dock & Docked.Top) != 0;
			bool bDockedSide = (Dock & SideDockBit) != 0;

			IAdornment useBorder = Adornment;
			if (useBorder == null) {
				useBorder = pi.adornment;
			}

			if ((LayoutChanges & ItemFlags.Hovered) != 0) {
				SetApproxSize(useBorder, barClient);
			}
			if ((LayoutChanges & ItemFlags.Selected) != 0) {
				GetClientMargins(barClient);
			}

			Size szOffsetStart = new Size(0, 0);
			Size szOffsetEnd = new Size(0, 0);

			// establish drawing area
			Rectangle rinnerpad = pi.r;
			// Drawing-area margins from DisplayInfo trim the rectangle only along the bar's
			// length: X/Width for the Top case, Y/Height for the side case.
			if ((Flags & BarFlags.DrawingArea) != 0 && DisplayInfo != null) {
				DisplayInfo.GetMargins(ref szOffsetStart, ref szOffsetEnd);
				if (bDocked) {
					rinnerpad.X += szOffsetStart.Width;
					rinnerpad.Width -= szOffsetStart.Width + szOffsetEnd.Width;
				}
				else if (bDockedSide) {
					rinnerpad.Y += szOffsetStart.Height;
					rinnerpad.Height -= szOffsetStart.Height + szOffsetEnd.Height;
				}
			}

			bool bCompact = ((Flags & BarFlags.CompactPaint) != 0);
			bool bOffset = bCompact || ((uPaint & PaintBar.Dispatch) != 0);

			// The offsets are reset to InnerPadding, so the drawing-area margins read above affect
			// rinnerpad only, not these offsets.
			szOffsetStart.Width = InnerPadding.left; szOffsetStart.Height = InnerPadding.top;
			szOffsetEnd.Width = InnerPadding.right;  szOffsetEnd.Height = InnerPadding.bottom;

			// Compact painting and dispatched painting also reserve OuterMargins. For example,
			// left padding 2 plus left margin 3 gives a start offset of 5.
			if (bOffset) {
				szOffsetStart.Width += OuterMargins.left; szOffsetStart.Height += OuterMargins.top;
				szOffsetEnd.Width += OuterMargins.right;  szOffsetEnd.Height += OuterMargins.bottom;
			}

			if ((Flags & BarFlags.Compact) != 0) {
				// A compact bar lets its client adjust the rectangle and the offsets itself.
				barClient.GetCompactDisplay(Dock, ref rinnerpad,
					ref szOffsetStart, ref szOffsetEnd);
			}
			else if ((Flags & BarFlags.CompactPaint) != 0) {
				// fill in the rest of the rectangle
				if (bDocked) {
					rinnerpad.X += szOffsetStart.Width;
					rinnerpad.Width -= szOffsetStart.Width + szOffsetEnd.Width;
				}
				else if (bDockedSide) {
					rinnerpad.Y += szOffsetStart.Height;
					rinnerpad.Height -= szOffsetStart.Height + szOffsetEnd.Height;
				}
			}

			bool bHostPaint = false;
			// A direct (non-dispatch) call paints the background now. For an External border the
			// fill is done here and the Background bit is cleared, so the later fill does not
			// paint it again.
			if ((uPaint & PaintBar.Dispatch) == 0) {
				if (BorderStyle != ToolBorder.External) {
					pi.adornmentInfo.host.PaintBackground(ref pi, ref pi.r, BorderStyle);
				}
				else {
					PaintBackgroundFill(barClient, ref pi, ref pi.r, true);
					uPaint &= ~PaintBar.Background;
				}
			}
			else {
				bHostPaint = true;
			}

			Rectangle temp;

			// PaintArea records the rectangle after the length-wise insets but before the
			// cross-wise ones and the screen gap, in the bar's own client coordinates also when
			// the frame paints the bar at its bounds.
			PaintArea = rinnerpad; // new size
			if ((uPaint & (PaintBar.UseBorder | PaintBar.FullBorder)) != 0) {
				PaintArea.Offset(-BorderBounds.X, -BorderBounds.Y);
			}

			// draw external border size
			if (bCompact) {
				if (bDocked) {
					rinnerpad.Y += szOffsetStart.Height;
					rinnerpad.Height -= szOffsetStart.Height + szOffsetEnd.Height;
				}
				else if (bDockedSide) {
					rinnerpad.X += szOffsetStart.Width;
					rinnerpad.Width -= szOffsetStart.Width + szOffsetEnd.Width;
				}
				InnerPadding.InflateRectangle(ref rinnerpad);
			}

			// resize
			int startOffset;
			if (ScreenGap != 0) {
				int endOffset = DisplayInfo.XScrToPrn(ScreenGap);
				// Example: endOffset 6 takes 6 off the cross size. A non-compact bar shifts by 3,
				// splitting the gap. A compact bar shifts by the whole 6 only when docked Top or
				// Left, so all of the gap sits on the side facing the bar's edge.
				startOffset = bCompact ? endOffset : endOffset / 2;
				if (bDocked) {
					rinnerpad.Height -= endOffset;
					if (!bCompact || Dock == Docked.Top) {
						rinnerpad.Y	+= startOffset;
					}	
				}
				else if (bDockedSide) {
					rinnerpad.Width -= endOffset;
					if (!bCompact || Dock == Docked.Left) {
						rinnerpad.X	+= startOffset;
					}
				}
		
			}

			if (useBorder != null) {
				if (bOffset && BorderStyle != ToolBorder.None) {
					AdornmentItem item;
					bool borderBack = bPaintBack;
					Rectangle rect = rinnerpad;
					// Compact bars grow back out by OuterMargins and draw a rect border with
					// background. Non-compact bars draw at the full pi.r and then restore the
					// saved rectangle shrunk by OuterMargins.
					if (bCompact) {
						OuterMargins.InflateRectangle(ref rinnerpad);
						item = AdornmentItem.InternalRectBorder;
						borderBack = true;
					}
					else {
						rinnerpad = pi.r;
						item = AdornmentItem.InternalBorder;
					}
					PaintOneBorder(uPaint, item, ref rinnerpad, ref pi, barClient, borderBack, bHostPaint, false, ref rinnerpad);

					if (!bCompact) {
						rinnerpad = rect;
						OuterMargins.DeflateRectangle(ref rinnerpad, bDockedSide, bDocked);
					}
					bPaintBack = false; // used!
					// Clearing Background here stops the fill below from painting the background a
					// second time.
					uPaint &= ~PaintBar.Background;
				}
			}

			// BarFlags.PaintBackground set means no fill is done here.
			if (bPaintBack && (Flags & BarFlags.PaintBackground) == 0) {
				PaintBackgroundFill(barClient, ref pi, ref rinnerpad, bHostPaint);
				uPaint &= ~PaintBar.Background;
			}

			// draw contents
			bool bReturn;
			if ((uPaint & PaintBar.Normal) != 0) {
				Graphics gx = null;
				Region oldRgn = null, newRgn = null;
				// During dispatch, client drawing is clipped to pi.r. Both the old and the new
				// region are disposed once the clip is restored.
				if ((uPaint & PaintBar.Dispatch) != 0) {
					gx = pi.gx.Graphics;
					if (gx != null) {
						oldRgn = pi.gx.Clip;
						newRgn = new Region(pi.r);
						pi.gx.Clip = newRgn;
					}
				}

				if (Titles != null) {
					barClient.BarEvent(BarEvent.PrepareGraphics, pi.gx);

					temp = rinnerpad;
					InnerPadding.DeflateRectangle(ref temp);
					// SplitRectangle divides the space between rinnerpad and its padded inner part
					// for the titles; the client then gets only the inner part.
					Rectangle[]	r12 = RenderUtils.SplitRectangle(ref rinnerpad, ref temp, 0);
					Titles.DrawTitles(null, pi.gx, r12);
					rinnerpad = temp;
				}
	
				pi.rClient = rinnerpad;
				bReturn = barClient.PaintClient(uPaint, ref pi);

				if (newRgn != null) {
					pi.gx.Clip = oldRgn;
					if (oldRgn != null) {
						oldRgn.Dispose();
					}
					newRgn.Dispose();
				}
			}
			else {
				bReturn = true; //success
			}

			if ((uPaint & PaintBar.UseBorder) != 0) {
				pi.r = rTrueDraw;
			}

			// blend out our region
			if ((Dock & TopBottomMask) != 0) {
				int nTall = BorderBounds.Height;
				if (Dock == Docked.Top) {
					pi.r.Y += nTall;
				}
				pi.r.Height -= nTall;
			}
			else if ((Dock & LeftRightMask) != 0) {
				int nWide = BorderBounds.Width;
				if (Dock == Docked.Left) {
					pi.r.X += nWide;
				}
				pi.r.Width -= nWide;
			}

			return bReturn;
		}
#endregion

#region Utilities

		internal void PaintBackgroundFill(IBarClient barClient, ref PaintInfo pi, ref Rectangle rinnerpad, bool bPaintBack) {
			Color clrBack = barClient.BackColor;
			// With a translucent back color the host background is painted first, over all of
			// pi.r, when bPaintBack allows it; the fill then goes over rinnerpad.
			if (clrBack.A != 255) { // need to call since bar did not call
				if (bPaintBack) {
					IAdornmentHost ah = pi.adornmentInfo.host;
					if (ah != null) {
						ah.PaintBackground(ref pi, ref pi.r, BorderStyle);
					}
				}
			}

			RenderUtils.FillAdornedBackground(ref pi, ref rinnerpad, pi.adornmentBack, clrBack);
		}

		/// <summary>
		/// Sums all four insets per axis. For example, margins left 3 and right 2 with padding left
		/// 1 and right 4 give a width of 10.
		/// </summary>
		internal Size GetTotalInset() {
			return new Size(
				OuterMargins.left 	+ 	OuterMargins.right 	+ 	InnerPadding.left 	+ 	InnerPadding.right,
				OuterMargins.top 		+	OuterMargins.bottom 	+ 	InnerPadding.top 		+ 	InnerPadding.bottom);
		}

		#endregion

#region For the container

		public bool HandleSetProperty(SetPropFlag setFlags, IBarClient bar) {
			if ((setFlags & SetPropFlag.Margins) != 0) {
				// Selected makes the next paint call GetClientMargins. The method always returns
				// false.
				LayoutChanges |= ItemFlags.Selected;
				if (AutoSize) {
					LayoutChanges |= ItemFlags.Pressed;
				}
				bar.BarEvent(BarEvent.ChangeClient, true);
			}
			return false;
		}
		
		/// <summary>
		/// When bInflate is true the rectangle is shrunk by OuterMargins as well as by
		/// InnerPadding.
		/// </summary>
		public void DeflateBounds(ref Rectangle currRect, bool bInflate) {
			if (bInflate) {
				OuterMargins.DeflateRectangle(ref currRect);
			}
			InnerPadding.DeflateRectangle(ref currRect);
		}

		public void SetDock(Docked dock) {
			Dock = dock;
			// A dock change marks every layout step as pending, because the axes used by every
			// inset calculation depend on Dock.
			LayoutChanges |= ItemFlags.Visible | ItemFlags.Selected | ItemFlags.Hovered;
			if (AutoSize) {
				LayoutChanges |= ItemFlags.Pressed;
			}
		}

		public bool IsCompact {
			get { return (Flags & BarFlags.Compact) != 0; }
			set {
				if (value) {
					Flags |= BarFlags.Compact;
				}
				else {
					Flags &= ~BarFlags.Compact;
				}
				UpdatePaintFlags();
			}
		}

		public ToolBorder Border {
			get { return BorderStyle; }
			set { BorderStyle = value; UpdatePaintFlags(); }
		}

		public bool DrawingAreaEnabled {
			get { return (Flags & BarFlags.DrawingArea) != 0; }
			set {
				if (value) {
					Flags |= BarFlags.DrawingArea;
				}
				else {
					Flags &= ~BarFlags.DrawingArea;
				}
				UpdatePaintFlags();
			}
		}

#endregion

		private void UpdatePaintFlags() {
			// CompactPaint is derived: it is on when Compact or DrawingArea is set and the border
			// is not External. For example, a Compact bar with an External border paints
			// non-compact.
			if (BorderStyle != ToolBorder.External && (Flags & (BarFlags.Compact | BarFlags.DrawingArea)) != 0) {
				Flags |= BarFlags.CompactPaint;
			}
			else {
				Flags &= ~BarFlags.CompactPaint;
			}
			LayoutChanges |= ItemFlags.Hovered;
			if (AutoSize) {
				LayoutChanges |= ItemFlags.Pressed;
			}
		}

		public static Docked TopBottomMask = ConvertHelper.DefaultDock;
		public static Docked LeftRightMask = ConvertHelper.FloatDock;
		public static Docked StartMask = ConvertHelper.ExcludedDock;
		public static Docked EndMask = ConvertHelper.HiddenDock;
	}
#endregion
}
