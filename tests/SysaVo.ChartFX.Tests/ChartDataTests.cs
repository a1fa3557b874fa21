using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    public class ChartDataTests
    {
        static double[] Values(Chart chart, int series)
        {
            return Enumerable.Range(0, chart.NValues).Select(p => chart.Value[series, p]).ToArray();
        }

        static string[] Labels(LabelList list, int count)
        {
            return Enumerable.Range(0, count).Select(i => list[i]).ToArray();
        }

        static DataTable Sales()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Month", typeof(string));
            table.Columns.Add("Sales", typeof(double));
            table.Columns.Add("Units", typeof(int));
            table.Rows.Add("Jan", 10.5, 3);
            table.Rows.Add("Feb", 20.5, 4);
            return table;
        }

        [Fact]
        public void BoundTableGivesValuesLabelsAndSeriesNamesAndFollowsItsChanges()
        {
            DataTable table = Sales();
            Chart chart = NewChart();
            chart.DataSource = table;
            using (Form form = new Form())
            {
                form.Controls.Add(chart);
                Assert.Equal(2, chart.NSeries);
                Assert.Equal(new[] { 10.5, 20.5 }, Values(chart, 0));
                Assert.Equal(new[] { 3.0, 4.0 }, Values(chart, 1));
                Assert.Equal(new[] { "Jan", "Feb" }, Labels(chart.Legend, 2));
                Assert.Equal(new[] { "Sales", "Units" }, Labels(chart.SerLeg, 2));

                // An edited value and a removed row reach the chart; an added row comes with them.
                table.Rows[0]["Sales"] = 11.0;
                Assert.Equal(new[] { 11.0, 20.5 }, Values(chart, 0));
                table.Rows.Add("Mar", 30.5, 5);
                table.Rows[1].Delete();
                Assert.Equal(new[] { 11.0, 30.5 }, Values(chart, 0));
                Assert.Equal(new[] { "Jan", "Mar" }, Labels(chart.Legend, 2));

                // A bound control's current row on the second record: the chart still reads from
                // the first, and the current row stays where it was.
                chart.BindingContext[table].Position = 1;
                table.Rows[0]["Units"] = 6;
                Assert.Equal(new[] { 6.0, 5.0 }, Values(chart, 1));
                Assert.Equal(1, chart.BindingContext[table].Position);
                // A grid on the same rows commits an edit of that row: the read that the edit starts
                // moves the cursor, which makes the grid commit again, and that starts no second read.
                DataGridView grid = new DataGridView { BindingContext = chart.BindingContext, DataSource = table };
                form.Controls.Add(grid);
                form.Show();
                grid.CurrentCell = grid.Rows[1].Cells[2];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "8";
                grid.EndEdit();
                Assert.Equal(new[] { 6.0, 8.0 }, Values(chart, 1));
                Assert.Equal(1, grid.CurrentCell.RowIndex);

                // Unbound, the chart keeps what it read and no longer follows the table.
                chart.DataSource = null;
                table.Rows[0]["Sales"] = 12.0;
                Assert.Equal(new[] { 11.0, 30.5 }, Values(chart, 0));
            }
        }

        [Fact]
        public void RebindingFollowsTheFirstEditOfTheNewTable()
        {
            using (Form form = new Form())
            {
                Chart chart = NewChart();
                RenderOnForm(chart, form);
                chart.DataSource = Sales();
                DataTable table = Sales();
                chart.DataSource = table;
                table.Rows[0]["Sales"] = 11.0;
                Assert.Equal(new[] { 11.0, 20.5 }, Values(chart, 0));
            }
        }

        public class Item
        {
            public string Name { get; set; }
            public double Value { get; set; }
        }

        [Fact]
        public void ViewAndBindingListAreReadAndFollowTheirResets()
        {
            using (Form form = new Form())
            {
                Chart chart = NewChart();
                form.Controls.Add(chart);
                DataView view = new DataView(Sales());
                chart.DataSource = view;
                Assert.Equal(new[] { 10.5, 20.5 }, Values(chart, 0));
                view.RowFilter = "Sales > 20";
                Assert.Equal(new[] { 20.5 }, Values(chart, 0));
                Assert.Equal("Feb", chart.Legend[0]);

                BindingList<Item> list = new BindingList<Item>();
                list.Add(new Item { Name = "a", Value = 1 });
                list.Add(new Item { Name = "b", Value = 2 });
                chart.DataSource = list;
                Assert.Equal(1, chart.NSeries);
                Assert.Equal(new[] { 1.0, 2.0 }, Values(chart, 0));
                Assert.Equal(new[] { "a", "b" }, Labels(chart.Legend, 2));
                Assert.Equal("Value", chart.SerLeg[0]);
                list.Add(new Item { Name = "c", Value = 3 });
                list.ResetBindings();
                Assert.Equal(new[] { 1.0, 2.0, 3.0 }, Values(chart, 0));
            }
        }

        [Fact]
        public void DataTypeSaysWhichColumnIsWhat()
        {
            DataTable table = Sales();
            table.Columns.Add("Text", typeof(string));
            table.Rows[0]["Text"] = "7.5";
            Chart chart = NewChart();
            // Month unused, Sales as the label, Units and Text (numbers written as text) as values.
            chart.DataType[0] = DataType.NotUsed;
            chart.DataType[1] = DataType.Label;
            chart.DataType[3] = DataType.Value;
            chart.DataSource = table;
            Assert.Equal(2, chart.NSeries);
            Assert.Equal(new[] { "10.5", "20.5" }, Labels(chart.Legend, 2));
            Assert.Equal(new[] { 3.0, 4.0 }, Values(chart, 0));
            // An empty cell counts as 0.
            Assert.Equal(new[] { 7.5, 0 }, Values(chart, 1));
            Assert.Equal(new[] { "Units", "Text" }, Labels(chart.SerLeg, 2));

            // Text that is no number can't be read as a value; once the text is mended, the
            // view's next reset is read.
            chart.DataSource = null;
            table.Rows[1]["Text"] = "n/a";
            DataView view = new DataView(table);
            Assert.Throws<FormatException>(() => chart.DataSource = view);
            table.Rows[1]["Text"] = "2";
            view.Sort = "Units";
            Assert.Equal(new[] { 7.5, 2 }, Values(chart, 1));
        }

        [Fact]
        public void EmptyTableIsReadWhenItFills()
        {
            DataTable table = Sales();
            table.Rows.Clear();
            Chart chart = ChartWithData(3, 4);
            chart.DataSource = table;
            // An empty table is not read: the chart keeps its data until the table changes.
            Assert.Equal(3, chart.NSeries);
            table.Rows.Add("Apr", 40.0, 6);
            table.Rows[0]["Units"] = 7;
            Assert.Equal(2, chart.NSeries);
            Assert.Equal(new[] { 40.0 }, Values(chart, 0));
            Assert.Equal(new[] { 7.0 }, Values(chart, 1));
        }

        [Fact]
        public void OpenDataAndCloseDataGrowAndShrinkTheData()
        {
            Chart chart = ChartWithData(2, 3);
            chart.OpenData(DataChangeFlags.Values, 3, 5);
            chart.Value[2, 4] = 99;
            chart.CloseData(DataChangeFlags.Values);
            Assert.Equal(3, chart.NSeries);
            Assert.Equal(new[] { 10.0, 15, 20, 0, 0 }, Values(chart, 0));
            Assert.Equal(new[] { 0.0, 0, 0, 0, 99 }, Values(chart, 2));

            // Shrinking keeps the corner that is left; 0 keeps a count as it is.
            chart.OpenData(DataChangeFlags.Values, 2, 0);
            chart.CloseData(DataChangeFlags.Values);
            Assert.Equal(2, chart.NSeries);
            Assert.Equal(5, chart.NValues);
            chart.OpenData(DataChangeFlags.Values, 0, 2);
            chart.CloseData(DataChangeFlags.Values);
            Assert.Equal(new[] { 20.0, 25 }, Values(chart, 1));

            // Remove drops the old values when the size changes.
            chart.OpenData(DataChangeFlags.Values | DataChangeFlags.Remove, 2, 3);
            chart.CloseData(DataChangeFlags.Values);
            Assert.Equal(new[] { 0.0, 0, 0 }, Values(chart, 0));

            // An unknown point count grows as values are written and is trimmed to them.
            chart.OpenData(DataChangeFlags.Values, 1, -1);
            for (int p = 0; p < 7; p++)
                chart.Value[0, p] = p;
            chart.CloseData(DataChangeFlags.Values);
            Assert.Equal(1, chart.NSeries);
            Assert.Equal(7, chart.NValues);

            // Other kinds of data than values are not handled.
            chart.OpenData(DataChangeFlags.Unchange, 4, 4);
            Assert.Equal(1, chart.NSeries);
        }

        [Fact]
        public void CloseDataWithNoInvalidateDoesNotRepaint()
        {
            Chart chart = ChartWithData(2, 3);
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                int invalidated = 0;
                chart.ClientPanelControl.Invalidated += (s, e) => invalidated++;
                chart.OpenData(DataChangeFlags.Values, 2, 3);
                chart.Value[0, 0] = 12;
                chart.CloseData(DataChangeFlags.Values | DataChangeFlags.NoInvalidate);
                Assert.Equal(0, invalidated);
            }
        }

        [Fact]
        public void RecalcScaleLeavesHiddenPointsOut()
        {
            Chart chart = NewChart();
            chart.OpenData(DataChangeFlags.Values | DataChangeFlags.AllocHidden, 2, 5);
            chart.Value[0, 0] = 10;
            chart.Value[1, 3] = 40;
            chart.CloseData(DataChangeFlags.Values);
            chart.RecalcScale();
            Bitmap bmp = Render(chart);
            Assert.Equal(40, chart.AxisY.Max);
            Assert.True(Count(bmp, PlotRect(chart), chart.Series[1].Color) > 50);
        }

        [Fact]
        public void NSeriesAndNValuesReshapeTheData()
        {
            Chart chart = ChartWithData(2, 3);
            chart.NSeries = 3;
            chart.NValues = 2;
            Assert.Equal(new[] { 20.0, 25 }, Values(chart, 1));
            Assert.Equal(new[] { 0.0, 0 }, Values(chart, 2));
            chart.NValues = 4;
            chart.Value[2, 3] = 9;
            Bitmap bmp = Render(chart);
            Assert.Equal(new[] { 0.0, 0, 0, 9 }, Values(chart, 2));
            Assert.True(Count(bmp, PlotRect(chart), chart.Series[2].Color) > 50);
        }

        [Fact]
        public void ClearDataClearsWhatItsFlagNames()
        {
            Chart chart = ChartWithData(2, 3);
            chart.Legend[0] = "L";
            chart.SerLeg[0] = "S";
            chart.Titles[0].Text = "T";
            Color first = chart.Series[0].Color;
            chart.Series[0].Color = Color.Red;
            chart.ToolBar = true;

            chart.ClearData(ClearDataFlag.Values);
            Assert.Equal(0, chart.NSeries);
            Assert.Equal(0, chart.NValues);
            Assert.Equal("L", chart.Legend[0]);
            Assert.Equal("T", chart.Titles[0].Text);

            chart.ClearData(ClearDataFlag.Labels);
            Assert.Equal("", chart.Legend[0]);
            Assert.Equal("", chart.SerLeg[0]);
            Assert.Equal("T", chart.Titles[0].Text);

            chart.ClearData(ClearDataFlag.Titles);
            Assert.True(string.IsNullOrEmpty(chart.Titles[0].Text));
            Assert.Equal(Color.Red.ToArgb(), chart.Series[0].Color.ToArgb());

            chart.ClearData(ClearDataFlag.PerSeriesAttributes);
            Assert.Equal(first.ToArgb(), chart.Series[0].Color.ToArgb());
            Assert.True(chart.ToolBar);

            chart.ClearData(ClearDataFlag.Tools);
            Assert.False(chart.ToolBar);

            chart = ChartWithData(2, 3);
            chart.Legend[0] = "L";
            chart.ClearData(ClearDataFlag.AllData);
            Assert.Equal(0, chart.NSeries);
            Assert.Equal("", chart.Legend[0]);
        }
    }
}
