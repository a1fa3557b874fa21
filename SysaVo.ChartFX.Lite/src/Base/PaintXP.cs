/*
 * Paints command-bar and menu items in a flat highlighted style: backgrounds, check boxes,
 * selector arrows, images from a horizontal image strip, and text. Colors come from SyncSystem,
 * which blends the system highlight over white into static brushes and, for menus, fills the
 * static menus paint set; the paint paths call it lazily while those are still null. Images go
 * through DrawNiceImage, which caches per-variant ImageAttributes and derived silhouette bitmaps
 * until SyncSystem or SetImage discards them. OnMeasureItem and OnDrawItem route owner-draw menu
 * events into the same Paint routine.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Lite.Base
{
	// ---- base classes for visual styling 

	public sealed class PaintXP : ICommandPaint, IUIPaint, IDisposable
	{
		/// <summary>
		/// Extra pixel added to regionImageX when placing a non-combo image inside its cell.
		/// </summary>
		const int OVERLAP = 1;

		// offsets
		const int regionCheck = 11;
		/// <summary>
		/// Cell geometry in pixels; regionGapX, the width of a list item's image gutter, is set to
		/// two more than regionFullX in the constructor and in SetImage.
		/// </summary>
		int regionImageX = 2;
		int regionImageY = 4;
		int regionFullX = 22;
		int regionFullY = 22;
		int regionGapX;
		int imageWidth;
		int imageHeight;
		/// <summary>
		/// Derived copies of imageUser, built on first use by DrawNiceImage and dropped by
		/// DisposeImages; imagePrivateHilite may be the same object as imagePrivate.
		/// </summary>
		Bitmap	imagePrivate;
		Bitmap	imagePrivateShadow;
		Bitmap	imagePrivateHilite;
		Image	imageUser;		// may be null
		internal Bitmap	CheckBitmap;
		Font font;

		CommandPaintStyle style;

		/// <summary>
		/// Static caches shared by every instance; each constructor replaces the attributes array,
		/// and SyncSystem rebuilds the colors and brushes.
		/// </summary>
		static ImageAttributes[] imageAttributes;
		static StringFormat stringFormatHV;
		static StringFormat stringFormatVert;
		static StringFormat stringFormatListMenu;
		static Color imageBackground;
		static Color highlightColor;
		static SolidBrush brushHilite;
		static SolidBrush brushPressed;
		static SolidBrush brushFaded;
		static CommandPaint menus;
		static int syncCheckSize;
		internal static ICommandUI uiProvider;

		public PaintXP()
		{
			regionGapX = regionFullX + 2;

			// One slot per ImageVariant from Normal to Shadow, indexed by the variant's value.
			imageAttributes = new ImageAttributes[4];

			style = CommandPaintStyle.Faded;
		}

		#region ICommandPaint Members

		Font ICommandPaint.Font
		{
			get { return font; }
			set { font = value; }
		}

		CommandPaintStyle ICommandPaint.Style
		{
			get { return style; }
			set { style = value; }
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			DisposeImages();
			if(CheckBitmap != null)
			{
				CheckBitmap.Dispose();
				CheckBitmap = null;
			}
		}

		#endregion

		#region IUIPaint Members

		/// <summary>
		/// Paints one image cell: highlight or check background first, then the image in the
		/// variant for its state, then the selector box for list commands.
		/// </summary>
		void IUIPaint.PaintImage(Graphics g, int nImage, HiliteFlags nHilite, CommandState nCmdState, ref Rectangle r, ref CommandPaint cmdPaint)
		{
			bool bHilite = (nHilite & HiliteFlags.On) != 0;
			bool bPressed = (nHilite & HiliteFlags.Pushed) != 0;
			bool bChecked = (nCmdState & CommandState.Checked) != 0;

			if(bHilite || bChecked)
			{
				// The static brushes are created lazily by SyncSystem on first use.
				if(brushPressed == null)
					SyncSystem(false, 0);
				CheckboxRectangle(g, r.X, r.Y, r.Width, r.Height, bHilite, bPressed, false);
			}
			else if((nHilite & HiliteFlags.Off) != 0)
			{
				// Widened by one pixel for the fill so the erase also covers the extra column and
				// row that a DrawRectangle outline of the same size touches, then restored.
				r.Width++; r.Height++;
				g.FillRectangle(cmdPaint.brushBack, r);
				r.Width--; r.Height--;
			}
			
			// -1 means no image, so only the background is painted.
			if(nImage == -1)
			{
				return;
			}

			// A negative gap falls back to regionImageX, and the image then starts one pixel
			// further in on each axis.
			int nOff = cmdPaint.imageGap;
			if(nOff < 0)
				nOff = regionImageX;

			Rectangle rImage = new Rectangle(r.X + nOff + 1, r.Y + nOff + 1, imageWidth, imageHeight);
			int nOffImg = nImage * imageWidth;
			ImageVariant style;
			if((nCmdState & CommandState.Disabled) != 0)
				style = ImageVariant.Disabled;

#region Drawing of user-provided image or custom item image - may be different for disabled, hiliting, pressed and checked states

			else if(bHilite && !bPressed && !bChecked)
			{
				// The shadow is drawn one pixel down and right, then the image one pixel up and
				// left of its place; this is only done when the gap exceeds one pixel.
				if(nOff > 1)
				{
					rImage.Offset(1, 1);
					DrawNiceImage(g, ref rImage, nOffImg, ImageVariant.Shadow);
					rImage.Offset(-2, -2);
				}
				style = ImageVariant.Normal;
			}
			else
			{
				style = ImageVariant.Faded;
			}
			DrawNiceImage(g, ref rImage, nOffImg, style);
#endregion

			if((nCmdState & CommandState.SelectorList) != 0)
				DrawSelector(null, g, r.X, r.Y, r.Width, r.Height, bHilite);
		}

		/// <summary>
		/// A negative delta uses the default gap regionImageX.
		/// </summary>
		Size IUIPaint.CalcSize(int nDelta)
		{
			return CalcImageSize(nDelta < 0 ? regionImageX : nDelta);
		}

		#endregion

		/// <summary>
		/// Rebuilds static colors and brushes from the current system colors and disposes the
		/// cached image attributes, so the next DrawNiceImage rebuilds them with the new colors.
		/// With bMenu it also rebuilds the static menus paint set used by OnDrawItem.
		/// </summary>
		public void SyncSystem(bool bMenu, CommandStyle cmdStyle)
		{
			// sync toolbar colors
			imageBackground = colorize(SystemColors.Control);
			int n;
			for(n = 0; n < 4; n++)
				if(imageAttributes[n] != null)
				{
					imageAttributes[n].Dispose();
					imageAttributes[n] = null;
				}

			highlightColor = colorize(SystemColors.Highlight);

			// fill brushes here
			Bitmap b = new Bitmap(1, 1);
			// A 1x1 scratch bitmap lets syncBrush composite each translucent highlight over white
			// and read back an opaque color.
			Graphics g = Graphics.FromImage(b);
			if(brushHilite != null)
				brushHilite.Dispose();
			if(brushPressed != null)
				brushPressed.Dispose();
			if(brushFaded != null)
				brushFaded.Dispose();
			// Alphas 32, 64 and 128 give faded, hilite and pressed tints of rising strength.
			brushHilite = syncBrush(g, b, 64);
			brushPressed = syncBrush(g, b, 128);
			brushFaded = syncBrush(g, b, 32);
			g.Dispose();
			b.Dispose();

			if(bMenu)
			{
				// The old menu pen and brushes are released before new ones replace them.
				menus.Dispose();
				menus.xGapText = ListGapText;
				menus.brushTextDisabled = new SolidBrush(SystemColors.GrayText);
				menus.brushBack = new SolidBrush(SystemColors.Window);
				menus.penBorder = new Pen(SystemColors.ControlDark);

				// With no font set, the font and the check size come from uiProvider, which must
				// be assigned by then.
				menus.fontText = font != null ? font : uiProvider.MenuFont;
				menus.brushText = SystemBrushes.ControlText;

				menus.cmdStyle = cmdStyle;
				syncCheckSize = uiProvider.MenuCheckSize.Width;
			}
		}


		/// <summary>
		/// Image size plus nDelta padding on each side plus two pixels: a 16x16 image with delta 2
		/// gives 22x22.
		/// </summary>
		Size CalcImageSize(int nDelta)
		{
			return new Size(imageWidth + 2 * nDelta + 2, imageHeight + 2 * nDelta + 2);
		}

		/// <summary>
		/// Resizes the cells for the new strip and drops the derived bitmaps so they are rebuilt
		/// from it.
		/// </summary>
		public void SetImage(Image img, int wImg, int hImg)
		{
			imageUser = img;
			imageWidth = wImg;
			imageHeight = hImg;
			Size sizeFull = CalcImageSize(regionImageX);
			regionFullX = sizeFull.Width;
			regionFullY = sizeFull.Height;

			regionGapX = regionFullX + 2;
			DisposeImages();
		}

		/// <summary>
		/// The selector box is the rightmost regionCheck pixels of the item; a highlighted item
		/// also gets a line along the box's left edge.
		/// </summary>
		void DrawSelector(ICommandBar cmds, Graphics g, int x, int y, int cx, int cy, bool bHilited)
		{
			int xss = x + cx - regionCheck;

			DrawSelectorArrow(cmds, g, ScaleMode.Automatic, xss, y, regionCheck, cy);
			if(bHilited)
				g.DrawLine(SystemPens.Highlight, xss, y, xss, y + cy);
			
		}

		/// <summary>
		/// Paints one item in order: list gutter, then separator or background, then owner-draw
		/// content, image or check glyph, selector, and finally text. A null cmd means a separator.
		/// </summary>
		public void Paint(ICommandBar cmds, Graphics g, ref Rectangle r, CommandPaintFlags flags, ICommand cmd, HiliteFlags hiliteFlags, ref CommandPaint cmdPaint, int nCmd, int nParam)
		{
			int x = r.X;
			int y = r.Y;
			int cx = r.Width;
			int cy = r.Height;
			bool bList, bHilited = false, bChecked = false, bDisabled = false, bPressed = false, bShowSelector = false;

			bool bCombo, bComboEdit;

			bList = (flags & CommandPaintFlags.List) != 0;
			bCombo = (flags & CommandPaintFlags.Combo) != 0;
			bComboEdit = (flags & CommandPaintFlags.ComboEdit) != 0;

			if(bList)
			{
				int cx2 = regionGapX;

				// MenuFixes pulls the item 4 pixels left and makes the gutter fill span the whole
				// width.
				if((flags & CommandPaintFlags.MenuFixes) != 0)
				{
					x -= 4;
					cx += 4;
					cx2 = cx + 1;
				}

				Brush brush;

				if((flags & CommandPaintFlags.MenuBar) != 0)
				{
					brush = SystemBrushes.Control;
				}
				else
				{
					brush = cmdPaint.brushBack;
				}
				
				g.FillRectangle(brush, x, y, cx2, cy);
			}

			// In a list, a separator clears the text area and, with the Text flag, draws a line
			// from the text gap; on a horizontal bar it is a vertical line regionImageY/2 in,
			// otherwise a horizontal one.
			if(cmd == null)
			{
				if(bList)
				{
					int xGap = x + regionGapX;
					Rectangle r2 = new Rectangle(xGap, y, cx - xGap + 1, cy + 1);
					g.FillRectangle(cmdPaint.brushBack, r2);

					if((flags & CommandPaintFlags.Text) != 0)
						g.DrawLine(cmdPaint.penBorder, x + cmdPaint.xGapText, y, r.Right, y);
				}
				else if((flags & CommandPaintFlags.Horz) != 0)
				{
					int xSeparator = x + regionImageY / 2;
					g.DrawLine(cmdPaint.penBorder, xSeparator, y, xSeparator, y + regionFullY);
				}
				else
				{
					int ySeparator = y + regionImageY / 2;
					g.DrawLine(cmdPaint.penBorder, x, ySeparator, x + regionFullX, ySeparator);
				}
				return;
			}

			// Non-combo items lose two pixels of height for the background and its outline.
			if(!bCombo)
				cy -= 2;

			CommandStyle cmdStyle = cmd.Style;
			CommandState cmdState;

			cmdState = cmd.State;
			ICommandList list = cmd.List;
			bChecked = ((cmdState & CommandState.Checked) != 0) && (flags & CommandPaintFlags.NoCheck) == 0;
			bDisabled = (cmdState & CommandState.Disabled) != 0;

			bHilited = (hiliteFlags & HiliteFlags.On) != 0;
			bPressed = (hiliteFlags & HiliteFlags.Pushed) != 0;

			bShowSelector = (cmdStyle & CommandStyle.Selector) != 0 && (flags & CommandPaintFlags.NoSelector) == 0;

			// Disabled items never show the highlight.
			if(bDisabled)
				bHilited = false;

#region background for hilited, checked and normal states
			if(bHilited || bChecked)
			{
				if(brushPressed == null)
					SyncSystem(false, 0);
				// A checked list item gets either the full highlighted rectangle or a cleared text
				// area, then a pressed box min(cx, cy) wide at the left of the item.
				if(bChecked && bList)
				{
					if(bHilited)
						CheckboxRectangle(g, x, y, cx, cy, true, false, bCombo);
					else
					{
						g.FillRectangle(cmdPaint.brushBack, x + regionGapX, y, cx + 1 - regionGapX, cy + 1);
					}
					CheckboxRectangle(g, x, y, Math.Min(cx, cy), cy, bHilited, true, bCombo);
				}
				else
					CheckboxRectangle(g, x, y, cx, cy, bHilited, bPressed, bCombo);
			}
			else
			{
				// Off erases an earlier highlight; in a list the gutter is skipped so its fill
				// stays.
				if((hiliteFlags & HiliteFlags.Off) != 0)
				{
					Rectangle r2 = new Rectangle(x, y, r.Width + 1, r.Height);
					if(bList)
					{
						r2.X += regionGapX;
						r2.Width -= regionGapX;
					}
					g.FillRectangle(cmdPaint.brushBack, r2);
				}
			}

#endregion

			bool bTextOnly = (flags & CommandPaintFlags.Text) != 0;
			
			if((cmdPaint.cmdStyle & CommandStyle.ShowTextOnly) != 0)
				bTextOnly = true;
			else
			{
				int nNum;
				DrawItemCmdState nState;
				// Owner draw chooses the number passed to the handler: the command index by
				// default, the selected entry's value for ChildImage, or the selected index for a
				// virtual-list combo edit unless NoListSel is set.
				if((cmdStyle & CommandStyle.OwnerDraw) != 0 || (flags & CommandPaintFlags.ForceOwnerDraw) != 0)
				{
					nNum = nCmd;
					nState = 0;
					if(bHilited)
						nState |= DrawItemCmdState.Selected;
					if((flags & CommandPaintFlags.Toolbar) != 0)
						nState |= DrawItemCmdState.Toolbar;
					if((cmdStyle & CommandStyle.ChildImage) != 0)
						nNum = list[list.Selected];
					else if((cmdStyle & CommandStyle.VirtualList) != 0)
					{
						if(bComboEdit)
						{
							if((flags & CommandPaintFlags.NoListSel) == 0)
								nNum = list.Selected;
							nState |= DrawItemCmdState.ComboBoxEdit;
						}
					}
					

					// The selector box width is withheld from the handler's area and given back
					// afterwards.
					if(bShowSelector)
						cx -= regionCheck;

					cmds.OnDrawItem(g, cmdPaint.fontText, cmd.ID, nNum, x, y, cx, cy, nState, nParam);

					if(bShowSelector)
						cx += regionCheck;
				}

#region drawing image block
				int nImage = cmd.Picture;
				if((flags & CommandPaintFlags.NoImage) != 0)
					nImage = -1;
				if(nImage != -1)
				{
					int nOffImg = nImage * imageWidth;

					// Combo images sit 1 pixel in (edit) or 3 pixels in, with no vertical offset;
					// others sit regionImageX + OVERLAP in on both axes, 3 pixels with the
					// defaults.
					int edx, edy;
					if(bCombo)
					{
						edx = bComboEdit ? 1 : 3;
						edy = 0;
					}
					else
					{
						edx = regionImageX + OVERLAP;
						edy = regionImageX + OVERLAP;
					}

					Rectangle rImage = new Rectangle(x + edx, y + edy, imageWidth, imageHeight);

					ImageVariant nIconKind;
					if(bDisabled)
						nIconKind = ImageVariant.Disabled;
					else if(bHilited && !bPressed && !bChecked && !bShowSelector && !bCombo)
					{
						// From origin (x+3, y+3) the shadow lands at (x+4, y+4) and the image at
						// (x+2, y+2).
						rImage.Offset(1, 1);
						DrawNiceImage(g, ref rImage, nOffImg, ImageVariant.Shadow);
						rImage.Offset(-2, -2);
						nIconKind = ImageVariant.Normal;
					}
					else
						nIconKind = ImageVariant.Faded;

					DrawNiceImage(g, ref rImage, nOffImg, nIconKind);
				}
#endregion
				else
				{
					// Without an image, a checked list item shows the check glyph centered in the
					// full image cell, and a non-owner-draw item falls back to text.
					if(bList)
					{
						if(bChecked)
							DrawSelectorArrow(cmds, g, ScaleMode.Fixed, x, y, regionFullX, regionFullY);
					}
					if((cmdStyle & CommandStyle.OwnerDraw) == 0)
						bTextOnly = true;
				}
				
				if(bShowSelector)
					DrawSelector(cmds, g, x, y, cx, cy, bHilited);
			}

			if(bTextOnly)
			{
				string sText = cmd.Text;
				// Disabled items use the disabled brush unless they are menu titles.
				bool bShadowText = ((cmdState & (CommandState.Disabled | CommandState.MenuTitle)) == CommandState.Disabled);

				if((cmdState & CommandState.MenuTitle) != 0)
					g.FillRectangle(SystemBrushes.Control, r);

				if(bList)
				{
					if(stringFormatListMenu == null)
					{
						stringFormatListMenu = new StringFormat();
						stringFormatListMenu.LineAlignment = StringAlignment.Center;
						stringFormatListMenu.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
					}
					// List text starts after a gap of 20 for a combo edit, 21 for a combo list,
					// xGapText on a menu bar, otherwise regionGapX; IndentText adds 12.
					int xGap;
					if(bCombo)
						xGap = bComboEdit ? 20 : 12 + 9;
					else
					{
						xGap = (flags & CommandPaintFlags.MenuBar) != 0 ? (int)cmdPaint.xGapText : regionGapX;
					}
					if((flags & CommandPaintFlags.IndentText) != 0)
						xGap += 12;

					// Anchored at the middle of the untrimmed rectangle with centered line
					// alignment, so the cy trim does not shift the text.
					g.DrawString(sText, (Font)cmdPaint.fontText, bShadowText ? cmdPaint.brushTextDisabled : cmdPaint.brushText, x + xGap, y + r.Height / 2, stringFormatListMenu);

				}
				else
				{
					if(stringFormatHV == null)
					{
						stringFormatHV = new StringFormat();
						stringFormatHV.LineAlignment = StringAlignment.Center;
						stringFormatHV.Alignment = StringAlignment.Center;
						stringFormatHV.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
					
						stringFormatVert = new StringFormat(stringFormatHV);
						stringFormatVert.FormatFlags |= StringFormatFlags.DirectionVertical;
					}
				
					// Bar text is centered in the whole rectangle; without Horz it is drawn in the
					// vertical direction.
					StringFormat stringFormat = ((flags & CommandPaintFlags.Horz) != 0) ? stringFormatHV : stringFormatVert;
				
					g.DrawString(sText, (Font)cmdPaint.fontText, bShadowText ? cmdPaint.brushTextDisabled : cmdPaint.brushText, r, stringFormat);
					if(bShowSelector)
						DrawSelector(cmds, g, x, y, cx, cy, bHilited);
				}
			}
		}

		/// <summary>
		/// Separators measure 3x3; text items are regionFullY + 1 tall and as wide as their gap
		/// plus the measured text; other items take the owner-draw size or the full cell.
		/// </summary>
		public void OnMeasureItem(ICommandBar cmds, MeasureItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd)
		{
			e.font = font != null ? font : uiProvider.MenuFont;

			if(cmd == null)
			{
				e.ItemHeight = 3;
				e.ItemWidth = 3;
				return;
			}
			if((flags & CommandPaintFlags.Text) != 0)
			{
				e.ItemHeight = regionFullY + 1;
				e.ItemWidth = (flags & CommandPaintFlags.MenuBar) != 0 ? ListGapText : regionGapX;
				if((flags & CommandPaintFlags.MenuBar) != 0)
					e.ItemWidth += 12;

				e.ItemWidth += (int)e.Graphics.MeasureString(cmd.Text, e.Font).Width;
			}
			else
			{
				Size p;
				if((cmd.Style & CommandStyle.OwnerDraw) != 0)
				{
					cmds.OnMeasureItem(e);
					p = new Size(e.ItemWidth, e.ItemHeight);
				}
				else
					p = new Size(regionFullX, regionFullY);

				// syncCheckSize stays zero until SyncSystem has run with bMenu set.
				e.ItemWidth = p.Width - syncCheckSize - 4;
				e.ItemHeight = p.Height;
			}
		}

		/// <summary>
		/// Feeds a menu draw event into Paint with the static menus paint set, syncing it on first
		/// use; Selected becomes On, any other state Off.
		/// </summary>
		public void OnDrawItem(ICommandBar cmds, DrawItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd)
		{
			HiliteFlags hiliteFlags;
			Rectangle r = e.Bounds;

			if((e.State & DrawItemCmdState.Selected) != 0)
				hiliteFlags = HiliteFlags.On;
			else hiliteFlags = HiliteFlags.Off;

			// Non-combo items are drawn one pixel narrower.
			if((flags & CommandPaintFlags.Combo) == 0)
				r.Width -= 1;
			if(menus.brushBack == null)
				SyncSystem(true, 0);
			Paint(cmds, e.Graphics, ref r, flags, cmd, hiliteFlags, ref menus, nCmd, 0);
		}

		/// <summary>
		/// Text offset in a menu: the gutter plus half an image width, e.g. 24 + 8 = 32 for a
		/// 16-pixel image in a 22-pixel cell.
		/// </summary>
		public int ListGapText
		{
			get
			{
				return regionGapX + imageWidth / 2;
			}
		}
		public Size SizeFull
		{
			get
			{
				return new Size(regionFullX, regionFullY);
			}
		}
		public Size SizeGap
		{
			get
			{
				return new Size(regionImageX, regionImageX);
			}
		}
		public int SeparatorGap
		{
			get
			{
				return regionImageY;
			}
		}
		public int SelectorBox
		{
			get
			{
				return regionCheck;
			}
		}

		/// <summary>
		/// The check bitmap is loaded once per instance, from the command bar if it has one and
		/// otherwise from the embedded Check.bmp resource.
		/// </summary>
		void DrawSelectorArrow(ICommandBar b, Graphics dc, ScaleMode nKind, int TLx, int TLy, int cx, int cy)
		{
			if(CheckBitmap == null)
			{
				if(b != null)
				{
					Color alpha;
					CheckBitmap = b.LoadTransparentBitmap("Check", out alpha);
				}

				if(CheckBitmap == null)
				{
					CheckBitmap = new Bitmap(GetType(), "Check.bmp");
					CommandBar.GetTransparentColor(CheckBitmap);
				}
			}
			// Each glyph is 7x6, taken from the strip at 7 times nKind's integer value and
			// centered: with cx 11 it starts 2 pixels in.
			dc.DrawImage(CheckBitmap, TLx + (cx - 7) / 2, TLy + (cy - 6) / 2, new Rectangle( 7 * (int)nKind, 0, 7, 6), GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Hover uses brushHilite, hover with press brushPressed, and an unhovered checked item
		/// brushFaded; combos get no outline.
		/// </summary>
		void CheckboxRectangle(Graphics dc, int x, int y, int cx, int cy, bool bHilite, bool bPressed, bool bCombo)
		{
			Brush b;

			if(bHilite)
			{
				if(bPressed)
				{
					b = brushPressed;
				}
				else
				{
					b = brushHilite;
				}
			}
			else
			{
				b = brushFaded;
			}

			dc.FillRectangle(b, x, y, cx, cy);

			if(!bCombo)
				dc.DrawRectangle(SystemPens.Highlight, x, y, cx, cy);
				
		}

		/// <summary>
		/// Renders img through attr into a new bitmap as wide as the user strip and imageHeight
		/// tall; the caller owns the result.
		/// </summary>
		Bitmap copyWithConvert(Image img, ImageAttributes attr)
		{
			int cx = imageUser.Size.Width;

			Rectangle r = new Rectangle(0, 0, cx, imageHeight);
			Bitmap bitmap = new Bitmap(cx, imageHeight);
			Graphics g = Graphics.FromImage(bitmap);

			g.DrawImage(img, r, 0, 0, cx, imageHeight, GraphicsUnit.Pixel, attr);
			g.Dispose();

			return bitmap;
		}

		/// <summary>
		/// Installs a single-entry remap so pixels of exactly ColorFrom draw as ColorNew.
		/// </summary>
		void bitmapKeyValue(ImageAttributes img, Color ColorFrom, Color ColorNew)
		{
			ColorMap[] cm = new ColorMap[1];
			cm[0] = new ColorMap();
			cm[0].OldColor = ColorFrom;
			cm[0].NewColor = ColorNew;
			img.SetRemapTable(cm);
		}

		/// <summary>
		/// Draws the strip entry at nOffImg; Normal and Faded draw the user image, while Disabled
		/// and Shadow draw a colorized silhouette.
		/// </summary>
		void DrawNiceImage(Graphics g, ref Rectangle r, int nOffImg, ImageVariant style)
		{
			// Without the Faded style flag, the faded variant is drawn as Normal.
			if(style == ImageVariant.Faded && (this.style & CommandPaintStyle.Faded) == 0)
				style = ImageVariant.Normal;

			ImageAttributes attr = imageAttributes[(int)style];
			Color backColor;
			if(attr == null)
			{
				backColor = Color.Empty;
				attr = new ImageAttributes();
				// Disabled remaps the black silhouette to ControlDark; Shadow remaps it to the
				// pressed tint unless Alpha is set, where the silhouette already has that tint;
				// Faded scales alpha to 75% and makes sure slot 0 holds plain attributes for the
				// overlay below.
				switch(style)
				{
					case ImageVariant.Disabled:
						backColor = SystemColors.ControlDark;
						break;
					case ImageVariant.Shadow:
						if(brushPressed == null)
							SyncSystem(false, 0);
						if((this.style & CommandPaintStyle.Alpha) == 0)
							backColor = brushPressed.Color;
						break;
					case ImageVariant.Faded:
						ColorMatrix cm = new ColorMatrix();
						cm.Matrix00 = 1.0f; // Red
						cm.Matrix11 = 1.0f; 
						cm.Matrix22 = 1.0f;
						cm.Matrix33 = .75f; // Faded 75%
						cm.Matrix44 = 1.0f;
						attr.SetColorMatrix(cm);
						if(imageAttributes[0] == null)
							imageAttributes[0] = new ImageAttributes();
						break;
				}
				
				if(backColor != Color.Empty)
				{
					bitmapKeyValue(attr, Color.Black, backColor);
				}
				imageAttributes[(int)style] = attr;
			}

			Image imgNew;
			// Silhouettes are built once per image: a black one, plus one in the pressed tint
			// under Alpha; otherwise both fields share one bitmap.
			if(imagePrivate == null)
			{
				imagePrivate = copyWithConvert(Color.Black);
				if((this.style & CommandPaintStyle.Alpha) != 0)
				{
					if(brushPressed == null)
						SyncSystem(false, 0);
					imagePrivateHilite = copyWithConvert(brushPressed.Color);
				}
				else
					imagePrivateHilite = imagePrivate;
			}
			// Variants above Faded use a silhouette, Shadow the hilite one; Normal and Faded use
			// the user image.
			imgNew = style > ImageVariant.Faded ? (style != ImageVariant.Shadow ? imagePrivate : imagePrivateHilite) : imageUser;
			g.DrawImage(imgNew, r, nOffImg, 0, imageWidth, imageHeight, GraphicsUnit.Pixel, attr);

			// After the faded image, a copy with its color-key range made transparent is drawn on
			// top with plain attributes, so the pixels outside that range show at full opacity.
			if(style == ImageVariant.Faded)
			{
				if(imagePrivateShadow == null)
				{
					ImageAttributes attr2 = new ImageAttributes();
					attr2.SetColorKey(Color.Black, Color.FromArgb(255, 255, 248));
					imagePrivateShadow = copyWithConvert(imageUser, attr2);
					attr2.Dispose();
				}
				g.DrawImage(imagePrivateShadow, r, nOffImg, 0, imageWidth, imageHeight, GraphicsUnit.Pixel, imageAttributes[0]);	
			}
		}

		
		void DisposeImages()
		{
			// The hilite bitmap is disposed separately only when it is not the shared silhouette,
			// so one bitmap is never disposed twice.
			if(imagePrivateHilite != imagePrivate && imagePrivateHilite != null)
			{
				imagePrivateHilite.Dispose();
				imagePrivateHilite = null;
			}
			if(imagePrivate != null)
			{
				imagePrivate.Dispose();
				imagePrivate = null;
			}
			if(imagePrivateShadow != null)
			{
				imagePrivateShadow.Dispose();
				imagePrivateShadow = null;
			}
		}

		// create colorized image
		private Bitmap copyWithConvert(Color color)
		{
			// First pass turns white transparent. Second pass zeros the RGB diagonal and feeds
			// alpha into red, green and blue, so each pixel takes the given color scaled by its
			// own alpha and keeps its transparency.
			ImageAttributes attr = new ImageAttributes();
			bitmapKeyValue(attr, Color.White, Color.Transparent);
			attr.ClearColorMatrix();
			Bitmap imgTmp = copyWithConvert(imageUser, attr);

			ColorMatrix cm = new ColorMatrix();
			cm[0, 0] = 0;
			cm[1, 1] = 0;
			cm[2, 2] = 0;
			cm[3, 0] = color.R / 255.0f;
			cm[3, 1] = color.G / 255.0f;
			cm[3, 2] = color.B / 255.0f;

			// The remap is cleared so the second pass applies only the matrix.
			attr.ClearRemapTable();
			attr.SetColorMatrix(cm);

			Bitmap imgColorized = copyWithConvert(imgTmp, attr);
			imgTmp.Dispose();
			attr.Dispose();

			return imgColorized;
		}

		// draw semi-transparent rectangle
		SolidBrush syncBrush(Graphics g, Bitmap bmp, int nAlpha)
		{
			// The pixel is reset to white on each call so every blend starts from the same base;
			// alpha 64 leaves about a quarter of the highlight over white.
			bmp.SetPixel(0, 0, Color.White);
			SolidBrush brush = new SolidBrush(Color.FromArgb(nAlpha, 
				highlightColor.R,
				highlightColor.G,
				highlightColor.B));
			g.FillRectangle(brush, 0, 0, 1, 1);
			brush.Dispose();
			return new SolidBrush(bmp.GetPixel(0, 0));
		}

		/// <summary>
		/// Rebuilds the color from its red, green and blue alone, so the result is always fully
		/// opaque.
		/// </summary>
		Color colorize(Color col)
		{
			int ALPHA = col.R;
			int COLOR_NORMALIZED = col.G;
			int COLOR_NORMALIZED_RGB = col.B;
			return Color.FromArgb(ALPHA, COLOR_NORMALIZED, COLOR_NORMALIZED_RGB);
		}


		/// <summary>
		/// Values index the imageAttributes array.
		/// </summary>
		enum ImageVariant
		{
			Normal = 0,
			Faded = 1,
			Disabled = 2,
			Shadow = 3,
			Highlight = 4
		}
	}
}
