/*
 * Docking values carry DockedMask bits: Top and Bottom include Horz 256, while Left and Right
 * include Vert 512.
 */
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	public enum DockArea
	{
		Left, Top, Right, Bottom
	}

	public enum Docked
	{
		Top = 256,
		Left = 513,
		Bottom = 258,
		Right = 515
	}
}

namespace SysaVo.ChartFX.Base
{
	public enum DockedMask
	{
		Horz = 256,
		Vert = 512,
		Window = 1024
	}
}
