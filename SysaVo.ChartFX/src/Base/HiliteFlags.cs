/*
 * Button highlight flags; On, Off and Pushed are separate bits, and None is zero.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum HiliteFlags
	{
		None = 0,
		On = 0x0001,
		Off = 0x0002,
		Pushed = 0x0004
	}
}
