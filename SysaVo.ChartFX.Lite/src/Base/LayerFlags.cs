/*
 * Nine combinable single-bit flags, from Layer1 = 1 up to Layer9 = 256; zero means no layer is
 * set.
 */
using System;

namespace SysaVo.ChartFX.Lite.Base
{
	[Flags]
	#region enum LayerFlags
	internal enum LayerFlags
	{
		Layer1 = 1,
		Layer2 = 2,
		Layer3 = 4,
		Layer4 = 8,
		Layer5 = 16,
		Layer6 = 32,
		Layer7 = 64,
		Layer8 = 128,
		Layer9 = 256
	}
	#endregion
}
