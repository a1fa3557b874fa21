/*
 * One bit for each side plus center, combinable as flags.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum ViewFlags
	{
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
		Center = 0x10
	}
}
