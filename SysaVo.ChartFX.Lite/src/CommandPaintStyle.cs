/*
 * Two paint styles with explicit values: Faded is 1, Alpha is 2.
 */
namespace SysaVo.ChartFX.Lite
{
	public enum CommandPaintStyle
	{
		Alpha = 2,
		Faded = 1
	}
}
