using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum SeriesFlags
	{
		None = 0,
		Solid = 1,
		Dashed = 2,
		Dotted = 4,
		/// <summary>
		/// AllStyles covers the three line style bits; the size names reuse the same high bits.
		/// </summary>
		AllStyles = 7,
		Large = 0x8000,
		Medium = 0x4000,
		Small = 0x2000,
		Wide = 0x4000,
		Extended = 0x8000
	}
}
