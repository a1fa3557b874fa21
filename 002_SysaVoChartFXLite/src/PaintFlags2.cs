using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum PaintFlags2
	{
		Shadow = 1,
		Border = 0x20,
		Fill = 0x40,
		Gradient = 0x80,
		/// <summary>
		/// AllEffects equals Border | Fill | Gradient.
		/// </summary>
		AllEffects = 0xE0,
		Rounded = 0x100,
		Hover = 0x10000,
		Pressed = 0x20000,
		Focus = 0x40000,
		Disabled = 0x80000,
		Tooltip = 0x100000,
		Highlight = 0x200000,
		Animated = 0x400000,
		Transparent = 0x800000
	}
}
