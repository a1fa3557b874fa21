using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    /// <summary>
    /// These tests render the chart on a form and drive it with synthetic clicks, then check what
    /// the chart's DoubleClick and MouseDown events report.
    /// </summary>
    public class ChartMouseTests
    {
        /// <summary>Clicks the chart's surface at a point given in chart coordinates.</summary>
        static MouseEventArgsX ClickAt(Chart chart, Point at, MouseButtons button, int clicks)
        {
            // This stays null when neither event fires, which is how the tests show that a click
            // raised nothing.
            MouseEventArgsX got = null;
            // One handler serves both events, so whichever one the click raises is the one
            // captured.
            MouseEventHandlerX handler = (s, e) => got = e;
            chart.DoubleClick += handler;
            chart.MouseDown += handler;
            Control surface = chart.ClientPanelControl;
            // The surface sits inside the chart, so its offset is taken away. For example, with
            // the surface at (0, 30), chart point (100, 100) is surface point (100, 70).
            Click(surface, new Point(at.X - surface.Left, at.Y - surface.Top), button, clicks);
            // The handlers are detached so that repeated calls on one chart do not pile up
            // handlers that write into earlier calls' locals.
            chart.DoubleClick -= handler;
            chart.MouseDown -= handler;
            return got;
        }

        /// <summary>
        /// Returns a point halfway between the bar's top and the value-0 baseline, so it lands
        /// inside the bar whatever its height. A top at y 60 and a baseline at y 200 give y 130.
        /// </summary>
        static Point BarCentre(Chart chart, int series, int point)
        {
            // Two series side by side: series 0 left of the category centre, series 1 right.
            Point top = PixelOf(chart, point, chart.Value[series, point]);
            return new Point(top.X + (series == 0 ? -8 : 8), (top.Y + PixelOf(chart, point, 0).Y) / 2);
        }

        [Fact]
        public void DoubleClickOnABarSaysItsSeriesPointAndValue()
        {
            Chart chart = ChartWithData();
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                MouseEventArgsX e = ClickAt(chart, BarCentre(chart, 1, 3), MouseButtons.Left, 2);
                Assert.Equal(HitType.Point, e.HitType);
                Assert.Equal(1, e.Series);
                Assert.Equal(3, e.Point);
                Assert.Equal(35, e.Value);
                Assert.NotNull(e.Object);
                Assert.Equal(MouseButtons.Left, e.Button);

                // A single left click raises nothing.
                Assert.Null(ClickAt(chart, BarCentre(chart, 1, 3), MouseButtons.Left, 1));
            }
        }

        [Fact]
        public void RightClickRaisesMouseDown()
        {
            Chart chart = ChartWithData();
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                MouseEventArgsX e = ClickAt(chart, BarCentre(chart, 0, 1), MouseButtons.Right, 1);
                Assert.Equal(MouseButtons.Right, e.Button);
                Assert.Equal(HitType.Point, e.HitType);
                Assert.Equal(0, e.Series);
                Assert.Equal(1, e.Point);
                Assert.Equal(15, e.Value);

                // Only a single right click is reported.
                Assert.Null(ClickAt(chart, BarCentre(chart, 0, 1), MouseButtons.Right, 2));
            }
        }

        [Fact]
        public void DoubleClickOnALineVertexOrItsMarkerSaysThatPoint()
        {
            Chart chart = ChartWithData(2, 4);
            chart.Gallery = Gallery.Lines;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control surface = chart.ClientPanelControl;
                // Every vertex of both series is tried twice: once exactly on the vertex and once
                // 3 pixels lower, still on its marker.
                for (int s = 0; s < 2; s++)
                    for (int p = 0; p < 4; p++)
                        foreach (int below in new[] { 0, 3 })
                        {
                            // PixelOf is in the surface's coordinates, ClickAt takes the chart's.
                            Point at = PixelOf(chart, p, chart.Value[s, p]);
                            MouseEventArgsX e = ClickAt(chart, new Point(at.X + surface.Left, at.Y + surface.Top + below), MouseButtons.Left, 2);
                            Assert.Equal(HitType.Point, e.HitType);
                            // Series and point are compared as a pair so that a failure shows both
                            // at once.
                            Assert.Equal(new[] { s, p }, new[] { e.Series, e.Point });
                            Assert.Equal(chart.Value[s, p], e.Value);
                        }
            }
        }

        [Fact]
        public void ClicksAwayFromTheDataSayWhereTheyLanded()
        {
            Chart chart = ChartWithData();
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Rectangle plot = PlotRect(chart);
                // In the plot, above the bars and between them.
                MouseEventArgsX e = ClickAt(chart, new Point(plot.Left + 3, plot.Top + 3), MouseButtons.Left, 2);
                Assert.Equal(HitType.InsideArea, e.HitType);
                Assert.Equal(-1, e.Series);
                Assert.Equal(-1, e.Point);
                // When no point is hit, the value reported is 1e108.
                Assert.Equal(1e108, e.Value);
                Point between = PixelOf(chart, 2, 5);
                // This is halfway across between categories 1 and 2 at the height of value 5, so
                // it falls in the gap between their bars.
                Assert.Equal(HitType.InsideArea, ClickAt(chart, new Point((between.X + PixelOf(chart, 1, 5).X) / 2, between.Y), MouseButtons.Left, 2).HitType);

                // Outside the plot, on the Y axis labels and the margin.
                foreach (Point outside in new[] { new Point(plot.Left - 20, plot.Top + 40), new Point(5, 5) })
                {
                    // Clicks outside the plot are right single clicks, which go through MouseDown.
                    e = ClickAt(chart, outside, MouseButtons.Right, 1);
                    Assert.Equal(HitType.Background, e.HitType);
                    Assert.Equal(-1, e.Series);
                    // For a background hit, the object reported is the surface itself.
                    Assert.Same(chart.ClientPanelControl, e.Object);
                }
            }
        }

        [Fact]
        public void ClickOnAPieSliceSaysTheSliceUnderTheMouse()
        {
            // The same checks run on the flat pie and on the 3D pie.
            foreach (bool is3D in new[] { false, true })
            {
                Chart chart = ChartWithData();
                chart.Gallery = Gallery.Pie;
                chart.Chart3D = is3D;
                using (Form form = new Form())
                {
                    Bitmap bmp = RenderOnForm(chart, form);
                    Rectangle plot = PlotRect(chart);
                    Point centre = new Point(plot.Left + plot.Width / 2, plot.Top + plot.Height / 2);
                    int found = 0;
                    for (int angle = 0; angle < 360; angle += 20)
                    {
                        // Samples lie on an ellipse 50 pixels wide by 30 pixels tall around the
                        // plot centre, every 20 degrees, which gives 18 samples. The y offset is
                        // subtracted because screen y grows downward.
                        Point at = new Point(centre.X + (int)(50 * Math.Cos(angle * Math.PI / 180)), centre.Y - (int)(30 * Math.Sin(angle * Math.PI / 180)));
                        MouseEventArgsX e = ClickAt(chart, at, MouseButtons.Left, 2);
                        // Samples that miss every slice are skipped; only the ones that hit a
                        // slice are checked.
                        if (e.HitType != HitType.Point)
                            continue;
                        found++;
                        // The slice reported is the slice painted there, with its value.
                        Assert.Equal(chart.Series[e.Point].Color.ToArgb(), bmp.GetPixel(at.X, at.Y).ToArgb());
                        Assert.Equal(chart.Value[e.Series, e.Point], e.Value);
                    }
                    // More than 12 of the 18 samples must hit a slice.
                    Assert.True(found > 12, is3D + ": " + found);
                    // The plot's corner lies outside the pie's ellipse.
                    Assert.Equal(HitType.Background, ClickAt(chart, new Point(plot.Left + 2, plot.Top + 2), MouseButtons.Left, 2).HitType);
                }
            }
        }

        [Fact]
        public void PressOnALegendBarRaisesTheChartEventAndHandledStopsTheBar()
        {
            Chart chart = ChartWithData();
            chart.SerLegBox = true;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control bar = (Control)((IBarClient)chart.SerLegControl).Bar;
                MouseEventArgsX got = null;
                bool handle = true;
                // The flag lets this one handler first mark the press handled and later leave it
                // unhandled.
                chart.DoubleClick += (s, e) => { got = e; e.Handled = handle; };

                // Its items sit in the middle of its height.
                int y = bar.Height / 2;
                // A double press on the splitter: handled, the bar is not dragged.
                int width = bar.Width;
                // The press starts 1 pixel inside the bar's left edge and ends 30 pixels to the
                // left, over the chart.
                Drag(bar, new Point(1, y), new Point(-29, y), MouseButtons.Left, 2);
                Assert.Same(chart.SerLegControl, got.Object);
                Assert.Equal(width, bar.Width);

                handle = false;
                Drag(bar, new Point(1, y), new Point(-29, y), MouseButtons.Left, 2);
                // Once the press is left unhandled, the same drag widens the bar by 30 pixels.
                Assert.Equal(width + 30, bar.Width);
            }
        }

        [Fact]
        public void PressOnAShownLegendBarReachesTheChartEvents()
        {
            Chart chart = ChartWithData();
            chart.SerLegBox = true;
            using (Form form = new Form())
            {
                // Shown and refreshed; the bar does not paint itself again.
                RenderOnForm(chart, form);
                form.Refresh();
                Control bar = (Control)((IBarClient)chart.SerLegControl).Bar;
                MouseEventArgsX got = null;
                chart.DoubleClick += (s, e) => got = e;
                chart.MouseDown += (s, e) => got = e;
                Point item = new Point(bar.Width / 2, bar.Height / 2);
                // A left double click goes through DoubleClick; the right single click after it
                // goes through MouseDown.
                Click(bar, item, MouseButtons.Left, 2);
                Assert.Same(chart.SerLegControl, got.Object);
                got = null;
                Click(bar, item, MouseButtons.Right);
                Assert.Equal(MouseButtons.Right, got.Button);
            }
        }

        /// <summary>
        /// This is a private field of ChartSurface; the test reads it to see whether a callout is
        /// showing.
        /// </summary>
        static readonly FieldInfo Callout = typeof(ChartSurface).GetField("callout", BindingFlags.Instance | BindingFlags.NonPublic);

        [Fact]
        public void AnimatedCalloutCrossesTheChartStopsAndAClickDismissesIt()
        {
            Chart chart = ChartWithData(2, 5, 200, 150);
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control surface = chart.ClientPanelControl;
                // As a Ctrl+Alt+Shift double click starts it; generation 0 has no followers.
                AnimatedCallout callout = new AnimatedCallout(surface, chart.Palette, 0);
                // Storing the callout in the surface makes it the surface's current callout, as a
                // user start would.
                Callout.SetValue(surface, callout);
                Timer timer = (Timer)typeof(AnimatedCallout).GetField("timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(callout);
                MethodInfo tick = typeof(AnimatedCallout).GetMethod("OnTimerTick", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo bounds = typeof(AnimatedCallout).GetField("bounds", BindingFlags.Instance | BindingFlags.NonPublic);
                Rectangle start = (Rectangle)bounds.GetValue(callout);
                Assert.True(start.IntersectsWith(surface.ClientRectangle));
                // The timer's handler is invoked directly 100 times instead of waiting on real
                // time.
                for (int i = 0; i < 100; i++)
                    tick.Invoke(callout, new object[] { null, EventArgs.Empty });
                Rectangle moved = (Rectangle)bounds.GetValue(callout);
                // After 100 ticks the box has moved 100 pixels across x and y together, for
                // example 60 across and 40 down.
                Assert.Equal(100, Math.Abs(moved.X - start.X) + Math.Abs(moved.Y - start.Y));
                Bitmap shown = PaintControl(surface);
                Rectangle inside = Rectangle.Intersect(moved, surface.ClientRectangle);
                // Whatever part of the callout is still on the chart is painted mostly in series
                // 0's colour.
                Assert.True(Count(shown, inside, chart.Palette.GetSeriesColor(0)) > 100);

                // Once it has left the chart its timer stops.
                int ticks = 0;
                // The 1000-tick cap turns a timer that never stops into a failed assertion instead
                // of an endless loop.
                while (timer.Enabled && ticks++ < 1000)
                    tick.Invoke(callout, new object[] { null, EventArgs.Empty });
                Assert.False(timer.Enabled);
                Assert.False(((Rectangle)bounds.GetValue(callout)).IntersectsWith(surface.ClientRectangle));

                // Any click dismisses it.
                ClickAt(chart, BarCentre(chart, 0, 1), MouseButtons.Right, 1);
                Assert.Null(Callout.GetValue(surface));
            }
        }
    }
}
