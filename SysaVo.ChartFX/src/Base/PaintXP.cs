/*
 * Paints command-bar items in a flat highlighted style: toolbar buttons through
 * IUIPaint.PaintImage, and menu, combo and toolbar entries through Paint, which OnDrawItem also
 * reaches after OnMeasureItem has sized each entry. Icons come from one horizontal strip set by
 * SetImage, so an icon's source column is its picture index times wImage. Highlight brushes are
 * blended once from the system highlight colour in SyncSystem, and each paint path calls it on
 * demand when sel2 is still null. Image attributes, grey silhouettes and the outline overlay are
 * built lazily and cached until SetImage or Dispose. String formats, the menu CommandPaint and
 * cxCheck are static and shared by every instance.
 */
namespace SysaVo.ChartFX.Base {
using System;
using System.Drawing;
using System.Drawing.Imaging;

using Alignment = System.Drawing.ContentAlignment;

// paint an xp style image
public sealed class PaintXP: ICommandPaint, IUIPaint, IDisposable {
	public void Dispose () {
		DisposeBitmaps ();
		if (imgCheck!=null) {imgCheck.Dispose(); imgCheck = null;}
	}

	void DisposeBitmaps () {
		// greySel is the same bitmap as grey unless the Alpha style is set, so it is disposed
		// separately only when it differs; otherwise grey's own dispose would run twice.
		if (greySel!=grey && greySel!=null) {greySel.Dispose(); greySel = null;}
		if (grey!=null) {grey.Dispose(); grey = null;}
		if (sel5!=null) {sel5.Dispose(); sel5 = null;}
	}

	// interface
	Font ICommandPaint.Font {
		get {return font;}
		set {font = value;}
	}

	CommandPaintStyle ICommandPaint.Style {
		get {return style;}
		set {style = value;}
	}

	/// <summary>
	/// bNotOn is true for a checked command, so a checked button gets the same shaded back as a
	/// hovered one.
	/// </summary>
	void IUIPaint.PaintImage (Graphics dc,int picIndex,HiliteFlags hilite,CommandState state,ref Rectangle rc,ref CommandPaint cp) {
		bool bOn,bPushed,bNotOn;
		bOn = (hilite & HiliteFlags.On)!=0;
		bPushed = (hilite & HiliteFlags.Pushed)!=0;
		bNotOn = (state & CommandState.Checked)!=0;
		if (bOn || bNotOn) {
			if (sel2==null)
				SyncSystem (false,0);
			DrawBack (dc,rc.X,rc.Y,rc.Width,rc.Height,bOn,bPushed,false);
		} else if ((hilite & HiliteFlags.Off)!=0) {				// erase image to normal
			// The highlight outline drawn by DrawRectangle reaches one pixel past the width and
			// height, so the erase grows rc by one pixel each way and then restores it, since rc
			// is passed by ref.
			rc.Width += 1;
			rc.Height += 1;
			dc.FillRectangle (cp.brushBack,rc);
			rc.Width -= 1;
			rc.Height -= 1;
		}
		if (picIndex==-1)
			return;
		int wGap = cp.imageGap;
		if (wGap<0)
			wGap = gap1;
		// A negative imageGap means the default gap1. With picIndex 3 and wImage 16, xSrc is 48,
		// the fourth icon in the strip.
		Rectangle rcD = new Rectangle(rc.X+wGap+1,rc.Y+wGap+1,wImage,hImage);
		int xSrc = picIndex*wImage;
		Fill eFill;
		if ((state & CommandState.Disabled)!=0)
			eFill = Fill.Grey;
		else if (bOn && !bPushed && !bNotOn) {
			// A hovered button that is neither pushed nor checked gets a raised look: a shadow at
			// +1,+1, then the icon at -1,-1 from its normal place. This is done only when the gap
			// leaves room for the shift.
			if (wGap>1) {
				rcD.Offset (1,1);
				DrawImage (dc,ref rcD,xSrc,Fill.Shadow);
				rcD.Offset (-2,-2);
			}
			eFill = Fill.None;
		} else
			eFill = Fill.Sel;
		DrawImage (dc,ref rcD,xSrc,eFill);
		if ((state & CommandState.SelectorList)!=0)
			DrawSelector (null,dc,rc.X,rc.Y,rc.Width,rc.Height,bOn);
	}

