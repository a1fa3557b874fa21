/*
 * Two modes: Fixed is 0 and Automatic is 1, so default(ScaleMode) is Fixed.
 */
namespace SysaVo.ChartFX.Lite.Base
{
	internal enum ScaleMode
	{
		#region enum ScaleMode
		Fixed = 0,	
		Automatic = 1,		
		#endregion
	}
}
