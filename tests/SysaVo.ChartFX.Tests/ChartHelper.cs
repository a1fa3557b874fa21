using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SysaVo.ChartFX.Tests
{
    /// <summary>
    /// Test helpers. No licence key ships, so a chart can't be created as a program creates one;
    /// tests begin behind the licence check: the helper puts the chart class's own default
    /// licence (no key) into the provider's cache before creating a chart.
    /// </summary>
    internal static class ChartHelper
    {
        internal static readonly FieldInfo LicenseCache = typeof(RegistryLicenseProvider).GetField("cachedLicense", BindingFlags.Static | BindingFlags.NonPublic);

        internal static Chart NewChart(int width = 400, int height = 300)
        {
            LicenseCache.SetValue(null, new ChartLicense(typeof(Chart)));
            return new Chart { Size = new Size(width, height) };
        }

        /// <summary>A chart holding series x points values, value(s, p) = (s + 1) * 10 + p * 5.</summary>
        internal static Chart ChartWithData(int series = 2, int points = 5, int width = 400, int height = 300)
        {
            double[][] values = new double[series][];
            for (int s = 0; s < series; s++)
            {
                values[s] = new double[points];
                for (int p = 0; p < points; p++)
                    values[s][p] = (s + 1) * 10 + p * 5;
            }
            return ChartOf(width, height, values);
        }

        /// <summary>A chart holding the given values, one array a series.</summary>
        internal static Chart ChartOf(int width, int height, params double[][] values)
        {
            Chart chart = NewChart(width, height);
            chart.OpenData(DataChangeFlags.Values, values.Length, values[0].Length);
            for (int s = 0; s < values.Length; s++)
                for (int p = 0; p < values[s].Length; p++)
                    chart.Value[s, p] = values[s][p];
            chart.CloseData(DataChangeFlags.Values);
            return chart;
        }

        /// <summary>Pixel of value v of point p (its category centre, its value on the Y axis).</summary>
        internal static Point PixelOf(Chart chart, int p, double v)
        {
            return new Point(chart.AxisX.ValueToPixel(p + 1), chart.AxisY.ValueToPixel(v));
        }

        internal static Bitmap Render(Chart chart, PaintFlags flags = PaintFlags.Normal)
        {
            Bitmap bmp = new Bitmap(chart.Width, chart.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Magenta);
                chart.Paint(g, new Rectangle(0, 0, chart.Width, chart.Height), flags);
            }
            return bmp;
        }

        /// <summary>
        /// Shows the chart on a form and paints it through its client panel's own OnPaint, as
        /// Windows Forms does for a WM_PAINT.
        /// </summary>
        internal static Bitmap RenderOnForm(Chart chart, Form form)
        {
            form.ClientSize = chart.Size;
            chart.Dock = DockStyle.Fill;
            form.Controls.Add(chart);
            form.Show();
            Application.DoEvents();
            Control surface = chart.ClientPanelControl;
            Bitmap bmp = new Bitmap(chart.Width, chart.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Magenta);
                g.TranslateTransform(surface.Left, surface.Top);
                OnPaint.Invoke(surface, new object[] { new PaintEventArgs(g, surface.ClientRectangle) });
            }
            return bmp;
        }

        /// <summary>Paints a control through its own OnPaint, as Windows Forms does for a WM_PAINT.</summary>
        internal static Bitmap PaintControl(Control control)
        {
            Bitmap bmp = new Bitmap(Math.Max(control.Width, 1), Math.Max(control.Height, 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Magenta);
                OnPaint.Invoke(control, new object[] { new PaintEventArgs(g, control.ClientRectangle) });
            }
            return bmp;
        }

        static readonly MethodInfo MouseMove = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo MouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo MouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Sends a control the messages of a press at one point and a release at another, moving
        /// there first, through its own On... handlers as Windows Forms does.
        /// </summary>
        internal static void Drag(Control control, Point from, Point to, MouseButtons button = MouseButtons.Left, int clicks = 1)
        {
            MouseMove.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.None, 0, from.X, from.Y, 0) });
            MouseDown.Invoke(control, new object[] { new MouseEventArgs(button, clicks, from.X, from.Y, 0) });
            if (to != from)
                MouseMove.Invoke(control, new object[] { new MouseEventArgs(button, 0, to.X, to.Y, 0) });
            MouseUp.Invoke(control, new object[] { new MouseEventArgs(button, clicks, to.X, to.Y, 0) });
        }

        internal static void Click(Control control, Point at, MouseButtons button = MouseButtons.Left, int clicks = 1)
        {
            Drag(control, at, at, button, clicks);
        }

        static readonly MethodInfo OnPaint = typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Rectangle PlotRect(Chart chart)
        {
            return chart.DisplayInfoState.PlotRect;
        }

        internal static int Count(Bitmap bmp, Rectangle area, Color color)
        {
            return Count(bmp, area, c => c.ToArgb() == color.ToArgb());
        }

        internal static int Count(Bitmap bmp, Rectangle area, Func<Color, bool> match)
        {
            int n = 0;
            area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        /// <summary>Pixels whose three channels are all below 100: text and lines.</summary>
        internal static int CountDark(Bitmap bmp, Rectangle area)
        {
            return Count(bmp, area, c => c.R < 100 && c.G < 100 && c.B < 100);
        }
    }
}
