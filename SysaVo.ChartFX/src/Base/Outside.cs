/*
 * Side flags where Vertical is Up|Down (3) and Horizontal is Left|Right (12).
 */
using System;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum Outside {
		Up	   =  1,
		Down   =  2,
		Vertical = 3,
		Left   =  4,
		Right  =  8,
		Horizontal = 12};
}
