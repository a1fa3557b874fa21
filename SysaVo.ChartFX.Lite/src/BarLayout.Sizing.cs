namespace SysaVo.ChartFX.Lite {
	using System;
	using System.Drawing;
	using SysaVo.ChartFX.Lite.Base;

	internal partial struct BarLayout {
		/// <summary>
		/// Gap between a bordered bar's edge and its client, in screen pixels.
		/// </summary>
		private const int BorderPadding = 2;

		/// <summary>
		/// Lays the bar out against its docked side of the frame's free rectangle and takes its
		/// thickness from it; the bar runs the full length of that side. The bar's rectangle is
		/// returned in m_rectLastBar and m_rectLastBarClient. Returns true when its size changed.
		/// </summary>
		internal bool RecalcDockedLayout(IBarClient barClient, BarLayoutEventArgs args, Size oldSize) {
			Rectangle area = args.m_rect;
			bool side = (Dock & SideDockBit) != 0;
			if (side) {
				BorderBounds.Height = area.Height;
			}
			else {
				BorderBounds.Width = area.Width;
			}
			if ((LayoutChanges & ItemFlags.Selected) != 0) {
				GetClientMargins(barClient);
			}
			if ((LayoutChanges & (ItemFlags.Hovered | ItemFlags.Pressed)) != 0) {
				SetApproxSize(Adornment != null ? Adornment : args.m_adornment, barClient);
			}

			Rectangle bar;
			int thickness;
			switch (Dock) {
				case Docked.Left:
					thickness = Math.Min(BorderBounds.Width, area.Width);
					bar = new Rectangle(area.X, area.Y, thickness, area.Height);
					area.X += thickness;
					area.Width -= thickness;
					break;
				case Docked.Right:
					thickness = Math.Min(BorderBounds.Width, area.Width);
					bar = new Rectangle(area.Right - thickness, area.Y, thickness, area.Height);
					area.Width -= thickness;
					break;
				case Docked.Bottom:
					thickness = Math.Min(BorderBounds.Height, area.Height);
					bar = new Rectangle(area.X, area.Bottom - thickness, area.Width, thickness);
					area.Height -= thickness;
					break;
				default:
					thickness = Math.Min(BorderBounds.Height, area.Height);
					bar = new Rectangle(area.X, area.Y, area.Width, thickness);
					area.Y += thickness;
					area.Height -= thickness;
					break;
			}
			BorderBounds = FullBorderBounds = bar;
			args.m_rect = area;
			args.m_rectLastBar = args.m_rectLastBarClient = bar;
			LayoutChanges &= ~ItemFlags.Visible;
			return bar.Size != oldSize;
		}

		/// <summary>
		/// Works out the bar's thickness across its side: a user-set size when AutoSize is off,
		/// else the thickness the client answers to the dock change (a toolbar's buttons), else
		/// the client's best size for the room along the side. The client's insets, and for a
		/// best size the screen gap, are added.
		/// </summary>
		private void SetApproxSize(IAdornment useBorder, IBarClient barClient) {
			bool side = (Dock & SideDockBit) != 0;
			Size inset = GetTotalInset();
			int userSize = side ? Spacing : Thickness;
			int fixedSize = barClient.BarEvent(BarEvent.ChangeDock, Dock);
			int thickness;
			if (!AutoSize && userSize != 0) {
				thickness = userSize;
			}
			else if (fixedSize != 0) {
				thickness = (DisplayInfo != null ? DisplayInfo.XScrToPrn(fixedSize) : fixedSize) + (side ? inset.Width : inset.Height);
			}
			else {
				BarBestSize best = new BarBestSize();
				best.nDockPos = best.nCurrDockPos = Dock;
				best.sizeAvail = new Size(Math.Max(BorderBounds.Width - inset.Width, 0), Math.Max(BorderBounds.Height - inset.Height, 0));
				barClient.BarEvent(BarEvent.BestSize, best);
				thickness = side ? best.size.Width + inset.Width : best.size.Height + inset.Height;
				// Painting keeps the screen gap free across the bar.
				if (ScreenGap != 0) {
					thickness += DisplayInfo != null ? DisplayInfo.XScrToPrn(ScreenGap) : ScreenGap;
				}
			}
			if (side) {
				BorderBounds.Width = thickness;
			}
			else {
				BorderBounds.Height = thickness;
			}
			LayoutChanges &= ~(ItemFlags.Hovered | ItemFlags.Pressed);
		}

		/// <summary>
		/// A bordered bar keeps a small padding between its edge and its client; a bar without
		/// border gives the client all of its room.
		/// </summary>
		private void GetClientMargins(IBarClient barClient) {
			int padding = 0;
			if (BorderStyle != ToolBorder.None) {
				padding = DisplayInfo != null ? DisplayInfo.XScrToPrn(BorderPadding) : BorderPadding;
			}
			InnerPadding = new RECT(padding, padding, padding, padding);
			LayoutChanges &= ~ItemFlags.Selected;
		}
	}
}
