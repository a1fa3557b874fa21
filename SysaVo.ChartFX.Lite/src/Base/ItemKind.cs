/*
 * Four kinds valued 0 to 3 in declaration order, with Kind0 as the default.
 */
namespace SysaVo.ChartFX.Lite.Base
{
	#region enum ItemKind
	internal enum ItemKind
	{
		Kind0,
		Primary,
		Secondary,
		Kind3
	}
	#endregion
}
