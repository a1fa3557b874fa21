/*
 * License state bits that can be combined; for example, Trial|Expired is 10.
 */
using System;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{

	[Flags]
	public enum LicenseTypes
	{
		Invalid = 1,
		Trial = 2,
		Local = 4,
		Expired = 8
	};

}
