using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    /// <summary>
    /// These tests cover painting: licence checking, plot and axis content, painting inside a form,
    /// and the empty chart.
    /// </summary>
    public class ChartPaintTests
    {
        [Fact]
        public void NewChartWithoutLicenceThrows()
        {
            // The cached licence is shared by every test that builds a chart. It is put back in
            // the finally block so those tests can still construct charts.
            object saved = LicenseCache.GetValue(null);
            LicenseCache.SetValue(null, null);
            try
            {
                Assert.Throws<LicenseException>(() => new Chart());
            }
            finally
            {
                LicenseCache.SetValue(null, saved);
            }
        }

        [Fact]
        public void PaintShowsSeriesColoursInsidePlotAndAxesAround()
        {
            Chart chart = ChartWithData();
            Bitmap bmp = Render(chart);
            Rectangle plot = PlotRect(chart);
            Assert.True(plot.Width > 200 && plot.Height > 150);
            // Each series must fill more than 500 pixels inside the plot.
            Assert.True(Count(bmp, plot, chart.Series[0].Color) > 500);
            Assert.True(Count(bmp, plot, chart.Series[1].Color) > 500);
            Assert.NotEqual(chart.Series[0].Color, chart.Series[1].Color);
            // Value labels left of the plot and point labels below it.
            Assert.True(CountDark(bmp, Rectangle.FromLTRB(0, plot.Top, plot.Left, plot.Bottom)) > 50);
            Assert.True(CountDark(bmp, Rectangle.FromLTRB(plot.Left, plot.Bottom, plot.Right, chart.Height)) > 20);
        }

        [Fact]
        public void ControlPaintingShowsTheChart()
        {
            using (Form form = new Form())
            {
                Chart chart = ChartWithData();
                Bitmap bmp = RenderOnForm(chart, form);
                Rectangle plot = PlotRect(chart);
                // PlotRect is in the surface's coordinates; offsetting it by the surface's
                // location gives the chart's coordinates.
                plot.Offset(chart.ClientPanelControl.Location);
                Assert.True(Count(bmp, plot, chart.Series[0].Color) > 500);
                Assert.True(Count(bmp, plot, chart.Series[1].Color) > 500);
                Assert.True(CountDark(bmp, Rectangle.FromLTRB(0, plot.Top, plot.Left, plot.Bottom)) > 50);
            }
        }

        [Fact]
        public void NoDataPaintsNoDataText()
        {
            Chart chart = ChartWithData();
            // Only the values are cleared; the series and their colours remain.
            chart.ClearData(ClearDataFlag.Values);
            Bitmap bmp = Render(chart);
            Assert.Equal(0, Count(bmp, new Rectangle(0, 0, 400, 300), chart.Series[0].Color));
            // A band in the middle, x 100 to 300 and y 130 to 170, must hold the dark text.
            Assert.True(CountDark(bmp, new Rectangle(100, 130, 200, 40)) > 50);
        }
    }
}
