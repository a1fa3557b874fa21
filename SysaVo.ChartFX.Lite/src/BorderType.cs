/*
 * Chooses between drawing no border and drawing a colored border.
 */
namespace SysaVo.ChartFX.Lite
{
	public enum BorderType
	{
		None,
		Color
	}
}
