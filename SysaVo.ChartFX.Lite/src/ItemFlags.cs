/*
 * Independent per-item state bits, such as visible, selected or pressed.
 */
using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum ItemFlags
	{
		Visible = 1,
		Selected = 2,
		Hovered = 4,
		Focused = 8,
		Disabled = 0x10,
		Pressed = 0x20
	}
}
