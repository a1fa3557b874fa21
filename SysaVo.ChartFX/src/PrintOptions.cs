/*
 * Shadow and background image modes, each numbered from zero.
 */
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	public enum Shadows
	{
		None = 0,
		Fixed = 1,
		Realistic = 2
	}

	public enum ImageMode
	{
		Stretch = 0,
		Clipped = 1,
		Tile = 2,
		Center = 3,
		Watermark = 4
	}
}
