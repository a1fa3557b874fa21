using System;
using System.Drawing;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    public class ChartGalleryTests
    {
        static readonly double[] Values = { 10, 30, 20 };

        /// <summary>
        /// Colours are compared as ARGB, since Color equality also compares names and Color.Red
        /// would not equal the same colour read from a bitmap.
        /// </summary>
        static bool Is(Bitmap bmp, Point p, Color c)
        {
            return bmp.GetPixel(p.X, p.Y).ToArgb() == c.ToArgb();
        }

        /// <summary>
        /// Integer division truncates toward zero.
        /// </summary>
        static Point Mid(Point a, Point b)
        {
            return new Point((a.X + b.X) / 2, (a.Y + b.Y) / 2);
        }

        /// <summary>Rows of the column at x whose pixels have colour c.</summary>
        static int[] Run(Bitmap bmp, int x, Color c)
        {
            // Stays at -1, -1 when the colour is absent; only the first and last matching rows are
            // kept, so gaps between them go unseen.
            int top = -1, bottom = -1;
            for (int y = 0; y < bmp.Height; y++)
                if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb())
                {
                    if (top < 0) top = y;
                    bottom = y;
                }
            return new[] { top, bottom };
        }

        [Fact]
        public void BarsRiseFromTheBaseLineToTheirValues()
        {
            Chart chart = ChartOf(400, 300, Values);
            Bitmap bmp = Render(chart);
            Color color = chart.Series[0].Color;
            for (int p = 0; p < Values.Length; p++)
            {
                int[] run = Run(bmp, PixelOf(chart, p, 0).X, color);
                Assert.InRange(run[0], PixelOf(chart, p, Values[p]).Y - 1, PixelOf(chart, p, Values[p]).Y + 1);
                // The bar may stop up to two pixels above the base line, where the axis line is
                // drawn.
                Assert.InRange(run[1], PixelOf(chart, p, 0).Y - 2, PixelOf(chart, p, 0).Y);
            }
        }

        [Fact]
        public void LinesJoinThePointsWithoutFilling()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Gallery = Gallery.Lines;
            chart.AxisY.Max = 40;
            Bitmap bmp = Render(chart);
            Color color = chart.Series[0].Color;
            Point a = PixelOf(chart, 0, 10), b = PixelOf(chart, 1, 30);
            Assert.True(Is(bmp, a, color) && Is(bmp, b, color) && Is(bmp, Mid(a, b), color));
            // Twenty pixels below the middle of the segment nothing is filled.
            Assert.False(Is(bmp, new Point(Mid(a, b).X, Mid(a, b).Y + 20), color));
        }

        [Fact]
        public void AreasFillDownToTheBaseLine()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Gallery = Gallery.Area;
            Bitmap bmp = Render(chart);
            Point mid = Mid(PixelOf(chart, 0, 10), PixelOf(chart, 1, 30));
            int[] run = Run(bmp, mid.X, chart.Series[0].Color);
            // The area's top follows the straight line between the two points.
            Assert.InRange(run[0], mid.Y - 2, mid.Y + 2);
            Assert.InRange(run[1], PixelOf(chart, 0, 0).Y - 2, PixelOf(chart, 0, 0).Y);
        }

        [Fact]
        public void ScatterMarksThePointsOnly()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Gallery = Gallery.Scatter;
            chart.AxisY.Max = 40;
            Bitmap bmp = Render(chart);
            Color color = chart.Series[0].Color;
            Point a = PixelOf(chart, 0, 10), b = PixelOf(chart, 1, 30);
            Assert.True(Is(bmp, a, color) && Is(bmp, b, color));
            Assert.False(Is(bmp, Mid(a, b), color));
        }

        [Fact]
        public void PieSlicesFollowTheValues()
        {
            Chart chart = ChartOf(400, 300, new double[] { 1, 1, 2 });
            chart.Gallery = Gallery.Pie;
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            Point c = new Point(plot.Left + plot.Width / 2, plot.Top + plot.Height / 2);
            // A quarter of the smaller side, taken diagonally from the centre, lands inside each
            // quadrant; 1, 1 and 2 give slices of 90, 90 and 180 degrees.
            int r = Math.Min(plot.Width, plot.Height) / 4;
            // Slices run clockwise from twelve o'clock: a quarter, a quarter, a half.
            Assert.True(Is(bmp, new Point(c.X + r, c.Y - r), chart.Series[0].Color));
            Assert.True(Is(bmp, new Point(c.X + r, c.Y + r), chart.Series[1].Color));
            Assert.True(Is(bmp, new Point(c.X - r, c.Y + r), chart.Series[2].Color));
            Assert.True(Is(bmp, new Point(c.X - r, c.Y - r), chart.Series[2].Color));
        }

        [Fact]
        public void SeriesGalleryDrawsOneSeriesInItsOwnGallery()
        {
            Chart chart = ChartOf(400, 300, Values, Values);
            chart.Series[1].Gallery = Gallery.Lines;
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            int bars = Count(bmp, plot, chart.Series[0].Color), line = Count(bmp, plot, chart.Series[1].Color);
            // Bars cover over 2000 pixels, and the line of series 1 has more than 50 but under a
            // fifth of that.
            Assert.True(bars > 2000 && line > 50 && line < bars / 5);
            Assert.Equal(Gallery.Bar, chart.Series[0].Gallery);
        }

        [Fact]
        public void BarSeriesShareTheirPointBesideALineSeries()
        {
            Chart chart = ChartOf(400, 300, Values, Values, Values);
            chart.Gallery = Gallery.Lines;
            chart.Series[1].Gallery = chart.Series[2].Gallery = Gallery.Bar;
            Bitmap bmp = Render(chart);
            for (int p = 0; p < Values.Length; p++)
            {
                // Two bar series split each point's slot, series 1 left and series 2 right, 4
                // pixels from the centre at half height; the line series takes no share.
                Point mid = PixelOf(chart, p, Values[p] / 2);
                Assert.True(Is(bmp, new Point(mid.X - 4, mid.Y), chart.Series[1].Color));
                Assert.True(Is(bmp, new Point(mid.X + 4, mid.Y), chart.Series[2].Color));
            }
        }

        [Fact]
        public void StackedPutsOneSeriesOnTheOther()
        {
            Chart chart = ChartOf(400, 300, new double[] { 10, 10 }, new double[] { 20, 20 });
            chart.Stacked = Stacked.Normal;
            Bitmap bmp = Render(chart);
            int x = PixelOf(chart, 0, 0).X;
            int[] lower = Run(bmp, x, chart.Series[0].Color), upper = Run(bmp, x, chart.Series[1].Color);
            // The lower series spans 0 to 10 and the upper 10 to 30, and the upper ends above
            // where the lower starts.
            Assert.InRange(lower[0], PixelOf(chart, 0, 10).Y - 1, PixelOf(chart, 0, 10).Y + 1);
            Assert.InRange(upper[0], PixelOf(chart, 0, 30).Y - 1, PixelOf(chart, 0, 30).Y + 1);
            Assert.True(upper[1] < lower[0]);
        }

        [Fact]
        public void Chart3DDrawsDepthAndClusterGivesEachSeriesARow()
        {
            Chart flat = ChartOf(400, 300, Values, Values);
            Bitmap bmp2D = Render(flat);
            Point top2D = PixelOf(flat, 1, 30);

            Chart chart = ChartOf(400, 300, Values, Values);
            chart.Chart3D = true;
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            // The depth takes room on the right and at the top.
            Assert.True(plot.Right < PlotRect(flat).Right && plot.Top > PlotRect(flat).Top);
            // Above and right of the front faces lie the top and side faces, in other shades.
            Color background = bmp2D.GetPixel(top2D.X, top2D.Y - 3);
            Point top = PixelOf(chart, 1, 30);
            Assert.NotEqual(background.ToArgb(), bmp.GetPixel(top.X, top.Y - 3).ToArgb());
            int shades = 0;
            for (int x = plot.Left; x < plot.Right; x++)
            {
                Color c = bmp.GetPixel(x, top.Y - 3);
                // Pixels with equal blue and red, greys among them, are not counted as face
                // shades.
                if (c.ToArgb() != background.ToArgb() && c.ToArgb() != chart.Series[0].Color.ToArgb() && c.ToArgb() != chart.Series[1].Color.ToArgb() && c.B != c.R)
                    shades++;
            }
            Assert.True(shades > 5);

            int separate = Run(bmp, PixelOf(chart, 1, 0).X - 5, chart.Series[0].Color)[0];
            chart.Cluster = true;
            bmp = Render(chart);
            Assert.Equal(2, chart.DisplayInfoState.TickLength);
            Assert.True(Count(bmp, PlotRect(chart), chart.Series[0].Color) > 0);
            // Cluster gives series 0 a row of its own, so its top edge 5 pixels left of point 1
            // moves.
            Assert.NotEqual(separate, Run(bmp, PixelOf(chart, 1, 0).X - 5, chart.Series[0].Color)[0]);
        }

        [Fact]
        public void RotationAnglesTurnTheView()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Chart3D = true;
            chart.Show3DView = true;
            chart.Renderer3D.AngleX = 0;
            chart.Renderer3D.AngleY = 0;
            Bitmap front = Render(chart);
            chart.Renderer3D.AngleX = 30;
            chart.Renderer3D.AngleY = 30;
            Bitmap turned = Render(chart);
            Assert.Equal(30, chart.Renderer3D.AngleY);
            int differing = 0;
            // Every third pixel is sampled, about 13,400 in all; more than 500 must change.
            for (int y = 0; y < 300; y += 3)
                for (int x = 0; x < 400; x += 3)
                    if (front.GetPixel(x, y) != turned.GetPixel(x, y))
                        differing++;
            Assert.True(differing > 500);
        }

        [Fact]
        public void MarkersLineWidthAndStyleChangeTheLine()
        {
            Chart chart = ChartOf(400, 300, Values);
            chart.Gallery = Gallery.Lines;
            Rectangle all = new Rectangle(0, 0, 400, 300);
            Color color = chart.Series[0].Color;
            int withMarkers = Count(Render(chart), all, color);
            chart.MarkerShape = MarkerShape.None;
            int plain = Count(Render(chart), all, color);
            chart.LineWidth = 4;
            int wide = Count(Render(chart), all, color);
            chart.LineWidth = 1;
            chart.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            int dashed = Count(Render(chart), all, color);
            // Markers add more than 50 pixels, a width of 4 more than triples the line, and dashes
            // drop over a tenth of it.
            Assert.True(withMarkers > plain + 50);
            Assert.True(wide > plain * 3);
            Assert.True(dashed < plain * 0.9);
        }

        [Fact]
        public void PointLabelsShowTheValuesInTheirColour()
        {
            Chart chart = ChartOf(400, 300, Values);
            Bitmap plain = Render(chart);
            Point top = PixelOf(chart, 1, 30);
            Rectangle above = new Rectangle(top.X - 20, top.Y - 16, 40, 14);
            Assert.Equal(0, Count(plain, above, Color.Red));
            chart.PointLabels = true;
            chart.PointLabelColor = Color.Red;
            // A range of reds is accepted, since smoothed text blends its colour with the
            // background.
            Assert.True(Count(Render(chart), above, c => c.R > 150 && c.G < 120 && c.B < 120) > 10);
        }

        [Fact]
        public void ColoursComeFromPaletteSeriesAndPoints()
        {
            Chart chart = ChartOf(400, 300, Values, Values);
            Assert.Equal(chart.Palette.GetSeriesColor(1), chart.Series[1].Color);
            chart.Series[0].Color = Color.Red;
            Bitmap bmp = Render(chart);
            Assert.True(Count(bmp, PlotRect(chart), Color.Red) > 1000);
            // A point's own colour starts out empty.
            Assert.Equal(Color.Empty, new PointAttributes().Color);

            Chart pie = ChartOf(400, 300, new double[] { 1, 1, 2 });
            pie.Gallery = Gallery.Pie;
            pie.Point[1].Color = Color.Black;
            Assert.True(Count(Render(pie), new Rectangle(0, 0, 400, 300), Color.Black) > 1000);
        }

        [Fact]
        public void LinesOutsideTheAxisRangeAreClippedToThePlot()
        {
            Chart chart = ChartOf(400, 300, new double[] { 10, 40, 20 });
            chart.Gallery = Gallery.Lines;
            chart.MarkerShape = MarkerShape.None;
            chart.AxisY.Min = 0;
            chart.AxisY.Max = 25;
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            Color color = chart.Series[0].Color;
            // Nothing above the plot takes the line's colour, though 40 lies above Max 25.
            Assert.Equal(0, Count(bmp, new Rectangle(0, 0, 400, plot.Top - 1), color));
            // The clipped line runs along the plot's top edge.
            Assert.True(Count(bmp, new Rectangle(plot.Left, plot.Top - 1, plot.Width, 3), color) > 0);
        }

        [Fact]
        public void ClipPointsLieOnTheClipEdges()
        {
            Chart chart = ChartOf(400, 300, Values);
            Render(chart);
            GalleryRenderer renderer = new GalleryRenderer(chart, false, false);
            // In the renderer's mirrored space: the clip box 0..100, a segment from (0, 50) up
            // to (100, 150), which leaves through the bottom edge at x = 50.
            RECT clip = new RECT(0, 0, 100, 100), segment = new RECT(0, 50, 100, 150);
            IntPoint[] infos = new IntPoint[3];
            int count = 0;
            renderer.ClipSegments(ref clip, ref segment, 1, 1, true, false, Outside.Down, 0, ref infos, ref count);
            // The crossing and the current point, in that order.
            Assert.Equal(2, count);
            Assert.Equal(new[] { 50, 100 }, new[] { infos[0].X, infos[0].Y });
            Assert.Equal(new[] { 100, 100 }, new[] { infos[1].X, infos[1].Y });

            // Both ends below the box: no crossing, only the current point, clamped to the edge.
            clip = new RECT(0, 0, 100, 100);
            segment = new RECT(0, 120, 100, 150);
            count = 0;
            renderer.ClipSegments(ref clip, ref segment, 1, 1, true, false, Outside.Down, Outside.Down, ref infos, ref count);
            Assert.Equal(1, count);
            Assert.Equal(new[] { 100, 100 }, new[] { infos[0].X, infos[0].Y });
        }

        [Fact]
        public void ValuesScaleToPlotPixels()
        {
            Chart chart = ChartOf(400, 300, new double[] { 0, 50, 100 });
            chart.AxisY.Min = 0;
            chart.AxisY.Max = 100;
            Render(chart);
            Rectangle plot = PlotRect(chart);
            // 0 maps to the plot's bottom and 100 to its top.
            Assert.Equal(plot.Bottom, chart.AxisY.ValueToPixel(0));
            Assert.Equal(plot.Top, chart.AxisY.ValueToPixel(100));
            Assert.Equal((plot.Top + plot.Bottom) / 2.0, chart.AxisY.ValueToPixel(50), 0);
            // Three points share the width evenly, each centred in its slot.
            Assert.Equal(plot.Left + plot.Width / 6.0, chart.AxisX.ValueToPixel(1), 0);
            Assert.Equal(plot.Width / 3.0, chart.AxisX.ValueToPixel(2) - chart.AxisX.ValueToPixel(1), 0);
        }
    }
}
