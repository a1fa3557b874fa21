/*
 * Defines the command identifiers, states and styles for the chart's menus and toolbars, with IDs
 * in a fixed hex block and states and styles as flag bits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX
{
	#region Commands
#pragma warning disable 612, 649

	public enum CommandPaintStyle
	{
		Faded = 1,
		Alpha = 2
	}

	public enum CommandID
	{
		/// <summary>
		/// First and Last bound the usable ID block, 0x7300 to 0x74FF; the reserved block 0x7500 to
		/// 0x75FF follows directly after.
		/// </summary>
		First = 0x7300,
		Last = 0x74FF,

		ReservedFirst = 0x7500,
		ReservedLast = 0x75FF,

		/// <summary>
		/// ImportFile reuses 0x7300, the value of First.
		/// </summary>
		ImportFile = 0x7300,
		ExportFile = 0x7301,
		Print = 0x7302,
		PrintDialog = 0x7303,
		PageSetup = 0x7304,
		Show3D = 0x7305,
		Rotate = 0x7306,
		Cluster = 0x7307,
		Zoom = 0x7308,
		Options = 0x7309,

		EditTitle = 0x730A,
		HelpSearch = 0x730B,
		About = 0x730C,
		Legend = 0x730D,

		SeriesLegend = 0x730E,
		DataEditor = 0x730F,
		ToolBar = 0x7310,
		MenuBar = 0x7311,
		UserLegend = 0x7312,
		SmartLegendBox = 0x7313,
		ExportClipboard = 0x7314,
		Tools = 0x7315,
		ColorCombo = 0x7316,
		Separator = 0x7317,
		ExportBitmap = 0x7318,
		ExportMetafile = 0x7319,
		ExportData = 0x731A,
		HelpContents = 0x731B,
		Font = 0x731C,
		PointLabels = 0x731D,
		Gallery = 0x731E,
		Color = 0x731F,
		TextColor = 0x7320,
		File = 0x7321,
		View = 0x7322,
		Help = 0x7323,
		ContextMenuSeries = 0x7324,
		ContextMenuBack = 0x7325,
		ContextMenuAxis = 0x7326,
		ContextMenuTitle = 0x7327,
		ContextMenuBar = 0x7328,
		Toolbars = 0x7329,
		ContextMenuConstantLine = 0x732A,
		ContextMenuStripe = 0x732B,
		Line = 0x732C,
		Bar = 0x732D,
		Area = 0x732E,
		Scatter = 0x732F,
		Pie = 0x7330,
		Curve = 0x7331,
		Pareto = 0x7332,
		Step = 0x7333,
		HiLowClose = 0x7334,
		Surface = 0x7335,
		Radar = 0x7336,
		Cube = 0x7337,
		Doughnut = 0x7338,
		Pyramid = 0x7339,
		Bubble = 0x733A,
		OpenHiLowClose = 0x733B,
		Candlestick = 0x733C,
		Contour = 0x733D,
		CurveArea = 0x733E,
		Gantt = 0x733F,
		/// <summary>
		/// StackedNo, Stacked and Stacked100 are 0x7340 plus the Stacked enum value, 0 to 2.
		/// </summary>
		StackedNo = 0x7340,
		Stacked = 0x7341,
		Stacked100 = 0x7342,
		AxesNone = 0x7343,
		Axes3DFrame = 0x7344,
		AxesMath = 0x7345,
		AxesFlatFrame = 0x7346,
		/// <summary>
		/// The four scheme IDs are 0x7347 plus the Scheme enum value, 0 to 3.
		/// </summary>
		SchemeSolid = 0x7347,
		SchemeBWPattern = 0x7348,
		SchemeColorPattern = 0x7349,
		SchemeGradient = 0x734A,
		ColorSelector = 0x734B,
		PersonalizedOptions = 0x734C,
		LoadPersonalized = 0x734D,
		SavePersonalized = 0x734E,
		ResetDefaults = 0x734F,
		Smooth = 0x7350,
		PaletteSelector = 0x7351,
		RotateY = 0x7352,
		RotateX = 0x7353,
		View3D = 0x7354,

		AxesSettings = 0x7355,
		AxisGrid = 0x7356,
		AxisInterlaced = 0x7357,
		AxisVisible = 0x7358,
		AxisShowLabels = 0x7359,
		AxisVertical = 0x735A,
		Axis2Levels = 0x735B,

		AxisXGrid = 0x735C,
		AxisXInterlaced = 0x735D,
		AxisXVisible = 0x735E,
		AxisXShowLabels = 0x735F,
		AxisXVertical = 0x7360,
		AxisX2Levels = 0x7361,

		AxesOptionsDlg = 0x7362,
		GalleryLite = 0x7363,
		AxesYAxisTitle = 0x7364,
		AxesXAxisTitle = 0x7365,

		ContextMenuTool = 0x7366,
		ToolLeft = 0x7367,
		ToolTop = 0x7368,
		ToolRight = 0x7369,
		ToolBottom = 0x736A,

		PrintPreview = 0x736B,

		ShowText = 0x736C,
		/// <summary>
		/// Apply sits at 0x7400, still inside First to Last but apart from the consecutive IDs that
		/// end at 0x736C.
		/// </summary>
		Apply = 0x7400
	}

	[Flags]
	public enum CommandState
	{
		/// <summary>
		/// Each state is its own bit, so a command can be checked and disabled at once.
		/// </summary>
		Checked = 0x01,
		Disabled = 0x02,
		MenuTitle = 0x04,
		Dirty = 0x08,
		SelectorList = 0x10,
		DirtyList = 0x20
	}

	[Flags]
	public enum CommandStyle
	{
		TwoState = 0x01,
		Group = 0x02,
		Head = 0x04,
		/// <summary>
		/// GroupHead is 0x06, Group and Head together.
		/// </summary>
		GroupHead = Group | Head,
		Selector = 0x08,
		PreferImage = 0x10,
		OwnerDraw = 0x20,
		ChildImage = 0x40,
		VirtualList = 0x0080,
		SmartList = 0x0100,
		ShowTextOnly = 0x0200,
		SelectorChild = 0x0400,
		Transposed = 0x0800
	}
#pragma warning restore 612, 649
	#endregion Commands

	#region General support objects

	#region ItemTypeEntry
	#endregion ItemTypeEntry

	#endregion General support objects
}
