/*
 * Two gallery handlers draw bar and line series through IGalleryHandler, taking all geometry and
 * drawing state from a ChartElement passed on each call. For each point the caller calls
 * GetSeriesRange: Bar works out a category slot, draws a box through DrawBox when chart.isReversed
 * is set, then moves chart.gapWidth forward; Line connects the previous point held in lastX/lastY
 * to the current origin3D point and draws markers and labels. Both answer through the first and
 * second out values, either 0/1 or 1/0. Line's stored point carries over between calls, so points
 * must arrive in order, and ResetGallery leaves it unchanged.
 */
namespace SysaVo.ChartFX.Lite.GalleryObj
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using SysaVo.ChartFX.Lite;
	using SysaVo.ChartFX.Lite.Base;

	public sealed class Bar : IGalleryHandler
	{
		void IGalleryHandler.ResetGallery()
		{
		}

        /// <summary>
        /// Every index maps to property index 1.
        /// </summary>
        int IGalleryHandler.GetPropertyIndex(int index)
        {
            return 1;
        }

        /// <summary>
        /// Only index 2 gets the bar flags; any other index gets Bits0000.
        /// </summary>
        GalleryProp IGalleryHandler.GetGalleryProp(int index)
        {
            if (index == 2)
            {
                return GalleryProp.Stacked | GalleryProp.Horz | GalleryProp.SideBySide | GalleryProp.Cylinder | GalleryProp.Axis | GalleryProp.UseIniValues;
            }
            return GalleryProp.Bits0000;
        }

		object IGalleryHandler.GetAttributeValue(int index, GalleryAttribute attribute, int series, ChartElement chart)
		{
			return null;
		}

        void IGalleryHandler.GetSeriesRange(int index, ChartElement chart, out int first, out int second)
        {
            int position;
            int top = chart.columnWidth;
            // Integer division halves the span, e.g. dataIndex 10 and endY 3 give (10 - 3 + 1) / 2
            // = 4, so position = gapWidth + LabelSize * 4.
            int width = (chart.dataIndex - chart.endY + 1) / 2;
            position = chart.gapWidth + (chart.seriesData.LabelSize * width);
            if (chart.seriesData.TickOffset > 1)
            {
                // The width is the distance between the MultiplyDivide results for startX + 1 and
                // startX, each scaled by LabelSize, so Math.Abs keeps it positive whatever the
                // sign of LabelSize.
                int nextPosition = position + (chart.seriesData.LabelSize * RenderUtils.MultiplyDivide(chart.startX + 1, chart.endY, chart.seriesData.TickOffset));
                position += chart.seriesData.LabelSize * RenderUtils.MultiplyDivide(chart.startX, chart.endY, chart.seriesData.TickOffset);
                width = Math.Abs(nextPosition - position);
            }
            else
            {
                // The else branch runs when TickOffset is not above 1. Width is never below 1.
                width = Math.Max(chart.endY / chart.seriesData.TickOffset, 1);
            }
            if (chart.isReversed)
            {
                Face faces;
                // A stacked 3D bar starts with its four side faces and gets top and bottom faces
                // only under the tests below; every other bar draws Face.All.
                if ((chart.chartArea.StackMode != Stacked.No) && chart.IsChartType(ChartType.Show3D))
                {
                    faces = (Face.Front | Face.Back) | (Face.Right | Face.Left);
                    if (!chart.isLegendVisible || (chart.leftMargin == chart.paddingBottom))
                    {
                        if (chart.leftMargin == chart.paddingRight)
                        {
                            faces |= (Face.Top | Face.Bottom);
                        }
                        else
                        {
                            // A positive product picks Top; a zero or negative product picks
                            // Bottom, e.g. minValue -2 and startAngle 1 give -2, so Bottom.
                            faces |= (chart.minValue * chart.startAngle) > 0d ? Face.Top : Face.Bottom;
                        }
                    }
                }
                else
                {
                    faces = Face.All;
                }
                if (!chart.isLegendVisible)
                {
                    // BorderMode is cast straight to Face bits and added to the mask.
                    faces |= (Face)chart.chartArea.BorderMode;
                }
                int bottom = chart.stackLevel;
                DrawBox(chart, position, top, width, bottom, chart.origin3D.z, chart.pieSliceIndex, faces, chart.minValue);
            }
            // gapWidth moves to the middle of the slot whether or not a box was drawn, e.g.
            // position 40, LabelSize 1, width 10 gives 45.
            chart.gapWidth = position + ((chart.seriesData.LabelSize * width) / 2);
            chart.FinishDrawing();
            // The 0/1 answer needs a clustered or non-3D chart that is also unstacked and not
            // overlapped; every other case gets 1/0.
            if (chart.IsChartType(ChartType.Cluster) || !chart.IsChartType(ChartType.Show3D))
            {
                if ((chart.chartArea.StackMode == Stacked.No) && !chart.seriesData.IsOverlapped)
                {
                    first = 0;
                    second = 1;
                    return;
                }
            }
            first = 1;
            second = 0;
        }

		internal static void DrawBox(ChartElement chart, int x, int y1, int width, int y2, int z, int depth, Face faces, double value)
		{
			Point3D from;
			Point3D to;
			Brush backBrush;
			Flag3D flags;
			// Negative z is clamped to 0 and width to at least 1, so the cube never has negative
			// depth start or zero width.
			z = Math.Max(z, 0);
			width = Math.Max(width, 1);
			// A flat, non-exploded bar with equal ends gets one extra unit, so a zero-height bar
			// still shows one line.
			if ((y1 == y2) && (!chart.IsChartType(ChartType.Show3D) && !chart.isExploded))
			{
				y2++;
			}
			if (chart.seriesData.IsInverted)
			{
				int lastOffset = width - 1;
				// For horizontal bars the bar's value extent (y1 - y2) becomes the drawn width.
				// The category slot then sets the y range, with y1 at the far edge x + LabelSize *
				// (width - 1).
				width = y1 - y2;
				y1 = x + (chart.seriesData.LabelSize * lastOffset);
				RenderUtils.SwapInts(ref x, ref y2);
				y1--;
				y2--;
				// This swaps the bit pair 0xC0000 with the bit pair 0x300000 and leaves every
				// other face bit as it was, so the faces follow the turned bar.
				faces = (Face)(((int)faces & ~0x3C0000) | (((int)faces >> 2) & 0xC0000) | (((int)faces << 2) & 0x300000));
			}
			from.x = x;
			from.y = y1;
			from.z = z;
			to.x = x + width;
			to.y = y2;
			to.z = z + depth;
			// A back brush is passed only when outsideStart is nonzero; otherwise the renderer
			// gets null.
			backBrush = (chart.outsideStart != 0) ? chart.backgroundBrush : null;
			flags = Flag3D.None;
			if (chart.seriesData.IsInverted)
			{
				flags |= Flag3D.Horizontal;
			}
			if (chart.IsChartType(ChartType.InternalBorder))
			{
				flags |= Flag3D.InternalBorder;
			}
			// The cube runs from (x, y1, z) to (x + width, y2, z + depth).
			chart.renderer3D.Cube(chart.graphicsContext, from, to, chart.fillBrush, chart.borderPen, backBrush, faces, flags, 0, 0);
		}
	}

	public sealed class Line : IGalleryHandler
	{
		/// <summary>
		/// The previous point's coordinates start at 0 for a new instance, so the first connector
		/// and marker pass use (0, 0) as the previous point.
		/// </summary>
		private int lastX;
		private int lastY;

		void IGalleryHandler.ResetGallery()
		{
		}

        int IGalleryHandler.GetPropertyIndex(int index)
        {
            return 1;
        }

		GalleryProp IGalleryHandler.GetGalleryProp(int index)
		{
			if (index == 1)
			{
				return ( GalleryProp.NeedPen | GalleryProp.Connected | GalleryProp.Horz | GalleryProp.Marker | GalleryProp.XY | GalleryProp.Centered | GalleryProp.Axis );
			}
			return ( GalleryProp.NeedPen | GalleryProp.Connected | GalleryProp.Horz | GalleryProp.Marker | GalleryProp.XY | GalleryProp.Centered | GalleryProp.Axis );
		}

		object IGalleryHandler.GetAttributeValue(int index, GalleryAttribute attribute, int series, ChartElement chart)
		{
			return null;
		}

		void IGalleryHandler.GetSeriesRange(int index, ChartElement chart, out int first, out int second)
		{
			int x = chart.origin3D.x;
			int y = chart.origin3D.y;
			// The connector is drawn only for reversed passes, and in the Lines gallery only when
			// outsideStart is 0.
			if (chart.isReversed && ((chart.outsideStart == 0) || (chart.chartArea.ChartGallery != Gallery.Lines)))
			{
				this.DrawConnector(chart, x, y, this.lastX, this.lastY);
			}
			// This draws the previous point's marker and label, and the current point's marker and
			// label only under the extra tickCount condition; a hit test draws the current point's
			// marker. The stored point is updated only after drawing.
			DrawMarkers(chart, this.lastX, this.lastY, x, y, !chart.IsChartType(ChartType.Show3D));
			this.lastX = x;
			this.lastY = y;
			first = 0;
			second = 1;
		}

		internal static void DrawSegment(ChartElement chart, int x2, int y2, int x1, int y1, int markerIndex)
		{
			// Nothing is drawn when rightMargin equals gridLines.
			if (chart.rightMargin != chart.gridLines)
			{
				chart.renderer3D.SelectMarker(chart.graphicsContext, chart.leftMargin, markerIndex);
				if (chart.IsChartType(ChartType.Show3D))
				{
					// Ordering by x gives the plane corners 0 and 1 at (x1, y1) and corners 2 and
					// 3 at (x2, y2), at depths z and z + pieSliceIndex, so the segment becomes a
					// ribbon.
					if (x1 > x2)
					{
						RenderUtils.SwapInts(ref x1, ref x2);
						RenderUtils.SwapInts(ref y1, ref y2);
					}
                    Point3D[] point3dArray = new Point3D[4];
                    point3dArray[0].z = point3dArray[3].z = chart.origin3D.z;
                    point3dArray[1].z = point3dArray[2].z = chart.origin3D.z + chart.pieSliceIndex;
                    point3dArray[2].x = point3dArray[3].x = x2;
                    point3dArray[2].y = point3dArray[3].y = y2;
                    point3dArray[0].x = point3dArray[1].x = x1;
                    point3dArray[0].y = point3dArray[1].y = y1;
					// An edge pen is passed only for exploded charts.
					chart.renderer3D.Plane(chart.graphicsContext, point3dArray, 4, chart.fillBrush, chart.isExploded ? chart.gridPen : null);
					return;
				}
                // A 2D segment of zero length is skipped.
                if ((x2 != x1) || (y2 != y1))
				{
					chart.graphicsContext.DrawLine(chart.borderPen, x1, y1, x2, y2);
				}
			}
		}

		internal void DrawConnector(ChartElement chart, int x2, int y2, int x1, int y1)
		{
			// Lines draws one straight segment; other galleries draw a step of one horizontal and
			// one vertical run.
			if (chart.chartArea.ChartGallery == Gallery.Lines)
			{
				DrawSegment(chart, x2, y2, x1, y1, -chart.rightMargin);
				return;
			}
			// For previous (10, 5) and current (4, 8), x2 < x1, so the vertical run goes at x = 10
			// from y 5 to 8, then the horizontal run at y = 8 from x 10 to 4; otherwise the
			// horizontal run at y1 comes first and the vertical run is drawn at x2.
			if (x2 < x1)
			{
				if (y1 != y2)
				{
					DrawSegment(chart, x1, y2, x1, y1, -chart.rightMargin);
				}
				// The horizontal run is drawn only when outsideEnd is 0.
				if (chart.outsideEnd == 0)
				{
					DrawSegment(chart, x2, y2, x1, y2, chart.bottomMargin);
					return;
				}
			}
			else
			{
				if (chart.outsideEnd == 0)
				{
					DrawSegment(chart, x2, y1, x1, y1, chart.bottomMargin);
				}
				if (y1 != y2)
				{
					DrawSegment(chart, x2, y2, x2, y1, -chart.rightMargin);
				}
			}
		}

		internal static void DrawMarkers(ChartElement chart, int lastX, int lastY, int x, int y, bool drawMarkers)
		{
			Point point;
			// Without a visible legend the previous point's marker and label are drawn only when
			// rightMargin differs from gridLines, labelCount is below 2 and outsideEnd is 0.
			if (!chart.isLegendVisible)
			{
				if (((chart.rightMargin != chart.gridLines) && (chart.labelCount < 2)) && (chart.outsideEnd == 0))
				{
					if (drawMarkers && (chart.markerShape != MarkerShape.None))
					{
						chart.renderer3D.SelectMarker(chart.graphicsContext, chart.leftMargin, chart.bottomMargin);
						chart.DrawMarkerAt(lastX, lastY, chart.origin3D.z);
					}
					Point3D point3D;
					point3D.x = lastX;
					point3D.y = lastY;
					point3D.z = chart.origin3D.z;
					// The 3D point is projected to screen space so the label can be placed next to
					// the marker.
					point = chart.renderer3D.Proyect(ref point3D);
					chart.AdjustLabelPoint(ref point, true);
				}
				// The current point is handled only when rightMargin equals tickCount, and
				// UpdateSeries runs only when IsInRange holds.
				if (chart.rightMargin == chart.tickCount)
				{
					if (chart.IsInRange(chart.leftMargin, chart.rightMargin))
					{
						chart.UpdateSeries();
					}
					if ((chart.rowCount < 2) && (chart.outsideStart == 0))
					{
						if (drawMarkers && (chart.markerShape != MarkerShape.None))
						{
							// The chart area's Marker is set to markerShape before the marker is
							// selected and drawn.
							chart.chartArea.Marker = chart.markerShape;
							chart.renderer3D.SelectMarker(chart.graphicsContext, chart.leftMargin, chart.tickCount);
							chart.DrawMarkerAt(x, y, chart.origin3D.z);
						}
						point = chart.renderer3D.Proyect(ref chart.origin3D);
						chart.AdjustLabelPoint(ref point, false);
					}
				}
			}
			// A hit test walks the points backwards: each point marks its own marker, as a
			// scatter point does.
			else if (drawMarkers && chart.isReversed && chart.outsideStart == 0)
			{
				chart.DrawMarkerAt(x, y, chart.origin3D.z);
			}
		}
	}
}
