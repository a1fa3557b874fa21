/*
 * Keeps a chart's command bar and the chart's own state in step, in both directions. The
 * constructor hooks the bar's command, draw-item and measure-item events. Clicks on the bar go to
 * OnCommandEvent, which flips or sets chart properties. UpdateCommandStates runs the other way:
 * for each flag group it is given, it reads the chart and sets the Checked and Enabled state of
 * the bar's commands, then tells the bar to refresh. Most commands are addressed by their position
 * on the bar, and some command IDs are turned into positions by subtracting 29440.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Resources;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal class ChartCommandHandler	{
		/// <summary>
		/// The chart whose properties every handler reads or changes; it is set once in the
		/// constructor.
		/// </summary>
		Chart chart;

		internal ChartCommandHandler(Chart chart) {
			this.chart = chart;

			// Events are wired on the bar returned here, so commands and owner-drawn items from
			// that bar reach this handler.
			CommandBar bar = ChartToolbars.GetCommandBar(chart, false);
			bar.CommandEvent += new CommandEventHandler(OnCommandEvent);
			bar.DrawItem += new DrawItemCmdEventHandler(OnDrawItemCmd);
			bar.MeasureItem += new MeasureItemCmdEventHandler(OnMeasureItemCmd);
		}

		internal void Reset() {
		}

		/// <summary>
		/// The command's Checked state mirrors the grid of the axis that is drawn in that
		/// direction. On an inverted chart the Y command reflects the horizontal axis, and the X
		/// command reflects the vertical axis.
		/// </summary>
		internal void ToggleAxisGrid(ICommandBar bar, bool bAxisY) {
			CommandID cmdID = bAxisY ? CommandID.AxisGrid : CommandID.AxisXGrid;
			if (chart.DisplayInfoState.IsInverted)	
				bAxisY = !bAxisY;
			Axis axis = bAxisY ? chart.VerticalAxis : chart.HorizontalAxis;
			// Turns the command ID into a bar position; for example, an ID of 29445 would become
			// position 5.
			bar.GetCommandFromPos((int)cmdID - 29440).Checked = axis.Gridlines;
			cmdID = cmdID + 1;
		}

		/// <summary>
		/// The command is checked only when the object exists and is visible. The value is returned
		/// so that UpdateCommandStates can reuse it for the smart legend button.
		/// </summary>
		internal bool SyncCheckedState(ICommandBar bar, IBarClient obj, CommandID cmdID) {
			Command cmd = bar.GetCommandFromPos((int)cmdID - 29440);
			bool fChecked = obj != null && obj.Visible;
			cmd.Checked = fChecked;
			return fChecked;
		}

		/// <summary>
		/// Each SetPropFlag bit selects one group of commands to refresh, and groups whose bit is
		/// clear keep their current state. The method does nothing when the chart has no tool
		/// command bar.
		/// </summary>
		internal void UpdateCommandStates(SetPropFlag flags) {
			CommandBar cmdbar = chart.ToolCommands;
			if (cmdbar == null) 
				return;

			Command cmdGal;
			ICommandBar bar = cmdbar;
			if ((flags & SetPropFlag.ToolGallery) != 0) {
				Gallery gallery = chart.Frame.ChartGallery;		
				cmdGal = ChartToolbars.GetCommand(bar, gallery);
				if (cmdGal != null) 
					cmdGal.Checked = true;
			}

			// This is read once here and used later by the 3D group.
			bool fIs3D = chart.Frame.HasChartType(ChartType.Show3D);
			if ((flags & SetPropFlag.ToolOther) != 0) {
				cmdGal = bar.GetCommandFromPos(0x1c);
				cmdGal.Enabled  = chart.SupportsStyle(ChartStyle.Fonts);  		// Font
				
				bool f =  chart.SupportsStyle(ChartStyle.FileImport);
				cmdGal = bar.GetCommandFromPos(0x00);
				cmdGal.Enabled = f;  		// Import File
				f =  chart.SupportsStyle(ChartStyle.FileExport);  		// Export File
				cmdGal = bar.GetCommandFromPos(0x01);
				cmdGal.Enabled =f;  		// Export File
				f =  chart.SupportsStyle(ChartStyle.Copy);  		// Copy to Clipboard
				cmdGal = bar.GetCommandFromPos(0x14);
				cmdGal.Enabled = f;  		// Copy to Clipboard

				f =  chart.SupportsStyle(ChartStyle.Printable);  		// Printable
				cmdGal = bar.GetCommandFromPos(0x02);
				cmdGal.Enabled = f;
				cmdGal = bar.GetCommandFromPos(0x03);
				cmdGal.Enabled = f;
				cmdGal = bar.GetCommandFromPos(0x6b);
				cmdGal.Enabled = f;

				cmdGal = bar.GetCommandFromPos(0x07);
				cmdGal.Checked = chart.Frame.HasChartType(ChartType.Cluster);
				cmdGal.Enabled = (chart.Frame.GalleryOptions & (GalleryProp.MustCluster | GalleryProp.NoCluster)) == 0;
			
				// The three option groups are laid out as consecutive positions, with the enum
				// value added to a base position. For example, a Stacked value of 2 checks
				// position 0x42.
				cmdGal = bar.GetCommandFromPos(0x40 + (int)chart.Stacked);
				cmdGal.Checked = true;
				cmdGal = bar.GetCommandFromPos(0x43 + (int)chart.AxesAppearance);
				cmdGal.Checked = true;
				cmdGal = bar.GetCommandFromPos(0x47 + (int)chart.Frame.ColorScheme);
				cmdGal.Checked = true;
				cmdGal = bar.GetCommandFromPos(0x50);
				cmdGal.Checked = (chart.Frame.Smoothing != SmoothFlags.None);

				cmdGal = bar.GetCommandFromPos(0x08);
				// This command can be enabled by either the Axis or the Zoom gallery option.
				cmdGal.Enabled = (chart.Frame.GalleryOptions & GalleryProp.Axis) != 0 || (chart.Frame.GalleryOptions & GalleryProp.Zoom) != 0;
				cmdGal.Checked = chart.IsLoaded;

				cmdGal = bar.GetCommandFromPos(0x1d);
				cmdGal.Checked = chart.Frame.HasChartType(ChartType.PointLabels);

				SyncCheckedState(bar, chart.ToolBarControl, CommandID.ToolBar);
				bool f2 = SyncCheckedState(bar, chart.SerLegControl, CommandID.SeriesLegend);
				bool f1 = SyncCheckedState(bar, chart.LegendBoxControl, CommandID.Legend);
				bool f0 = false;

				cmdGal = bar.GetCommandFromPos(0x13);
				// When MiscElement is null or hidden, the smart legend button follows
				// whichever legend IsSingleSeriesOrEachBar selects. It is enabled only if that
				// legend has labels, and it mirrors that legend's visibility.
				if (chart.MiscElement == null || chart.MiscElement.IsHidden) {
					LabelList labels;
					bool val;

					// The same rule picks the legend that the SmartLegendBox case in
					// OnCommandEvent toggles, so the button's state matches its action.
					if (IsSingleSeriesOrEachBar()) {
						labels = chart.HorizontalAxis.Labels;
						val = f1;
					} else {
						labels = chart.SeriesLabels;
						val = f2;
					}
	
					cmdGal.Enabled = labels != null && labels.Count > 0;
					cmdGal.Checked = val;
				} else {
					cmdGal.Enabled = true;
					cmdGal.Checked = f0;
				}
				cmdGal = bar.GetCommandFromPos(0x0a);
				cmdGal.Enabled = chart.SupportsStyle(ChartStyle.Titles);  		// Titles
				cmdGal = bar.GetCommandFromPos(0x64);
				((ICommand)cmdGal).State = CommandState.Disabled | CommandState.MenuTitle;
				cmdGal = bar.GetCommandFromPos(0x65);
				((ICommand)cmdGal).State = CommandState.Disabled | CommandState.MenuTitle;
			}

			if ((flags & SetPropFlag.ToolAxisY) != 0) 				// Updates AxisY
				ToggleAxisGrid(bar, true);

			if ((flags & SetPropFlag.ToolAxisX) != 0) 				// Updates AxisX
				ToggleAxisGrid(bar, false);

			// The 3D view command needs 3D to be on, the Change3DView style, and neither No3D nor
			// No3DView in the gallery options. The commands at positions 0x53 and 0x52 also need
			// Show3DView to be on.
			if ((flags & SetPropFlag.Tool3D) != 0) {
				cmdGal = bar.GetCommandFromPos(0x05);
				cmdGal.Checked = fIs3D;
				cmdGal.Enabled = (chart.Frame.GalleryOptions & GalleryProp.No3D) == 0 && chart.SupportsStyle(ChartStyle.Change3D);

				bool fEnabled = fIs3D && chart.SupportsStyle(ChartStyle.Change3DView) &&
					(chart.Frame.GalleryOptions & (GalleryProp.No3D | GalleryProp.No3DView)) == 0;
				cmdGal = bar.GetCommandFromPos(0x54);
				cmdGal.Enabled = fEnabled;
				cmdGal.Checked = chart.Show3DView;
				fEnabled = fEnabled && chart.Show3DView;
				cmdGal = bar.GetCommandFromPos(0x53);
				cmdGal.Enabled = fEnabled;
				cmdGal = bar.GetCommandFromPos(0x52);
				cmdGal.Enabled = fEnabled;
			}

			// Runs whatever flags were passed, so the bar is always asked to refresh after an
			// update.
			bar.OnCommandChange(null, -1, -1, -1, -1);
		}

		internal bool IsSingleSeriesOrEachBar() {
			return (chart.Frame.GalleryOptions & GalleryProp.OneSeries) != 0 || chart.Frame.HasChartType(ChartType.EachBar);
		}


		/// <summary>
		/// If objExtra is a UI object, its own HitType is passed on; any other value, including
		/// null, is treated as a background hit.
		/// </summary>
		internal bool HandleCommandArgs(CommandsEventArgs e) {
			bool fSuccess = true;
			if (e.objExtra is IUIObject)
				fSuccess = HandleCommandNotify(e, ((IUIObject)e.objExtra).HitType, e.objExtra);
			else
				fSuccess = HandleCommandNotify(e, HitType.Background, null);

			return fSuccess;
		}

		/// <summary>
		/// Only a zero notification code leads to a redraw request. Both paths return true, so
		/// OnCommandEvent goes on to handle the command.
		/// </summary>
		internal bool HandleCommandNotify(CommandsEventArgs e, HitType htobj, object obj) {
			if (e.nNotify != 0) 
				return true;

			RequestRedraw();
			
			return true;
		}

		internal void ShowPermissionError(Exception e) {
			MessageBox.Show(chart.ClientPanelControl, chart.GetString("NoPermission"), null, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		internal void OnCommandEvent(object sender, CommandsEventArgs e) {
			// A null sender skips the notify and redraw step, and the command is applied directly.
			if (sender != null) {
				if (!HandleCommandArgs(e)) 		// silent update state
					return;
			}

			switch ((CommandID)e.nID) {
				case CommandID.Color: {
					if (e.nNotify != CommandEventNotify.Click)
						break;

					// The palette entry at nID2 becomes the inside colour when the panel's last
					// hit was inside the plot area. Otherwise it becomes the background colour.
					if (chart.ClientPanelControl.HitKind == HitType.InsideArea)
						chart.InsideColor = chart.Palette.Colors[e.nID2];
					else
						chart.BackColor = chart.Palette.Colors[e.nID2];
					
					break;
				}
				
				case CommandID.Font: {
					FontDialog dlg = new FontDialog();
					dlg.Font = chart.Font;
					if (dlg.ShowDialog() == DialogResult.OK)
						chart.Font = dlg.Font;
					break;
				}

				case CommandID.Show3D:				
					chart.Chart3D = !chart.Chart3D;
					break;

				case CommandID.Gallery:  {
					if (e.nNotify != 0) 
						break;
					
					// nID2 carries the gallery chosen from the bar, and the -1 is passed through
					// unchanged.
					chart.SetGallery(-1, e.nID2);
					break;
				}


				case CommandID.Line:			
					chart.SetGallery(-1, 29484 + e.nID2);
					break;

				
				case CommandID.Cluster:			
					chart.Cluster = !chart.Cluster;
					break;
				
				case CommandID.PointLabels:	
					chart.PointLabels = !chart.PointLabels;
					break;
				
				case CommandID.ToolBar:	
					chart.ToolBar = !chart.ToolBar;
					break;
				
				case CommandID.Legend:			
					chart.LegendBox = !chart.LegendBox;
					break;
				
				case CommandID.SeriesLegend:	
					chart.SerLegBox = !chart.SerLegBox;
					break;
				
				case CommandID.SmartLegendBox: 
					// Nothing is toggled while MiscElement is present and visible. Otherwise this
					// toggles the legend that IsSingleSeriesOrEachBar selects.
					if (chart.MiscElement != null && !chart.MiscElement.IsHidden)
						break;
					else if (IsSingleSeriesOrEachBar())
						chart.LegendBox = !chart.LegendBox;				// LegendBox
					else
						chart.SerLegBox = !chart.SerLegBox;			// SeriesLegendBox
					break;

				
				case CommandID.ExportBitmap:   {
					try {
						chart.CopyImage(FileFormat.Bitmap);
					}
					catch (SecurityException exc) {
						ShowPermissionError(exc);
					}
					break;
				}

				
				case CommandID.ExportMetafile:	{
					try {
						// If the metafile copy raises a SecurityException, the image is copied
						// again as a bitmap. The permission message appears only if that bitmap
						// copy fails too.
						chart.CopyImage(FileFormat.Metafile);
					}
					catch (SecurityException) {	
						try {
							chart.CopyImage(FileFormat.Bitmap);
						}
						catch (SecurityException exc) {
							ShowPermissionError(exc);
						}
					}
					break;
				}


				
				case CommandID.ExportData: {
					try {
						chart.CopyImage(FileFormat.Text);
					}
					catch (SecurityException exc) {	
						ShowPermissionError(exc);
					}
					break;
				}
					
				
				case CommandID.AxisGrid:	{		// AxisY Gridlines
					chart.VerticalAxis.Gridlines = !chart.VerticalAxis.Gridlines;
					break;
				}
				
				case CommandID.AxisXGrid:  {		// AxisX Gridlines
					chart.HorizontalAxis.Gridlines = !chart.HorizontalAxis.Gridlines;
					break;
				}

				case CommandID.StackedNo:
					chart.Stacked = (Stacked)e.nID2;
					break;

				case CommandID.Rotate:	 
					break;
				
				case CommandID.RotateY:    {
					I3DRenderer r3d = chart.Renderer3D;
					// Each press moves the Y angle by 15, forward normally or backward with Shift
					// held. The value is written back without wrapping.
					int nPos = r3d.AngleY;

					if ((Control.ModifierKeys & Keys.Shift) == 0)
						nPos += 15;
					else
						nPos -= 15;
					r3d.AngleY = nPos;
					// The property change is applied with SizeChanged as well as Invalidate, so
					// the layout is computed again and not just repainted.
					chart.ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
					break;
				}

				case CommandID.RotateX: {
					I3DRenderer r3d = chart.Renderer3D;
					int nPos = r3d.AngleX;

					if ((Control.ModifierKeys & Keys.Shift) == 0) {
						// Going forward, the X angle steps by 15 but skips the range between 90
						// and 270: 75 becomes 90, 90 becomes 270, 345 becomes 360, and 360 becomes
						// 15. With Shift held the same path runs backward: 285 becomes 270, 270
						// becomes 90, 15 becomes 0, and 0 becomes 360.
						if (nPos <= 75) {
							nPos += 15;
						} else if (nPos == 90) {
							nPos = 270;
						} else if (nPos <= 345) {
							nPos += 15;
						} else {
							nPos = 15;
						}
					} else {
						if (nPos >= 285) {
							nPos -= 15;
						} else if (nPos == 270) {
							nPos = 90;
						} else if (nPos >= 15) {
							nPos -= 15;
						} else {
							nPos = 360;
						}
					}
					r3d.AngleX = nPos;
					chart.ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
					break;
				}
	
				case CommandID.View3D: 
					chart.Show3DView = !chart.Show3DView;
					break;
		
				case CommandID.AxesSettings:
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Draws a filled, outlined colour square for a colour item on the bar.
		/// </summary>
		internal void DrawColorSwatch(DrawItemCmdEventArgs e, CommandID cmdID) {
			Rectangle bounds = e.Bounds;
			int n = e.SubIndex;
			// A negative SubIndex falls back to palette entry 0.
			Color color = chart.Palette.Colors[n < 0 ? 0 : n];
			// Colours are read from the panel's ActiveObject, or from the panel itself when there
			// is none.
			IUIObject uiObj = chart.ClientPanelControl.ActiveObject == null ? chart.ClientPanelControl : chart.ClientPanelControl.ActiveObject;

			// Every item except the colour combo is drawn as a square. For example, 100×20 bounds
			// become 20×20, and the inset then makes them 14×14.
			if (cmdID != CommandID.ColorCombo)
				bounds.Width = bounds.Height;
			bounds.Inflate(-3, -3);

			// In the combo's edit area the swatch shows the current colour and not a palette
			// entry. Color uses the active object's default colour, and TextColor uses its text
			// colour. Any other item with a negative SubIndex takes the colour from Param as an
			// ARGB value.
			if ((e.State & DrawItemCmdState.ComboBoxEdit) != 0) {
				if (cmdID == CommandID.Color)
					color = uiObj.GetColor(UIColor.Default);
				else if (cmdID == CommandID.TextColor)
					color = uiObj.GetColor(UIColor.Text);
				else if (n < 0) 	
					color = Color.FromArgb(e.Param);
			}

			Brush brush = new SolidBrush(color);
			e.Graphics.FillRectangle(brush, bounds);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds);
			// Only the brush made here is disposed, since the pen comes from SystemPens.
			brush.Dispose();
		}

		internal void DrawPaletteSelector(DrawItemCmdEventArgs e, CommandID cmdID) {
		}

		internal void OnDrawItemCmd(object sender, DrawItemCmdEventArgs e) {
			CommandID cmdID = (CommandID)e.Index;

			switch (cmdID) {
				case CommandID.ColorCombo:
				case CommandID.Color:
				case CommandID.TextColor:
					DrawColorSwatch(e, cmdID);
					break;

				case CommandID.ColorSelector:
					DrawColorSwatch(e, cmdID);
					break;
					 
				case CommandID.PaletteSelector:
					DrawPaletteSelector(e, cmdID);
					break;
			}
		}

		internal void OnMeasureItemCmd(object sender, MeasureItemCmdEventArgs e) {
			CommandID cmdID = (CommandID)e.Index;

			switch (cmdID) {
				case CommandID.PaletteSelector:
					break;
			}
		}


		/// <summary>
		/// The WC flag stops repeated requests. It is set before OnRedrawRequested is called, so
		/// later calls do nothing while it stays set.
		/// </summary>
		internal void RequestRedraw() {
			if ((chart.StateFlags & PaintFlags2.WC) == 0)	{
				chart.StateFlags |= PaintFlags2.WC;
				OnRedrawRequested(true);
			}
		}

		internal void OnRedrawRequested(bool bFullUpdate) {
		}
	}
}
