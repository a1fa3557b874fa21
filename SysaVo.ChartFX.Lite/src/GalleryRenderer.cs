/*
 * Draws a chart's data points one step at a time and supplies the frames, gridlines, backgrounds,
 * markers and point labels around them. The constructor clones the chart frame into BaseSeriesInfo
 * and trims its chart-type flags to what the gallery options allow. SetEnabled fixes the series
 * range (paddingRight to paddingBottom, step paddingTop), the point range (gridLines to tickCount,
 * step paddingLeft) and the step total categoryCount. Paint then repeats ClearCache, UpdateSeries,
 * PaintCurrentMarker and OffsetBy, with leftMargin and rightMargin as the current series and point
 * and offsetValue and scaleFactor as running stack sums; ResetLayout releases the brushes, pens
 * and painters built meanwhile.
 */
namespace SysaVo.ChartFX.Lite
{
    using SysaVo.ChartFX.Lite.Base;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;

    internal sealed partial class GalleryRenderer : ChartElement
    {
        /// <summary>
        /// Vertical-axis style flags captured by the constructor; RestoreAxisStyle writes them back
        /// to the chart's vertical axis.
        /// </summary>
        public AxisStyle SavedAxisStyle;
        /// <summary>
        /// Style for the series being drawn. With per-series settings, ApplySeries replaces it with
        /// a new Clone of BaseSeriesInfo for each series; without them it stays the same object as
        /// BaseSeriesInfo, so SetSeriesStyle writes straight into the base style.
        /// </summary>
        public ChartStyleBase CurrentSeriesInfo;
        /// <summary>
        /// Clone of the chart frame on which the constructor adjusts Horz, Show3D, Cluster and the
        /// stacking mode to the gallery options; ApplySeries and SwitchSeries clone it again for
        /// per-series styles.
        /// </summary>
        public ChartStyleBase BaseSeriesInfo;

        public Chart OwnerChart;

        ColorPalette palette;

        /// <summary>
        /// Colors the current fillBrush and pens were built from. UpdateSeries compares the style's
        /// colors against these to skip rebuilding when nothing changed, and SetEnabled resets both
        /// to Color.Empty so the first comparison after setup differs from any real color.
        /// </summary>
        Color lastPrimaryColor;

        Color lastSecondaryColor;

        /// <summary>
        /// Set by SetEnabled in detecting mode when the chart stacks or mixes stacking, in place of
        /// reversing the series order; cleared at the start of every SetEnabled call.
        /// </summary>
        public bool UseReverseOrder;

        /// <summary>
        /// Renderer swapped out by Suspend3D; null means Resume3D has nothing to restore.
        /// </summary>
        I3DRenderer saved3DRenderer;

        /// <summary>
        /// bIsDetecting is kept in isLegendVisible and puts the renderer into a shadowless,
        /// monochrome, plain-axis mode; bPrepare3D runs Layout3DView once the style is prepared.
        /// </summary>
        internal GalleryRenderer(Chart chart, bool bIsDetecting, bool bPrepare3D)
        {
            OwnerChart = chart;
            seriesData = chart.DisplayInfoState;
            palette = chart.Palette;
            isLegendVisible = bIsDetecting;

            renderer3D = chart.Renderer3D;
            // Marks point positions as coming from X values for ComputeBarPosition; Suspend3D
            // later recomputes this flag from the gallery's XY option.
            if (seriesData.HasXValues)
            {
                paintFlags |= PaintMarkFlags.UseXData;
            }
            culture = chart.Culture;
            // viewHeight is incremented on every construction, and all setup after this check runs
            // only while it is at most 1.
            viewHeight++;

            if (viewHeight > 1)
            {
                return;
            }

            stackingMode = OwnerChart.Frame.StackMode;
            // viewWidth holds the chart's Revision value, which LayoutCell uses as a percentage of
            // the cell width for the 3D depth.
            viewWidth = OwnerChart.Revision;
            isReady = renderer3D.Show3DView;
            chartKind = OwnerChart.ChartTypeFlags;
            multiFlags = OwnerChart.Frame.MultiFlags;
            // chartArea starts as the same object as BaseSeriesInfo, so writes through either name
            // below affect both.
            BaseSeriesInfo = OwnerChart.Frame.Clone();
            CurrentSeriesInfo = BaseSeriesInfo;
            chartArea = BaseSeriesInfo;
            // Spacing is kept in printer units from here on. ApplySeries converts the frame's
            // screen value the same way for each per-series clone.
            chartArea.Spacing = (short)XScrToPrn(chartArea.Spacing);
            ChartDataStore data = OwnerChart.SecondaryData;
            dataSource = data;
            // primaryAxis is the value axis, taken from the style's Legend member; ApplySeries
            // repoints it per series. rotationSteps and labelRotation keep the series and point
            // counts of the secondary data, and labelRotation later shifts the point range in
            // SetEnabled.
            primaryAxis = chartArea.Legend;
            secondaryAxis = OwnerChart.HorizontalAxis;
            rotationSteps = data.SeriesCount;
            labelRotation = data.PointCount;
            SavedAxisStyle = OwnerChart.VerticalAxis.StyleFlags;
            // SetGalleryProperties must run before the checks below, because they all test
            // galleryProperty for the frame gallery's options.
            SetGalleryProperties(OwnerChart.Frame.GalleryOptions);
            // Options the gallery does not support are stripped from the copied chart type: Horz
            // unless the gallery allows it, and Show3D when the gallery forbids 3D.
            if ((galleryProperty & GalleryProp.Horz) == 0)
            {
                BaseSeriesInfo.ChartKind &= ~ChartType.Horz;
            }
            if ((galleryProperty & GalleryProp.No3D) != 0)
            {
                BaseSeriesInfo.ChartKind &= ~ChartType.Show3D;
            }
            // Show3DView is cleared on a Clone of the renderer rather than on the one read from
            // the chart, and isReady follows the new value.
            if ((galleryProperty & GalleryProp.No3DView) != 0 && isReady)
            {
                renderer3D = renderer3D.Clone();
                renderer3D.Show3DView = isReady = false;
            }
            // Cluster, stacking and forced-horizontal rules apply only when the chart does not
            // assign galleries per series. MustCluster adds Cluster only when neither the frame
            // nor any series stacks, and a gallery without the Stacked option forces stackingMode
            // to Stacked.No.
            if (!HasMultiFlag(MultiFlag.Gallery))
            {
                if ((galleryProperty & GalleryProp.NoCluster) != 0)
                {
                    BaseSeriesInfo.ChartKind &= ~ChartType.Cluster;
                }
                else if ((galleryProperty & GalleryProp.MustCluster) != 0 && stackingMode == Stacked.No && !HasMultiFlag(MultiFlag.Stacked))
                {
                    BaseSeriesInfo.ChartKind |= ChartType.Cluster;
                }
                if ((galleryProperty & GalleryProp.Stacked) == 0)
                {
                    stackingMode = Stacked.No;
                }
                if ((galleryProperty & GalleryProp.AlwaysHorz) != 0)
                {
                    BaseSeriesInfo.ChartKind |= ChartType.Horz;
                }
            }
            // Without Show3D in the adjusted type, the renderer from Renderer3D.CreateDefault
            // replaces the chart's one and isReady is cleared.
            if ((BaseSeriesInfo.ChartKind & ChartType.Show3D) == 0)
            {
                isReady = false;
                renderer3D = Renderer3D.CreateDefault();
            }

            // Writes the trimmed stacking mode back into the style; chartArea and BaseSeriesInfo
            // are the same object at this point.
            chartArea.StackMode = stackingMode;
            chartArea.ChartKind = BaseSeriesInfo.ChartKind;

            // Detecting mode: the shadow is cleared on a Clone of the renderer, the per-series
            // FillEffect flag is removed and the extended type gains NoTitleShadow, Plain2DAxis
            // and Monochrome, which the brush, pen and color helpers below test.
            if (bIsDetecting)
            {
                if (renderer3D.Shadow != Shadow.None)
                {
                    renderer3D = renderer3D.Clone();
                    renderer3D.Shadow = Shadow.None;
                }
                multiFlags &= ~MultiFlag.FillEffect;
                chartKind |= ChartTypeEx.NoTitleShadow | ChartTypeEx.Plain2DAxis | ChartTypeEx.Monochrome;
            }
            if (bPrepare3D)
            {
                Layout3DView();
            }
        }

        public override void RestoreAxisStyle()
        {
            OwnerChart.VerticalAxis.StyleFlags = SavedAxisStyle;
        }

        /// <summary>
        /// Fits the 3D view around the plot with an extra margin of DepthOffset converted to
        /// printer units. Example: depth 10 and DefaultDepth 40 give a z span of -10 to 50, and a
        /// PlotRect with left 100 and bottom 300 becomes a view rectangle with left 90 and bottom
        /// 310. Nothing happens when the chart type lacks Show3D.
        /// </summary>
        internal void Layout3DView()
        {
            if (IsChartType(ChartType.Show3D))
            {
                int depth = XScrToPrn(OwnerChart.DepthOffset);
                renderer3D.Resize(ref seriesData.OuterRect, -depth, seriesData.DefaultDepth + depth, 1);
                RECT viewRect = seriesData.PlotRect;
                viewRect.bottom = viewRect.bottom + depth;
                viewRect.left = viewRect.left - depth;
                renderer3D.SelectView(ref seriesData.OuterRect, ref viewRect, -depth, seriesData.DefaultDepth + depth);
            }
        }

        /// <summary>
        /// Sets up the stepping state read by ClearCache and OffsetBy and returns whether there is
        /// anything to draw. With b false the series run from ScrollOffset to ScrollCount and the
        /// points from 0 to Margin - 1, both in steps of 1, and the method returns true. With b
        /// true it returns false when Margin or LabelGap is zero, and otherwise reports whether the
        /// step count is positive.
        /// </summary>
        public override bool SetEnabled(bool b)
        {
            isVisible = b;
            bounds = (Rectangle)seriesData.PlotRect;
            hasLabels = true;
            // topMargin and bottomMargin hold the previous series and point; -1 makes the first
            // ClearCache treat both as changed.
            topMargin = bottomMargin = -1;
            UseReverseOrder = false;

            if (!b)
            {
                paddingRight = seriesData.ScrollOffset;
                paddingBottom = seriesData.ScrollCount;
                gridLines = 0;
                tickCount = seriesData.Margin - 1;
                paddingLeft = 1;
                paddingTop = 1;
                return true;
            }

            if (seriesData.Margin == 0 || seriesData.LabelGap == 0)
            {
                return false;
            }

            // series is the number of points that fit from LineSpacing onward, capped at Margin;
            // gridLines and tickCount become the first and last point index. Example: Margin 10,
            // PointCount 25, LineSpacing 20, StartIndex 0 and EndIndex 8 give series 5, gridLines
            // 20 and tickCount min(8, 4) + 20 = 24.
            int series = Math.Min(seriesData.Margin, OwnerChart.SecondaryData.PointCount - seriesData.LineSpacing);
            paddingRight = seriesData.ScrollOffset;
            paddingBottom = seriesData.ScrollCount;
            gridLines = Math.Min(seriesData.StartIndex, series - 1) + seriesData.LineSpacing;
            tickCount = Math.Min(seriesData.EndIndex, series - 1) + seriesData.LineSpacing;

            // With a custom horizontal layout both ends shift by labelRotation - series; in the
            // example above that is 25 - 5 = 20, giving 40 and 44.
            if (OwnerChart.HorizontalAxis.UsesCustomLayout)
            {
                gridLines += labelRotation - series;
                tickCount += labelRotation - series;
            }

            // paddingLeft is the point step and paddingTop the series step; OffsetBy adds them to
            // rightMargin and leftMargin.
            paddingLeft = seriesData.ViewCount;
            paddingTop = seriesData.ViewStart;

            // In detecting mode the point order is reversed by swapping the ends and negating the
            // step. Series order is reversed the same way only for unstacked charts without mixed
            // stacking; the others keep forward series order and set UseReverseOrder.
            if (isLegendVisible)
            {
                RenderUtils.SwapInts(ref gridLines, ref tickCount);
                paddingLeft = -paddingLeft;
                if (chartArea.StackMode == Stacked.No && !seriesData.MixedStacking)
                {
                    paddingTop = -paddingTop;
                    RenderUtils.SwapInts(ref paddingRight, ref paddingBottom);
                }
                else
                {
                    UseReverseOrder = true;
                }
            }

            // startY and startX count rows and columns for clustered and side-by-side series: they
            // start at 0 when series advance forward and at TickLength - 1 or TickOffset - 1 when
            // backward, and AdvanceGallery moves them by paddingTop. OffsetBy resets them the same
            // way on every wrap to the first series.
            startY = paddingTop > 0 ? 0 : seriesData.TickLength - 1;
            startX = paddingTop > 0 ? 0 : seriesData.TickOffset - 1;
            // endX is a countdown read from the first series' gallery attributes; AdvanceGallery
            // decrements it on each series step and compares galleries and stacking only when it
            // reaches zero.
            endX = OwnerChart.GetSeriesAttributes(this, paddingRight, MultiFlag.Gallery).GetGalleryIndex();
            // leftMargin and rightMargin are the current series and point; gapWidth and
            // columnWidth, the point's pixel position, start at -1.
            leftMargin = paddingRight;
            rightMargin = gridLines;
            columnWidth = gapWidth = -1;
            backgroundBrush = new SolidBrush(Color.Gray);
            // categoryCount is the number of steps Paint will take; OffsetBy decrements it once
            // per call. Example: 5 points and LabelGap 3 give 15.
            categoryCount = series * seriesData.LabelGap;
            // majorStep and zoomFactor receive the horizontal scale bounds; PaintCurrentMarker
            // flags X values outside them as Left or Right.
            OwnerChart.HorizontalAxis.GetScaleBounds(out majorStep, out zoomFactor);
            lastPrimaryColor = Color.Empty;
            lastSecondaryColor = Color.Empty;

            return categoryCount > 0;
        }

