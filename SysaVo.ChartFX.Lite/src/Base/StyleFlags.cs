/*
 * Six combinable single-bit style flags from 1 to 32; zero means no style is set.
 */
using System;

namespace SysaVo.ChartFX.Lite.Base
{
	[Flags]
	#region enum StyleFlags
	internal enum StyleFlags
	{
		Style1 = 1,
		Style2 = 2,
		Style3 = 4,
		Style4 = 8,
		Style5 = 16,
		Style6 = 32
	}
	#endregion
}
