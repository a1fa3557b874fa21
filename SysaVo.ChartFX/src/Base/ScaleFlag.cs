using System;

namespace SysaVo.ChartFX.Base
{
	// Defines flags for manual margins indication
	[FlagsAttribute]
	public enum ScaleFlag
	{
		/// <summary>
		/// Single-bit values, so margin flags combine with bitwise OR.
		/// </summary>
		LEFTMARGIN = 0x01,
		TOPMARGIN = 0x02,
		RIGHTMARGIN = 0x04,
		BOTTOMMARGIN = 0x08,
		RESCALE = 0x10,
	}
}
