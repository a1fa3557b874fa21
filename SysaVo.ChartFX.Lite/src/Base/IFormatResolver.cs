/*
 * Formats a value for an enum type; wValue is passed by ref, so the resolver can change the
 * caller's ChartLayoutFlags.
 */
using System;

namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IFormatResolver
	internal interface IFormatResolver
	{
		string FormatValue(Type typeEnum, string nValue, ref ChartLayoutFlags wValue);
	}
	#endregion
}
