/*
 * Six single-bit flags, First at 1 through Sixth at 0x20, for combining.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	internal enum BufferFlags
	{
		First = 1,
		Second = 2,
		Third = 4,
		Fourth = 8,
		Fifth = 0x10,
		Sixth = 0x20
	}
}