        /// <summary>
        /// Releases GDI+ objects created for painting. backgroundBrush from SetEnabled is disposed
        /// and set to null; fillBrush, borderPen, gridPen, titlePainter and labelPainter are
        /// disposed only when isLegendVisible is false, which Paint sets before its loop. In
        /// detecting mode UpdateSeries and CreatePens return early, so fillBrush and the pens are
        /// not built there.
        /// </summary>
        public override void ResetLayout()
        {
            if (backgroundBrush != null)
            {
                backgroundBrush.Dispose();
                backgroundBrush = null;
            }
            if (!isLegendVisible)
            {
                if (fillBrush != null)
                {
                    fillBrush.Dispose();
                }
                if (borderPen != null)
                {
                    borderPen.Dispose();
                }
                if (gridPen != null)
                {
                    gridPen.Dispose();
                }
                titlePainter.Dispose();
                labelPainter.Dispose();
            }
        }

        /// <summary>
        /// Computes everything about the current point before it is drawn: the series style on a
        /// series change, the stack base and top, and the pixel position in gapWidth, columnWidth
        /// and stackLevel. multiFlags is reloaded from the frame first because PrepareSeries and
        /// IsInRange OR extra flags into it for the previous point.
        /// </summary>
        public override void ClearCache()
        {
            multiFlags = OwnerChart.Frame.MultiFlags;
            double value;
            int currentSeries = leftMargin;

            // A series change is detected by comparing leftMargin with topMargin, the series of
            // the previous step. For multi-series galleries the new style is applied and prepared;
            // with DynamicSeries the axis may name a different series, whose style is applied
            // instead, and that index is also what IsInRange receives below.
            if ((galleryProperty & GalleryProp.OneSeries) == 0)
            {
                if (leftMargin != topMargin)
                {
                    outsideEnd = outsideStart = 0;
                    rowCount = 0;
                    ApplySeries(currentSeries);
                    if ((galleryProperty & GalleryProp.DynamicSeries) != 0)
                    {
                        int series = (int)chartArea.Axis.GetAttributeValue(chartArea.Dimensions, GalleryAttribute.DynamicSeries, 0, this);
                        if (series != currentSeries)
                        {
                            currentSeries = series;
                            ApplySeries(currentSeries);
                        }
                    }
                    PrepareSeries(currentSeries);
                    // With per-series accumulation the stack sums restart and height3D takes the
                    // largest stacked absolute sum for the series.
                    if ((accumulationFlags & ACCUMFLAG.PerSeries) != 0)
                    {
                        scaleFactor = offsetValue = 0d;
                        height3D = OwnerChart.SecondaryData.MaxStackedAbsSum(leftMargin);
                    }
                }
            }
            else if (leftMargin != topMargin)
            {
                // OneSeries galleries keep one style for all series, so a series change only
                // restarts the stack sums.
                scaleFactor = offsetValue = 0d;
                if ((accumulationFlags & ACCUMFLAG.PerSeries) != 0)
                {
                    height3D = OwnerChart.SecondaryData.MaxStackedAbsSum(leftMargin);
                }
            }

            // Per-point styling runs for every point except a repeated visit to the same point in
            // an isPercent gallery; isPercent galleries pass the previous point index bottomMargin
            // as the filter, others the current one.
            if (!isPercent || rightMargin != gridLines)
            {
                IsInRange(currentSeries, isPercent ? bottomMargin : rightMargin);
            }

            // pointCount is the flat data index of (series leftMargin, point rightMargin) used for
            // every value lookup below.
            pointCount = OwnerChart.SecondaryData.GetDataIndex(leftMargin, rightMargin);
            isReversed = true;

            // After SetEnabled(false) only the stack sums and minValue advance; no pixel positions
            // are computed.
            if (!isVisible)
            {
                AccumulateValue();
                return;
            }

            // dataIndex is ZeroLevel, plus one when PointWidthRemainder is non-zero and the
            // point's pixel span rounds wider. Example: PixelFactor 10.4, ZeroLevel 10,
            // rightMargin 2: (int)20.8 + 10 = 30 differs from (int)(31.2 + 0.5) = 31, so dataIndex
            // is 11, and with BarWidth 80 endY = 11 * 80 / 100 = 8 by integer division.
            dataIndex = seriesData.ZeroLevel;
            if (seriesData.PointWidthRemainder != 0 && (int)(rightMargin * OwnerChart.HorizontalAxis.PixelFactor) + seriesData.ZeroLevel != (int)((rightMargin + 1) * OwnerChart.HorizontalAxis.PixelFactor + 0.5))
            {
                dataIndex++;
            }
            endY = dataIndex * chartArea.BarWidth / 100;

            // A new point restarts both stack sums; with per-value accumulation depth becomes the
            // sum of absolute values at this point, the divisor AccumulateValue uses for
            // ReplacePercentage.
            if (rightMargin != bottomMargin)
            {
                scaleFactor = offsetValue = 0d;
                if ((accumulationFlags & ACCUMFLAG.PerValue) != 0)
                {
                    depth = OwnerChart.SecondaryData.SumAbsoluteValues(rightMargin);
                }
            }

            // value is the stack base, read before AccumulateValue adds this point. Stored initial
            // values win when the gallery uses them; otherwise a non-negative value stacks on
            // offsetValue and a negative one on scaleFactor, and an empty sum falls back to the
            // baseline minorStep.
            if (OwnerChart.SecondaryData.IniValueArray.HasData && (galleryProperty & GalleryProp.UseIniValues) != 0)
            {
                value = OwnerChart.SecondaryData.IniValueArray[pointCount];
            }
            else if (OwnerChart.SecondaryData.ValueArray[pointCount] >= 0d)
            {
                if ((value = offsetValue) == 0d)
                {
                    value += minorStep;
                }
            }
            else if ((value = scaleFactor) == 0d)
            {
                value = minorStep - value;
            }

            // After this call minValue is the top of this point's stack and the running sums
            // include it.
            AccumulateValue();

            // The base is clamped into the value scale range from explodeOffset to explodeRadius,
            // set by PrepareSeries or LayoutCell. Example: range 0 to 100 and base -20 give 0.
            if (value > explodeRadius)
            {
                value = explodeRadius;
            }
            else if (value < explodeOffset)
            {
                value = explodeOffset;
            }

            // stackLevel is the base pixel; gapWidth is the category pixel and rangeValue its axis
            // value.
            stackLevel = primaryAxis.ValueToPixel(value);
            gapWidth = ComputeBarPosition(pointCount, leftMargin, rightMargin, out rangeValue);

            // rowCount counts down the steps still affected by a hidden point. A hidden point
            // places columnWidth at ClipTop and sets rowCount to 2 in an isPercent gallery when
            // none was pending, otherwise adds 1. Trace for an isPercent gallery with point 4
            // hidden: rowCount is 2 at point 4, 1 at point 5 and 0 at point 6, so isReversed is
            // false at points 4 and 5 and true again at 6.
            if (rowCount != 0)
            {
                rowCount--;
            }
            if (OwnerChart.SecondaryData.IsHidden(pointCount))
            {
                columnWidth = seriesData.ClipTop;
                if (isPercent && rowCount == 0)
                {
                    rowCount = 2;
                }
                else
                {
                    rowCount++;
                }
            }
            else
            {
                // A shown point's top pixel comes from minValue, the stack top set by
                // AccumulateValue.
                columnWidth = primaryAxis.ValueToPixel(minValue);
            }

            isReversed = isReversed && rowCount == 0;
            // The point sits in z at row startY, centered in a slab pieSliceIndex thick within
            // each LabelDepth row. Example: LabelDepth 40, pieSliceIndex 32 and startY 2 give 80 +
            // (40 - 32) / 2 = 84.
            origin3D.z = startY * seriesData.LabelDepth + (seriesData.LabelDepth - pieSliceIndex) / 2;
        }

