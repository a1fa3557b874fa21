/*
 * Text layout flags: horizontal alignment sits in the lowest nibble, vertical in the next, and
 * line and clip options above.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum DT
	{
		LEFT = 0x0001,
		CENTER = 0x0002,
		RIGHT = 0x0004,

		TOP = 0x0010,
		VCENTER = 0x0020,
		BOTTOM = 0x0040,

		SINGLELINE = 0x0100,
		NOCLIP = 0x0200,

		WORDBREAK = 0x0400,
		RIGHTALIGNBUG = 0x0800
	}
}
