/*
 * Grid line flags; Horz | Vert, value 3, selects both directions.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	public enum ChartGrid
	{
		None = 0,
		Horz = 1,
		Vert = 2
	}
}
