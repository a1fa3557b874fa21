/*
 * Defines the public chart enums: border and marker styles, gallery types, hit areas, stacking and
 * shadow choices, and flag sets whose Default members preset combinations.
 */
using System;

namespace SysaVo.ChartFX
{
	public enum BorderType
	{
		None,
		Color,
		Dark,
		Light,
		SunkenOuter,
		SunkenInner,
		RaisedOuter,
		RaisedInner,
		Raised,
		Etched,
		Bump,
		Sunken
	}

	[Flags]
	public enum ChartStyle
	{
		Tips = 0x01,
		MenusOnDemand = 0x02,
		AllowDrag = 0x04,
		Scrollbars = 0x08,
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
		/// All sets every bit except the sign bit, including bits no member names.
		/// </summary>
		All = 0x7FFFFFFF,
		/// <summary>
		/// Default is All with AllowDrag (0x04) and Scrollable (0x800000) cleared: 0x7FFFFFFF minus
		/// 0x00800004 gives 0x7F7FFFFB.
		/// </summary>
		Default = 0x7F7FFFFB
	}

	[Flags]
	public enum ChartStyleEx
	{
		NoSeparate = 0x01,
		NoLastPage = 0x02,
		Win95Top = 0x04,
		ChildDestroy = 0x08,
		ExportXValues = 0x10,
		FastLegends = 0x20
	}

	[Flags]
	public enum ChartType
	{
		ColorLine = 0x01,
		PaintMarker = 0x02,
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
		/// Default is 0x80001, ColorLine plus DlgGray.
		/// </summary>
		Default = 0x80001,
		/// <summary>
		/// Global combines Show3D, Horz, Tool, Palette, Legend, UserLegend, EachBar, Cluster,
		/// Editor, DlgGray, Pattern, Menu, TrackMouse, EvenSpacing and SerLegend, and leaves out
		/// ColorLine, PaintMarker, HideSeries, PointLabels, InternalBorder, NoBorders and
		/// PieValues.
		/// </summary>
		Global = 0x705F5F00,
		/// <summary>
		/// ShowData equals Editor and ShowValues equals PointLabels, so each pair is one bit under
		/// two names.
		/// </summary>
		ShowData = 0x40000,
		ShowValues = 0x200000
	}

	[Flags]
	public enum ChartTypeEx
	{
		DoubleBuffer = 0x02,
		NoLegInvalidate = 0x08,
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
		/// Default is 0x2082: DoubleBuffer, NoCross and UsePalette.
		/// </summary>
		Default = 0x2082
	}

	[Flags]
	public enum DataStyle
	{
		NoMinMax = 0x08,
		Transpose = 0x10,
		UseBlobText = 0x20,
		KeepSerLeg = 0x40,
		KeepLegend = 0x80,
		AllocHidden = 0x100,
		ReadXValues = 0x200,
		ReadIniValues = 0x400,
		DatesAsLabels = 0x800,
		Default = 0
	}

	[Flags]
	public enum FileMask
	{
		General = 0x01,
		Fonts = 0x02,
		Scale = 0x04,
		Titles = 0x08,
		Multi = 0x10,
		Colors = 0x20,
		Labels = 0x40,
		SizeData = 0x80,
		Data = 0x100,
		Elements = 0x200,
		Tools = 0x400,
		Extensions = 0x800,
		PrinterInfo = 0x1000,
		Pictures = 0x2000,
		/// <summary>
		/// Template is 0x23: General, Fonts and Colors.
		/// </summary>
		Template = 0x23,
		License = 0x4000,
		Internet = 0x8000,
		/// <summary>
		/// All covers the low 16 bits, up to Internet, and excludes DataBind and ReuseExtensions.
		/// </summary>
		All = 0xFFFF,
		DataBind = 0x10000,
		ReuseExtensions = 0x20000
	}

	public enum Gallery
	{
		/// <summary>
		/// Numbering starts at 1, so a zero Gallery value matches no member.
		/// </summary>
		Lines = 1,
		Bar = 2,
		Area = 3,
		Scatter = 4,
		Pie = 5,
		Curve = 6,
		Pareto = 7,
		Step = 8,
		HiLowClose = 9,
		Surface = 10,
		Radar = 11,
		Cube = 12,
		Doughnut = 13,
		Pyramid = 14,
		Bubble = 15,
		OpenHiLowClose = 16,
		Candlestick = 17,
		Contour = 18,
		CurveArea = 19,
		Gantt = 20
	}

	public enum HitType
	{
		Background,
		InsideArea,
		Between,
		Point,
		Axis,
		Title,
		ConstantLine,
		Stripe,
		Drag,
		CrossHair,
		Zoom,
		Scroll,
		LegendBox,
		DataEditor,
		Other,
		AxisSection
	}

	public enum Hlc
	{
		/// <summary>
		/// Declaration order fixes the values: Low 0, Close 1, High 2; Ohlc inserts Open at 1 and
		/// shifts Close and High up by one.
		/// </summary>
		Low,
		Close,
		High
	}

	public enum Interlaced
	{
		None,
		Horizontal,
		Vertical
	}

	[Flags]
	public enum LabelAlign
	{
		/// <summary>
		/// Uses the same bit layout as DT: horizontal alignment in the low nibble, vertical in the
		/// next.
		/// </summary>
		Left = 0x01,
		Center = 0x02,
		Right = 0x04,
		Top = 0x10,
		VCenter = 0x20,
		Bottom = 0x40
	}

	public enum MarkerShape
	{
		None,
		Rect,
		Circle,
		Triangle,
		Diamond,
		Marble,
		HorzLine,
		VertLine,
		Cross,
		InvertedTriangle,
		X,
		Picture,
		Many
	}

	public enum Ohlc
	{
		Low,
		Open,
		Close,
		High
	}

	[Flags]
	public enum RealTimeStyle
	{
		Default = 0,
		LoopPos = 0x01,
		NoWaitArrow = 0x02
	}

	public enum Scheme
	{
		Solid,
		BWPattern,
		Pattern,
		Gradient
	}

	public enum Shadow
	{
		/// <summary>
		/// Same three values as Shadows.
		/// </summary>
		None = 0,
		Fixed = 1,
		Realistic = 2
	}

	public enum Stacked
	{
		No,
		Normal,
		Stacked100
	}

	public enum TickMark
	{
		None,
		Outside,
		Inside,
		Cross
	}

	public enum ToolAlignment
	{
		Spread,
		Near,
		Center,
		Far
	}

	public enum ToolBorder
	{
		None,
		External,
		Internal
	}

	public enum YAxis
	{
		Main,
		Secondary
	}
}
