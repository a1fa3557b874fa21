using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;
using ToolBar = SysaVo.ChartFX.Lite.Base.ToolBar;

namespace SysaVo.ChartFX.Tests
{
    /// <summary>
    /// These tests cover the legend bars, the toolbar and the command states that follow the chart.
    /// </summary>
    public class ChartToolTests
    {
        static Control BarOf(IBarClient client)
        {
            return (Control)client.Bar;
        }

        [Fact]
        public void SeriesLegendBarTakesRoomAndListsTheSeries()
        {
            Chart chart = ChartWithData(2, 5);
            chart.SerLeg[0] = "North";
            chart.SerLeg[1] = "South";
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control surface = chart.ClientPanelControl;
                // This is the surface's width before any legend bar takes room from it.
                int full = surface.Width;

                chart.SerLegBox = true;
                Control bar = BarOf(chart.SerLegControl);
                Assert.True(bar.Visible);
                Assert.Equal(surface.Right, bar.Left);
                // A bar docked on the right takes its whole width out of the surface.
                Assert.Equal(full - bar.Width, surface.Width);
                Bitmap legend = PaintControl(bar);
                Rectangle all = new Rectangle(Point.Empty, legend.Size);
                Assert.True(Count(legend, all, chart.Series[0].Color) > 20);
                Assert.True(Count(legend, all, chart.Series[1].Color) > 20);
                Assert.True(CountDark(legend, all) > 20);

                chart.SerLegBox = false;
                Assert.False(bar.Visible);
                Assert.Equal(full, surface.Width);
            }
        }

        /// <summary>A 2 x 2 chart whose values (or series) legend is on and holds the labels.</summary>
        static Chart LegendChart(bool values, string[] labels)
        {
            Chart chart = ChartWithData(2, 2);
            LabelList list = values ? chart.Legend : chart.SerLeg;
            // With null labels nothing is set, and each box falls back to its mask text.
            for (int i = 0; labels != null && i < labels.Length; i++)
                list[i] = labels[i];
            if (values)
                chart.LegendBox = true;
            else
                chart.SerLegBox = true;
            return chart;
        }

