/*
 * Names the axis value formats: none, plain number or currency.
 */
namespace SysaVo.ChartFX.Lite
{
	public enum AxisFormat
	{
		None,
		Number,
		Currency
	}
}