	Size IUIPaint.CalcSize (int wGap) {
		// Gives the button size for a gap; a negative gap uses gap1.
		return GetSizeGap (wGap<0 ? gap1 : wGap);
	}

	// sync sys colors
	public void SyncSystem (bool bMenu,CommandStyle cmdStyle) {
		// check back color
		Color clrBack = Normalize (SystemColors.Control);
		// Normalize drops alpha, so only RGB changes cause a rebuild.
		Color clrHi = Normalize (SystemColors.Highlight);
		if (clrBack!=cBack || clrHi!=cHi) {
			cBack = clrBack; cHi = clrHi;
			// need to create blend brushes
			int i;
			// The cached image attributes are cleared because the Shadow entry embeds sel2's
			// colour, which is about to change.
			for (i=0; i<4; ++i) {
				if (attr[i]!=null) {
					attr[i].Dispose ();
					attr[i] = null;
				}
			}
			// create brushes
			Bitmap bmp = new Bitmap(1,1);
			Graphics dc = Graphics.FromImage(bmp);
			if (sel1!=null)
                sel1.Dispose();
			if (sel2!=null)
                sel2.Dispose();
			if (sel3!=null)
                sel3.Dispose();
			// Alpha 64 is the hover shade, 128 the pushed shade and 32 the checked shade, as
			// picked in DrawBack.
			sel1 = CreateBrush(dc,bmp,64);
			sel2 = CreateBrush(dc,bmp,128);
			sel3 = CreateBrush(dc,bmp,32);
			// cleanup
			dc.Dispose();
			bmp.Dispose();
		}
		// menus
		if (bMenu) {
			// The shared menu paint is released and rebuilt from current system colours. Its font
			// is the one set through ICommandPaint.Font, falling back to the menu font from uic.
			xpMenuPaint.Dispose();
			xpMenuPaint.xGapText = ListGapText;
			xpMenuPaint.brushTextDisabled = new SolidBrush(SystemColors.GrayText);
			xpMenuPaint.brushBack = new SolidBrush(SystemColors.Menu);
			xpMenuPaint.penBorder = new Pen(SystemColors.ControlDark);
			xpMenuPaint.fontText = (font!=null ? font : uic.MenuFont);
			xpMenuPaint.brushText = SystemBrushes.ControlText;
			xpMenuPaint.cmdStyle = cmdStyle;
			// cxCheck stays 0 until a menu sync has run; OnMeasureItem subtracts it.
			cxCheck = uic.MenuCheckSize.Width;
		}
	}

	// calc size of image from gap
	Size GetSizeGap (int gap) {
		// With a 16x16 icon and gap 2 this gives 22x22: the icon, a gap on each side and one extra
		// pixel per side.
		return new Size(wImage+2*gap+2,hImage+2*gap+2);
	}

	/// <summary>
	/// The image is a strip of wImg-wide icons, hImg high. cx2, two pixels wider than a button, is
	/// the width of the menu image column. The grey bitmaps and outline overlay are dropped because
	/// they were built from the previous strip.
	/// </summary>
	public void SetImage (Image img,int wImg,int hImg) {
		imgSel = img;
		wImage = wImg;
		hImage = hImg;
		Size sz = GetSizeGap (gap1);
		cx1 = sz.Width; cy1 = sz.Height;
		cx2 = cx1 + 2;
		DisposeBitmaps ();
	}

