/*
 * Page orientation choices; Default is zero, separate from Portrait and Landscape.
 */
namespace SysaVo.ChartFX
{
	public enum Orientation
	{
		Default = 0,
		Portrait = 1,
		Landscape = 2
	}
}
