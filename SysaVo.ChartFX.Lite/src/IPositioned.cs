/*
 * A write-only position slot, numbered in sequence by RenderUtils.SetPositionRecursive.
 */
namespace SysaVo.ChartFX.Lite
{
	internal interface IPositioned
	{
		int Position
		{
			set;
		}
	}
}