	/// <summary>
	/// The selector is a SELECTOR_BOX-wide glyph at the item's right edge. When hovered, a
	/// highlight line marks its left boundary.
	/// </summary>
	void DrawSelector (ICommandBar cmds,Graphics dc,int x,int y,int cx,int cy,bool bOn) {
		int xSel = x+cx-SELECTOR_BOX;
		DrawCheck (cmds,dc,Sel.Selector,xSel,y,SELECTOR_BOX,cy);
		if (bOn) // paint the item as selected boundary
			dc.DrawLine (SystemPens.Highlight,xSel,y,xSel,y+cy);
	}

	// paint menu
	public void Paint (ICommandBar cmds,Graphics g,ref Rectangle r,CommandPaintFlags flags,
		ICommand cmd,HiliteFlags hiliteFlags,ref CommandPaint cmdPaint,int nCmd,int nParam) {

		int x=r.X,y=r.Y,cx=r.Width,cy=r.Height;
		bool bList = (flags & CommandPaintFlags.List)!=0;
		bool bIn = (flags & CommandPaintFlags.Combo)!=0;
		bool bInSel = (flags & CommandPaintFlags.ComboEdit)!=0;

		// paint background if list
		if (bList) {
			// Local cx1 shadows the field: by default the list background covers only the cx2-wide
			// image column. With MenuFixes the row is moved 4 pixels left and filled across its
			// whole width plus LIGHT.
			int cx1 = (cx2);
			if ((flags & CommandPaintFlags.MenuFixes)!=0) {
				x -= 4;
				cx += 4;
				cx1 = cx+LIGHT;
			}
			Brush br = (flags & CommandPaintFlags.MenuBar)!=0 ? SystemBrushes.Control : cmdPaint.brushBack;
			g.FillRectangle (br,x,y,cx1,cy);
		}
		
		// is it a separator?
		if (cmd == null) {
			if (bList) {
				int x2 = (x + cx2);
				Rectangle rcBar = new Rectangle(x2,y,cx-x2+LIGHT,cy+1);
				g.FillRectangle (cmdPaint.brushBack,rcBar);
				if ((flags & CommandPaintFlags.Text)!=0)
					g.DrawLine (cmdPaint.penBorder,x+cmdPaint.xGapText,y,r.Right,y);
			} else {
				if ((flags & CommandPaintFlags.Horz)!=0) {
					int xx = x+cxSep/2;
					g.DrawLine (cmdPaint.penBorder,xx,y,xx,y+cy1);
				} else {
					int yy = y+cxSep/2;
					g.DrawLine (cmdPaint.penBorder,x,yy,x+cx1,yy);
				}
			}
			return;
		}

		// first, adjust for a combo dropdown
		if (!bIn)
			cy -= 2;

		// get state
		CommandStyle style = cmd.Style;
		CommandState state = cmd.State;
		ICommandList list = cmd.List;
		bool bNotOn, bDisabled, bOn, bPushed, bSel;

		// The NoCheck flag suppresses the checked look even when the command is checked.
		bNotOn = ((state & CommandState.Checked)!=0) && 
			((flags & CommandPaintFlags.NoCheck)==0);
		bDisabled = (state & CommandState.Disabled)!=0;
		bOn = (hiliteFlags & HiliteFlags.On)!=0;
		bPushed = (hiliteFlags & HiliteFlags.Pushed)!=0;
		bSel = ((style & CommandStyle.Selector)!=0) && 
			((flags & CommandPaintFlags.NoSelector)==0);

		// cannot have hilite and selected
		if (bDisabled)
			bOn = false;

		// paint shade	
		if (bOn || bNotOn) {
			if (sel2==null)
				SyncSystem (false,0);
			// A checked list item gets the full hover back only while hovered; otherwise just the
			// area past the image column is repainted. A square of the item's height is then drawn
			// in the pushed shade over the image column as the check box. When not hovered,
			// DrawBack's brush choice makes that square the checked shade (sel3).
			if (bNotOn && bList) {
				if (bOn)
					DrawBack (g,x,y,cx,cy,true,false,bIn);
				else
					g.FillRectangle (cmdPaint.brushBack,x+cx2,y,cx+LIGHT-cx2,cy+LIGHT);
				DrawBack (g,x,y,Math.Min(cx,cy),cy,bOn,true,bIn);
			} else
				DrawBack (g,x,y,cx,cy,bOn,bPushed,bIn);
		} else if ((hiliteFlags & HiliteFlags.Off)!=0) {				// paint over with menu background
			// Un-highlighting repaints with the menu background. The image column is skipped in
			// lists, so the left column fill stays.
			Rectangle rcOff = new Rectangle(x,y,r.Width+1,r.Height);
			if (bList) {
				rcOff.X += cx2;
				rcOff.Width -= cx2;
			}
			g.FillRectangle (cmdPaint.brushBack,rcOff);
		}

		// determine if text is to be shown
		bool bText = ((flags & CommandPaintFlags.Text)!=0);
		// ShowTextOnly skips owner draw, images and selector, and always draws text.
		if ((cmdPaint.cmdStyle & CommandStyle.ShowTextOnly)!=0)
			bText = true;
		else {
			// owner draw
			if ((style & CommandStyle.OwnerDraw)!=0 ||
				(flags & CommandPaintFlags.ForceOwnerDraw)!=0) {
				int owner = nCmd;
				DrawItemCmdState dics = DrawItemCmdState.Default;
				if (bOn)
					dics |= DrawItemCmdState.Selected;
				if ((flags & CommandPaintFlags.Toolbar)!=0)
					dics |= DrawItemCmdState.Toolbar;
				// The owner-draw id is nCmd by default. ChildImage uses the list value at the
				// selected index. A virtual list in combo-edit mode uses the selected index
				// itself, unless NoListSel is set.
				if ((style & CommandStyle.ChildImage)!=0)
					owner = list[list.Selected];
				else if ((style & CommandStyle.VirtualList)!=0) {
					if (bInSel) {
						if ((flags & CommandPaintFlags.NoListSel)==0)
							owner = list.Selected;
						dics |= DrawItemCmdState.ComboBoxEdit;
					}
				}
				// The selector box is removed from the owner-draw width and restored afterwards,
				// so the owner cannot paint over it.
				if (bSel)
					cx -= SELECTOR_BOX;
				cmds.OnDrawItem (g,cmdPaint.fontText,cmd.ID,owner,x,y,cx,cy,dics,nParam);
				if (bSel)
					cx += SELECTOR_BOX;
			}
			// image
			int pic = cmd.Picture;
			if ((flags & CommandPaintFlags.NoImage)!=0)
				pic = -1;
			if (pic!=-1) {
				int xSrc = pic*wImage;
				int gap1,gap2;
				// Inside a combo the icon sits 1 pixel in (edit part) or 3 (dropdown rows) with no
				// vertical gap. Elsewhere it is inset gap1+1 on both axes, matching PaintImage.
				if (bIn) {
					gap1 = bInSel ? 1 : 3;
					gap2 = 0;
				} else {
					gap1 = this.gap1+1;
					gap2 = this.gap1+1;
				}
				Rectangle rcD = new Rectangle(x+gap1,y+gap2,wImage,hImage);
				Fill eFill;
				if (bDisabled)
					eFill = Fill.Grey;
				else if (bOn && !bPushed && !bNotOn && !bSel && !bIn) {
					rcD.Offset(1,1);
					DrawImage (g,ref rcD,xSrc,Fill.Shadow);
					rcD.Offset (-2,-2);
					eFill = Fill.None;
				} else 
					eFill = Fill.Sel;
				DrawImage (g,ref rcD,xSrc,eFill);
			} else {
				// Without an icon, a checked list item shows the check glyph centred in a
				// button-sized box (the field cx1 and cy1 here). A command that is not owner-drawn
				// falls back to text.
				if (bList) {
					if (bNotOn)
						DrawCheck (cmds,g,Sel.Checked,x,y,cx1,cy1);
				}
				if ((style & CommandStyle.OwnerDraw)==0)
					bText = true;
			}

			// selector
			if (bSel)
				DrawSelector (cmds,g,x,y,cx,cy,bOn);
		}

		// text
		if (bText) {
			string str = cmd.Text;
			// Menu titles use Disabled only as a marker: they get the Control back and keep the
			// normal text brush. Only a disabled non-title item greys its text.
			bool bReallyDisabled = (state & (CommandState.Disabled|CommandState.MenuTitle))==CommandState.Disabled;
			if ((state & CommandState.MenuTitle)!=0)
				g.FillRectangle (SystemBrushes.Control,r);
			int xText;
			if (bList) {
				if (hotkeySingle == null) {
					hotkeySingle = new StringFormat();
					hotkeySingle.LineAlignment = StringAlignment.Center;
					hotkeySingle.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				}
				// List text starts at 20 (combo edit) or 21 (combo rows), at xGapText on a menu
				// bar, or just past the image column. IndentText adds 12. The point y+Height/2
				// with centre line alignment centres it vertically.
				if (bIn)
					xText = bInSel ? 20 : 21;
				else
					xText = ((flags & CommandPaintFlags.MenuBar)!=0) ? cmdPaint.xGapText : cx2;
				// creating space between image and text
				if ((flags & CommandPaintFlags.IndentText)!=0)
					xText += 12;
				g.DrawString (str,cmdPaint.fontText,bReallyDisabled ? cmdPaint.brushTextDisabled : cmdPaint.brushText,x+xText,y+r.Height/2,hotkeySingle);
			} else {
				if (hotkeyCentre==null) {
					hotkeyCentre = new StringFormat();
					hotkeyCentre.LineAlignment = StringAlignment.Center;
					hotkeyCentre.Alignment = StringAlignment.Center;
					hotkeyCentre.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
					// The second format copies the centred one and adds DirectionVertical, for
					// toolbars that are not horizontal.
					noWrapCentre = new StringFormat(hotkeyCentre);
					noWrapCentre.FormatFlags = noWrapCentre.FormatFlags | StringFormatFlags.DirectionVertical;
				}
				StringFormat stringf;
				if ((flags & CommandPaintFlags.Horz)!=0)
					stringf = hotkeyCentre;
				else
					stringf = noWrapCentre;
				g.DrawString (str,cmdPaint.fontText,bReallyDisabled ? cmdPaint.brushTextDisabled : cmdPaint.brushText,r,stringf); 
				// draw selector
				if (bSel)
					DrawSelector (cmds,g,x,y,cx,cy,bOn);
			}
		}
	}

