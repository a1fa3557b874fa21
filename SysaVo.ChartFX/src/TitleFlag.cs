/*
 * Title display flags; HiddenByBorder 0x8000 is a separate bit from Hidden 0x0002.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	#region TitleDockable
	[Flags]
	public enum TitleFlag
	{
		DrawingArea = 0x0001,
		Hidden = 0x0002,
		ExcludeFromBorder = 0x0004,
		NoChangeDockArea = 0x0008,
		FixInverted = 0x0010,

		HiddenByBorder = 0x8000
	}
	#endregion TitleDockable
}
