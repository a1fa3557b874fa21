using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum BorderCoreFlag - Core options for a border.
	/// <summary>
	/// Flags for drawing a border.
	/// </summary>
	[Flags]
	public enum BorderCoreFlag
	{
		/// <summary>
		/// The top of the border.
		/// </summary>
		Top = 1,
		/// <summary>
		/// The left of the border.
		/// </summary>
		Left = 2,
		/// <summary>
		/// The right side of a border.
		/// </summary>
		Right = 4,
		/// <summary>
		/// The bottom side of a border.
		/// </summary>
		Bottom = 8,
		/// <summary>
		/// The entire rectangular area of the border.
		/// </summary>
		Rect = 0xf,
		/// <summary>
		/// The border is monochromatic.
		/// </summary>
		Mono = 16,
		/// <summary>
		/// The middle part of a border.
		/// </summary>
		Middle = 32,
		/// <summary>
		/// Internal use only.
		/// </summary>
		Adjust = 128,
		/// <summary>
		/// Internal use only.  Swaps the color of the left and right side
		/// of a border.
		/// </summary>
		Swap = 256
	}
	#endregion
	#region enum BorderCoreType - Border Types.
	/// <summary>
	/// Types of borders.
	/// </summary>
	[Flags]
	public enum BorderCoreType
	{
		/// <summary>
		/// Inner border.
		/// </summary>
		Inner = 1,
		/// <summary>
		/// Outer border.
		/// </summary>
		Outer = 2,
		/// <summary>
		/// Flat border.
		/// </summary>
		Flat = 4,
		/// <summary>
		/// Inner - Sunken border
		/// </summary>
		SunkenInner = 17,
		/// <summary>
		/// Inner - Raised border.
		/// </summary>
		RaisedInner = 33,
		/// <summary>
		/// Outer - Sunken border.
		/// </summary>
		SunkenOuter = 66,
		/// <summary>
		/// Outer - Raised border.
		/// </summary>
		RaisedOuter = 130,
		/// <summary>
		/// Outer - 3D dark border.
		/// </summary>
		DarkOuter = 258 | 4,
		/// <summary>
		/// Outer - 3D light border.
		/// </summary>
		LightOuter = 514 | 4
	}
	#endregion
	#region enum BorderEffect - An Effects for a Border or Marker.
	/// <summary>
	/// Border and Marker effects
	/// </summary>
	[Flags]
	public enum BorderEffect
	{
		/// <summary>
		/// A flat border.
		/// </summary>
		None = 0,
		/// <summary>
		/// A raised border.
		/// </summary>
		Raised = 1,
		/// <summary>
		/// A light 3D border.
		/// </summary>
		Light,
		/// <summary>
		/// A dark 3D border.
		/// </summary>
		Dark,
		/// <summary>
		/// An opposite border.
		/// </summary>
		Opposite,
		/// <summary>
		/// A shadowed border.
		/// </summary>
		Shadow = 256
	};
	#endregion
	#region enum ChartStyle - General Chart Behavior
	/// <summary>
	/// Flags for the general behavior of a chart.
	/// </summary>
	[Flags]
	public enum ChartStyle
	{
		/// <summary>
		/// Each style is one bit. Logscale (0x10000000) is listed out of numeric order, between
		/// Resizeable and Copy.
		/// </summary>
		Tips = 0x1,
		MenusOnDemand = 0x2,
		AllowDrag = 0x4,
		Scrollbars = 0x8,
		ChangeStep = 0x100,
		Gallery = 0x400,
		Multitype = 0x800,
		Change3D = 0x2000,
		Scale = 0x20000,
		Titles = 0x40000,
		Fonts = 0x80000,
		Editable = 0x100000,
		FileExport = 0x200000,
		FileImport = 0x400000,
		Scrollable = 0x800000,
		Printable = 0x1000000,
		Change3DView = 0x2000000,
		Grid = 0x4000000,
		Resizeable = 0x8000000,
		Copy = 0x20000000,
		Closeable = 0x40000000,
		Logscale = 0x10000000,
		/// <summary>
		/// All sets every bit below the sign bit, including bits that have no named member.
		/// </summary>
		All = 0x7FFFFFFF,
		/// <summary>
		/// Example: 0x7FFFFFFF &amp; ~(0x4 | 0x800000) = 0x7F7FFFFB, which is everything except
		/// dragging and scrolling.
		/// </summary>
		Default = All & ~(AllowDrag | Scrollable)
	}
	#endregion
	#region enum ChartStyleEx - Extended Chart Behavior
	/// <summary>
	/// Extended flags for the behavior of a chart.
	/// </summary>
	[Flags]
	public enum ChartStyleEx
	{
		/// <summary>
		/// Six independent bits from 0x1 to 0x20.
		/// </summary>
		NoSeparate = 0x1,
		NoLastPage = 0x2,
		Win95Top = 0x4,
		ChildDestroy = 0x8,
		ExportXValues = 0x10,
		FastLegends = 0x20
	}
	#endregion
	#region enum ChartType - Chart Display Options
	/// <summary>
	/// Flags for the display options of a chart.
	/// </summary>
	[Flags]
	public enum ChartType
	{
		ColorLine = 0x1,
		PaintMarker = 0x2,
		/// <summary>
		/// Bits 0x4 to 0x80 are unused, so the display options start again at 0x100.
		/// </summary>
		Show3D = 0x100,
		Horz = 0x200,
		Tool = 0x400,
		Palette = 0x800,
		Legend = 0x1000,
		HideSeries = 0x2000,
		UserLegend = 0x4000,
		EachBar = 0x10000,
		Cluster = 0x20000,
		Editor = 0x40000,
		DlgGray = 0x80000,
		Pattern = 0x100000,
		PointLabels = 0x200000,
		Menu = 0x400000,
		InternalBorder = 0x2000000,
		NoBorders = 0x4000000,
		PieValues = 0x8000000,
		TrackMouse = 0x10000000,
		EvenSpacing = 0x20000000,
		SerLegend = 0x40000000,
		/// <summary>
		/// 0x1 | 0x80000 = 0x80001.
		/// </summary>
		Default = ColorLine | DlgGray,
		/// <summary>
		/// 0x705F5F00 covers Show3D through UserLegend, EachBar through Editor, Pattern, Menu and
		/// the top three bits. It leaves out ColorLine, PaintMarker, HideSeries, PointLabels,
		/// InternalBorder, NoBorders and PieValues.
		/// </summary>
		Global = 0x705F5F00,
		/// <summary>
		/// ShowData and ShowValues are aliases with the same values as Editor and PointLabels.
		/// </summary>
		ShowData = Editor,
		ShowValues = PointLabels
	}
	#endregion
	#region enum ChartTypeEx - Extended Chart Display Options
	/// <summary>
	/// Extended flags for the display options of a chart.
	/// </summary>
	[Flags]
	public enum ChartTypeEx
	{
		DoubleBuffer = 0x2,
		NoLegInvalidate = 0x8,
		ActMinMax = 0x10,
		NoTitleShadow = 0x20,
		CreateLegends = 0x40,
		NoCross = 0x80,
		OnlyChart = 0x200,
		Plain2DAxis = 0x400,
		SidebySide = 0x800,
		Monochrome = 0x1000,
		UsePalette = 0x2000,
		GetTipDrag = 0x4000,
		MergePalette = 0x8000,
		RandomFixed = 0x10000,
		/// <summary>
		/// 0x2 | 0x80 | 0x2000 = 0x2082.
		/// </summary>
		Default = DoubleBuffer | NoCross | UsePalette
	}
	#endregion
	#region delegate CommandEventHandler
	/// <summary>
	/// Handles command events.
	/// </summary>
	public delegate void CommandEventHandler(object sender, CommandsEventArgs e);
	#endregion
	#region enum CommandEventNotify - Command Event Kinds
	/// <summary>
	/// Kinds of command notifications.
	/// </summary>
	public enum CommandEventNotify
	{
		/// <summary>
		/// Click is 0, so a default-initialized notification value reads as Click.
		/// </summary>
		Click,
		GetSelectorLayout,
		GetItemsCount
	}
	#endregion
	#region enum CommandID - Predefined Commands
	/// <summary>
	/// Identifiers of the predefined commands.
	/// </summary>
	public enum CommandID
	{
		/// <summary>
		/// Predefined commands are numbered from 0x7300 to 0x74FF. 0x7500 to 0x75FF is a separate
		/// reserved block.
		/// </summary>
		First = 0x7300,
		Last = 0x74FF,
		ReservedFirst = 0x7500,
		ReservedLast = 0x75FF,
		/// <summary>
		/// ImportFile equals First, and each later member counts up by one. PrintPreview lands at
		/// 0x736B, which keeps it below Apply.
		/// </summary>
		ImportFile = First,
		ExportFile,
		Print,
		PrintDialog,
		PageSetup,
		Show3D,
		Rotate,
		Cluster,
		Zoom,
		Options,
		EditTitle,
		HelpSearch,
		About,
		Legend,
		SeriesLegend,
		DataEditor,
		ToolBar,
		MenuBar,
		UserLegend,
		SmartLegendBox,
		ExportClipboard,
		Tools,
		ColorCombo,
		Separator,
		ExportBitmap,
		ExportMetafile,
		ExportData,
		HelpContents,
		Font,
		PointLabels,
		Gallery,
		Color,
		TextColor,
		File,
		View,
		Help,
		ContextMenuSeries,
		ContextMenuBack,
		ContextMenuAxis,
		ContextMenuTitle,
		ContextMenuBar,
		Toolbars,
		ContextMenuConstantLine,
		ContextMenuStripe,
		Line,
		Bar,
		Area,
		Scatter,
		Pie,
		Curve,
		Pareto,
		Step,
		HiLowClose,
		Surface,
		Radar,
		Cube,
		Doughnut,
		Pyramid,
		Bubble,
		OpenHiLowClose,
		Candlestick,
		Contour,
		CurveArea,
		Gantt,
		StackedNo,
		Stacked,
		Stacked100,
		AxesNone,
		Axes3DFrame,
		AxesMath,
		AxesFlatFrame,
		SchemeSolid,
		SchemeBWPattern,
		SchemeColorPattern,
		SchemeGradient,
		ColorSelector,
		PersonalizedOptions,
		LoadPersonalized,
		SavePersonalized,
		ResetDefaults,
		Smooth,
		PaletteSelector,
		RotateY,
		RotateX,
		View3D,
		AxesSettings,
		AxisGrid,
		AxisInterlaced,
		AxisVisible,
		AxisShowLabels,
		AxisVertical,
		Axis2Levels,
		AxisXGrid,
		AxisXInterlaced,
		AxisXVisible,
		AxisXShowLabels,
		AxisXVertical,
		AxisX2Levels,
		AxesOptionsDlg,
		GalleryLite,
		AxesYAxisTitle,
		AxesXAxisTitle,
		ContextMenuTool,
		ToolLeft,
		ToolTop,
		ToolRight,
		ToolBottom,
		PrintPreview,
		/// <summary>
		/// Apply is fixed at 0x7400. Implicitly numbered members added before it must stay below
		/// 0x7400, or they will share a value with Apply.
		/// </summary>
		Apply = 0x7400
	}
	#endregion
	#region enum CommandMenuFlags - Menu Options for Commands
	/// <summary>
	/// Flags for command menus.
	/// </summary>
	[Flags]
	public enum CommandMenuFlags
	{
		/// <summary>
		/// Two independent bits.
		/// </summary>
		ExternalHandler = 0x1,
		TopMenu = 0x2
	}
	#endregion
	#region enum CommandPaintFlags - Paint Options for Commands
	/// <summary>
	/// Flags for painting commands.
	/// </summary>
	[Flags]
	public enum CommandPaintFlags
	{
		/// <summary>
		/// Single-bit paint options from 0x1 to 0x2000, combined with OR.
		/// </summary>
		Horz = 0x1,
		List = 0x2,
		NoImage = 0x4,
		NoSelector = 0x8,
		NoListSel = 0x10,
		MenuBar = 0x20,
		NoCheck = 0x40,
		MenuFixes = 0x80,
		Text = 0x100,
		ComboEdit = 0x200,
		ForceOwnerDraw = 0x400,
		Toolbar = 0x800,
		IndentText = 0x1000,
		Combo = 0x2000
	}
	#endregion
	#region enum ConstantFlag - Constant Line Options
	/// <summary>
	/// Flags for constant lines.
	/// </summary>
	[Flags]
	public enum ConstantFlag
	{
		/// <summary>
		/// Default is 0, meaning no flag is set. Bit 0x4 is unused.
		/// </summary>
		Default = 0,
		HideText = 0x1,
		Hide = 0x2,
		BackOnly = 0x8,
		ColorText = 0x10,
		HideLine = 0x20,
		OutsideText = 0x40
	}
	#endregion
}