	public void OnMeasureItem (ICommandBar cmds,MeasureItemCmdEventArgs e,CommandPaintFlags flags,ICommand cmd,int nCmd) {
		e.m_fnt = (font!=null ? font : uic.MenuFont);
		// Separators measure as 3x3.
		if (cmd == null) {
			e.ItemHeight = 3;
			e.ItemWidth = 3;
			return;
		}

		// Text items are one pixel taller than a button. Width is the image column (cx2), or
		// ListGapText plus 12 on a menu bar, plus the measured text. For example cx2 24 and text
		// 50 wide gives 74.
		if ((flags & CommandPaintFlags.Text)!=0) {
			e.ItemHeight = cy1+1;
			if ((flags & CommandPaintFlags.MenuBar)!=0) {
				e.ItemWidth = ListGapText;
			} else {
				e.ItemWidth = cx2;
			}
			if ((flags & CommandPaintFlags.MenuBar)!=0) {   
				e.ItemWidth += 12;
			}
			e.ItemWidth += (int)e.Graphics.MeasureString (cmd.Text,e.Font).Width;
		} else {
			Size sz;
			if ((cmd.Style & CommandStyle.OwnerDraw)!=0) {
				cmds.OnMeasureItem (e);
				sz = new Size(e.ItemWidth,e.ItemHeight);
			} else
				sz = new Size(cx1,cy1);
			// Non-text items take the owner's size, or a button's, less cxCheck and 4.
			e.ItemWidth = sz.Width-cxCheck-4;
			e.ItemHeight = sz.Height;
		}
	}

