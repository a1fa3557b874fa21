/*
 * Masks for clearing chart content; Data (7) includes Values, and Strings (0x180) is Labels plus
 * Titles.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	public enum ClearDataFlag
	{
		Values = 1,
		Data = 7,
		PerSeriesAttributes = 0x40,
		Labels = 0x80,
		Titles = 0x100,
		Strings = 0x180,
		Tools = 0x200,
		PerPointAttributes = 0x2000,
		AllData = 0x4000000
	}
}
