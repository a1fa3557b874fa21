using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum PaintFlags2
	{
		Shadow = 1,
		/// <summary>
		/// Redraw, Disposed, Custom1 and WC are the chart's own state bits (see Chart.StateFlags).
		/// </summary>
		Redraw = 2,
		Disposed = 4,
		Custom1 = 8,
		WC = 0x10,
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
