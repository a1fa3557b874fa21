/*
 * Holds a resource set, a memory stream and a binary reader together as one value.
 */
using System.Resources;
using System.IO;

namespace SysaVo.ChartFX.Lite.Base
{
	#region struct ResourceBundle
	internal struct ResourceBundle
	{
		internal ResourceSet Resources;
		internal MemoryStream Stream;
		internal BinaryReader Reader;
	}
	#endregion
}