	public void OnDrawItem (ICommandBar cmds,DrawItemCmdEventArgs e,CommandPaintFlags flags,ICommand cmd,int nCmd) {
		HiliteFlags hiliteFlags;
		Rectangle rc = e.Bounds;
		if ((e.State & DrawItemCmdState.Selected)!=0)
			hiliteFlags = HiliteFlags.On;
		else
			hiliteFlags = HiliteFlags.Off;
		// Non-combo items lose a pixel of width so the highlight outline, which extends one pixel
		// past the width, stays inside the bounds.
		if ((flags & CommandPaintFlags.Combo)==0)
			--rc.Width;
		// The menu paint is filled by the first menu sync; brushBack null means that sync has not
		// happened yet.
		if (xpMenuPaint.brushBack==null)
			SyncSystem (true,0);
		Paint (cmds,e.Graphics,ref rc,flags,cmd,hiliteFlags,ref xpMenuPaint,nCmd,0);
	}

	// in == 2,out=2, h=16
	public int ListGapText {
		// The text gap for menu-bar entries. With cx2 24 and a 16-wide icon it is 32.
		get {return (cx2 + wImage/2);}
	}

	public Size SizeFull {
		get {return new Size(cx1,cy1);}
	}

	public Size SizeGap {
		get {return new Size(gap1,gap1);}
	}

