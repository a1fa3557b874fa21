/*
 * Two-valued internal mode; First is zero and therefore the default value.
 */
namespace SysaVo.ChartFX.Base
{
	internal enum GalleryHelperMode
	{
		First,
		Second
	}
}
