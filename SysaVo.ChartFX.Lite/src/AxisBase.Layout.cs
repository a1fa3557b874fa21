using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite
{
	public abstract partial class AxisBase
	{
		/// <summary>
		/// Length of a major tick mark and the gap between ticks and labels, in screen pixels.
		/// </summary>
		internal const int TickLength = 4;
		internal const int LabelGap = 2;

		/// <summary>
		/// Size of the widest label this axis shows: the label list's widest entry, or for a
		/// numeric scale the wider of the formatted minimum and maximum. count is the number of
		/// labels in the list.
		/// </summary>
		private LabelList ComputeLabelSize(Base.IGraphicsEx graphics, bool measureAll, out Size size, out int count)
		{
			LabelList list = GetLabelList(out count);
			if (count != 0)
			{
				bool fresh;
				size = list.GetTextExtent(graphics, AxisFont, measureAll, out fresh);
			}
			else
			{
				size = MeasureLabelBounds(graphics, AxisFont, false);
			}
			return list;
		}

		/// <summary>
		/// Places the axis parts around the plot: the side the labels go to (IsVisible means the
		/// near side, bottom or left), the outward tick (Left), the gap before the labels
		/// (Extent), the 3D wall offset (Top) and the title's size (Padding). Level is the index of
		/// the plot rectangle among the margin rectangles; the title is placed from it.
		/// </summary>
		private void ComputeLayout(Base.IGraphicsEx graphics, bool is3D, bool horizontal, Rectangle[] marginRects, out ChartLayout layout)
		{
			layout = new ChartLayout();
			layout.Level = marginRects.Length - 1;
			layout.IsVisible = !IsLabelOnFarSide();
			if (MajorTickMark == Base.TickMark.Outside || MajorTickMark == Base.TickMark.Cross)
				layout.Left = Host.XScrToPrn(TickLength);
			layout.Extent = Host.XScrToPrn(LabelGap);
			if (is3D)
				layout.Top = Host.XScrToPrn(Host.Owner.DepthOffset);
			if (AxisTitle != null && AxisTitle.titleText != null && AxisTitle.titleText.Length != 0 && (AxisTitle.titleFlags & Base.TitleFlag.Hidden) == 0)
				layout.Padding = AxisTitle.MeasureTitle(graphics, true);
		}

		/// <summary>
		/// Paints the axis: gridlines and ticks at each step, the labels beside the plot and the
		/// title beyond them. Gridlines asked to be in front of the series (GridFront, 2D) are
		/// left for the pass after the chart, which this reports with AfterPaint.
		/// </summary>
		internal SeriesFlags GetMeasures(GalleryRenderer renderer, Base.IGraphicsEx graphics, Rectangle[] boxes, ref Base.SetPropFlag setAxesFlags, SeriesFlags movedFlags)
		{
			if (!IsVisibleScale())
				return 0;
			setAxesFlags |= SetPropFlags;

			bool is3D = renderer.IsChartType(Base.ChartType.Show3D);
			bool horizontal = IsHorizontal();
			bool gridAfter = !is3D && (StyleFlags & Base.AxisStyle.GridFront) != 0;
			bool firstPass = (movedFlags & SeriesFlags.PaintAll) != 0;
			bool drawGrid = ShowGridlines && (firstPass ? !gridAfter : gridAfter);
			if (!firstPass && !drawGrid)
				return 0;

			ChartLayout layout;
			ComputeLayout(graphics, is3D, horizontal, boxes, out layout);
			bool near = layout.IsVisible;
			Base.RECT plot = Host.PlotRect;
			int depthOffset = is3D ? layout.Top : 0;
			int tick = layout.Left;

			Pen gridPen = renderer.CreateLinePen(GridLine, Base.ElementColor.AxesAndGridlines);
			Pen tickPen = renderer.CreateLinePen(AxisLine, Base.ElementColor.AxesAndGridlines);

			double step = Math.Abs(StepValue);
			double low = Math.Min(ScrollMin, ScrollMax);
			double high = Math.Max(ScrollMin, ScrollMax);
			// A category axis labels each point at its whole number and draws its ticks and
			// gridlines between points.
			bool categories = IsSecondaryAxis() && !Host.HasXValues && LogBase == 0;
			double tickShift = categories ? 0.5 : 0;
			if (step == 0)
				step = high - low;

			if (step > 0 && high > low)
			{
				double first = RenderUtils.CeilingWithTolerance((low + tickShift) / step) * step - tickShift;
				for (double v = first; v <= high + step * 1e-9; v += step)
				{
					int position = ValueToPixel(ScaleToValue(v));
					int ticks = MajorTickMark == Base.TickMark.None ? 0 : tick;
					if (!firstPass)
						ticks = 0;
					if (horizontal)
					{
						int start = near ? plot.bottom : plot.top;
						DrawVerticalTick(renderer, graphics, firstPass ? tickPen : gridPen, position, near ? ticks : -ticks, depthOffset, false, start, 0);
						if (drawGrid)
							Host.DrawVerticalGridLine(renderer, graphics, gridPen, position, is3D);
					}
					else
					{
						int start = near ? plot.left : plot.right;
						DrawHorizontalTick(renderer, graphics, firstPass ? tickPen : gridPen, position, ticks, depthOffset, false, start, 0);
						if (drawGrid)
							Host.DrawHorizontalGridLine(renderer, graphics, gridPen, position, is3D);
					}
				}
			}
			gridPen.Dispose();
			tickPen.Dispose();

			if (!firstPass)
				return 0;

			Size labelSize;
			int labelCount;
			LabelList labels = MeasureLabels(graphics, false, out labelSize, out labelCount);
			int thickness = horizontal ? labelSize.Height : labelSize.Width;
			if ((StyleFlags & Base.AxisStyle.HideText) == 0 && step > 0 && high > low)
				PaintLabels(renderer, graphics, labels, labelCount, step, low, high, categories, near, horizontal, tick + depthOffset + layout.Extent);
			else
				thickness = 0;

			layout.Extent = tick + depthOffset + layout.Extent * 2 + thickness;
			PlaceTitle(renderer, graphics, boxes, ref layout);
			return gridAfter && ShowGridlines ? SeriesFlags.AfterPaint : 0;
		}

		/// <summary>
		/// Writes a label at each step: the list's entry for a category, or the formatted value.
		/// Labels sit offset pixels outside the plot edge, centred on their position.
		/// </summary>
		private void PaintLabels(GalleryRenderer renderer, Base.IGraphicsEx graphics, LabelList labels, int labelCount, double step, double low, double high, bool categories, bool near, bool horizontal, int offset)
		{
			Base.RECT plot = Host.PlotRect;
			StringAlignment alignment, lineAlignment;
			if (horizontal)
			{
				alignment = StringAlignment.Center;
				lineAlignment = near ? StringAlignment.Near : StringAlignment.Far;
			}
			else
			{
				alignment = near ? StringAlignment.Far : StringAlignment.Near;
				lineAlignment = StringAlignment.Center;
			}
			Base.TextPainter painter = new Base.TextPainter(renderer.HasChartTypeEx(Base.ChartTypeEx.Monochrome) ? Color.Black : TextColor, alignment, lineAlignment, Base.TextFormatFlags.SINGLELINE | Base.TextFormatFlags.NOCLIP, LabelAngle * 10, LabelAngle * 10);
			ValueFormat format = SelectValueFormat(false);
			double first = RenderUtils.CeilingWithTolerance(low / step) * step;
			for (double v = first; v <= high + step * 1e-9; v += step)
			{
				string text;
				if (categories && labelCount != 0)
				{
					int index = (int)Math.Round(v - Math.Min(ScaleMin, ScaleMax) - 0.5);
					text = index >= 0 && index < labelCount ? labels[index] : null;
				}
				else
				{
					text = format.FormatNumber(ScaleToValue(v) / ScaleUnit);
				}
				text = GetAxisLabelX(text);
				if (text == null || text.Length == 0)
					continue;

				int position = ValueToPixel(ScaleToValue(v));
				Base.Point3D anchor;
				anchor.z = 0;
				if (horizontal)
				{
					anchor.x = position;
					anchor.y = near ? plot.bottom + offset : plot.top - offset;
				}
				else
				{
					anchor.x = near ? plot.left - offset : plot.right + offset;
					anchor.y = position;
				}
				Point point = renderer.renderer3D.Proyect(ref anchor);
				painter.DrawTextAt(graphics, AxisFont, text, point);
			}
			painter.Dispose();
		}
	}
}
