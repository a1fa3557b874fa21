/*
 * Supplies a legend's item hooks in one of two modes chosen at construction. It either lists
 * series, with labels from SeriesLabels and a colour marker each, or lists data points, with
 * labels from the X-axis labels, a scroll offset taken from DisplayInfo.LineSpacing and value text
 * in place of markers unless the gallery or chart type calls for markers. LoadLabels, GetItemCount
 * and the per-item hooks feed the base layout and paint loop.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
[ToolboxItem(false)]
internal sealed class LegendBoxSeries : LegendBoxBase
{
internal bool ShowValues;

public LegendBoxSeries()
{
}	// LegendBoxSeries


public LegendBoxSeries(bool values)
{
	ShowValues=values;
}	// LegendBoxSeries


protected override bool Scrolls
{
	get
	{
		return ShowValues;
	}
}	// Scrolls

protected override int ScrollPos
{
	get
	{
		if (!ShowValues)
			return 0;
		return DisplayInfo.LineSpacing;
	}
}	// ScrollPos


protected override string LabelMask
{
	get
	{
		return DisplayInfo.Owner.GetString(ShowValues ? "LegMask.Values" : "LegMask.Series");
	}
}	// LabelMask


protected override bool DrawMarkers
{
	get
	{
		// The NoColor flag suppresses markers in both modes. In value mode, markers appear only
		// for one-series galleries or the EachBar chart type.
		return (!ShowValues  ||  (DisplayInfo.GalleryProperties&GalleryProp.OneSeries)!=0  ||  DisplayInfo.Owner.Frame.HasChartType(ChartType.EachBar))
			&&  (LegendFlags&LegendBoxFlag.NoColor)==0;
	}
}	// DrawMarkers


protected override ChartElement CreateContext(IGraphicsEx b)
{
GalleryRenderer p;

	p=new GalleryRenderer(DisplayInfo.Owner, false, true);
	p.graphicsContext=b;
	p.SetEnabled(false);
	return p;
}	// CreateContext


protected override void ReleaseContext(ChartElement p)
{
	p.ResetLayout();
	p.FinishPaint();
}	// ReleaseContext


protected override bool IsReversedOrder(ChartElement p)
{
bool v;

	// A stacked series list shown in a single column is reversed, and the Inverted flag flips
	// whichever result applies.
	v=(!ShowValues  &&  ((int)p.chartArea.StackMode!=0 && ColumnCount==1));
	v=(v  &&  (LegendFlags&LegendBoxFlag.Inverted)==0)  ||  ((!v)  &&  (LegendFlags&LegendBoxFlag.Inverted)!=0);
	return v;
}	// IsReversedOrder


/// <summary>
/// Skips series whose visibility attribute is not supported while the visibility flag is in use,
/// and, with SkipEmpty, any empty label.
/// </summary>
protected override bool SkipItem(ChartElement q, int g, string t)
{
	return (!ShowValues  &&  q.HasMultiFlag(MultiFlag.Visible) && !DisplayInfo.Owner.GetSeriesAttributesForBar(g, MultiFlag.Visible).IsSupported)
			|| (LegendFlags&LegendBoxFlag.SkipEmpty)!=0  &&  t.Length==0;
}	// SkipItem

protected override void PrepareItem(ChartElement q, int g)
{
	if (!ShowValues)
	{
		q.leftMargin=g;
		q.SetSeriesIndex(g);
	}
	else
	{
		q.rightMargin=g;
		q.IsInRange(0, g);
	}
	q.chartArea.Spacing=(short)MarkerOffset;
	q.UpdateSeries();
}	// PrepareItem


protected override void DrawMarker(ChartElement q, int x, int y, int h)
{
	q.DrawLegendMarker(x, y, MarkerOffset, 0, true);
}	// DrawMarker


/// <summary>
/// Missing label lists are replaced by defaults, so the base never sees null lists.
/// </summary>
protected override void LoadLabels()
{
	if (ShowValues)
	{
		PrimaryLabels=DisplayInfo.Owner.AxisX.Labels;
		SecondaryLabels=null;
	}
	else
	{
		PrimaryLabels=DisplayInfo.Owner.SeriesLabels;
		SecondaryLabels=null;
	}
	if (PrimaryLabels==null)
		PrimaryLabels=LabelList.GetDefault();
	if (SecondaryLabels==null)
		SecondaryLabels=LabelList.GetDefault();
}	// LoadLabels


/// <summary>
/// Returns the total item count and outputs the count to show. In value mode the total is capped by
/// DisplayInfo.Margin and falls back to it without labels; for example, no labels and Margin 12
/// give 12. SkipEmpty caps the shown count by the non-empty labels.
/// </summary>
protected override int GetItemCount(out int x)
{
int count;

	count=PrimaryLabels.Count;
	if (ShowValues)
	{
		count=System.Math.Min(count, DisplayInfo.Margin);
		if (count==0)
			count=DisplayInfo.Margin;
	}
	else
	{
		if (count==0)
			count=DisplayInfo.Owner.SecondaryData.SeriesCount;
	}

	if ((LegendFlags&LegendBoxFlag.SkipEmpty)!=0)
		x=System.Math.Min(count, PrimaryLabels.NonEmptyCount);
	else
		x=count;
	if (!ShowValues && DisplayInfo.Owner.HasMultiFlag(null, MultiFlag.Visible))
		x=System.Math.Min(x, DisplayInfo.LabelGap);
	return count;
}	// GetItemCount
}	// LegendBoxSeries
}
