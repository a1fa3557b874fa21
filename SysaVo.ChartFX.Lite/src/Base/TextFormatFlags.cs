/*
 * Horizontal alignment uses bits 0x1–0x4 and vertical alignment uses 0x10–0x40. Line options start
 * at 0x100, so one flag from each group can be OR'ed together.
 */
using System;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum TextFormatFlags - Text Drawing options
	[Flags]
	public enum TextFormatFlags
	{
		LEFT = 0x1, CENTER = 0x2, RIGHT = 0x4, TOP = 0x10,
 	    VCENTER = 0x20, BOTTOM = 0x40, SINGLELINE = 0x100,
        NOCLIP = 0x200, WORDBREAK = 0x400
	}
	#endregion
}
