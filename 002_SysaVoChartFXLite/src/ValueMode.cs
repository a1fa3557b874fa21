namespace SysaVo.ChartFX.Lite
{
	internal enum ValueMode
	{
		/// <summary>
		/// Absolute and relative values are distinct modes and not flags.
		/// </summary>
		Absolute = 1,
		Relative = 2
	}
}
