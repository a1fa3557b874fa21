using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum DisplayFlags
	{
		/// <summary>
		/// Position bits and element kind bits are meant to be combined.
		/// </summary>
		None = 0,
		Top = 1,
		Bottom = 2,
		Center = 4,
		Inner = 8,
		Outer = 0x10,
		Header = 0x20,
		Footer = 0x40,
		Title = 0x80,
		Legend = 0x100,
		Axis = 0x200,
		Grid = 0x400
	}
}
