/*
 * Groups a resource set, a memory stream and a binary reader in one internal struct.
 */
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	internal struct ResourceStreamInfo
	{
		internal System.Resources.ResourceSet resourceSet;
		internal MemoryStream stream;
		internal BinaryReader reader;
	}
}
