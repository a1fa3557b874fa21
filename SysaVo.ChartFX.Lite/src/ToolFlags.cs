using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum ToolFlags
	{
		/// <summary>
		/// The only defined tool flag: the format string was set by the user.
		/// </summary>
		CustomFormat = 1
	}
}
