/*
 * Gathers small shared enums and one event delegate for the chart base layer; several enums are
 * flag sets meant to be combined with bitwise OR.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	public enum ChartError
	{
		GeneratingFile = 25008
	}

	/// <summary>
	/// Handlers receive the sender and a CommandsEventArgs instance.
	/// </summary>
	public delegate void CommandEventHandler(object sender, CommandsEventArgs e);

	public enum DataProviderEx
	{
		DataType = 1
	}

	public enum ElementColor
	{
		Background,
		AlternateBackground,
		InsideBackground,
		Border,
		AxesAndGridlines,
		AxesAlternate,
		ConstantLines,
		Stripes,
		AxisLabels,
		PointLabels,
		MarkerBorder,
		TitlesFore,
		LegendText,
		LegendBackground,
		DataBack,
		DataFore,
		DataBackAlternate,
		DataForeAlternate,
		DataTitlesBack,
		DataTitlesFore,
		DataGridlines,
		DataBackground,
		HighlightBorder,
		HighlightText,
		HighlightBackText,
		BorderLight,
		BorderVivid,
		/// <summary>
		/// NumElements is last and implicitly numbered, so it equals the count of the colors before
		/// it, 27, and can size per-element arrays; any new color must go above it to keep that
		/// true.
		/// </summary>
		NumElements
	}

	[Flags]
	public enum Face
	{
		Front = 0x10000,
		Back = 0x20000,
		Right = 0x40000,
		Left = 0x80000,
		Top = 0x100000,
		Bottom = 0x200000,
		NoSideBorders = 0x1000000,

		LeftBorder = 0x2000000,
		RightBorder = 0x4000000,

		/// <summary>
		/// All is 0xFF0000, covering the six face bits from Front to Bottom but none of
		/// NoSideBorders, LeftBorder or RightBorder.
		/// </summary>
		All = 0xFF0000
	}

	[Flags]
	public enum Flag3D
	{
		None = 0,
		InternalBorder = 0x1,
		PaintSides = 0x02,
		PieHole = 0x04,
		Horizontal = 0x08,
		CubeExactBorder = 0x10
	}

	[Flags]
	public enum GalleryAttrFlag
	{
		/// <summary>
		/// Unused masks the low byte, 0xFF, leaving the bits from 0x100 up for XData and IniData.
		/// </summary>
		Unused = 0xFF,
		XData = 0x100,
		IniData = 0x200
	}

	public enum GalleryAttribute
	{
		DynamicSeries,
		DesignObject,
		Reset,
		GalleryBitmap,
		NumTypes,
		InfoString,
		GalleryStrings,
		Highlight,
		NumSeriesPaint,
		IgnoreSerializeGalleryHTML,
		IgnoreSerializeSeriesAttributes
	}

	[Flags]
	public enum GetInfoStringFlag
	{
		Title = 1,
		Url = 2,
		EncodeNewLine = 0x10,
		EncodeWhite = 0x20,
		EncodeChar = 0x40,
		EncodeTag = 0x80
	}


	/// <summary>
	/// Not marked Flags, yet each member is a distinct power of two, so capabilities can still be
	/// combined and tested with a bitwise AND.
	/// </summary>
	public enum GraphicsExCaps
	{
		Curve = 1,
		CurveAsPath = 2,
		PolygonBleed = 4,
		SimpleClip = 8,
		Region = 0x10,
		States = 0x20
	}
}
