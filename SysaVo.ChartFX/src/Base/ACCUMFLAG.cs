/*
 * Declares combinable accumulation flags; None is zero and each other member is a single bit.
 */
using System;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	#region DataLog

	[Flags]
	public enum ACCUMFLAG
	{
		None = 0,
		Accumulate = 0x01,
		PerSeries = 0x02,
		PerValue = 0x04,
		ReplacePercentage = 0x08
	}
	#endregion DataLog
}
