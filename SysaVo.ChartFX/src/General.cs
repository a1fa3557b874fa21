/*
 * Defines grid, data-change, clear-data, legend-box and personalization flags; several members are
 * preset combinations of others.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using SysaVo.ChartFX;

#pragma warning disable 612
namespace SysaVo.ChartFX
{
	[Flags]
	public enum ChartGrid
	{
		None = 0,
		Horz = 1,
		Vert = 2
	}

	[Flags]
	public enum COD
	{
		/// <summary>
		/// The low values act as codes rather than separate bits: Colors 3 is Values|Constants, and
		/// IniValues 5 also contains bit 1, so a bit test for Values also matches Colors and
		/// IniValues.
		/// </summary>
		Values = 0x01,
		Constants = 0x02,
		Colors = 0x03,
		Stripes = 0x04,
		IniValues = 0x05,
		XValues = 0x06,
		Titles = 0x08,
		RealTime = 0x010,
		/// <summary>
		/// RealTimeScroll is 0x30, which already contains RealTime 0x10.
		/// </summary>
		RealTimeScroll = 0x030 | RealTime,
		InsertPoints = 0x040,
		AddPoints = 0x080,
		NoAlloc = 0x0100,
		AllocHidden = 0x0200,
		Remove = 0x0800,
		NoInvalidate = 0x01000,
		ScrollLegend = 0x2000,
		/// <summary>
		/// Unknown is -1, with every bit set, while Unchange is zero.
		/// </summary>
		Unknown = -1,
		Unchange = 0
	}

	[Flags]
    public enum ClearDataFlag
    {
		/// <summary>
		/// Data is 0x07, which is Values, XValues and IniValues together.
		/// </summary>
		Data = 0x07,
		Values = 0x01,
		XValues = 0x02,
 		IniValues = 0x04,

		Stripes = 0x08,
		ConstantLines = 0x10,

		ColorsAndPatterns = 0x020,
		PerSeriesAttributes = 0x40,

		Labels = 0x080,
		Titles = 0x100,
		/// <summary>
		/// Strings is 0x180.
		/// </summary>
		Strings = Labels | Titles,

		Tools = 0x200,
		Extensions = 0x400,
		Commands = 0x0800,

		Fonts = 0x1000,
		PerPointAttributes = 0x2000,

		Other = 0x08000000,
		AllData = 0x04000000
	}

	[Flags]
	public enum LegendBoxFlag
	{
		WordBreak = 0x0001,
		SkipEmpty = 0x0002,
		ShowMenu = 0x0004,
		RightAlign = 0x0010,
		NoColor = 0x0020,
		Inverted = 0x0040,
		/// <summary>
		/// Default is ShowMenu alone, 0x0004.
		/// </summary>
		Default =(ShowMenu)
	}

	#region Objects to use by Web Server Control

	#region STRUCT ImgMapInfo

	#endregion STRUCT ImgMapInfo

	[Flags]
	public enum PersonalizedFlags
	{
		None = 0,
		AutoLoad = 0x0001,
		AutoSave = 0x0002,
		EnableRestore = 0x0004,
		ServerSide = 0x0008
	}
	#endregion Objects to use by Web Server Control

	#region STRUCT CommandItem

	#endregion STRUCT CommandItem
	#region Experts support
	#endregion Experts support

	#region AppIni
	#endregion
}
#pragma warning restore 612