	public int SeparatorGap {
		get {return cxSep;}
	}

	public int SelectorBox {
		get {return SELECTOR_BOX;}
	}

	void DrawCheck (ICommandBar cmds,Graphics dc,Sel eSel,int x,int y,int cx,int cy) {
		// The check strip comes from the command bar if it supplies one, else from the embedded
		// Check.bmp with its transparent colour applied. The result is cached for the instance's
		// lifetime.
		if (imgCheck==null) {
			if (cmds!=null) {
				Color clrBack;
				imgCheck = cmds.LoadTransparentBitmap ("Check",out clrBack);
			}
			if (imgCheck==null) {
				imgCheck = new Bitmap(GetType(),"Check.bmp");
				CommandBar.TransparentColor (imgCheck);
			}
		}
		// Glyphs are 7x6 cells laid left to right in Sel order and centred in the box. A 22x22 box
		// places the glyph at +7,+8.
		dc.DrawImage (imgCheck,
			x+(cx-7)/2,y+(cy-6)/2,
			new Rectangle((7)*(int)eSel,0,7,6),GraphicsUnit.Pixel
		);
	}

	/// <summary>
	/// Pushed hover uses sel2, plain hover sel1 and checked-only sel3. bCheck suppresses the
	/// outline, as combo items need.
	/// </summary>
	void DrawBack (Graphics dc,int x,int y,int cx,int cy,bool bOn,bool bPushed,bool bCheck) {
		SolidBrush back;
		if (bOn) {
			if (bPushed)
				back = sel2;
			else
				back = sel1;
		} else
			back = sel3;
		dc.FillRectangle (back,x,y,cx,cy);
		if (!bCheck)
			dc.DrawRectangle (SystemPens.Highlight,x,y,cx,cy);
	}

	// replace a color
	Bitmap ReplaceBitmap (Image img,ImageAttributes attributes) {
		// Renders the full strip width, one image high, through the attributes into a new bitmap
		// the caller must dispose.
		int cxFull = imgSel.Size.Width;
		Rectangle rc = new Rectangle(0,0,cxFull,hImage);
		Bitmap bmp = new Bitmap(cxFull,hImage);							// need a color depth bitmap to do this

		Graphics dc = Graphics.FromImage(bmp);
		dc.DrawImage (img,rc,
			0,0,cxFull,hImage,GraphicsUnit.Pixel,attributes
		);
		dc.Dispose ();
		return bmp;
	}

