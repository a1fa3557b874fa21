using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum ToolFlags
	{
		/// <summary>
		/// The only defined tool flag.
		/// </summary>
		Default = 1
	}
}