        /// <summary>
        /// Advances to the next step using the counts from GetSeriesRange: inc moves to the next
        /// series, incInter to the next point. The current indices are saved first as topMargin and
        /// bottomMargin so ClearCache can detect changes, and categoryCount drops by one on each
        /// call whatever the counts are.
        /// </summary>
        public override void OffsetBy(int inc, int incInter)
        {
            topMargin = leftMargin;
            bottomMargin = rightMargin;

            if (inc != 0)
            {
                bool serieFound;
                bool inInter = false;
                bool inExtra;
                Gallery gallery;
                int oldLineIndex = startY;
                // Past the last series (paddingBottom) the loop wraps to the first and, unless
                // already on the last point, moves to the next point and resets startY, startX and
                // endX as SetEnabled does; otherwise it steps leftMargin by paddingTop and lets
                // AdvanceGallery update rows and stacking. It stops on a series that is visible
                // when per-series visibility is in use and, when galleries vary per series, shares
                // chartArea's gallery and the starting row.
                do
                {
                    inExtra = false;
                    if (leftMargin == paddingBottom)
                    {
                        leftMargin = paddingRight;
                        if (rightMargin != tickCount)
                        {
                            inInter = true;
                            rightMargin += paddingLeft;

                            startY = (paddingTop > 0) ? 0 : seriesData.TickLength - 1;
                            startX = (paddingTop > 0) ? 0 : seriesData.TickOffset - 1;
                            endX = OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Gallery).GetGalleryIndex();
                        }
                    }
                    else
                    {
                        inExtra = true;
                        leftMargin += paddingTop;
                    }

                    bool visible = OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Visible).IsSupported;
                    gallery = OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Gallery).Gallery;
                    if (!visible && HasMultiFlag(MultiFlag.Visible))
                    {
                        serieFound = false;
                    }
                    else
                    {
                        if (inExtra)
                        {
                            AdvanceGallery();
                        }

                        serieFound = !HasMultiFlag(MultiFlag.Gallery) || chartArea.ChartGallery == gallery && oldLineIndex == startY;

                        // On the last point with no wrap, a non-matching series ends the search by
                        // moving rightMargin back to gridLines, the first point, with leftMargin
                        // left on that series.
                        if (!serieFound && !inInter && rightMargin == tickCount)
                        {
                            rightMargin = gridLines;
                            break;
                        }
                    }
                }
                while (!serieFound);
            }

            // On the last point the next series is taken, skipping series hidden by per-series
            // visibility, and the point restarts at gridLines; on any other point rightMargin
            // moves by paddingLeft. On the last point of the last series nothing moves.
            if (incInter != 0)
            {
                if (rightMargin == tickCount)
                {
                    if (leftMargin != paddingBottom)
                    {
                        rightMargin = gridLines;
                        do
                        {
                            leftMargin += paddingTop;
                        } while (leftMargin != paddingBottom && HasMultiFlag(MultiFlag.Visible) && !OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Visible).IsSupported);
                        AdvanceGallery();
                    }
                }
                else
                {
                    rightMargin += paddingLeft;
                }
            }
            categoryCount--;
        }

        /// <summary>
        /// Updates rows, columns and stack sums when a series step crosses into a new group. endX
        /// is decremented first and the rest runs only when it reaches zero; the previous and new
        /// series' attributes are then compared and endX is reloaded from the new series.
        /// </summary>
        private void AdvanceGallery()
        {
            if ((endX = endX - 1) != 0)
            {
                return;
            }
            int prevSerie = leftMargin - paddingTop;
            SeriesAttributes prevAtt = OwnerChart.GetSeriesAttributes(this, prevSerie, MultiFlag.Gallery);
            Gallery prevGallery = prevAtt.Gallery;
            GalleryProp prevProp = prevAtt.GalleryProperties;
            SeriesAttributes newAtt = OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Gallery);
            Gallery newGallery = newAtt.Gallery;
            GalleryProp newProp = newAtt.GalleryProperties;

            bool adjustStack;
            // With mixed stacking a stack continues only between two stacked series of the same
            // gallery; the previous series is leftMargin - paddingTop, and which side's per-series
            // Stacked flag is checked depends on the step direction. Without mixed stacking, an
            // unstacked chart treats every group change as a new stack.
            if (seriesData.MixedStacking)
            {
                bool newSerieStacked = OwnerChart.GetSeriesAttributes(this, leftMargin, MultiFlag.Stacked).IsStacked && (newProp & GalleryProp.Stacked) != 0;
                if (paddingTop < 0)
                {
                    bool prevSerieStacked = OwnerChart.GetSeriesAttributes(this, prevSerie, MultiFlag.Stacked).IsStacked && (prevProp & GalleryProp.Stacked) != 0;
                    adjustStack = !prevSerieStacked || (newProp & GalleryProp.Stacked) == 0 || newGallery != prevGallery;
                }
                else
                {
                    adjustStack = !newSerieStacked || (prevProp & GalleryProp.Stacked) == 0 || newGallery != prevGallery;
                }
            }
            else
            {
                adjustStack = chartArea.StackMode == Stacked.No;
            }

            // A broken stack restarts both running sums and moves the series to the next row when
            // clustered, or to the next column when galleries are uniform or the previous gallery
            // is SideBySide.
            if (adjustStack)
            {
                scaleFactor = offsetValue = 0d;
            }
            endX = newAtt.GetGalleryIndex();

            if (adjustStack)
            {
                if (IsChartType(ChartType.Cluster))
                {
                    startY += paddingTop;
                }
                else if (!HasMultiFlag(MultiFlag.Gallery) || (prevProp & GalleryProp.SideBySide) != 0)
                {
                    startX += paddingTop;
                }
            }
        }

        /// <summary>
        /// Paints all steps set up by SetEnabled. Clearing isLegendVisible first lets UpdateSeries,
        /// CreatePens and AdjustLabelPoint do their work. The clip in effect on entry is kept in
        /// legendRegion, put back after the loop and then disposed, and the marker selection is
        /// reset with -1, -1 at the end.
        /// </summary>
        internal void Paint(IGraphicsEx gx)
        {
            int inInter = 0, inExtra = 1;
            isLegendVisible = false;
            // hitRegion covers bounds widened by BorderWidth to the right and upward. Example:
            // bounds (10, 20, 100, 50) and BorderWidth 2 give (10, 18, 102, 52).
            Rectangle rectClip = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            rectClip.Width += seriesData.BorderWidth;
            rectClip.Height += seriesData.BorderWidth;
            rectClip.Y -= seriesData.BorderWidth;
            legendRegion = gx.Clip;
            hitRegion = new Region(rectClip);
            // Each step styles the point, refreshes pens, draws, then advances using the counts
            // that GetSeriesRange returned.
            while (categoryCount != 0)
            {
                ClearCache();
                UpdateSeries();
                PaintCurrentMarker(out inInter, out inExtra);
                OffsetBy(inInter, inExtra);
            }
            gx.Clip = legendRegion;
            if (legendRegion != null)
            {
                legendRegion.Dispose();
            }
            hitRegion.Dispose();
            hitRegion = null;
            legendRegion = null;
            renderer3D.SelectMarker(gx, -1, -1);
        }

        /// <summary>
        /// Clips and positions the current point and hands it to the axis drawing code, returning
        /// in inInter and inExtra the counts OffsetBy needs. It selects the (series, point) pair in
        /// the 3D renderer first and restores chartArea.Marker, gridLines, gapWidth and columnWidth
        /// before returning, so the unclipped position carries over to the next step as the
        /// previous point.
        /// </summary>
        internal void PaintCurrentMarker(out int inInter, out int inExtra)
        {
            int savedTickCount, savedGridLines, absPos, shring;
            Outside rs = 0;
            bool isNull;
            double savedValue, ipt;
            int setDot = 0;
            IntPoint[] infos = new IntPoint[3];
            renderer3D.SelectMarker(graphicsContext, leftMargin, rightMargin);
            markerShape = chartArea.Marker;

            // Layers shows a marker only on every shring-th point. Example: Layers 3 shows markers
            // where (rightMargin + 1) % 3 is 0, at points 2, 5, 8; Layers -3 adds 2 first, showing
            // them at points 0, 3, 6. isPercent galleries test absPos % shring instead and also
            // hide the marker when the previous point was outside.
            absPos = rightMargin;
            if (chartArea.Layers < 0)
            {
                shring = -chartArea.Layers;
                absPos += shring - 1;
            }
            else
            {
                shring = Math.Max(chartArea.Layers, (short)1);
            }
            if (isPercent)
            {
                if (outsideStart != 0 || (absPos % shring) != 0)
                {
                    chartArea.Marker = MarkerShape.None;
                }
            }
            else if (((absPos + 1) % shring) != 0)
            {
                chartArea.Marker = MarkerShape.None;
            }

            // Hidden points skip the range tests and clipping, so rs stays 0 for them.
            isNull = OwnerChart.SecondaryData.IsHidden(pointCount);
            int dummyX, dummyY;

            if (!isNull)
            {
                // ReplacePercentage adds a 0.0001 tolerance so a top landing on a range end is not
                // flagged. A top below explodeOffset flags Up when the axis Factor in startAngle
                // is non-negative and Down when it is negative; a top above explodeRadius flags
                // the other way round.
                double logicStepSize = (accumulationFlags & ACCUMFLAG.ReplacePercentage) != 0 ? 0.0001 : 0d;
                if (minValue + logicStepSize < explodeOffset)
                {
                    rs |= startAngle < 0d ? Outside.Down : Outside.Up;
                }
                if (minValue > explodeRadius + logicStepSize)
                {
                    rs |= startAngle < 0d ? Outside.Up : Outside.Down;
                }
                // With X values the point is also flagged Left or Right against the horizontal
                // bounds from SetEnabled, mirrored when the axis PixelFactor is negative.
                if (seriesData.HasXValues)
                {
                    ipt = OwnerChart.SecondaryData.XValueArray[pointCount];
                    if (ipt < majorStep)
                    {
                        rs |= OwnerChart.HorizontalAxis.PixelFactor < 0d ? Outside.Right : Outside.Left;
                    }
                    if (ipt > zoomFactor)
                    {
                        rs |= OwnerChart.HorizontalAxis.PixelFactor < 0d ? Outside.Left : Outside.Right;
                    }
                }

                // Clipping runs unless the gallery sets NoClip or labelCount, the rowCount of the
                // previous step, is 2 or more. The segment goes from the previous pixel position
                // (seriesCount, barIndex) to the current one (gapWidth, columnWidth); intersection
                // checks apply only to unstacked isPercent galleries past the first point and
                // without ClipStraight.
                if ((galleryProperty & GalleryProp.NoClip) == 0 && labelCount < 2)
                {
                    RECT rect = new RECT(seriesData.ClipLeft, seriesData.ClipTop, seriesData.ClipRight, seriesData.ClipBottom);
                    RECT oldRect = new RECT(seriesCount, barIndex, gapWidth, columnWidth);
                    ClipSegments(ref rect, ref oldRect, seriesData.LabelSize, seriesData.LabelSpacing, isPercent && rightMargin != gridLines && chartArea.StackMode == Stacked.No && !seriesData.MixedStacking && (galleryProperty & GalleryProp.ClipStraight) == 0, seriesData.HasXValues, rs, outsideStart, ref infos, ref setDot);
                }
            }

            // The unclipped current position becomes the previous position for the next step, and
            // the previous outside flags move to outsideEnd.
            barIndex = columnWidth;
            seriesCount = gapWidth;
            outsideEnd = outsideStart;
            savedGridLines = gridLines;

            // Two or more clip points mean the segment leaves or re-enters the clip area. Each
            // clip point before the last is handed to GetSeriesRange on its own, with minValue set
            // to double.MaxValue, tickCount pushed one step further in the iteration direction and
            // gridLines one step away from it; for the first one isReversed tells whether the
            // previous point was horizontally inside. minValue and tickCount are restored
            // afterwards, gridLines at the end of the method.
            if (setDot > 1)
            {
                savedValue = minValue;
                minValue = double.MaxValue;
                savedTickCount = tickCount;
                tickCount += tickCount > gridLines ? 1 : -1;
                bool useCheckLine = isReversed;
                isReversed = (outsideStart & Outside.Horizontal) == 0;
                gapWidth = infos[0].X;
                columnWidth = infos[0].Y;
                FinishDrawing();
                ResolveBounds(out dummyX, out dummyY);
                gridLines += tickCount > gridLines ? -1 : 1;
                isReversed = useCheckLine;
                outsideEnd = Outside.Up;
                if (setDot > 2)
                {
                    outsideStart = 0;
                    gapWidth = infos[1].X;
                    columnWidth = infos[1].Y;
                    FinishDrawing();
                    ResolveBounds(out dummyX, out dummyY);
                }
                minValue = savedValue;
                tickCount = savedTickCount;
            }

            // ClipSegments always appends the current point last when it stores any, so the final
            // entry becomes the drawn position. Without clip points, an outside point in a
            // clipping gallery only clears isReversed.
            if (setDot != 0)
            {
                gapWidth = infos[setDot - 1].X;
                columnWidth = infos[setDot - 1].Y;
            }
            else if (rs != 0 && (galleryProperty & GalleryProp.NoClip) == 0)
            {
                isReversed = false;
            }
            // The next step reads outsideStart as the previous point's flags.
            outsideStart = rs;

            FinishDrawing();
            ResolveBounds(out inInter, out inExtra);

            gridLines = savedGridLines;
            labelCount = rowCount;
            gapWidth = seriesCount;
            columnWidth = barIndex;

            // The label anchor is the projection of origin3D, which FinishDrawing filled from the
            // clipped position.
            Point point = renderer3D.Proyect(ref origin3D);
            if (!isPercent && !isNull)
            {
                AdjustLabelPoint(ref point, false);
            }

            chartArea.Marker = markerShape;
        }

        /// <summary>
        /// hasLabels is cleared after every axis call, so it stays set only until the first call
        /// after SetEnabled or PrepareSeries set it.
        /// </summary>
        internal void ResolveBounds(out int inInter, out int inExtra)
        {
            chartArea.Axis.GetSeriesRange(chartArea.Dimensions, this, out inInter, out inExtra);
            hasLabels = false;
        }

        /// <summary>
        /// Draws a point label offset away from its point. drawLabel true labels the previous point
        /// (bottomMargin), with rightMargin switched to it during the call; false labels the
        /// current one. Nothing is drawn without PointLabels, in detecting mode, or when the
        /// labeled point was flagged outside (outsideEnd for the previous point, outsideStart for
        /// the current one).
        /// </summary>
        public override void AdjustLabelPoint(ref Point point, bool drawLabel)
        {
            if (!IsChartType(ChartType.PointLabels) || (drawLabel && outsideEnd != 0 || !drawLabel && outsideStart != 0 || isLegendVisible))
            {
                return;
            }

            // Only if the label must be drawed at the midle
            if (!isPercent && (galleryProperty & GalleryProp.UseIniValues) != 0 && (chartArea.TextAlign & TextFormatFlags.VCENTER) != 0 && (chartArea.TextAlign & TextFormatFlags.CENTER) != 0)
            {
                // The label moves to the midpoint between the value and the base pixel stackLevel
                // along the value axis. Example: point.Y 100 and a projected base at Y 200 give Y
                // 150; inverted charts average X instead.
                Point3D dummy = default(Point3D);
                Point pp;
                dummy.z = origin3D.z;
                if (seriesData.IsInverted)
                {
                    dummy.y = origin3D.y;
                    dummy.x = stackLevel;
                    pp = renderer3D.Proyect(ref dummy);
                    pp.X = (point.X + pp.X) / 2;
                }
                else
                {
                    dummy.x = origin3D.x;
                    dummy.y = stackLevel;
                    pp = renderer3D.Proyect(ref dummy);
                    pp.Y = (point.Y + pp.Y) / 2;
                }
                point.X = pp.X;
                point.Y = pp.Y;
            }
            // The offsets come from PrepareLabelFormat: markerSize and markerOffsetX shift a
            // vertically centered label by half a font height along its angle, while markerOffsetY
            // and shadowOffsetX come from the chart's LayoutPass and RefreshCount.
            int offX = markerSize + markerOffsetY;
            int offY = markerOffsetX + shadowOffsetX;

            int oldX = rightMargin;

            int serieIndex;
            if (drawLabel)
            {
                serieIndex = OwnerChart.SecondaryData.GetDataIndex(leftMargin, bottomMargin);
                rightMargin = bottomMargin;
            }
            else
            {
                serieIndex = pointCount;
            }
            double val = OwnerChart.SecondaryData.ValueArray[serieIndex];
            // A negative value on a zero baseline (minorStep 0) gets the offsets mirrored and is
            // drawn with labelPainter, built once with the vertical alignment flipped between TOP
            // and BOTTOM (LEFT and RIGHT when inverted) unless it is centered on that axis. Other
            // values use titlePainter with the offsets added.
            if (val < 0d && minorStep == 0d)
            {
                if (seriesData.IsInverted)
                {
                    point.Y += offY;
                    point.X -= offX;
                }
                else
                {
                    point.Y -= offY;
                    point.X += offX;
                }

                if (labelPainter.IsEmpty)
                {
                    TextFormatFlags InitJustify = textAlignFlags;
                    int size = chartArea.ExtraSpacing * 10;

                    if (seriesData.IsInverted)
                    {
                        if ((textAlignFlags & TextFormatFlags.CENTER) == 0)
                        {
                            InitJustify &= ~(TextFormatFlags.LEFT | TextFormatFlags.CENTER | TextFormatFlags.RIGHT);
                            if ((textAlignFlags & TextFormatFlags.RIGHT) != 0)
                            {
                                InitJustify |= TextFormatFlags.LEFT;
                            }
                            else
                            {
                                InitJustify |= TextFormatFlags.RIGHT;
                            }
                        }
                    }
                    else if ((textAlignFlags & TextFormatFlags.VCENTER) == 0)
                    {
                        InitJustify &= ~(TextFormatFlags.TOP | TextFormatFlags.VCENTER | TextFormatFlags.BOTTOM);
                        if ((textAlignFlags & TextFormatFlags.BOTTOM) != 0)
                        {
                            InitJustify |= TextFormatFlags.TOP;
                        }
                        else
                        {
                            InitJustify |= TextFormatFlags.BOTTOM;
                        }
                    }

                    labelPainter = TextPainter.Create(chartArea.BorderColor, TextFormatFlags.SINGLELINE | TextFormatFlags.NOCLIP | InitJustify, size, size);
                }
                chartArea.Legend.DrawPointLabel(this, val, ref point, ref labelPainter);
            }
            else
            {
                point.Y += offY;
                point.X += offX;
                chartArea.Legend.DrawPointLabel(this, val, ref point, ref titlePainter);
            }
            rightMargin = oldX;
        }

        /// <summary>
        /// Returns the pixel of a category and its axis value in position. With X data the value is
        /// the X value at data index serie; on an inverted horizontal axis it is ScaleMax + inter +
        /// 1, otherwise ScaleMin + inter, and Centered galleries move it half a unit (-0.5 or
        /// +0.5). Example: ScaleMin 0, inter 3, Centered gives 3.5.
        /// </summary>
        public override int ComputeBarPosition(int serie, int index, int inter, out double position)
        {
            Axis series = OwnerChart.HorizontalAxis;
            if ((paintFlags & PaintMarkFlags.UseXData) != 0)
            {
                position = OwnerChart.SecondaryData.XValueArray[serie];
            }
            else if ((series.StyleFlags & AxisStyle.Inverted) != 0)
            {
                position = series.ScaleMax + inter + 1d;
                if ((galleryProperty & GalleryProp.Centered) != 0)
                {
                    position = position - 0.5;
                }
            }
            else
            {
                position = inter + series.ScaleMin;
                if ((galleryProperty & GalleryProp.Centered) != 0)
                {
                    position = position + 0.5;
                }
            }
            return series.ValueToPixel(position);
        }

        /// <summary>
        /// Finds where the segment from the previous point to the current one crosses the clip
        /// rectangle and stores those points, then the current point, in infos, with count as the
        /// number stored. Both rectangles are first scaled by scrSx and scrSy. recExtra's left and
        /// top hold the previous point and its right and bottom the current one; newExtra and
        /// oldExtra are their outside flags.
        /// </summary>
        internal void ClipSegments(ref RECT recInter, ref RECT recExtra, int scrSx, int scrSy,
        bool checkIntersect, bool checkedAreaOccupied, Outside newExtra, Outside oldExtra,
        ref IntPoint[] infos, ref int count)
        {
            recInter.left = recInter.left * scrSx;
            recInter.top = recInter.top * scrSy;
            recInter.right = recInter.right * scrSx;
            recInter.bottom = recInter.bottom * scrSy;
            recExtra.left = recExtra.left * scrSx;
            recExtra.top = recExtra.top * scrSy;
            recExtra.right = recExtra.right * scrSx;
            recExtra.bottom = recExtra.bottom * scrSy;

            // Nothing is stored, not even the current point, when both ends lie beyond the same
            // horizontal side or both lie inside with equal flags; the caller then sees count 0.
            if (checkIntersect)
            {
                Outside allExtra = newExtra | oldExtra;

                if ((allExtra & Outside.Horizontal) != 0
                    && (newExtra & Outside.Horizontal) == (oldExtra & Outside.Horizontal))
                {
                    return;
                }

                if (newExtra == oldExtra && (allExtra & Outside.Vertical) == 0)
                {
                    return;
                }

                // inter is the overlap of the clip rectangle with the segment's bounding box, its
                // right and bottom extended by 1. Example: clip (0, 0, 100, 100) and a segment
                // from (90, -20) to (120, 40) give (90, 0, 101, 41).
                int vinter1 = Math.Min(recExtra.top, recExtra.bottom);
                int vinter2 = Math.Max(recExtra.top, recExtra.bottom);
                RECT inter;
                inter.left = Math.Max (recInter.left, Math.Min (recExtra.left, recExtra.right));
                inter.top = Math.Max (recInter.top, vinter1);
                inter.right = Math.Min (recInter.right, Math.Max (recExtra.left, recExtra.right)) + 1;
                inter.bottom = Math.Min (recInter.bottom, vinter2) + 1;

                if (!inter.IsEmpty ())
                {
                    // Crossings with the top or bottom edge are added only for the vertical sides
                    // some end lies beyond.
                    if ((allExtra & Outside.Up) != 0)
                    {
                        AddVerticalClipPoint (ref recExtra, ref inter, ref infos, ref count, recInter.top);
                    }
                    if ((allExtra & Outside.Down) != 0)
                    {
                        AddVerticalClipPoint (ref recExtra, ref inter, ref infos, ref count, recInter.bottom);
                    }
                }
                // With X values, left and right crossings are added as well; when an end is also
                // vertically outside, inter's vertical span is first widened back to the whole
                // segment.
                if (checkedAreaOccupied)
                {
                    if ((allExtra & Outside.Vertical) != 0)
                    {
                        inter.top = vinter1;
                        inter.bottom = vinter2 + 1;
                    }
                    if ((allExtra & Outside.Left) != 0)
                    {
                        AddHorizontalClipPoint (ref recExtra, ref inter, ref infos, ref count, recInter.left);
                    }
                    if ((allExtra & Outside.Right) != 0)
                    {
                        AddHorizontalClipPoint (ref recExtra, ref inter, ref infos, ref count, recInter.right);
                    }
                }
            }

            // Ordenar por vrtice ms cercano
            if (count == 2 && Math.Abs (infos[0].X - recExtra.left) 
                > Math.Abs (infos[1].X - recExtra.left))
            {
                RenderUtils.SwapInts(ref infos[0].X, ref infos[1].X);
                RenderUtils.SwapInts(ref infos[0].Y, ref infos[1].Y);
            }
            // The current point is always appended last, and PaintCurrentMarker draws at this
            // final entry. Every stored point is then clamped into the clip rectangle and
            // multiplied by scrSx and scrSy once more.
            infos[count].X = recExtra.right;
            infos[count].Y = recExtra.bottom;
            count++;

            for (int i = 0; i < count; i++)
            {
                if (infos[i].X < recInter.left)
                {
                    infos[i].X = recInter.left;
                }
                else if (infos[i].X > recInter.right)
                {
                    infos[i].X = recInter.right;
                }
                if (infos[i].Y < recInter.top)
                {
                    infos[i].Y = recInter.top;
                }
                else if (infos[i].Y > recInter.bottom)
                {
                    infos[i].Y = recInter.bottom;
                }

                infos[i].X = infos[i].X * scrSx;
                infos[i].Y = infos[i].Y * scrSy;
            }
        }

        /// <summary>
        /// Copies the pixel position into origin3D: gapWidth along the category axis and
        /// columnWidth along the value axis, with x and y swapped for inverted charts.
        /// </summary>
        public override void FinishDrawing()
        {
            if (seriesData.IsInverted)
            {
                origin3D.x = columnWidth;
                origin3D.y = gapWidth;
            }
            else
            {
                origin3D.x = gapWidth;
                origin3D.y = columnWidth;
            }
        }

        /// <summary>
        /// Turns the current value into minValue, the top of its stack. Without accumulation flags
        /// it is the raw value. Otherwise the non-hidden value, made absolute for Percentage and
        /// divided by depth for ReplacePercentage when depth is non-zero, is added to scaleFactor
        /// if negative or offsetValue if not. Example: values 3, -2, 5 at one point give minValue
        /// 3, -2 and 8; with ReplacePercentage and depth 10 they give 0.3, -0.2 and 0.8.
        /// </summary>
        void AccumulateValue()
        {
            if (accumulationFlags == 0)
            {
                minValue = OwnerChart.SecondaryData.ValueArray[pointCount];
                return;
            }
            maxValue = OwnerChart.SecondaryData.NoHiddenValue(pointCount);

            if ((galleryProperty & GalleryProp.Percentage) != 0)
            {
                maxValue = Math.Abs(maxValue);
            }

            if ((accumulationFlags & ACCUMFLAG.ReplacePercentage) != 0 && depth != 0d)
            {
                maxValue /= depth;
            }

            if (maxValue < 0d)
            {
                scaleFactor += maxValue;
                minValue = scaleFactor;
            }
            else
            {
                offsetValue += maxValue;
                minValue = offsetValue;
            }
        }

        /// <summary>
        /// Must be paired with Resume3D. Recomputes UseXData from the gallery's XY option, and for
        /// a gallery that forbids 3D on a 3D chart keeps the renderer in saved3DRenderer, swaps in
        /// a default one and clears Show3D on chartArea.
        /// </summary>
        internal void Suspend3D()
        {
            saved3DRenderer = null;
            if (OwnerChart.SecondaryData.XValueArray.HasData && (galleryProperty & GalleryProp.XY) != 0)
            {
                paintFlags |= PaintMarkFlags.UseXData;
            }
            else
            {
                paintFlags &= ~PaintMarkFlags.UseXData;
            }

            if ((galleryProperty & GalleryProp.No3D) != 0 && IsChartType(ChartType.Show3D))
            {
                saved3DRenderer = renderer3D;
                renderer3D = Renderer3D.CreateDefault();
                chartArea.ChartKind &= ~ChartType.Show3D;
            }
        }

        /// <summary>
        /// Restores Show3D and the renderer only when Suspend3D stored one.
        /// </summary>
        internal void Resume3D()
        {
            if (saved3DRenderer != null)
            {
                chartArea.ChartKind |= ChartType.Show3D;
                renderer3D = saved3DRenderer;
            }
        }

        /// <summary>
        /// Label pass over the whole plot: the series range is reset to ScrollOffset through
        /// ScrollCount, the layout uses one cell covering PlotRect, and the first series is styled
        /// before GetSeriesRange runs with 3D suspended for galleries that forbid it.
        /// </summary>
        internal void DrawLabels(IGraphicsEx gx, LabelList labels)
        {
            int inInter, inExtra;
            Color labelColor = HasChartTypeEx(ChartTypeEx.Monochrome) ?
                Color.Black : seriesData.GetElementColor(ElementColor.TitlesFore, Color.Empty);
            TextPainter formatPen = new TextPainter(labelColor, StringAlignment.Center, StringAlignment.Center);
            leftMargin = paddingRight = seriesData.ScrollOffset;
            paddingBottom = seriesData.ScrollCount;
            LayoutCell(1, -1, 100);
            SetSeriesIndex(leftMargin);
            Suspend3D();
            ResolveBounds(out inInter, out inExtra);
            Resume3D();
            renderer3D.SelectMarker(gx, -1, -1);
            formatPen.Dispose();
        }

        /// <summary>
        /// Picks a column count for laying out TickLength cells in a grid close to the plot's
        /// aspect ratio. It starts at ceil(sqrt(TickLength * width / height)) and drops columns
        /// while the row count fixed from that start still holds all cells. Example: TickLength 4
        /// on a 400 by 200 plot starts at 3 with 2 rows; 2 * 2 &gt;= 4 drops to 2, and 2 * 1 &lt; 4
        /// stops there.
        /// </summary>
        internal int CalcGridColumns()
        {
            double rate = (double) seriesData.PlotRect.Width / (double) seriesData.PlotRect.Height;
            int columns = (int) Math.Ceiling(Math.Sqrt(seriesData.TickLength * rate));
            for (int rows = (seriesData.TickLength + columns - 1) / columns;
                rows * (columns - 1) >= seriesData.TickLength; columns--){}
            return columns;
        }

        /// <summary>
        /// Sets bounds and the 3D depth for one grid cell and returns the vertical margin. xLegend
        /// is the column count, yLegend the cell index (negative means the whole plot) and
        /// sepLegend the percent of each cell kept, the rest split as margins on both sides.
        /// Example: 400 by 300 plot, 2 columns, TickLength 3, cell 3, sepLegend 80: 2 rows, column
        /// 1, row 1, cell offset (200, 150), margins 400 * 20 / 400 = 20 and 300 * 20 / 400 = 15.
        /// </summary>
        internal int LayoutCell (int xLegend, int yLegend, int sepLegend)
        {
            // Calc. PlotRect
            int sepy;
            RECT inf;
            if (yLegend >= 0)
            {
                int x = seriesData.PlotRect.Width;
                int y = seriesData.PlotRect.Height;
                int xpos = yLegend % xLegend;
                int ypos = yLegend / xLegend;
                int rows = (seriesData.TickLength + xLegend - 1) / xLegend;
                int sepx = RenderUtils.MultiplyDivide(x, 100 - sepLegend, 200 * xLegend);
                sepy = RenderUtils.MultiplyDivide(y, 100 - sepLegend, 200 * rows);
                inf = new RECT(
                        seriesData.PlotRect.left + RenderUtils.MultiplyDivide(x, xpos, xLegend),
                        seriesData.PlotRect.top + RenderUtils.MultiplyDivide(y, ypos, rows),
                        seriesData.PlotRect.left + RenderUtils.MultiplyDivide(x, xpos + 1, xLegend),
                        seriesData.PlotRect.top + RenderUtils.MultiplyDivide(y, ypos + 1, rows)
                        );
                bounds = (Rectangle)inf;
                bounds.Inflate(-sepx, -sepy);
            }
            else
            {
                inf = seriesData.OuterRect;
                bounds = (Rectangle)seriesData.PlotRect;
                sepy = 0;
            }

            // In 3D the shared DefaultDepth is viewWidth percent of the cell width when Show3DView
            // is on, and otherwise viewWidth percent of the width lost by dividing (width + rate)
            // by (1 + rate). Example: width 300 and viewWidth 20 give 60 with the 3D view. Without
            // Show3D the depth is 0.
            if (IsChartType(ChartType.Show3D))
            {
                if (renderer3D.Show3DView)
                {
                    seriesData.DefaultDepth = RenderUtils.MultiplyDivide (bounds.Width, 
                        viewWidth, 100);
                }
                else
                {
                    double rate = viewWidth * 0.7071 / 100d;
                    int width = bounds.Width;
                    seriesData.DefaultDepth = RenderUtils.MultiplyDivide (width - (int) ((width + rate) / (1d + rate)), 
                        viewWidth, 100);
                }

                RECT rectApply = new RECT (bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
                renderer3D.SelectView (ref inf, ref rectApply, 0, seriesData.DefaultDepth);
            }
            else
            {
                seriesData.DefaultDepth = 0;
            }

            // The value scale range is refreshed for the new layout; ClearCache clamps stack bases
            // to it.
            chartArea.Legend.GetScaleRange (out explodeOffset, out explodeRadius, true);
            return sepy;
        }

        /// <summary>
        /// Prepares shared data for percentage labels: a reusable StringBuilder, a fixed-point
        /// format with the value axis' decimals, and the horizontal axis labels. With point labels
        /// it measures the label at WidestIndex formatted at 100 percent, switching rightMargin to
        /// that index meanwhile; when the labels are not a LabelList the cast fails and the current
        /// point is used.
        /// </summary>
        public override void GetPercentLabel(out PercLabelInfo info)
        {
            info = new PercLabelInfo();
            info.m_sb = new StringBuilder (128);
            info.m_sFormat = string.Concat ("f", primaryAxis.GetValueFormat (true).Decimals);

            IAxis c = OwnerChart.HorizontalAxis;
            info.m_pLabel = c.GetLabels (out info.m_nLabelCount);

            if (IsChartType(ChartType.PointLabels))
            {
                bool newLine;
                info.m_pLabel.GetTextExtent(graphicsContext, labelFont, false, out newLine);
                int oldX = rightMargin;
                if (info.m_pLabel != null)
                {
                    try
                    {
                        rightMargin = ((LabelList) info.m_pLabel).WidestIndex;
                    }
                    catch (InvalidCastException) {}
                }
                info.m_szSizeLabel = graphicsContext.MeasureString (FormatPercentLabel (info, 1), labelFont).ToSize ();
                rightMargin = oldX;
            }
        }

        /// <summary>
        /// Builds a point label string. A chart ResourceName hands formatting to the data's info
        /// string for the current series and point. Otherwise the category label is followed, with
        /// point labels on, by ": ", an optional value in parentheses for PieValues, and perc times
        /// 100 in info.m_sFormat with the chart culture. Example: label Q1, perc 0.25, format f1,
        /// no PieValues, a period-decimal culture: Q1: 25.0%.
        /// </summary>
        public override string FormatPercentLabel (PercLabelInfo info, double perc)
        {
            if (OwnerChart.ResourceName != null)
            {
                return seriesData.GetInfoString(this, OwnerChart.ResourceName,
                    HitType.Point, leftMargin, rightMargin, 0, null);
            }
            StringBuilder sb = info.m_sb;
            sb.Length = 0;

            sb.Append (info.m_pLabel[rightMargin]);

            if (IsChartType(ChartType.PointLabels))
            {
                if (sb.Length != 0)
                {
                    sb.Append(": ");
                }

                if (IsChartType(ChartType.PieValues))
                {
                    sb.Append(" (");
                    sb.Append(chartArea.Legend.GetValueFormat (true).FormatNumber(maxValue));
                    sb.Append(") ");
                }

                perc *= 100;
                sb.Append(perc.ToString(info.m_sFormat, culture));
                sb.Append("%");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies per-series settings to a new Clone of the base style and switches chartArea to
        /// it only when ApplyStyleAt reports a change; per-series accumulation then restarts the
        /// sums using leftMargin.
        /// </summary>
        internal void SwitchSeries(int serie)
        {
            if (OwnerChart.SeriesSettings != null)
            {
                CurrentSeriesInfo = BaseSeriesInfo.Clone();
                if (OwnerChart.SeriesSettings.ApplyStyleAt(serie, CurrentSeriesInfo))
                {
                    chartArea = CurrentSeriesInfo;
                    SetGalleryProperties(chartArea.GalleryOptions);
                }
            }
            if ((accumulationFlags & ACCUMFLAG.PerSeries) != 0)
            {
                scaleFactor = offsetValue = 0d;
                height3D = OwnerChart.SecondaryData.MaxStackedAbsSum(leftMargin);
            }
        }

        /// <summary>
        /// Points chartArea, the gallery-derived flags and primaryAxis at the style of series idx.
        /// With per-series settings each series starts from a new Clone of BaseSeriesInfo rather
        /// than the previous series' style; colors come from SetSeriesStyle unless EachBar colors
        /// per point in IsInRange. A series whose gallery cannot stack gets Stacked.No.
        /// </summary>
        internal void ApplySeries(int idx)
        {
            if (OwnerChart.SeriesSettings != null)
            {
                CurrentSeriesInfo = BaseSeriesInfo.Clone();
                if (!IsChartType(ChartType.EachBar))
                {
                    SetSeriesStyle(idx);
                }
                OwnerChart.SeriesSettings.ApplyStyleAt(idx, CurrentSeriesInfo);
                CurrentSeriesInfo.Spacing = (short) XScrToPrn (OwnerChart.Frame.Spacing);
                if ((CurrentSeriesInfo.GalleryOptions & GalleryProp.Stacked) == 0)
                {
                    CurrentSeriesInfo.StackMode = Stacked.No;
                }
            }
            else if (!IsChartType(ChartType.EachBar))
            {
                SetSeriesStyle(idx);
            }
            chartArea = CurrentSeriesInfo;
            SetGalleryProperties(chartArea.GalleryOptions);
            primaryAxis = chartArea.Legend;
        }

        /// <summary>
        /// Readies the value scale, marker, depth and label format after ApplySeries. Color and
        /// BorderColor are forced into multiFlags so UpdateSeries rebuilds the brush and pens for
        /// the new series.
        /// </summary>
        internal void PrepareSeries(int idx)
        {
            multiFlags |= MultiFlag.BorderColor | MultiFlag.Color;
            if (isVisible)
            {
                primaryAxis.GetScaleRange (out explodeOffset, out explodeRadius, true);
                startAngle = primaryAxis.Factor;
                // minorStep is the stack baseline: 0 when the axis breaks at zero and its range
                // spans zero, otherwise the range minimum. Example: -10 to 50 with BreakZero gives
                // 0; 20 to 80 gives 20.
                if ((primaryAxis.Style & AxisStyle.BreakZero) != 0 && explodeOffset <= 0d && explodeRadius >= 0d)
                {
                    minorStep = 0d;
                }
                else
                {
                    minorStep = explodeOffset;
                }
            }
            // Galleries without markers drop the marker; otherwise the frame's marker applies
            // unless marker shapes vary per series.
            if ((galleryProperty & GalleryProp.Marker) == 0)
            {
                chartArea.Marker = MarkerShape.None;
            }
            else if (!HasMultiFlag(MultiFlag.MarkerShape))
            {
                chartArea.Marker = OwnerChart.Frame.Marker;
            }

            if (HasMultiFlag(MultiFlag.Gallery))
            {
                hasLabels = true;
            }
            // With more than one row the slab thickness is BarWidth percent of the row depth; a
            // single row uses the full LabelDepth. Example: LabelDepth 40 and BarWidth 80 give 32.
            if (seriesData.TickLength > 1)
            {
                pieSliceIndex = seriesData.LabelDepth * chartArea.BarWidth / 100;
            }
            else
            {
                pieSliceIndex = seriesData.LabelDepth;
            }

            // Label painters are needed for OneSeries and ForcePointLabel galleries even without
            // the PointLabels type.
            bool hasValues = (galleryProperty & (GalleryProp.OneSeries | GalleryProp.ForcePointLabel)) != 0;
            PrepareLabelFormat(hasValues);
        }

        /// <summary>
        /// Same ApplySeries then PrepareSeries order that ClearCache runs on a series change.
        /// </summary>
        public override void SetSeriesIndex(int idx)
        {
            ApplySeries(idx);
            PrepareSeries(idx);
        }

        /// <summary>
        /// Applies per-point style for the current point. OneSeries galleries, or EachBar charts,
        /// color each point by its index through SetSeriesStyle(rightMargin); in those cases point
        /// settings for typeFilter are applied to a Clone of CurrentSeriesInfo, so chartArea, not
        /// CurrentSeriesInfo, receives them.
        /// </summary>
        public override bool IsInRange(int serie, int typeFilter)
        {
            bool barColor;
            if ((galleryProperty & GalleryProp.OneSeries) == 0)
            {
                barColor = IsChartType(ChartType.EachBar);
            }
            else
            {
                barColor = true;
            }

            if (barColor)
            {
                SetSeriesStyle(rightMargin);
                multiFlags |= MultiFlag.BorderColor | MultiFlag.Color;
            }
            if (OwnerChart.PointSettings != null)
            {
                if (barColor)
                {
                    chartArea = CurrentSeriesInfo.Clone();
                    OwnerChart.PointSettings.ApplyPointAttributes (typeFilter, chartArea);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the label color, black in monochrome, and, when labels are shown and no font exists
        /// yet or label attributes vary per series, rebuilds labelFont, titlePainter and the
        /// offsets AdjustLabelPoint uses.
        /// </summary>
        internal void PrepareLabelFormat(bool hasValues)
        {
            chartArea.BorderColor = HasChartTypeEx(ChartTypeEx.Monochrome) ?
                Color.Black : seriesData.GetElementColor(ElementColor.PointLabels, chartArea.BorderColor);
            if (hasValues || IsChartType(ChartType.PointLabels))
            {
                if (labelFont == null || HasMultiFlag(MultiFlag.LabelAlign | 
                    MultiFlag.LabelAngle | MultiFlag.LabelColor | MultiFlag.LabelFont))
                {
                    int formatLabelAngle = chartArea.ExtraSpacing * 10;
                    labelFont = OwnerChart.GetFontOrDefault(chartArea.LabelFont);
                    int h;
                    TextFormatFlags InitJustify = chartArea.TextAlign;
                    shadowOffsetY = h = graphicsContext.GetFontHeight(labelFont);
                    // For a stacked base style BOTTOM alignment is cleared and TOP becomes BOTTOM,
                    // and the vertical offset shadowOffsetY is negated.
                    if (BaseSeriesInfo.StackMode != Stacked.No)
                    {
                        if ((InitJustify & TextFormatFlags.BOTTOM) != 0)
                        {
                            InitJustify &= ~(TextFormatFlags.BOTTOM);
                        }
                        else if ((InitJustify & TextFormatFlags.TOP) != 0)
                        {
                            InitJustify |= TextFormatFlags.BOTTOM;
                            InitJustify &= ~(TextFormatFlags.TOP);
                        }
                        shadowOffsetY = -shadowOffsetY;
                    }

                    // Inverted charts swap the axes of the alignment: horizontal CENTER, RIGHT or
                    // other becomes VCENTER, TOP or BOTTOM, and vertical VCENTER, BOTTOM or other
                    // becomes CENTER, LEFT or RIGHT.
                    if (seriesData.IsInverted)
                    {
                        TextFormatFlags aux = InitJustify;
                        InitJustify &= ~(TextFormatFlags.LEFT | TextFormatFlags.CENTER | TextFormatFlags.RIGHT | TextFormatFlags.TOP | TextFormatFlags.VCENTER | TextFormatFlags.BOTTOM);
                        if ((aux & TextFormatFlags.CENTER) != 0)
                        {
                            InitJustify |= TextFormatFlags.VCENTER;
                        }
                        else if ((aux & TextFormatFlags.RIGHT) != 0)
                        {
                            InitJustify |= TextFormatFlags.TOP;
                        }
                        else
                        {
                            InitJustify |= TextFormatFlags.BOTTOM;
                        }

                        if ((aux & TextFormatFlags.VCENTER) != 0)
                        {
                            InitJustify |= TextFormatFlags.CENTER;
                        }
                        else if ((aux & TextFormatFlags.BOTTOM) != 0)
                        {
                            InitJustify |= TextFormatFlags.LEFT;
                        }
                        else
                        {
                            InitJustify |= TextFormatFlags.RIGHT;
                        }
                    }

                    // A vertically centered label is drawn TOP-aligned and shifted by half the
                    // font height along the label angle, formatLabelAngle / 10 passed to
                    // ToRadians. Example: font height 14 at angle 0 gives markerOffsetX -7 and
                    // markerSize 0.
                    if ((InitJustify & TextFormatFlags.VCENTER) != 0)
                    {
                        InitJustify = (InitJustify & ~(TextFormatFlags.TOP | TextFormatFlags.VCENTER | TextFormatFlags.BOTTOM)) | TextFormatFlags.TOP;
                        if (formatLabelAngle != 0)
                        {
                            double angleRad = RenderUtils.ToRadians (formatLabelAngle / 10d);
                            markerOffsetX = (int) (-Math.Cos(angleRad) * h / 2d);
                            markerSize = (int) (-Math.Sin(angleRad) * h / 2d);
                        }
                        else
                        {
                            markerOffsetX = -h / 2;
                            markerSize = 0;
                        }
                    }
                    else
                    {
                        markerOffsetX = markerSize = 0;
                    }
                    // Inverted charts swap which of LayoutPass and RefreshCount feeds
                    // markerOffsetY and which, negated, feeds shadowOffsetX.
                    if (seriesData.IsInverted)
                    {
                        markerOffsetY = OwnerChart.RefreshCount;
                        shadowOffsetX = -OwnerChart.LayoutPass;
                    }
                    else
                    {
                        markerOffsetY = OwnerChart.LayoutPass;
                        shadowOffsetX = -OwnerChart.RefreshCount;
                    }

                    // textAlignFlags keeps the final alignment so AdjustLabelPoint can build the
                    // flipped painter for negative values from it.
                    titlePainter = TextPainter.Create (chartArea.BorderColor, TextFormatFlags.SINGLELINE | TextFormatFlags.NOCLIP | InitJustify, formatLabelAngle, formatLabelAngle);
                    textAlignFlags = InitJustify;
                }
            }
        }

        /// <summary>
        /// Colors the style for index series, which is a series or, from IsInRange, a point. Margin
        /// also selects the hatch pattern in CreateFillBrush, and the secondary color is the
        /// Opposite border color of the primary.
        /// </summary>
        public void SetSeriesStyle(int series)
        {
            CurrentSeriesInfo.Margin = (short) series;
            CurrentSeriesInfo.PrimaryColor = seriesData.GetSeriesColor(series);
            CurrentSeriesInfo.SecondaryColor = RenderUtils.GetBorderColor (BorderEffect.Opposite, CurrentSeriesInfo.PrimaryColor);
        }

        /// <summary>
        /// Rebuilds the fill brush and pens only when their inputs can vary per series or point and
        /// have changed. Picture, scheme, border effect or pattern variation always rebuilds the
        /// brush; color variation rebuilds it only when a color differs from lastPrimaryColor or
        /// lastSecondaryColor. Pens follow border variation or a changed primary color. Detecting
        /// mode skips all of it.
        /// </summary>
        public override void UpdateSeries()
        {
            if (isLegendVisible)
            {
                return;
            }

            if ((multiFlags & (MultiFlag.Picture | MultiFlag.Scheme | MultiFlag.BorderEffect | MultiFlag.Pattern)) != 0
                || ((multiFlags & (MultiFlag.Color | MultiFlag.BkColor)) != 0 && (lastPrimaryColor != chartArea.PrimaryColor || lastSecondaryColor != chartArea.SecondaryColor)))
            {
                if (fillBrush != null)
                {
                    fillBrush.Dispose();
                }
                fillBrush = CreateFillBrush (renderer3D, ref bounds, true);
            }
            if ((multiFlags & (MultiFlag.BorderWidth | MultiFlag.BorderStyle | MultiFlag.BorderColor | MultiFlag.BorderEffect | MultiFlag.LineCap)) != 0 || ((multiFlags & MultiFlag.Color) != 0 && lastPrimaryColor != chartArea.PrimaryColor))
            {
                CreatePens();
            }
            lastPrimaryColor = chartArea.PrimaryColor;
            lastSecondaryColor = chartArea.SecondaryColor;
        }

        /// <summary>
        /// Builds borderPen for lines and outlines and, for marker galleries, gridPen and axisPen
        /// for marker edges. isExploded records whether borders are drawn; without NeedPen and
        /// borders the border pen is transparent.
        /// </summary>
        void CreatePens()
        {
            if (isLegendVisible)
            {
                return;
            }
            bool needPen = (galleryProperty & GalleryProp.NeedPen) != 0;
            isExploded = !IsChartType(ChartType.NoBorders);
            if (borderPen != null && !isLegendVisible)
            {
                borderPen.Dispose();
            }
            if (needPen || isExploded)
            {
                borderPen = CreateOutlinePen (ref chartArea.Line, needPen && IsChartType(ChartType.ColorLine));
            }
            else
            {
                borderPen = new Pen(Color.Transparent);
            }

            if ((galleryProperty & GalleryProp.Marker) != 0)
            {
                // gridPen is rebuilt when it does not exist, border color varies, a border effect
                // is set or borders are off; its color falls back to the line color when
                // GetMarkerBorderColor returns Color.Empty. DrawMarker draws a plain outline when
                // axisPen is gridPen and a bevel when Raised makes axisPen white.
                if (gridPen == null || (multiFlags & MultiFlag.BorderColor) != 0
                || chartArea.BorderMode != BorderEffect.None || !isExploded)
                {
                    if (gridPen != null && !isLegendVisible)
                    {
                        gridPen.Dispose();
                    }

                    Color bc = GetMarkerBorderColor(!isExploded);
                    if (bc == Color.Empty)
                    {
                        bc = chartArea.Line.Color;
                    }

                    gridPen = new Pen(bc, (float)chartArea.Line.Width);
                    if (chartArea.BorderMode == BorderEffect.Raised)
                    {
                        axisPen = System.Drawing.Pens.White;
                    }
                    else
                    {
                        axisPen = gridPen;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the fill brush for the current style and registers it with the 3D renderer.
        /// Monochrome forces BWPattern, black on white. Pattern schemes use the background image as
        /// a texture when there is one, else a hatch whose index is Margin % 53, 0 to 52 for a
        /// non-negative Margin. Gradients run horizontally on inverted charts and vertically
        /// otherwise; an unknown scheme yields null.
        /// </summary>
        Brush CreateFillBrush (I3DRenderer painter, ref Rectangle rectPaint, bool useRect)
        {
            Brush retBrush;
            Color color0, color1, bc;
            int patternIndex;
            Scheme scheme = chartArea.ColorScheme;
            color1 = color0 = chartArea.PrimaryColor;
            bc = chartArea.SecondaryColor;

            if (HasChartTypeEx(ChartTypeEx.Monochrome))
            {
                scheme = Scheme.BWPattern;
            }

            switch (scheme)
            {
            case Scheme.Solid:
                retBrush = new SolidBrush(color0);
                break;
            case Scheme.BWPattern:
            case Scheme.Pattern:
                if (scheme == Scheme.BWPattern)
                {
                    color0 = Color.Black;
                    color1 = bc = Color.White;
                }
                Image image = chartArea.Background;
                if (image != null)
                {
                    retBrush = new TextureBrush(image);
                    break;
                }

                patternIndex = chartArea.Margin % 53;
                retBrush = new HatchBrush((HatchStyle) patternIndex, color0, bc);
                break;
            case Scheme.Gradient:
                Rectangle paintRect = rectPaint;

                // For 3D without the 3D view the gradient area is moved to the row's projected
                // depth and grown right and upward by (int)(pieSliceIndex * 0.7071) pixels.
                if (useRect)
                {
                    paintRect.Inflate(1, 1);
                    if (IsChartType(ChartType.Show3D) && !isReady)
                    {
                        Point3D p3d;
                        p3d.x = 0;
                        p3d.y = 0;
                        p3d.z = startY * seriesData.LabelDepth;
                        Point pp = painter.Proyect(ref p3d);
                        paintRect.Offset(pp);
                        int szOffset = (int)(pieSliceIndex * 0.7071);
                        paintRect.Width += szOffset;
                        paintRect.Y -= szOffset;
                        paintRect.Height += szOffset;
                    }
                }

                bc = chartArea.SecondaryColor;
                LinearGradientBrush lgb = new LinearGradientBrush (paintRect, color0, bc,
                                seriesData.IsInverted ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical);
                retBrush = lgb;
                break;
            default:
                retBrush = null;
                break;
            }
            if (painter != null)
            {
                painter.SelectColor (graphicsContext, retBrush, color1, chartArea.BorderMode);
            }
            return retBrush;
        }

        /// <summary>
        /// Callers own and dispose the returned pen. Monochrome passes black to the line's pen;
        /// with no line the pen takes the element color.
        /// </summary>
        public Pen CreateLinePen(Line line, ElementColor elementColor)
        {
            Color c = Color.Empty;
            if (HasChartTypeEx(ChartTypeEx.Monochrome))
            {
                c = Color.Black;
            }

            if (line != null)
            {
                return line.CreatePen (c);
            }
            else
            {
                return new Pen (seriesData.GetElementColor (elementColor, Color.Empty));
            }
        }

        public override Color GetBorderColor (BorderEffect effect, Color color)
        {
            return RenderUtils.GetBorderColor (effect, color);
        }

        /// <summary>
        /// Returns stock pens only, Transparent with NoBorders and Black otherwise, so bDispose is
        /// always false and callers such as Draw3DAxes skip disposal.
        /// </summary>
        public override Pen CreateBorderPen(Color c, BorderEffect effect, out bool bDispose)
        {
            Pen pen;

            if (IsChartType(ChartType.NoBorders))
            {
                pen = Pens.Transparent;
                bDispose = false;
            }
            else
            {
                pen = Pens.Black;
                bDispose = false;
            }

            return pen;
        }

        /// <summary>
        /// Marker border color: black in monochrome, the primary color when badd, a color derived
        /// from the border effect when one is set, else Color.Empty.
        /// </summary>
        Color GetMarkerBorderColor(bool badd)
        {
            if (HasChartTypeEx(ChartTypeEx.Monochrome))
            {
                return Color.Black;
            }

            if (badd)
            {
                return chartArea.PrimaryColor;
            }

            if (chartArea.BorderMode != BorderEffect.None)
            {
                return RenderUtils.GetBorderColor (chartArea.BorderMode,
                    chartArea.PrimaryColor);
            }
            return Color.Empty;
        }

        /// <summary>
        /// The pen uses PenAlignment.Right; the caller owns it.
        /// </summary>
        Pen CreateOutlinePen (ref LineInfo info, bool badd)
        {
            Pen pen;
            Color bc = GetMarkerBorderColor(badd);
            pen = info.CreatePen (bc);
            pen.Alignment = PenAlignment.Right;
            return pen;
        }

        public override IAxis GetAxis(ChartElement chartGraphics, int serie)
        {
            return OwnerChart.GetAxis(chartGraphics, serie);
        }

        /// <summary>
        /// Monochrome output uses white here and in AreaColor, whatever the chart's colors.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                if (!HasChartTypeEx(ChartTypeEx.Monochrome))
                {
                    return OwnerChart.ResolvedBackColor;
                }
                return Color.White;
            }
        }

        public override Color AreaColor
        {
            get
            {
                if (!HasChartTypeEx(ChartTypeEx.Monochrome))
                {
                    return OwnerChart.InsideColor;
                }
                return Color.White;
            }
        }

        /// <summary>
        /// Reports whether pixel (0, 0) of bitmap differs from white in its RGB parts;
        /// RecalculateScale paints that pixel white, so after that call true means something drew
        /// over it.
        /// </summary>
        public override bool HasData()
        {
            Color clr = bitmap.GetPixel(0, 0);
            if (clr.R != 255 || clr.G != 255 || clr.B != 255)
            {
                return true;
            }
            return false;
        }

        public override void RecalculateScale()
        {
            bitmap.SetPixel(0, 0, Color.White);
        }

        /// <summary>
        /// Draws a square marker of side 2 * size centered on (cx, cy); bw fills it black. Example:
        /// cx 50, cy 40, size 4 fill (46, 36) to (54, 44). Identical border and light pens give a
        /// plain outline; different ones draw light top and left edges one pixel in and dark bottom
        /// and right edges.
        /// </summary>
        internal static void DrawMarker (IGraphicsEx gx, 
            int cx, int cy, int size, MarkerShape shape, Brush brFill, Pen penBorders, Pen lightPen, bool bw,
            Font font, Image pic)
        {
            int diam = size * 2;
            Brush fillOrBlack;
            if (bw)
            {
                fillOrBlack = Brushes.Black;
            }
            else
            {
                fillOrBlack = brFill;
            }

            int left = cx - size;
            int top = cy - size;

            int right = left + diam;
            int bottom = top + diam;

            switch (shape)
            {
            case MarkerShape.None:
                {
                    return;
                }
            case MarkerShape.Rect:
                {
                    gx.FillRectangle (fillOrBlack, left, top, diam, diam);
                    if (penBorders == lightPen)
                    {
                        gx.DrawRectangle (penBorders, left, top, diam, diam);
                    }
                    else
                    {
                        gx.DrawLine (lightPen, left + 1, top + 1, left + 1, bottom);
                        gx.DrawLine (lightPen, left + 1, top + 1, right, top + 1);
                        gx.DrawLine (penBorders, left, bottom, right, bottom);
                        gx.DrawLine (penBorders, right, top, right, bottom);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Uses chartArea.Spacing, in printer units, as the marker size.
        /// </summary>
        public override void DrawMarkerAt(int px0, int py0, int vz0)
        {
            DrawElementBounds(px0, py0, vz0, chartArea.Spacing);
        }

        /// <summary>
        /// Draws the style's marker at a point, projecting it when Show3D is on. When the
        /// renderer's IsVisible test for (0, 0, 100) passes, z first moves by pieSliceIndex.
        /// Nothing is drawn when the style has no marker.
        /// </summary>
        public override void DrawElementBounds(int px0, int py0, int vz0, int size)
        {
            if (chartArea.Marker == 0)
            {
                return;
            }
            Point s;
            Point3D p3d, dummy;
            bool is3D = IsChartType(ChartType.Show3D);

            if (renderer3D.IsVisible (0, 0, 100, out dummy))
            {
                vz0 += pieSliceIndex;
            }

            if (is3D)
            {
                p3d.x = px0;
                p3d.y = py0;
                p3d.z = vz0;
                s = renderer3D.Proyect(ref p3d);
                px0 = s.X;
                py0 = s.Y;
            }

            MarkerShape shape = SelectMarkerShape (leftMargin, chartArea.Marker);
            DrawMarker (graphicsContext, px0, py0, size, shape, fillBrush, gridPen, axisPen,
                HasChartTypeEx(ChartTypeEx.Monochrome), titleFont, chartArea.Background);
        }

        /// <summary>
        /// Caches the gallery options and derives isPercent from Connected and accumulationFlags:
        /// PerValue when the gallery stacks or shows percentages, plus Accumulate and PerSeries for
        /// AcumSeries. Example: Stacked alone gives PerValue; AcumSeries alone gives Accumulate |
        /// PerSeries.
        /// </summary>
        void SetGalleryProperties(GalleryProp gallery)
        {
            galleryProperty = gallery;
            isPercent = (galleryProperty & GalleryProp.Connected) != 0;
            accumulationFlags = (galleryProperty & (GalleryProp.Stacked | GalleryProp.Percentage)) == 0 ? 0 : ACCUMFLAG.PerValue;
            if ((galleryProperty & GalleryProp.AcumSeries) != 0)
            {
                accumulationFlags |= ACCUMFLAG.Accumulate | ACCUMFLAG.PerSeries;
            }
        }

        /// <summary>
        /// Legend sample: a rectangle unless a marker gallery is drawn in 2D, where the series'
        /// marker shape is used. A line through it uses borderPen for NeedPen galleries in 2D when
        /// bord is set; marker galleries edge the shape with gridPen and axisPen, others with
        /// borderPen.
        /// </summary>
        public override void DrawLegendMarker(int rx, int ry, int cx, int cy, bool bord)
        {
            MarkerShape mshape;
            if ((galleryProperty & GalleryProp.Marker) != 0) {
                if (!IsChartType(ChartType.Show3D))
                {
                    mshape = SelectMarkerShape(leftMargin, chartArea.Marker);
                }
                else
                {
                    mshape = MarkerShape.Rect;
                }
            }
            else
            {
                mshape = MarkerShape.Rect;
            }

            bool marker;
            marker = (galleryProperty & GalleryProp.Marker) != 0;

            DrawMarkerShape (graphicsContext, mshape, rx, ry, cx, 0,
                (galleryProperty & GalleryProp.NeedPen) != 0 && !IsChartType(ChartType.Show3D) && bord != false ? borderPen : null,
                fillBrush != null ? fillBrush : Brushes.Transparent,
                marker ? gridPen : borderPen,
                marker ? axisPen : borderPen,
                titleFont,
                marker ? HasChartTypeEx(ChartTypeEx.Monochrome) : false,
                chartArea.Background);
        }

        /// <summary>
        /// A non-zero szH draws a filled bar 2 * szW wide and szH high centered on (cx, cy).
        /// Otherwise an optional line runs from cx - szW - 1 to cx + szW + 1 and the marker over it
        /// gets half the size. Example: szW 8 gives a line from cx - 9 to cx + 9 and a square of
        /// side 8.
        /// </summary>
        internal static void DrawMarkerShape(IGraphicsEx gx, MarkerShape shape, int cx, int cy, int szW, int szH, Pen border,
        Brush fill, Pen penShadow, Pen penLight, Font font, bool bw, Image pic)
        {
            if (szH != 0)
            {
                gx.FillRectangle (fill, cx - szW, cy - szH / 2, szW * 2, szH);
            }
            else
            {
                if (border != null && shape >= 0)
                {
                    gx.DrawLine (border, cx - szW - 1, cy, cx + szW + 1, cy);
                    szW /= 2;
                }

                if (shape != 0)
                {
                    DrawMarker (gx, cx, cy, szW, shape, fill, penShadow, penLight, bw, font, pic);
                }
            }
        }

        /// <summary>
        /// Draws the zero line of each axis that crosses zero. A pass draws it when behind is set,
        /// in 2D when the axis puts grids in front, or in 3D when it does not. The horizontal axis
        /// line is drawn only with X values, with the opposite orientation to the vertical axis'
        /// line.
        /// </summary>
        internal void DrawGridlines(IGraphicsEx gx, bool behind, bool is3D)
        {
            Axis axis = OwnerChart.VerticalAxis;
            if (behind || (!is3D && (axis.StyleFlags & AxisStyle.GridFront) != 0
                || is3D && (axis.StyleFlags & AxisStyle.GridFront) == 0))
            {
                if (axis.CrossesZero ())
                {
                    DrawGridLine (is3D, 0d, axis, seriesData.IsInverted,
                    axis.GridLine, ElementColor.AxesAndGridlines, true);
                }
            }

            axis = OwnerChart.HorizontalAxis;
            if (seriesData.HasXValues)
            {
                if (behind || (!is3D && (axis.StyleFlags & AxisStyle.GridFront) != 0
                    || is3D && (axis.StyleFlags & AxisStyle.GridFront) == 0))
                {
                    if (axis.CrossesZero ())
                    {
                        DrawGridLine (is3D, 0d, axis, !seriesData.IsInverted,
                        axis.GridLine, ElementColor.AxesAndGridlines, true);
                    }
                }
            }
        }

        /// <summary>
        /// Maps val to a pixel and, when it falls inside the plot, draws a vertical line there for
        /// horz or a horizontal one otherwise; drawlIntern false only measures. Returns the pixel,
        /// or -1 when it is outside the plot. The pen is created and disposed here.
        /// </summary>
        internal int DrawGridLine (bool is3D, double val, Axis axis, bool horz, 
        Line line, ElementColor elementColor, bool drawlIntern)
        {
            int pos;
            Pen pen = CreateLinePen(line, elementColor);
            pos = axis.ValueToPixel(val);
            if (horz)
            {
                if (pos >= seriesData.PlotRect.left && pos <= seriesData.PlotRect.right)
                {
                    if (drawlIntern)
                    {
                        seriesData.DrawVerticalGridLine (this, graphicsContext, pen, pos, is3D);
                    }
                }
                else
                {
                    pos = -1;
                }
            }
            else if (pos >= seriesData.PlotRect.top && pos <= seriesData.PlotRect.bottom)
            {
                if (drawlIntern)
                {
                    seriesData.DrawHorizontalGridLine (this, graphicsContext, pen, pos, is3D);
                }
            }
            else
            {
                pos = -1;
            }
            pen.Dispose();
            return pos;
        }

        /// <summary>
        /// Same monochrome rule as the Line overload; the caller owns the pen.
        /// </summary>
        public override Pen CreateLinePen(ref LineInfo info, ElementColor elementColor)
        {
            Color c = Color.Empty;
            if (HasChartTypeEx(ChartTypeEx.Monochrome))
            {
                c = Color.Black;
            }
            return info.CreatePen (c);
        }

        public override int GetSeriesGalleryIndex(int series)
        {
            return OwnerChart.GetSeriesAttributes (this, series, MultiFlag.Gallery).GetGalleryIndex();
        }

        public override int XScrToPrn(int n)
        {
            return ((IDisplayInfo) seriesData).XScrToPrn(n);
        }

        /// <summary>
        /// Draws text centered in the outer rectangle in the point-label color; the painter is
        /// disposed before returning.
        /// </summary>
        internal void DrawCenteredText(IGraphicsEx gx, Font font, string text)
        {
            Rectangle region = (Rectangle)seriesData.OuterRect;
            TextPainter formatPen = new TextPainter(seriesData.GetElementColor(ElementColor.PointLabels, chartArea.BorderColor),
                    StringAlignment.Center, StringAlignment.Center);
            formatPen.DrawText(gx, font, text, ref region);
            formatPen.Dispose();
        }

        /// <summary>
        /// Fills the chart background, then lets the 3D renderer erase its own. For a 2D axis chart
        /// with an opaque inside color that differs from the back color and no adornment, only the
        /// four bands around PlotRect get the back color, leaving the plot area to DrawAxesFrame;
        /// otherwise the whole outer rectangle is filled, with the adornment if any. A transparent
        /// back color skips the fill but not EraseBkgnd.
        /// </summary>
        internal void DrawBackground (IGraphicsEx gx, IAdornment adornment, bool apply, 
            Point pt)
        {
            Brush brush;
            bool normal = apply && !HasChartTypeEx(ChartTypeEx.OnlyChart)
                && (galleryProperty & GalleryProp.Axis) != 0 && !seriesData.PlotRect.IsEmpty() &&
                adornment == null;

            Color backColor = OwnerChart.ResolvedBackColor;
            if (backColor != Color.Transparent)
            {
                Rectangle rec = (Rectangle)seriesData.OuterRect;
                Color areaColor = OwnerChart.InsideColor;

                if (normal && !IsChartType(ChartType.Show3D) && areaColor.A == 255 && backColor != areaColor)
                {
                    brush = new SolidBrush(backColor);
                    // The top and left bands include one extra pixel so they reach the plot edge.
                    rec.Height = seriesData.PlotRect.top - seriesData.OuterRect.top + 1;
                    gx.FillRectangle(brush, rec);
                    rec.Y = seriesData.PlotRect.bottom;
                    rec.Height = seriesData.OuterRect.bottom - seriesData.PlotRect.bottom;
                    gx.FillRectangle(brush, rec);
                    rec.Y = seriesData.OuterRect.top;
                    rec.Height = seriesData.OuterRect.bottom - seriesData.OuterRect.top;
                    rec.X = seriesData.PlotRect.right;
                    rec.Width = seriesData.OuterRect.right - seriesData.PlotRect.right;
                    gx.FillRectangle(brush, rec);
                    rec.X = seriesData.OuterRect.left;
                    rec.Width = seriesData.PlotRect.left - seriesData.OuterRect.left + 1;
                    gx.FillRectangle(brush, rec);
                    brush.Dispose();
                }
                else
                {
                    PaintInfo pi = new PaintInfo ();
                    pi.gx = gx;
                    pi.adornmentInfo.ptOffset = pt;
                    pi.adornmentInfo.host = OwnerChart;
                    RenderUtils.FillAdornedBackground (ref pi, ref rec, adornment, backColor);
                }
            }
            renderer3D.EraseBkgnd(gx, BackColor);
        }

        /// <summary>
        /// back true fills the plot area and returns; back false draws the axis frame in the
        /// requested style.
        /// </summary>
        internal void DrawAxesFrame(IGraphicsEx gx, AxesStyle axesStyle, 
            bool back, IAdornment adornment)
        {
            bool plainFrame;
            Pen pen;
            Rectangle rec = (Rectangle)seriesData.PlotRect;

            if (back)
            {
                Color insideColor, areaColor;
                insideColor = OwnerChart.InsideColor;
                areaColor = OwnerChart.ResolvedBackColor;
                bool fillInside = (insideColor != Color.Transparent && insideColor != areaColor) || adornment != null;

                // The inside fill runs only for a distinct non-transparent inside color or an
                // adornment, is skipped on partial paints unless the background is being
                // repainted, and is skipped in monochrome.
                if (fillInside)
                {
                    if (!seriesData.IsPartialPaint || (seriesData.BarPainter & PaintBar.Background) != 0)
                    {
                        if (!HasChartTypeEx(ChartTypeEx.Monochrome))
                        {
                            RenderUtils.FillBackground(gx, ref rec, adornment, insideColor, OwnerChart);
                        }
                    }
                }
                return;
            }

            plainFrame = HasChartTypeEx(ChartTypeEx.Plain2DAxis | ChartTypeEx.Monochrome);

            Axis axis;
            switch (axesStyle)
            {
            case AxesStyle.Math:
            case AxesStyle.FlatFrame:
                {
                    bool drawLeft, drawRight, drawTop, drawBottom;
                    // Math style draws only the sides whose margin flags are set in ScaleMode,
                    // with the flag-to-side mapping swapped for inverted charts; FlatFrame draws
                    // all four. Inverted axes only reverse the direction each line is drawn.
                    if (axesStyle == AxesStyle.Math)
                    {
                        ScaleFlag invert, notInvert, left, right;
                        if (seriesData.IsInverted)
                        {
                            invert = ScaleFlag.BOTTOMMARGIN;
                            notInvert = ScaleFlag.TOPMARGIN;
                            left = ScaleFlag.LEFTMARGIN;
                            right = ScaleFlag.RIGHTMARGIN;
                        }
                        else
                        {
                            invert = ScaleFlag.LEFTMARGIN;
                            notInvert = ScaleFlag.RIGHTMARGIN;
                            left = ScaleFlag.BOTTOMMARGIN;
                            right = ScaleFlag.TOPMARGIN;
                        }
                        drawLeft = (seriesData.ScaleMode & invert) != 0;
                        drawRight = (seriesData.ScaleMode & notInvert) != 0;
                        drawBottom = (seriesData.ScaleMode & left) != 0;
                        drawTop = (seriesData.ScaleMode & right) != 0;
                    }
                    else
                    {
                        drawLeft = drawRight = drawTop = drawBottom = true;
                    }

                    axis = OwnerChart.VerticalAxis;
                    pen = CreateLinePen(axis.AxisLine, ElementColor.AxesAndGridlines);
                    if (drawLeft)
                    {
                        if ((axis.StyleFlags & AxisStyle.Inverted) != 0)
                        {
                            gx.DrawLine (pen, rec.Left, rec.Top, rec.Left, rec.Bottom);
                        }
                        else
                        {
                            gx.DrawLine (pen, rec.Left, rec.Bottom, rec.Left, rec.Top);
                        }
                    }
                    if (drawRight)
                    {
                        if ((axis.StyleFlags & AxisStyle.Inverted) != 0)
                        {
                            gx.DrawLine (pen, rec.Right, rec.Top, rec.Right, rec.Bottom);
                        }
                        else
                        {
                            gx.DrawLine (pen, rec.Right, rec.Bottom, rec.Right, rec.Top);
                        }
                    }
                    pen.Dispose ();

                    axis = OwnerChart.HorizontalAxis;
                    pen = CreateLinePen(axis.AxisLine, ElementColor.AxesAndGridlines);
                    if (drawTop)
                    {
                        if ((axis.StyleFlags & AxisStyle.Inverted) != 0)
                        {
                            gx.DrawLine (pen, rec.Right, rec.Top, rec.Left, rec.Top);
                        }
                        else
                        {
                            gx.DrawLine (pen, rec.Left, rec.Top, rec.Right, rec.Top);
                        }
                    }
                    if (drawBottom)
                    {
                        if ((axis.StyleFlags & AxisStyle.Inverted) != 0)
                        {
                            gx.DrawLine (pen, rec.Right, rec.Bottom, rec.Left, rec.Bottom);
                        }
                        else
                        {
                            gx.DrawLine (pen, rec.Left, rec.Bottom, rec.Right, rec.Bottom);
                        }
                    }
                    pen.Dispose ();
                    break;
                }
            case AxesStyle.None:
                break;

            case AxesStyle.Frame3D:
                // Frame3D draws a sunken border one pixel larger than the plot, mono for plain,
                // monochrome or partial paints.
                rec.Width += 1;
                rec.Height += 1;
                BorderPainter.DrawBorder (gx, ref rec, BorderCoreType.SunkenOuter, BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Bottom |
                        (plainFrame || seriesData.IsPartialPaint ? BorderCoreFlag.Mono : 0), BackColor, false);
                break;
            }
        }

        /// <summary>
        /// Draws the 3D axis frame: slabs for Frame3D and FlatFrame, plain lines for Math. The
        /// renderer's marker selection is cleared first.
        /// </summary>
        internal void Draw3DAxes(IGraphicsEx gx, AxesStyle axesStyle, int z)
        {
            renderer3D.SelectMarker (gx, null);

            Point3D p1, p2;

            Pen userPen;
            Brush brush;
            int push;
            bool needUserDispose;
            Color insideColor;
            switch (axesStyle)
            {
            case AxesStyle.None:
                break;

            case AxesStyle.Frame3D:
            case AxesStyle.FlatFrame:
                // push is the slab thickness z in printer units. Slab z ranges depend on
                // AxisDirectionZ: positive gives 0 to DefaultDepth + push, otherwise -push to
                // DefaultDepth. Example: push 5, depth 40: 0 to 45 or -5 to 40. CreateBorderPen
                // returns a stock pen, so needUserDispose is false.
                push = XScrToPrn(z);
                insideColor = OwnerChart.InsideColor;
                userPen = CreateBorderPen(insideColor, BorderEffect.Opposite, out needUserDispose);
                brush = new SolidBrush(insideColor);
                renderer3D.SelectColor (gx, brush, insideColor, BorderEffect.None);

                // Top Frame
                p1.x = seriesData.FaceOffset;
                // The first slab extends from FaceOffset by push in the direction of SideIndex's
                // sign, and below the plot by push when there is a bottom frame.
                p2.x = seriesData.FaceOffset + push * seriesData.SideIndex;
                p1.y = seriesData.PlotRect.top;
                p2.y = seriesData.PlotRect.bottom + (seriesData.HasBottomFrame ? push : 0);
                p1.z = (seriesData.AxisDirectionZ > 0) ? 0 : -push;
                p2.z = (seriesData.AxisDirectionZ > 0) ? seriesData.DefaultDepth + push : seriesData.DefaultDepth;
                renderer3D.Cube (gx, p1, p2,
                    brush, userPen, null, Face.All, Flag3D.None, 0, 0);

                // Right Frame
                p1.x = seriesData.PlotRect.left;
                p2.x = seriesData.PlotRect.right;
                // The second slab keeps the y extent set for the first one and spans z from
                // FaceDepth by push in the AxisDirectionZ direction.
                p1.z = seriesData.FaceDepth;
                p2.z = seriesData.FaceDepth + push * seriesData.AxisDirectionZ;
                renderer3D.Cube (gx, p1, p2,
                    brush, userPen, null, Face.All, Flag3D.None, 0, 0);

                // Bottom Frame
                if (seriesData.HasBottomFrame)
                {
                    p1.x = seriesData.PlotRect.left;
                    p2.x = seriesData.PlotRect.right;
                    p1.y = seriesData.PlotRect.bottom;
                    p2.y = seriesData.PlotRect.bottom + push;
                    p1.z = 0;
                    p2.z = seriesData.DefaultDepth;
                    renderer3D.Cube (gx, p1, p2,
                        brush, userPen, null, Face.All, Flag3D.None, 0, 0);
                }
                brush.Dispose ();

                if (needUserDispose)
                {
                    userPen.Dispose ();
                }
                break;

            case AxesStyle.Math:
                // Math style draws three lines: a vertical one at FaceOffset with the horizontal
                // axis' pen, then a bottom line and a depth line along z with the vertical axis'
                // pen.
                userPen = CreateLinePen(OwnerChart.HorizontalAxis.AxisLine, ElementColor.AxesAndGridlines);
                renderer3D.DrawLine (gx, userPen, seriesData.FaceOffset,
                    seriesData.PlotRect.top - 1, 0,
                    seriesData.FaceOffset, seriesData.PlotRect.bottom, 0);
                userPen.Dispose ();

                userPen = CreateLinePen(OwnerChart.VerticalAxis.AxisLine, ElementColor.AxesAndGridlines);
                renderer3D.DrawLine(gx, userPen, seriesData.PlotRect.left, seriesData.PlotRect.bottom, 0,
                    seriesData.PlotRect.right + 1, seriesData.PlotRect.bottom, 0);
                renderer3D.DrawLine(gx, userPen, seriesData.FaceOffset, seriesData.PlotRect.bottom, 0,
                    seriesData.FaceOffset, seriesData.PlotRect.bottom, seriesData.DefaultDepth);
                userPen.Dispose ();
                break;
            }
        }
    }
}