	// change manager to use a color
	void Replace (ImageAttributes manager,Color colorFrom,Color colorTo) {
		ColorMap[] maps = new ColorMap[1];
		maps[0] = new ColorMap();
		maps[0].OldColor = colorFrom;
		maps[0].NewColor = colorTo;
		// Setting the table replaces any earlier remap, so each attributes object holds a single
		// colour swap.
		manager.SetRemapTable(maps);
	}

	void DrawImage (Graphics dc,ref Rectangle rc,int xSrc,Fill eFill) {
		// Without the Faded style the Sel fill is plain, unmodified drawing.
		if (eFill==Fill.Sel && (style & CommandPaintStyle.Faded)==0)
			eFill = Fill.None;
		ImageAttributes attributes = attr[(int)eFill];
		if (attributes==null) {
			Color colorFill = Color.Empty;
			attributes = new ImageAttributes();
			switch (eFill) {
				case Fill.Grey:
					colorFill = SystemColors.ControlDark;
					break;
				case Fill.Shadow:
					if (sel2==null)
						SyncSystem (false,0);
					if ((style & CommandPaintStyle.Alpha)==0)
						colorFill = sel2.Color;
					break;
				// Sel draws at 75% alpha. attr[0] is ensured here because the outline overlay
				// below draws with the None attributes.
				case Fill.Sel:		//								SUPPORT_ALPHA
					ColorMatrix colorMatrix = new ColorMatrix();
					colorMatrix.Matrix00 = 1.0f;
					colorMatrix.Matrix11 = 1.0f;					
					colorMatrix.Matrix22 = 1.0f;
					colorMatrix.Matrix33 = 0.75f;
					colorMatrix.Matrix44 = 1.0f;
					attributes.SetColorMatrix(colorMatrix );		
					if (attr[(int)0]==null)
						attr[(int)0] = new ImageAttributes();
					break;
				case Fill.None:
					break;
			}
			// Grey and Shadow recolour pure black in the silhouette. Shadow does so only without
			// the Alpha style, where greySel is the black silhouette.
			if (!colorFill.IsEmpty)
				Replace (attributes,Color.Black,colorFill);
			attr[(int)eFill] = attributes;
		}
		// convert to grayscale if not already
		if (grey==null) {
			grey = CreateGreyScaleBitmap(Color.Black);
			if ((style & CommandPaintStyle.Alpha)!=0) {
				if (sel2==null)
					SyncSystem (false,0);
				greySel = CreateGreyScaleBitmap(sel2.Color);
			} else 
				greySel = grey;
		}
		Image use;
		// Grey and Shadow draw from the silhouette bitmaps; None and Sel draw from the original
		// strip.
		if (eFill>Fill.Sel) {
			switch (eFill) {
				case Fill.Shadow:
					use = greySel;
					break;
				default:
					use = grey;
					break;
			}
		} else
			use = imgSel;
		Image img = use;
		dc.DrawImage (img,rc,xSrc,0,wImage,hImage,GraphicsUnit.Pixel,attributes);
		if (eFill==Fill.Sel) {
			// The overlay keys out pixels whose components fall inside the black-to-bound
			// colour-key range. It is built once per strip and drawn at full opacity over the
			// faded icon.
			if (sel5==null) {
				ImageAttributes attrDraw = new ImageAttributes();		// spot outline
				attrDraw.SetColorKey (Color.Black,Color.FromArgb(0xFF,0xFF,0xF8));
				sel5 = ReplaceBitmap (imgSel,attrDraw);
				attrDraw.Dispose();
			}
			dc.DrawImage (sel5,rc,xSrc,0,wImage,hImage,GraphicsUnit.Pixel,attr[0]);
		}
	}