        /// <summary>
        /// Returns the legend bar's width after the first layout of a fresh chart with these
        /// labels.
        /// </summary>
        static int LegendWidth(bool values, string[] labels)
        {
            Chart chart = LegendChart(values, labels);
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                return BarOf(values ? chart.LegendBoxControl : chart.SerLegControl).Width;
            }
        }

        [Fact]
        public void LegendBoxesShowTheirLabelsOrTheMaskText()
        {
            // Without labels each box writes its mask: "Series {0}" and "Point {0}".
            Assert.Equal(LegendWidth(false, new[] { "Series 1", "Series 2" }), LegendWidth(false, null));
            // Shorter labels than the mask text give a narrower bar.
            Assert.True(LegendWidth(false, new[] { "A", "B" }) < LegendWidth(false, null));
            Assert.Equal(LegendWidth(true, new[] { "Point 1", "Point 2" }), LegendWidth(true, null));
            Assert.True(LegendWidth(true, new[] { "A", "B" }) < LegendWidth(true, null));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShownLegendBarFitsALabelThatChanged(bool values)
        {
            Chart chart = LegendChart(values, new[] { "North", "South" });
            LabelList list = values ? chart.Legend : chart.SerLeg;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control bar = BarOf(values ? chart.LegendBoxControl : chart.SerLegControl);
                int narrow = bar.Width;
                // Changing a label while the bar is shown must refit the bar.
                list[0] = "North-Northwest Region";
                // As wide as the bar that had this label before its first layout.
                Assert.Equal(LegendWidth(values, new[] { "North-Northwest Region", "South" }), bar.Width);
                list[0] = "North";
                Assert.Equal(narrow, bar.Width);
            }
        }

        [Fact]
        public void LegendBarDocksOnEachSideAndItsSplitterResizesIt()
        {
            Chart chart = ChartWithData();
            chart.SerLegBox = true;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Control surface = chart.ClientPanelControl;
                Control bar = BarOf(chart.SerLegControl);
                // Whichever side the bar docks on, the surface and bar together must fill this
                // same area.
                Rectangle client = Rectangle.Union(surface.Bounds, bar.Bounds);
                foreach (Docked side in new[] { Docked.Left, Docked.Top, Docked.Bottom, Docked.Right })
                {
                    chart.SerLegControl.Docked = side;
                    Assert.False(surface.Bounds.IntersectsWith(bar.Bounds));
                    Assert.Equal(client, Rectangle.Union(surface.Bounds, bar.Bounds));
                    // On each side only the docking axis is checked here; the union check above
                    // pins the other axis.
                    Assert.Equal(side == Docked.Left ? client.Left : side == Docked.Right ? surface.Right : bar.Left, bar.Left);
                    Assert.Equal(side == Docked.Top ? client.Top : side == Docked.Bottom ? surface.Bottom : bar.Top, bar.Top);
                }

                // The splitter is the bar's inner edge: dragging it 30 pixels into the chart
                // widens the bar by 30, on the right and on the left.
                int width = bar.Width;
                Drag(bar, new Point(1, bar.Height / 2), new Point(-29, bar.Height / 2));
                Assert.Equal(width + 30, bar.Width);
                Assert.Equal(bar.Left, surface.Right);

                chart.SerLegControl.Docked = Docked.Left;
                width = bar.Width;
                // When docked on the left, the splitter is the bar's right edge, so the drag
                // starts 1 pixel inside it and moves 30 pixels right.
                Drag(bar, new Point(width - 1, bar.Height / 2), new Point(width + 29, bar.Height / 2));
                Assert.Equal(width + 30, bar.Width);
                Assert.Equal(bar.Right, surface.Left);
            }
        }

        /// <summary>
        /// Returns the first toolbar item bound to the command. First throws if the command has no
        /// button.
        /// </summary>
        static ToolItem Button(Chart chart, CommandID id)
        {
            return chart.ToolBarControl.items.First(i => i.command != null && i.command.ID == (int)id);
        }

        static void Push(Chart chart, CommandID id)
        {
            // The click goes to the centre of the button's bounds, in the bar's coordinates.
            Rectangle r = Button(chart, id).bounds;
            Click(BarOf(chart.ToolBarControl), new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        [Fact]
        public void ToolbarButtonsRunTheirCommands()
        {
            Chart chart = ChartWithData();
            chart.ToolBar = true;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                Push(chart, CommandID.Show3D);
                Assert.True(chart.Chart3D);
                string tip = null;
                // The tooltip asked for at the bar's origin reads "3D/2D".
                Assert.True(((IToolTipProvider)BarOf(chart.ToolBarControl)).GetToolTipText(Point.Empty, ref tip));
                Assert.Equal("3D/2D", tip);
                Push(chart, CommandID.Cluster);
                Assert.True(chart.Cluster);
                Push(chart, CommandID.View3D);
                Assert.True(chart.Show3DView);
                int angleX = chart.Renderer3D.AngleX, angleY = chart.Renderer3D.AngleY;
                Push(chart, CommandID.RotateY);
                // Each rotate button adds 15 degrees to its angle.
                Assert.Equal(angleY + 15, chart.Renderer3D.AngleY);
                Push(chart, CommandID.RotateX);
                Assert.Equal(angleX + 15, chart.Renderer3D.AngleX);
                Push(chart, CommandID.AxisGrid);
                // AxisGrid turns on horizontal lines, and AxisXGrid then adds vertical lines to
                // them.
                Assert.Equal(ChartGrid.Horz, chart.Grid);
                Push(chart, CommandID.AxisXGrid);
                Assert.Equal(ChartGrid.Horz | ChartGrid.Vert, chart.Grid);
                Push(chart, CommandID.PointLabels);
                Assert.True(chart.PointLabels);
                foreach (CommandID id in new[] { CommandID.Show3D, CommandID.Cluster, CommandID.View3D, CommandID.AxisGrid, CommandID.AxisXGrid, CommandID.PointLabels })
                    Assert.True(Button(chart, id).command.Checked, id.ToString());

                // The smart legend button works once there are series labels to show.
                chart.SerLeg[0] = "North";
                chart.SerLeg[1] = "South";
                // The series labels alone do not update the toolbar; this call re-evaluates the
                // tools, after which the smart legend button becomes usable.
                chart.ApplyPropertyChange(SetPropFlag.ToolOther);
                Push(chart, CommandID.SmartLegendBox);
                Assert.True(chart.SerLegBox);
                Push(chart, CommandID.SmartLegendBox);
                Assert.False(chart.SerLegBox);

                // Pushing Show3D a second time turns 3D off and unchecks its button.
                Push(chart, CommandID.Show3D);
                Assert.False(chart.Chart3D);
                Assert.False(Button(chart, CommandID.Show3D).command.Checked);
            }
        }

        /// <summary>Builds the drop-down menu as CommandMenuUI does, instead of showing it.</summary>
        sealed class MenuRecorder : ICommandUI
        {
            internal ContextMenu Menu;

            public void ShowMenu(object target, Point pt, ICommandBar cmds, ICommand cmdParent, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handlerSetup, object objExtra)
            {
                // A fresh menu is built on each call, so Menu always holds the last drop-down.
                Menu = new ContextMenu();
                CommandMenuItem.PopulateMenu(cmds, cmdParent, Menu, handler, false, handlerSetup, objExtra);
            }

            public Font MenuFont { get { return SystemInformation.MenuFont; } }
            public Size MenuCheckSize { get { return SystemInformation.MenuCheckSize; } }
            public bool IsClient { get { return true; } }
        }

        [Fact]
        public void GalleryButtonDropsDownTheGalleryList()
        {
            Chart chart = ChartWithData();
            chart.ToolBar = true;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                MenuRecorder menu = new MenuRecorder();
                // CmdUI is static and shared. The previous value is restored in the finally block
                // so other tests still show real menus.
                ICommandUI shown = CommandBar.CmdUI;
                CommandBar.CmdUI = menu;
                try
                {
                    Push(chart, CommandID.GalleryLite);
                }
                finally
                {
                    CommandBar.CmdUI = shown;
                }
                // The gallery list has 5 entries; entry 4 is the pie and entry 0 is lines.
                Assert.Equal(5, menu.Menu.MenuItems.Count);

                menu.Menu.MenuItems[4].PerformClick();
                Assert.Equal(Gallery.Pie, chart.Gallery);
                Command pie = chart.ToolCommands[(int)CommandID.Pie];
                Assert.True(pie.Checked);
                // The gallery button takes the picture of the chosen gallery's command.
                Assert.Equal(pie.Picture, Button(chart, CommandID.GalleryLite).command.Picture);

                menu.Menu.MenuItems[0].PerformClick();
                Assert.Equal(Gallery.Lines, chart.Gallery);
                Assert.False(pie.Checked);
                Assert.True(chart.ToolCommands[(int)CommandID.Line].Checked);
            }
        }

        /// <summary>
        /// Returns the first row holding the colour, or -1 if no row does.
        /// </summary>
        static int TopRowOf(Bitmap bmp, Color color)
        {
            for (int y = 0; y < bmp.Height; y++)
                if (Count(bmp, new Rectangle(0, y, bmp.Width, 1), color) > 0)
                    return y;
            return -1;
        }

        [Fact]
        public void CopyButtonCopiesTheChartWithoutItsToolbar()
        {
            Chart chart = ChartWithData();
            chart.ToolBar = true;
            using (Form form = new Form())
            {
                Bitmap screen = RenderOnForm(chart, form);
                int screenTop = TopRowOf(screen, chart.Series[1].Color);
                Push(chart, CommandID.ExportBitmap);
                // The copy is the chart printed at its size, and the toolbar's room goes to the
                // chart there.
                Bitmap copy = chart.LayoutEngineState.CreateBitmap(chart.Size);
                Assert.Equal(chart.Size, copy.Size);
                int copyTop = TopRowOf(copy, chart.Series[1].Color);
                // The copy has no toolbar, so its bars start at least half the toolbar's height
                // higher. For example, a screen top of 80 with a 26-pixel toolbar allows 1 to 67.
                Assert.InRange(copyTop, 1, screenTop - BarOf(chart.ToolBarControl).Height / 2);
            }
        }

        [Fact]
        public void CommandStatesFollowTheChart()
        {
            Chart chart = ChartWithData();
            chart.ToolBar = true;
            using (Form form = new Form())
            {
                RenderOnForm(chart, form);
                CommandBar bar = chart.ToolCommands;
                // View3D and RotateX stay disabled until 3D is on; SmartLegendBox stays disabled
                // while there are no series labels.
                Assert.False(bar[(int)CommandID.View3D].Enabled);
                Assert.False(bar[(int)CommandID.RotateX].Enabled);
                Assert.False(bar[(int)CommandID.SmartLegendBox].Enabled);

                chart.Chart3D = true;
                chart.Grid = ChartGrid.Horz;
                Assert.True(bar[(int)CommandID.Show3D].Checked);
                Assert.True(bar[(int)CommandID.View3D].Enabled);
                Assert.True(bar[(int)CommandID.AxisGrid].Checked);
                Assert.False(bar[(int)CommandID.AxisXGrid].Checked);

                chart.Gallery = Gallery.Pie;
                Assert.True(bar[(int)CommandID.Pie].Checked);
                // Cluster is disabled for a pie.
                Assert.False(bar[(int)CommandID.Cluster].Enabled);

                // A checked button is drawn apart from an unchecked one.
                Control toolbar = BarOf(chart.ToolBarControl);
                Rectangle grid = Button(chart, CommandID.AxisGrid).bounds, xgrid = Button(chart, CommandID.AxisXGrid).bounds;
                Bitmap bmp = PaintControl(toolbar);
                // Each button counts the pixels that differ from the bar colour just left of it.
                // The checked AxisGrid button must give a different count from the unchecked
                // AxisXGrid button.
                Assert.NotEqual(Count(bmp, grid, c => c.ToArgb() != bmp.GetPixel(grid.Left - 1, grid.Top + grid.Height / 2).ToArgb()),
                    Count(bmp, xgrid, c => c.ToArgb() != bmp.GetPixel(xgrid.Left - 1, xgrid.Top + xgrid.Height / 2).ToArgb()));
            }
        }
    }
}