namespace SysaVo.ChartFX.Lite
{
	#region enum CommandState - State of a Command
	/// <summary>
	/// Flags for the state of a command.
	/// </summary>
	[Flags]
	public enum CommandState
	{
		/// <summary>
		/// Each state is its own bit, so a command can be, for example, both Checked and Disabled
		/// (0x3).
		/// </summary>
		Checked = 0x1,
		Disabled = 0x2,
		MenuTitle = 0x4,
		Dirty = 0x8,
		SelectorList = 0x10,
		DirtyList = 0x20
	}
	#endregion
	#region enum CommandStyle - Visual Style of a Command
	/// <summary>
	/// Flags for the visual style of a command.
	/// </summary>
	[Flags]
	public enum CommandStyle
	{
		TwoState = 0x1,
		Group = 0x2,
		Head = 0x4,
		/// <summary>
		/// GroupHead is the combination 0x6. Test it with (style &amp; GroupHead) == GroupHead, not
		/// with a nonzero check.
		/// </summary>
		GroupHead = Group | Head,
		Selector = 0x8,
		PreferImage = 0x10,
		OwnerDraw = 0x20,
		ChildImage = 0x40,
		VirtualList = 0x80,
		SmartList = 0x100,
		ShowTextOnly = 0x200,
		SelectorChild = 0x400,
		Transposed = 0x800
	}
	#endregion
	#region delegate CommandUIEventHandler
	/// <summary>
	/// Handles command UI events.
	/// </summary>
	public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
	#endregion
}
