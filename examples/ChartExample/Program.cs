using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;

namespace ChartExample
{
    /// <summary>
    /// A form with a chart of two series of five values. The chart checks its licence when it is
    /// created; without one the program stops there and says so.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main()
        {
            Chart chart;
            try
            {
                chart = new Chart();
            }
            catch (LicenseException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            chart.Dock = DockStyle.Fill;
            chart.OpenData(DataChangeFlags.Values, 2, 5);
            double[,] values = { { 12, 18, 9, 22, 15 }, { 7, 11, 16, 10, 19 } };
            for (int s = 0; s < 2; s++)
                for (int p = 0; p < 5; p++)
                    chart.Value[s, p] = values[s, p];
            chart.CloseData(DataChangeFlags.Values);

            Form form = new Form { Text = "Chart example", ClientSize = new Size(500, 350) };
            form.Controls.Add(chart);
            Application.Run(form);
            return 0;
        }
    }
}
