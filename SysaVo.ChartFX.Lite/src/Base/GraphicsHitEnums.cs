using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum GraphicsExCaps - Supported Gx Functions
	/// <summary>
	/// Flags return capabilities of the GraphicsEx .DrawCurve call
	/// </summary>
	public enum GraphicsExCaps
	{
		/// <summary>
		/// Supports curve operation
		/// </summary>
		Curve = 1,
		/// <summary>
		/// Supports curve operation only in pathedcurve (otherwise disabled for BarePath)
		/// </summary>
		CurveAsPath = 2
	}
	#endregion
	#region enum HiliteFlags - Highlight States
	/// <summary>
	/// Flags for the highlight state of an item.
	/// </summary>
	[Flags]
	public enum HiliteFlags
	{
		/// <summary>
		/// None is 0, meaning no highlight. The other states are separate bits.
		/// </summary>
		None = 0,
		On = 0x1,
		Off = 0x2,
		Pushed = 0x4
	}
	#endregion
	#region enum Hlc - High Low Close Values
	/// <summary>
	/// Values of a high-low-close point.
	/// </summary>
	public enum Hlc
	{
		/// <summary>
		/// The order is Low, Close, High, not Low, High, Close. Code that indexes by this enum
		/// depends on that order.
		/// </summary>
		Low,
		Close,
		High
	}
	#endregion
}

namespace SysaVo.ChartFX.Lite
{
	#region enum HitType - Hit On A Chart Element
	/// <summary>
	/// Possible hit results on a Chart.
	/// </summary>
	public enum HitType
	{
		/// <summary>
		/// No hit anywhere on the chart.
		/// </summary>
		Background,
		/// <summary>
		/// Hit within drawing area, but not on data.
		/// </summary>
		InsideArea,
		/// <summary>
		/// Hit between values in between categories.
		/// </summary>
		Between,
		/// <summary>
		/// Hit on a value.
		/// </summary>
		Point
	}
	#endregion
}
