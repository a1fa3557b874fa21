using System;
using System.Drawing;
using System.Globalization;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    /// <summary>
    /// Every test renders a 400 by 300 chart, so pixel counts and offsets below are read against
    /// that size.
    /// </summary>
    public class ChartAxisTests
    {
        static readonly double[] Values = { 10, 37, 20 };

        [Fact]
        public void AxisLabelsFollowTheRangeAndTheFormat()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.AxisY.Min = 0;
            chart.AxisY.Max = 1000000;
            Render(chart);
            // The step is compared without its sign, so the test holds whichever sign the axis
            // keeps it in.
            double step = Math.Abs(chart.AxisY.StepValue);
            // Over 0 to 1000000 these steps give 10, 5 or 4 intervals: 1000000 / 250000 = 4.
            Assert.Contains(step, new double[] { 100000, 200000, 250000 });
            // The plot's left edge is taken with the default labels, so the second render has a
            // width to be compared against.
            int wide = PlotRect(chart).Left;
            // The default label format is fixed-point with two decimals.
            Assert.Equal("1000000.00", chart.AxisY.LabelsFormat.FormatNumber(1000000));

            // Shorter labels need less room beside the plot.
            chart.AxisY.LabelsFormat.Decimals = 0;
            Render(chart);
            // The plot starts right of the widest Y label, so dropping ".00" from "1000000.00"
            // moves it left.
            Assert.True(PlotRect(chart).Left < wide);
            Assert.Equal("1000000", chart.AxisY.LabelsFormat.FormatNumber(1000000));
        }

        [Fact]
        public void MinAndMaxMoveTheBars()
        {
            Chart chart = ChartOf(400, 300, Values);
            Render(chart);
            int top = PixelOf(chart, 1, 37).Y;
            // With the values 10, 37 and 20, the auto scale runs from 0 up to the next round step
            // above 37, which is 40.
            Assert.Equal(0, chart.AxisY.ScaleMin);
            Assert.Equal(40, chart.AxisY.ScaleMax);
            // Doubling Max to 80 halves the height of each unit, so the top of the 37 bar drops by
            // well over 50 pixels.
            chart.AxisY.Max = 80;
            Bitmap bmp = Render(chart);
            int moved = PixelOf(chart, 1, 37).Y;
            Assert.True(moved > top + 50);
            // Two pixels below the new top the bar's colour shows, and three above it does not, so
            // the bar ends where the scale puts 37.
            Assert.Equal(chart.Series[0].Color.ToArgb(), bmp.GetPixel(PixelOf(chart, 1, 0).X, moved + 2).ToArgb());
            Assert.NotEqual(chart.Series[0].Color.ToArgb(), bmp.GetPixel(PixelOf(chart, 1, 0).X, moved - 3).ToArgb());
        }

        [Fact]
        public void AutoScaleFollowsTheDataAndRecalcScaleShrinksIt()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Value[0, 1] = 230;
            Render(chart);
            // 230 is kept exactly as the maximum rather than rounded up to another step.
            Assert.Equal(230, chart.AxisY.ScaleMax);
            chart.Value[0, 1] = 37;
            Render(chart);
            // The auto scale only grows on render; a smaller value leaves 230 in place until
            // RecalcScale.
            Assert.Equal(230, chart.AxisY.ScaleMax);
            chart.RecalcScale();
            Render(chart);
            Assert.Equal(40, chart.AxisY.ScaleMax);
            Assert.Equal(0, chart.AxisY.ScaleMin);
        }

        [Fact]
        public void AutomaticStepsAreRoundNumbers()
        {
            foreach (double max in new double[] { 7, 40, 230, 1000, 0.5 })
            {
                Chart chart = ChartOf(400, 300, new[] { 0.0, max });
                Render(chart);
                double step = Math.Abs(chart.AxisY.StepValue);
                // mantissa = step / 10^floor(log10 step), rounded to six places to drop float
                // error; a step of 0.05 has magnitude 0.01 and mantissa 5.
                double magnitude = Math.Pow(10, Math.Floor(Math.Log10(step)));
                double mantissa = Math.Round(step / magnitude, 6);
                Assert.Contains(mantissa, new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
                // A round step must still split the scale into between 2 and 40 intervals.
                Assert.InRange((chart.AxisY.ScaleMax - chart.AxisY.ScaleMin) / step, 2, 40);
            }
        }

        [Fact]
        public void ValueFormatsNumbersCurrencyPercentAndDates()
        {
            ValueFormat format = ChartOf(400, 300, Values).AxisY.LabelsFormat;
            // Expected strings are built with the current culture, so the test holds under any
            // locale.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Without a Format set, numbers come out as "f2".
            Assert.Equal(1234.5.ToString("f2", culture), format.FormatNumber(1234.5));
            format.Format = AxisFormat.Number;
            Assert.Equal(1234.5.ToString("N2", culture), format.FormatNumber(1234.5));
            format.Format = AxisFormat.Currency;
            format.Decimals = 0;
            Assert.Equal(1234.5.ToString("C0", culture), format.FormatNumber(1234.5));
            // CustomFormat takes over from Format and Decimals while it is not empty.
            format.CustomFormat = "P0";
            Assert.Equal(0.25.ToString("P0", culture), format.FormatNumber(0.25));
            format.CustomFormat = "yyyy-MM-dd";
            Assert.Equal("2024-03-05", format.FormatDateTime(new DateTime(2024, 3, 5)));
            // An empty CustomFormat falls back to Format and Decimals, here currency with no
            // decimals.
            format.CustomFormat = "";
            Assert.Equal(1234.5.ToString("C0", culture), format.FormatNumber(1234.5));
        }

        [Fact]
        public void LegendLabelsTheCategories()
        {
            Chart chart = ChartOf(400, 300, Values);
            Bitmap numbers = Render(chart);
            Rectangle plot = PlotRect(chart);
            // A strip from 3 to 20 pixels under the plot, where the X labels are drawn.
            Rectangle below = Rectangle.FromLTRB(plot.Left, plot.Bottom + 3, plot.Right, plot.Bottom + 20);
            chart.Legend[0] = "January";
            chart.Legend[1] = "February";
            chart.Legend[2] = "March";
            Bitmap names = Render(chart);
            // Month names ink more than twice as many pixels as the point numbers drawn when no
            // names are set.
            Assert.True(CountDark(names, below) > 2 * CountDark(numbers, below));
            // Legend entries are the X axis labels.
            Assert.Equal("February", chart.AxisX.Labels[1]);
        }

        [Fact]
        public void LegendLabelsStayUnderTheirPointsWhenMinIsSet()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Legend[0] = "January";
            chart.Legend[1] = "February";
            chart.Legend[2] = "March";
            Bitmap plain = Render(chart);
            chart.AxisX.Min = 2;
            Bitmap moved = Render(chart);
            Rectangle plot = PlotRect(chart);
            // Each of the three points owns a third of the plot's width; the label under each slot
            // must stay the same after Min is set.
            int w = plot.Width / Values.Length;
            for (int p = 0; p < Values.Length; p++)
            {
                Rectangle slot = new Rectangle(plot.Left + p * w, plot.Bottom + 3, w, 17);
                Assert.Equal(CountDark(plain, slot), CountDark(moved, slot));
            }
        }

        [Fact]
        public void XAxisMinAndMaxStayUnsetWithData()
        {
            Chart chart = ChartOf(400, 300, Values);
            Render(chart);
            // Even with data, the X axis keeps double.MaxValue and double.MinValue as its unset
            // Min and Max; rendering writes no range back.
            Assert.Equal(double.MaxValue, chart.AxisX.Min);
            Assert.Equal(double.MinValue, chart.AxisX.Max);
        }

        [Fact]
        public void GridDrawsGridlinesAcrossThePlot()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.AxisY.Max = 100;
            Bitmap plain = Render(chart);
            Rectangle plot = PlotRect(chart);
            Color grid = chart.AxisY.Grid.Color;
            // The first gridline below the top lies one step under 100.
            int y = chart.AxisY.ValueToPixel(100 - Math.Abs(chart.AxisY.StepValue));
            // The row is inset one pixel on each side so the plot's frame is not counted as
            // gridline.
            Rectangle row = Rectangle.FromLTRB(plot.Left + 1, y, plot.Right - 1, y + 1);
            // X values count from 1 here, so 1.5 is the border between the first two point slots,
            // where a vertical gridline is drawn.
            Rectangle column = Rectangle.FromLTRB(chart.AxisX.ValueToPixel(1.5), plot.Top + 1, chart.AxisX.ValueToPixel(1.5) + 1, plot.Bottom - 1);
            // Without a grid, hardly any pixels in the row take the grid colour.
            Assert.True(Count(plain, row, grid) < 10);

            chart.Grid = ChartGrid.Horz;
            Bitmap horizontal = Render(chart);
            // Horz turns on only the Y axis's gridlines, the ones that run across.
            Assert.True(chart.AxisY.Gridlines && !chart.AxisX.Gridlines);
            Assert.True(Count(horizontal, row, grid) > plot.Width / 3);
            Assert.True(Count(horizontal, column, grid) < 10);

            chart.Grid = ChartGrid.Vert;
            Assert.True(Count(Render(chart), column, grid) > plot.Height / 2);
        }

        [Fact]
        public void TitlesTakeTheMarginOfTheirSide()
        {
            // A large font, so that the titles need more room than the least margins give.
            Chart chart = ChartOf(400, 300, Values);
            chart.Font = new Font("Arial", 24);
            Render(chart);
            Rectangle plain = PlotRect(chart);
            chart.Titles[0].Text = "Chart title";
            chart.AxisX.Title.Text = "Categories";
            chart.AxisY.Title.Text = "Values";
            Bitmap bmp = Render(chart);
            Rectangle titled = PlotRect(chart);
            Assert.True(titled.Top > plain.Top);
            // Titles take room from the bottom and left by more than 5 pixels each.
            Assert.True(titled.Bottom < plain.Bottom - 5);
            Assert.True(titled.Left > plain.Left + 5);
            // No title stands on the right, so the right edge does not move.
            Assert.Equal(plain.Right, titled.Right);
            // The chart title inks the band above the plot.
            Assert.True(CountDark(bmp, Rectangle.FromLTRB(titled.Left, 0, titled.Right, titled.Top)) > 30);

            // Painted into a moved page, the chart moves as a whole: the turned Y title keeps the
            // page's origin for what is painted after it.
            Bitmap moved = new Bitmap(440, 320);
            using (Graphics g = Graphics.FromImage(moved))
            {
                g.TranslateTransform(40, 20);
                chart.Paint(g, new Rectangle(0, 0, 400, 300), PaintFlags.Normal);
            }
            Rectangle movedPlot = titled;
            movedPlot.Offset(40, 20);
            // Equal counts of bar pixels in the shifted rectangle show the plot was painted offset
            // as a whole.
            Assert.Equal(Count(bmp, titled, chart.Series[0].Color), Count(moved, movedPlot, chart.Series[0].Color));
        }

        [Fact]
        public void GapsMoveThePlotArea()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.LeftGap = 90;
            chart.TopGap = 50;
            chart.RightGap = 40;
            chart.BottomGap = 60;
            Render(chart);
            Rectangle outer = chart.DisplayInfoState.OuterRect;
            // Each gap is the exact distance from the outer rectangle to the plot; the left edge,
            // for example, is outer.Left + 90.
            Assert.Equal(Rectangle.FromLTRB(outer.Left + 90, outer.Top + 50, outer.Right - 40, outer.Bottom - 60), PlotRect(chart));
        }

        [Fact]
        public void FrameColoursBorderAndFontApply()
        {
            Chart chart = ChartOf(400, 300, Values);
            Rectangle all = new Rectangle(0, 0, 400, 300);
            chart.BackColor = Color.LightYellow;
            chart.InsideColor = Color.LightBlue;
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            // The point (5, 5) lies outside the plot and shows BackColor; inside the plot
            // InsideColor shows.
            Assert.Equal(Color.LightYellow.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            Assert.Equal(Color.LightBlue.ToArgb(), bmp.GetPixel(plot.Left + 3, plot.Top + 3).ToArgb());
            // The default border frames the chart; a border object of type None takes it away
            // (a paint without the Border flag always draws the built-in border).
            Assert.NotEqual(Color.LightYellow.ToArgb(), Render(chart, PaintFlags.Border).GetPixel(0, 150).ToArgb());
            chart.BorderObject = new DefaultBorder(BorderType.None);
            Assert.Equal(Color.LightYellow.ToArgb(), Render(chart, PaintFlags.Border).GetPixel(0, 150).ToArgb());
            Assert.NotEqual(Color.LightYellow.ToArgb(), Render(chart).GetPixel(0, 150).ToArgb());

            // BorderColor outlines the bars while Border is on.
            chart.BorderColor = Color.Red;
            // Red outlines around three bars give more than 100 pixels.
            Assert.True(Count(Render(chart), all, Color.Red) > 100);
            chart.Border = false;
            Assert.Equal(0, Count(Render(chart), all, Color.Red));

            chart.Font = new Font("Arial", 24);
            Render(chart);
            // A larger font widens the Y labels and pushes the plot more than 20 pixels right.
            Assert.True(PlotRect(chart).Left > plot.Left + 20);
        }
    }
}
