using System;

namespace SysaVo.ChartFX.Lite
{
	#region enum SmoothFlags - Smoothing Options
	/// <summary>
	/// Flags for smoothing the drawing.
	/// </summary>
	[Flags]
	public enum SmoothFlags
	{
		/// <summary>
		/// None is 0. Fill, Border and Text are independent and can be combined.
		/// </summary>
		None = 0,
		Fill = 0x1,
		Border = 0x2,
		Text = 0x4,
		Advanced = 0x8
	}
	#endregion
	#region enum Stacked - Stacking Options
	/// <summary>
	/// Stacking options of a chart.
	/// </summary>
	public enum Stacked
	{
		/// <summary>
		/// No is 0, so unstacked is the default.
		/// </summary>
		No,
		Normal
	}
	#endregion
}