	Bitmap CreateGreyScaleBitmap (Color clrReplace) {
		ImageAttributes att1 = new ImageAttributes();
		// The first pass turns white into transparent, so the strip's white background drops out.
		Replace (att1,Color.White,Color.Transparent);
		att1.ClearColorMatrix();
		Bitmap bmp1 = ReplaceBitmap (imgSel,att1);

		// The second pass zeroes RGB and feeds source alpha into the output colour. An opaque
		// pixel becomes exactly clrReplace and a transparent one stays transparent, giving a flat
		// silhouette.
		ColorMatrix colorMatrix = new ColorMatrix();
		colorMatrix[0,0] = 0.0f;
		colorMatrix[1,1] = 0.0f;
		colorMatrix[2,2] = 0.0f;
		colorMatrix[3,0] = ((float) clrReplace.R/255.0f)*1.0f;
		colorMatrix[3,1] = ((float) clrReplace.G/255.0f)*1.0f;
		colorMatrix[3,2] = ((float) clrReplace.B/255.0f)*1.0f;
		att1.ClearRemapTable();
		att1.SetColorMatrix(colorMatrix);

		Bitmap bmp2 = ReplaceBitmap (bmp1,att1);
		bmp1.Dispose();
		att1.Dispose();
		return bmp2;
	}

	SolidBrush CreateBrush (Graphics dc,Bitmap bmp,int alpha) {
		// Composites the highlight at the given alpha over white and reads back the opaque result.
		// A highlight of (0,120,215) at alpha 64 gives about (191,221,245).
		bmp.SetPixel (0,0,Color.White);
		SolidBrush brGrey = new SolidBrush (Color.FromArgb (alpha,cHi.R,cHi.G,cHi.B));
		dc.FillRectangle (brGrey,0,0,1,1);
		brGrey.Dispose();
		return new SolidBrush (bmp.GetPixel (0,0));
	}

	Color Normalize (Color clr) {
		int r,g,b;
		r = clr.R;
		g = clr.G;
		b = clr.B;
		// Rebuilding from RGB alone yields an opaque colour, so system colours compare without
		// alpha.
		return Color.FromArgb (r,g,b);
	}

	static StringFormat hotkeyCentre;
	static StringFormat noWrapCentre;
	static StringFormat hotkeySingle;
	static CommandPaint xpMenuPaint;
	static int cxCheck;
	// definitions
	const int LIGHT = 1;					// menu 3D effect
	/// <summary>
	/// Width of the selector dropdown box at an item's right edge.
	/// </summary>
	const int SELECTOR_BOX = 0x0B;

	// instance variables
	int cx1,cy1,cx2;					// full size
	int gap1;							// gap
	int cxSep=4;						// separator height
	int wImage,hImage;					// image size
	SolidBrush sel1,sel2,sel3;
	Bitmap sel5;
	internal Bitmap imgCheck;
	/// <summary>
	/// Sel values index the 7-pixel glyph cells of the check strip.
	/// </summary>
	enum Sel {Checked,Selector,Horz,Vert,Max};
	/// <summary>
	/// Fill values index attr; the order matters because DrawImage treats values above Sel as
	/// silhouette fills.
	/// </summary>
	enum Fill {None,Sel,Grey,Shadow,Max};
	Bitmap grey,greySel;
	Image imgSel;									// source image
	ImageAttributes[] attr = new ImageAttributes[(int)Fill.Max];
	Color cBack,cHi;
	/// <summary>
	/// Supplies the menu font and check size; a menu sync and any measure without an explicit font
	/// read it.
	/// </summary>
	internal static ICommandUI uic;
	Font font;

	CommandPaintStyle style;
	public PaintXP () {
		gap1 = 2;
		cxSep = 4 ;

		// Defaults suit a 16x16 icon with gap 2: 22x22 buttons and a 24-pixel menu image column.
		cx1 = cy1 = 22;
		cx2 = cy1 + 2;
		attr = new ImageAttributes[4];
		style = CommandPaintStyle.Faded;
	}
}
}
