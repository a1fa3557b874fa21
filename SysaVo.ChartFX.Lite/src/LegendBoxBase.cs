/*
 * Lays out and paints a chart legend as a grid of text cells inside a bar control. Subclasses
 * decide which items exist, their labels, markers and which to skip, through the abstract members.
 * The bar host calls BarEvent, GetCompactDisplay and PaintClient. Events and property setters set
 * NeedsRecalc in LayoutDirtyFlags, and the next paint or size request runs RecalcLayout.
 * RecalcLayout loads labels, measures text, fills the shared sizing fields and has CalculateGrid
 * choose RowCount and ColumnCount, which PaintClient then walks cell by cell. Members that touch
 * BarImpl rely on the SetBarImpl event having arrived first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;
using System.Globalization;
using TextFormatFlags = SysaVo.ChartFX.Lite.Base.TextFormatFlags;

namespace SysaVo.ChartFX.Lite
{
[TypeConverter(typeof(ExpandableObjectConverter))]
internal abstract class LegendBoxBase : MarshalByRefObject, IBarClient, IRequiresDisplayInfo, IPersistable, IDisposable, IUIObjPaint
{
/// <summary>
/// Border allowance in screen units, converted with XScrToPrn and subtracted once from both width
/// and height whenever a size is computed.
/// </summary>
const int BorderSize=10;
/// <summary>
/// Docked bit tested with &amp; to choose the near-square grid shape in CalculateGrid and the shape
/// comparison in BestSize.
/// </summary>
const Docked FloatingDock=(Docked)1024;
/// <summary>
/// Docked bit that makes CalculateGrid fill rows first, then derive columns.
/// </summary>
const Docked VerticalDock=(Docked)512;
/// <summary>
/// ItemCount is the number of cells to lay out, while TotalCount bounds the label index and
/// includes items that SkipItem may pass over. ColumnWidth already includes TextOffset, the strip
/// beside the text reserved for the marker or value text.
/// </summary>
internal int ItemCount, TotalCount, TextOffset, ColumnCount, RowCount, ColumnWidth;
/// <summary>
/// RowHeight includes RowPadding, half the font height. Totals subtract RowPadding once because the
/// last row needs no gap below it.
/// </summary>
internal int RowHeight, RowPadding, MarkerSize, MarkerOffset;
internal LegendBoxFlag LegendFlags=LegendBoxFlag.ShowMenu;
internal Color CustomTextColor;
internal ToolAlignment CurrentAlignment=ToolAlignment.Center;
/// <summary>
/// NeedsRecalc makes the next paint or compact-size request rerun RecalcLayout. DockChanged is held
/// until a ChangeClient event turns it into NeedsRecalc.
/// </summary>
internal ValueMode LayoutDirtyFlags;
internal Color CustomBackColor;
internal LabelList PrimaryLabels, SecondaryLabels;
internal IBarImpl BarImpl;
internal ChartDisplayInfo DisplayInfo;
Rectangle clientRect;

protected abstract int ScrollPos{get; }
protected abstract string LabelMask{get; }
protected abstract bool DrawMarkers{get; }
protected abstract bool Scrolls{get; }

protected abstract ChartElement CreateContext(IGraphicsEx b);
protected abstract void ReleaseContext(ChartElement b);
protected abstract bool IsReversedOrder(ChartElement b);
protected abstract bool SkipItem(ChartElement b, int c, string e);
protected abstract void PrepareItem(ChartElement b, int c);
protected abstract void DrawMarker(ChartElement b, int c, int e, int f);
protected abstract void LoadLabels();
protected abstract int GetItemCount(out int e);

internal LegendBoxBase()
{
}	// LegendBoxBase


/// <summary>
/// These values match the DefaultValue attributes on AutoSize, Docked and DrawingArea, so a freshly
/// attached bar serializes as unchanged.
/// </summary>
void InitBar()
{
	BarImpl.DrawingArea=true;
	BarImpl.Docked=Docked.Right;
	BarImpl.AutoSize=true;
	BarImpl.Compact=true;
	BarImpl.ToolBorder=ToolBorder.None;
	BarImpl.ExternalGap=12;
	BarImpl.Flags|=BarFlags.SupportTitles|BarFlags.Resizeable;
}	// InitBar


#region IDisposable Members


void IDisposable.Dispose()
{
	Dispose(true);
}	// Dispose


protected virtual void Dispose(bool disposing)
{
}	// Dispose

#endregion


#region IPersistable Members


/// <summary>
/// The same routine loads and saves: every value is assigned back from persist. Compact is
/// recomputed after Alignment, as the Alignment setter does.
/// </summary>
internal void SerializeSettings(bool mode, IPersistBase persist)
{
	persist.SerializeAsFont("Font", null, ObjFlags.None);
	CurrentAlignment=(ToolAlignment)persist.Serialize("Alignment", CurrentAlignment, ToolAlignment.Center);
	BarImpl.Compact=(CurrentAlignment!=ToolAlignment.Spread);
	LegendFlags=(LegendBoxFlag)persist.Serialize("Flags", LegendFlags, LegendBoxFlag.ShowMenu);
	persist.Serialize("BackColor", ref CustomBackColor, Color.Empty);
	persist.Serialize("TextColor", ref CustomTextColor, Color.Empty);
}	// SerializeSettings


void IPersistable.Serialize(bool mode, IPersistBase persist)
{
	SerializeSettings(mode, persist);
}	// Serialize

#endregion


#region IRequiresDisplayInfo Members

void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo di)
{
	DisplayInfo=(ChartDisplayInfo)di;
}	// SetDisplayInfo

#endregion


#region IBarClient Members


/// <summary>
/// Except for GetGap, every event returns 0 and only records state. Actual relayout is deferred to
/// the next paint through LayoutDirtyFlags.
/// </summary>
int IBarClient.BarEvent(BarEvent be, object pb)
{
int o1, p;

	switch (be)
	{
	case BarEvent.ChangeDock:
		// DockChanged lets a later ChangeClient force a recalc even when its own argument is
		// false.
		LayoutDirtyFlags|=ValueMode.NeedsRecalc|ValueMode.DockChanged;
		break;
	case BarEvent.SetBarImpl:
		BarImpl=(IBarImpl)pb;
		InitBar();
		break;
	case BarEvent.Recalc:
		// pb is a boxed int here, and a nonzero value also repaints the bar.
		if ((int)pb!=0)
			Invalidate();
		LayoutDirtyFlags|=ValueMode.NeedsRecalc;
		break;
	case BarEvent.ChangeClient:
		if ((bool)pb || (LayoutDirtyFlags&ValueMode.DockChanged)!=0)
		{
			LayoutDirtyFlags|=ValueMode.NeedsRecalc;
			LayoutDirtyFlags&=~ValueMode.DockChanged;
		}
		break;
	// Answers the host's size request. It lays out against the available size, then reports the
	// width and height of a grid that fits, using the border w and dropping the trailing
	// RowPadding.
	case BarEvent.BestSize:
	{
	BarBestSize b=(BarBestSize)pb;
	int w=DisplayInfo.XScrToPrn(BorderSize);

	Rectangle x=new Rectangle(new Point(0, 0), b.sizeAvail);
		RecalcLayout(b.GraphicsContext, ref x, b.bPrint);
		// When both the requested and the current position are floating, the bar grows by keeping
		// either the columns or the rows, whichever adds less. For example, 10 items on a 3x3 grid
		// give o1=4 and p=4. With ColumnWidth 80 and RowHeight 20, widening costs 80 against 20
		// for heightening, so the bar keeps 3 columns and becomes 4 rows tall.
		if ((b.nDockPos&FloatingDock)!=0  &&  (b.nCurrDockPos&FloatingDock)!=0  &&  ItemCount!=0)
		{
			o1=(ItemCount+ColumnCount-1)/ColumnCount;
			p=(ItemCount+RowCount-1)/RowCount;
			if ((p-ColumnCount)*ColumnWidth>(o1-RowCount)*RowHeight)
			{
				b.size.Width=ColumnWidth*ColumnCount+w;
				b.size.Height=RowHeight*o1+w-RowPadding;
			}
			else
			{
				b.size.Width=ColumnWidth*p+w;
				b.size.Height=RowHeight*RowCount+w-RowPadding;
			}
		}
		else
		{
		Size x2=b.sizeAvail;

			x2.Width-=w;
			x2.Height-=w;
			CalculateGrid(b.nDockPos, ref x2, out o1, out p, false);
			b.size.Width=p*ColumnWidth+w;
			b.size.Height=o1*RowHeight+w-RowPadding;
		}
		// A grid that differs from the current one, or any scrolling legend, is marked so the next
		// paint lays out again at the new size.
		if (o1!=RowCount || p!=ColumnCount || Scrolls)
			LayoutDirtyFlags|=ValueMode.NeedsRecalc;
		break;
	}
	case BarEvent.GetGap:
		return BarImpl.ExternalGap;
	case BarEvent.PrepareGraphics:
		if (DisplayInfo!=null)
			RenderUtils.ApplySmoothing(pb as IGraphicsEx, DisplayInfo.Owner.Frame.Smoothing);
		break;
	}
	return 0;
}	// BarEvent


/// <summary>
/// Paints one legend pass. It relays out on a normal pass if needed, computes the cell pitch, then
/// visits cells left to right and top to bottom. For each kept item it draws the label text plus
/// either a marker or a value string in the TextOffset strip.
/// </summary>
bool IBarClient.PaintClient(PaintBar b, ref PaintInfo p)
{
string t, mask=null;
bool m;
int x, visibleEnd, firstIndex, labelEnd, rowIndex, columnIndex, i, g, f, a;
TextFormatFlags ad;
Rectangle r1, r2;
string e;
bool b2;
Font font;
Rectangle r;
int labelIndex;
GalleryRenderer h2;
bool b3;
IGraphicsEx gx=p.gx;

	b2=((b&(PaintBar.Border|PaintBar.Shadow))!=0);
	clientRect=r=p.rClient;
	if ((LayoutDirtyFlags&ValueMode.NeedsRecalc)!=0  &&  (b&PaintBar.Normal)!=0)
		RecalcLayout(gx, ref r, b2, ref p.rMain);
	// An empty grid, as left by RecalcLayout when there are no visible items, paints nothing but
	// still reports success.
	if (RowCount==0  &&  ColumnCount==0)
		return true;

	RenderUtils.ApplySmoothing(gx, DisplayInfo.Owner.Frame.Smoothing);
	b3=RenderUtils.IsRightToLeftCulture(DisplayInfo.Owner.Culture);
	b3=b3 || ((LegendFlags&LegendBoxFlag.RightAlign)!=0);

	font=LegendFont;
	// Five screen units of inner margin, converted to print units, are removed from every side.
	a=DisplayInfo.XScrToPrn(5);
	r.Inflate(-a, -a);
	g=RowHeight;
	// With the Top bit docked or alignment value 0, rows stretch to share the height, and the Max
	// keeps them at least RowHeight. For example, a height of 100 with 2 rows and RowHeight 30
	// gives g=50.
	if ((BarImpl.Docked&Docked.Top)!=0  ||  (int)CurrentAlignment==0)
	{
		g=System.Math.Max(g, r.Height/RowCount);
	}
	f=ColumnWidth;
	if ((BarImpl.Docked&VerticalDock)!=0  ||  (int)CurrentAlignment==0)
	{
		f=System.Math.Max(f, r.Width/ColumnCount);
	}

	// Cells run from ScrollPos to ScrollPos+ItemCount. Label indices are bounded separately by
	// ScrollPos+TotalCount, because skipped items consume labels without consuming cells.
	firstIndex=ScrollPos;
	visibleEnd=ItemCount+firstIndex;
	labelEnd=TotalCount+firstIndex;
	// Right-to-left cultures and the RightAlign flag put text on the left with the marker or value
	// after it. Otherwise TextOffset is reserved on the left of each cell.
	ad=b3 ? TextFormatFlags.RIGHT : TextFormatFlags.LEFT;
	if ((LegendFlags&LegendBoxFlag.WordBreak)!=0)
		ad|=TextFormatFlags.WORDBREAK;
	else
		ad|=TextFormatFlags.SINGLELINE;
	r1=default(Rectangle);
	r2=default(Rectangle);
	r1.X=r.X;
	r1.Y=r.Y;
	if ((ad&TextFormatFlags.RIGHT)==0)
		r1.X+=TextOffset;
	r1.Height=System.Math.Min(g, r.Bottom-r1.Y);
	// Single-line text in a stretched row is centred vertically. For example, g=50 and
	// RowHeight=30 move it down by 10.
	if ((int)CurrentAlignment==0  &&  (LegendFlags&LegendBoxFlag.WordBreak)==0)
		r1.Y+=(g-RowHeight)/2;

	r2.Y=r1.Y;
	r2.Height=r1.Height;
	if (PrimaryLabels.Count==0)
		mask=LabelMask;
	h2=(GalleryRenderer)CreateContext(gx);
	CultureInfo ci=(h2!=null ? h2.culture : CultureInfo.CurrentCulture);
	// Builds a composite format that pads the 1-based number to the digit count of visibleEnd. For
	// visibleEnd 120 this gives "{0,-3:G}:" for left text and ":{0,-3:G}" for right text.
	if (SecondaryLabels.Count==0)
	{
	int zz;

		e=visibleEnd.ToString(ci);
		zz=e.Length;
		if ((ad&TextFormatFlags.RIGHT)!=0)
			e=string.Format(ci, ":" + "{0}0,-{1}:G{2}", "{", zz, "}");
		else
			e=string.Format(ci, "{0}0,-{1}:G{2}:", "{", zz, "}");
	}
	else
		e="";
	labelIndex=firstIndex;
	// Reversed order starts at the last label and steps backwards, while cells are still filled in
	// forward order.
	m=IsReversedOrder(h2);
	if (m)
	{
		labelIndex=labelEnd-1;
		i=-1;
	}
	else
	{
		i=1;
	}

	rowIndex=columnIndex=0;
	Color c1;
	TextPainter painter, valuePainter;

	// The monochrome chart type forces black text regardless of TextColor.
	c1=DisplayInfo.Owner.HasChartTypeFlag(ChartTypeEx.Monochrome) ? Color.Black : TextColor;
	painter=TextPainter.CreateSimple(c1, ad);
	valuePainter=new TextPainter(c1, StringAlignment.Near, StringAlignment.Near);

	int cellIndex=firstIndex;
	while (cellIndex<visibleEnd)
	{
	bool b1;

		// Stops once a row would start below the area or the labels run out, even if cells remain.
		if (r1.Y>r.Bottom  ||  labelIndex==labelEnd)
			break;
		// Without primary labels, text comes from the subclass mask applied to the 1-based label
		// index.
		if (PrimaryLabels.Count!=0)
			t=PrimaryLabels[labelIndex];
		else
			t=string.Format(ci, mask, labelIndex+1);
		// Skipped items advance the label index but not cellIndex, so they take no cell and do not
		// count toward ItemCount.
		if (SkipItem(h2, labelIndex, t))
		{
			labelIndex+=i;
			continue;
		}
		// Text width is the column less the offset strip, clipped at the area's right edge.
		if ((ad&TextFormatFlags.RIGHT)!=0)
			r1.Width=System.Math.Min(f, r.Right-r1.X)-TextOffset+1;
		else
			r1.Width=System.Math.Min(f-TextOffset, r.Right-r1.X)+1;

		// PrepareItem must run before drawing so the subclass context reflects this item when
		// DrawMarker is called.
		PrepareItem(h2, labelIndex);
		painter.DrawText(gx, font, t, ref r1);
		b1=DrawMarkers;
		if (b1)
		{
			// A right-aligned marker sits MarkerSize past the text's right edge, and never left of
			// the area. A left marker sits inside the TextOffset strip before the text.
			if ((ad&TextFormatFlags.RIGHT)!=0)
				a=System.Math.Max(r1.Right+MarkerSize, r.X)+MarkerOffset-MarkerSize/4;
			else
				a=r1.X-TextOffset+MarkerOffset+MarkerSize/4;
			x=r1.Y+MarkerOffset;
			DrawMarker(h2, a, x, g);
		}
		else
		{
			// Without markers, the strip holds either the secondary label with a colon on the text
			// side or the padded 1-based number.
			if (SecondaryLabels.Count!=0)
			{
				if ((ad&TextFormatFlags.RIGHT)!=0)
					t=":" + SecondaryLabels[labelIndex];
				else
				{
					t=SecondaryLabels[labelIndex];
					t+=":";
				}
			}
			else
				t=string.Format(ci, e, labelIndex+1);
			if ((ad&TextFormatFlags.RIGHT)!=0)
			{
				r2.X=r1.Right+MarkerSize;
				r2.Width=System.Math.Min(TextOffset, r.Right-r2.X)-1-MarkerSize/4;
			}
			else
			{
				r2.X=r1.Left-TextOffset+MarkerSize/4;
				r2.Width=System.Math.Min(TextOffset, r.Right-r2.X)-1;
			}
			valuePainter.DrawText(gx, font, t, ref r2);
		}
		// After ColumnCount cells the next row starts with the same left inset. Painting ends
		// after RowCount rows.
		columnIndex++;
		if (columnIndex>=ColumnCount)
		{
			r1.X=r.X;
			if ((ad&TextFormatFlags.RIGHT)==0)
				r1.X+=TextOffset;
			r1.Y+=g;
			r1.Height=System.Math.Min(g, r.Bottom-r1.Y);
			r2.Y=r1.Y;
			r2.Height=r1.Height;
			columnIndex=0;
			rowIndex++;
			if (rowIndex>=RowCount)
				break;
		}
		else
			r1.X+=f;
		labelIndex+=i;
		cellIndex++;
	}

	// The context is ended only when it exists, and ReleaseContext and both painters are then
	// always cleaned up.
	if (h2!=null)
		h2.renderer3D.EndPaint(gx);
	ReleaseContext(h2);
	painter.Dispose();
	valuePainter.Dispose();
	return true;
}	// PaintClient


bool IBarClient.ShowToolTips()
{
	return false;
}	// ShowToolTips


bool IBarClient.GetToolTipText(Point p, ref string t)
{
	return false;
}	// GetToolTipText


/// <summary>
/// The legend claims every point as a single hit target.
/// </summary>
object IBarClient.HitTest(bool b, int x, int y, ref object func, ref HitType ht)
{
	return this;
}	// HitTest


#endregion


#region IUIObjPaint Members


void IUIObjPaint.GetPaintLocation(out object c, out Rectangle r)
{
	c=BarImpl.Control;
	r=BarImpl.PaintRectangle;
}	// GetPaintLocation

#endregion


/// <summary>
/// Passes an empty bc, so the owner is laid out through PaintWithClientRect rather than
/// PrepareLayout.
/// </summary>
void RecalcLayout(IGraphicsEx b, ref Rectangle d, bool e)
{
Rectangle bc=Rectangle.Empty;
	RecalcLayout(b, ref d, e, ref bc);
}	// RecalcLayout


/// <summary>
/// Recomputes the sizing fields and the grid. NeedsRecalc is cleared first, and nothing happens
/// without DisplayInfo. Sizes are measured with the legend font on b, or on a temporary graphics
/// object disposed at the end.
/// </summary>
void RecalcLayout(IGraphicsEx b, ref Rectangle d, bool e, ref Rectangle bc)
{
string bd;
int y, x, h, f;
Font font;
Size size;
int m, p, q;
Rectangle b1;
Size b2;
int t;
bool g, b3;
bool dispose_gx=false;
bool dt;
int i;

	if (DisplayInfo==null)
		return;
	LayoutDirtyFlags&=~ValueMode.NeedsRecalc;
	System.Globalization.CultureInfo z4=DisplayInfo.Owner.Culture;
	if (e && !bc.IsEmpty)
		DisplayInfo.Owner.PrepareLayout(b, e, ref bc);
	else
		DisplayInfo.Owner.PaintWithClientRect(b, e);
	LoadLabels();

	// q becomes TotalCount, and p, the count of items to show, becomes ItemCount.
	q=GetItemCount(out p);

	// No visible items leaves ItemCount at zero and a 0x0 grid, so painting draws nothing.
	if (p==0)
	{
		ItemCount=0;
		RowCount=ColumnCount=0;
		return;
	}
	// The temporary graphics object is created only after the zero-items return, so that early
	// exit has nothing to dispose.
	if (b==null)
	{
		b=new GraphicsWrapper(BarImpl.CreateGraphics());
		dispose_gx=true;
	}
	font=LegendFont;
	SizeF sizef;
	// The width of one "a" serves as MarkerSize, which sets the marker spacing and the gaps used
	// throughout painting.
	sizef=b.MeasureString("a", font);
	size=sizef.ToSize();
	MarkerSize=size.Width;
	x=f=b.GetFontHeight(font);
	if (d.IsEmpty)
		b1=BarImpl.DisplayRectangle;
	else
		b1=d;
	t=DisplayInfo.XScrToPrn(BorderSize);
	b2=new Size(b1.Width-t, b1.Height-t);

	size=PrimaryLabels.GetTextExtent(b, font, false, out b3);
	y=size.Width;
	h=System.Math.Max(f, size.Height);
	size=SecondaryLabels.GetTextExtent(b, font, false, out g);
	b3|=g;
	m=size.Width;
	// When only secondary labels exist, they are promoted to primary so that the text column uses
	// them.
	if (SecondaryLabels.Count!=0  &&  PrimaryLabels.Count==0)
	{
		PrimaryLabels=SecondaryLabels;
		SecondaryLabels=LabelList.GetDefault();
		y=m;
		m=0;
	}

	// With no labels, the text width is measured from the mask formatted with the item count p.
	if (PrimaryLabels.Count==0)
	{
		bd=LabelMask;
		bd=string.Format(z4, bd, p);
		sizef=b.MeasureString(bd, font);
		size=sizef.ToSize();
		y=size.Width;
	}
	else if (e  &&  !b3)
	{
		y=DisplayInfo.XScrToPrn(y);
		m=DisplayInfo.XScrToPrn(m);
	}

	// For example, a font height of 14 gives RowPadding 7, and RowHeight becomes max(14, label
	// height)+7.
	RowPadding=(f/2);
	h+=RowPadding;

	dt=DrawMarkers;

	// Without markers, the offset strip must fit the widest value text: the secondary point count
	// plus a colon, or a colon added to the secondary label width. With markers it is one font
	// height wide.
	if (!dt)
	{
		if (SecondaryLabels.Count==0)
			bd=string.Format(z4, "{0}:", DisplayInfo.Owner.SecondaryData.PointCount);
		else
			bd=":";
		sizef=b.MeasureString(bd, font);
		size=sizef.ToSize();
		m+=size.Width;
		i=m;
	}
	else
		i=x;
	i+=MarkerSize/2;

	// ColumnWidth is the text width plus the strip. For example, text 60, font height 14 and
	// MarkerSize 6 give TextOffset 17 and ColumnWidth 77.
	y+=i;

	ItemCount=p;
	ColumnWidth=y;
	RowHeight=h;
	Docked nDockPos=BarImpl.Docked;
	CalculateGrid(nDockPos, ref b2, out RowCount, out ColumnCount, true);
	TextOffset=i;
	MarkerOffset=(x/2);
	TotalCount=q;
	if (dispose_gx)
		b.Dispose();
}	// RecalcLayout


/// <summary>
/// Chooses i rows and f columns for ItemCount cells. g and h are the columns and rows that fit in
/// c, each clamped to 1..ItemCount, and RowPadding is added back because the last row needs none.
/// The (n+k-1)/k terms are ceiling divisions. When bb is set, the result never exceeds what fits.
/// </summary>
void CalculateGrid(Docked b, ref Size c, out int i, out int f, bool bb)
{
double d;
int xa, x1;

	if (ItemCount==0)
	{
		i=f=0;
		return;
	}

	int g=System.Math.Min(ItemCount, System.Math.Max(1, c.Width/ColumnWidth));
	int h=System.Math.Min(ItemCount, System.Math.Max(1, (c.Height+RowPadding)/RowHeight));
	// The floating shape is near square: 10 items give ceil(sqrt 10)=4 rows and 3 columns. If that
	// does not fit and bb is set, it switches to the fitting column count and the rows that column
	// count needs.
	if ((b&FloatingDock)!=0)
	{
		d=System.Math.Sqrt(ItemCount);
		xa=(int)System.Math.Ceiling(d);
		x1=(ItemCount+xa-1)/xa;
		if (bb  &&  (g<x1  ||  h<xa))
		{
			x1=g;
			xa=(ItemCount+x1-1)/x1;
		}
	}
	else if ((b&VerticalDock)!=0)
	{
		x1=(ItemCount+h-1)/h;
		if (x1<=g)
			xa=(ItemCount+x1-1)/x1;
		else
		{
			xa=System.Math.Min(ItemCount, h);
		}
	}
	else
	{
		xa=(ItemCount+g-1)/g;
		if (xa<=h)
			x1=(ItemCount+xa-1)/xa;
		else
		{
			x1=System.Math.Min(ItemCount, g);
		}
	}
	xa=System.Math.Max(xa, 1);
	x1=System.Math.Max(x1, 1);
	if (bb)
	{
		xa=System.Math.Min(xa, h);
		x1=System.Math.Min(x1, g);
	}
	i=xa;
	f=x1;
}	// CalculateGrid


/// <summary>
/// Shrinks rClient along the dock axis to the grid's size and positions it by alignment. When the
/// Top bit is set, the width is set from the columns; otherwise the height is set from the rows. If
/// the grid does not fit, rClient is left untouched.
/// </summary>
void IBarClient.GetCompactDisplay(Docked nDockPos, ref Rectangle rClient, ref Size sBorder, ref Size sClient)
{
int newsize;
int x=DisplayInfo.XScrToPrn(BorderSize);

	if ((LayoutDirtyFlags&ValueMode.NeedsRecalc)!=0)
		RecalcLayout(null, ref rClient, false);
	if ((nDockPos&Docked.Top)!=0)
	{
		newsize=ColumnCount*ColumnWidth+x;
		if (newsize>rClient.Width)
			return;
		x=rClient.Right;
		rClient.Width=newsize;
	}
	else
	{
		newsize=RowCount*RowHeight+x-RowPadding;
		if (newsize>rClient.Height)
			return;
		x=rClient.Bottom;
		rClient.Height=newsize;
	}

	switch (CurrentAlignment)
	{
	case ToolAlignment.Near:
		if ((nDockPos&Docked.Top)!=0)
			rClient.X+=sBorder.Width;
		else
			rClient.Y+=sBorder.Height;
		break;
	// x now holds the far edge. For example, X=0, Right=400 and newsize=200 centre the legend at
	// X=100.
	case ToolAlignment.Center:
		if ((nDockPos&Docked.Top)!=0)
			rClient.X+=(x-rClient.X-newsize)/2;
		else
			rClient.Y+=(x-rClient.Y-newsize)/2;
		break;
	case ToolAlignment.Far:
		if ((nDockPos&Docked.Top)!=0)
			rClient.X=x-newsize-sClient.Width;
		else
			rClient.Y=x-newsize-sClient.Height;
		break;
	}
}	// GetCompactDisplay


#region Properties

[DefaultValue(true)]
[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.AutoSize")]
public bool AutoSize
{
	get
	{
		return BarImpl.AutoSize;
	}
	set
	{
		BarImpl.AutoSize=value;
	}
}	// AutoSize

[DefaultValue(Docked.Right)]
[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.Docked")]
public Docked Docked
{
	get
	{
		return BarImpl.Docked;
	}
	set
	{
		BarImpl.Docked=value;
	}
}	// Docked

/// <summary>
/// Color.Empty in CustomBackColor means no custom colour, so the element colour comes from display
/// info, and ShouldSerializeBackColor skips saving.
/// </summary>
[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.BackColor")]
public Color BackColor
{
	get
	{
		return ((IDisplayInfo)DisplayInfo).GetElementColor(ElementColor.LegendBackground, CustomBackColor);
	}
	set
	{
		CustomBackColor=value;
		Invalidate();
	}
}	// BackColor

[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.Width")]
public int Width
{
	get
	{
		return BarImpl.Width;
	}
	set
	{
		BarImpl.Width=value;
	}
}	// Width

[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.Height")]
public int Height
{
	get
	{
		return BarImpl.Height;
	}
	set
	{
		BarImpl.Height=value;
	}
}	// Height


[Browsable(false)]
[DefaultValue(false)]
[EldevexDescription("LegendBoxBase.Visible")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool Visible
{
	get
	{
		return BarImpl.Visible;
	}
	set
	{
		BarImpl.Visible=value;
	}
}	// Visible


/// <summary>
/// Changing the drawing area asks the owner for a full invalidate and recalc, not just a repaint.
/// </summary>
[Browsable(false)]
[DefaultValue(true)]
[EldevexDescription("LegendBoxBase.DrawingArea")]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public bool DrawingArea
{
	get
	{
		return BarImpl.DrawingArea;
	}
	set
	{
		BarImpl.DrawingArea=value;
		SizeToFit();
	}
}	// DrawingArea


public virtual void SizeToFit()
{
	DisplayInfo.RequestUpdate(SetPropFlag.Invalidate|SetPropFlag.Recalc);
}	// SizeToFit


public void Invalidate()
{
	BarImpl.Invalidate();
}	// Invalidate


IBarImpl IBarClient.Bar
{
	get
	{
		return BarImpl;
	}
}	// Bar

#endregion


#region Serialization

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeBackColor()
{
	return (CustomBackColor!=Color.Empty);
}	// ShouldSerializeBackColor


/// <summary>
/// An explicit size is persisted only when AutoSize is off.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeWidth()
{
	return !BarImpl.AutoSize;
}	// ShouldSerializeWidth


[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeHeight()
{
	return !BarImpl.AutoSize;
}	// ShouldSerializeHeight


[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeTextColor()
{
	return CustomTextColor!=Color.Empty;
}	// ShouldSerializeTextColor

#endregion


#region Helpers


/// <summary>
/// Falls back to a newly created default font when no display info has been set yet.
/// </summary>
Font LegendFont
{
	get
	{
		if (DisplayInfo!=null)
			return DisplayInfo.Owner.Font;
		return RenderUtils.CreateDefaultFont();
	}
}	// LegendFont

#endregion


#region National Properties

[EldevexDescription("LegendBoxBase.Flags")]
[NotifyParentProperty(true)]
[DefaultValue(LegendBoxFlag.ShowMenu)]
public LegendBoxFlag Flags
{
	get
	{
		return LegendFlags;
	}
	set
	{
		LegendFlags=value;
		Invalidate();
	}
}	// Flags

[EldevexDescription("LegendBoxBase.Alignment")]
[NotifyParentProperty(true)]
[DefaultValue(ToolAlignment.Center)]
public ToolAlignment Alignment
{
	get
	{
		return CurrentAlignment;
	}
	// Spread turns Compact off, and the grid is marked for relayout before the repaint.
	set
	{
		CurrentAlignment=value;
		BarImpl.Compact=(CurrentAlignment!=ToolAlignment.Spread);
		LayoutDirtyFlags|=ValueMode.NeedsRecalc;
		BarImpl.Invalidate();
	}
}	// Alignment

[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.ToolBorder")]
[DefaultValue(ToolBorder.None)]
public ToolBorder BorderStyle
{
	get
	{
		return BarImpl.ToolBorder;
	}
	set
	{
		BarImpl.ToolBorder=value;
		BarImpl.RecalcFrameLayout(true);
	}
}	// BorderStyle

[NotifyParentProperty(true)]
[EldevexDescription("LegendBoxBase.TextColor")]
public Color TextColor
{
	get
	{
		return DisplayInfo.GetElementColor(ElementColor.LegendText, CustomTextColor);
	}
	set
	{
		CustomTextColor=value;
		BarImpl.Invalidate();
	}
}	// TextColor

#endregion
}	// LegendBoxBase
}
