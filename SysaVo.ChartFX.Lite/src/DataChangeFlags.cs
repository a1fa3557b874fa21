/*
 * Bits describing a data change; Unknown, -1, has every bit set.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	public enum DataChangeFlags
	{
		Unknown = -1,
		Unchange = 0,
		Values = 1,
		NoAlloc = 0x100,
		AllocHidden = 0x200,
		Remove = 0x800,
		NoInvalidate = 0x1000,
		ScrollLegend = 0x2000
	}
}
