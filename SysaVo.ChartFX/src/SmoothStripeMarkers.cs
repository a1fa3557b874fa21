/*
 * Declares smoothing flags for fill, border and text, and flags that control how constant lines
 * and stripes show.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace SysaVo.ChartFX
{
	#region SmoothFlags

	[Flags]
	public enum SmoothFlags
	{
		None = 0,
		Fill = 0x01,
		Border = 0x02,
		Text = 0x04,
		TextSystem = 0x08
	}

	#endregion SmoothFlags

	#region StripeInfo

	[Flags]
	public enum ConstantFlag
	{
		/// <summary>
		/// Default is zero, meaning no flags; the bits run 0x01, 0x02, then from 0x08 up.
		/// </summary>
		Default = 0,

		HideText = 0x00000001,
		Hide = 0x00000002,
		BackOnly = 0x00000008,
		ColorText = 0x00000010,
		HideLine = 0x00000020,
		OutsideText = 0x00000040,
		ShowValue = 0x00000080,
		AxisClip = 0x00000100
	}
	#endregion StripeInfo

	#region ConstantLine

	#endregion ConstantLine

	#region FastStripes

	#endregion FastStripes

	#region SmoothLimit
	#endregion SmoothLimit

	#region MarkerImage

	#endregion MarkerImage
}
