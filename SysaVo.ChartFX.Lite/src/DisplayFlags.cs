using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum DisplayFlags
	{
		/// <summary>
		/// Separate bits of the data store's state, meant to be combined.
		/// </summary>
		None = 0,
		AllocExplicit = 1,
		AllocImplicit = 2,
		Appended = 4,
		Hdirty = 8,
		Ndirty = 0x10,
		Overwrite = 0x20,
		Tmp1 = 0x40,
		Tmp2 = 0x80,
		Tmp3 = 0x100,
		Tmp4 = 0x200,
		Tmp7 = 0x400,
		Tmp8 = 0x800
	}
}
