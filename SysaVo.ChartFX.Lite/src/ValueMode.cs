namespace SysaVo.ChartFX.Lite
{
	internal enum ValueMode
	{
		/// <summary>
		/// Bits of a legend box's layout state, combined.
		/// </summary>
		NeedsRecalc = 1,
		DockChanged = 2
	}
}
