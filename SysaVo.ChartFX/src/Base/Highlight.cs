/*
 * Defines highlight modes, speeds and states, plus the event delegate used when highlighting
 * reports URLs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	public enum HighlightEvent
	{
		Url,
		UrlStatus
	}

	public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);

	[Flags]
	public enum HighlightModes
	{
		On = 0x0001,
		Series = 0x0002,
		Point = 0x0004,
		Marker = 0x0008,
		Dimmed = 0x0010,
		Url = 0x0020,
		Attribute = 0x0040,

		/// <summary>
		/// StateMask is 0x7F, the seven state bits; the change bits from 0x0100 up lie outside it.
		/// </summary>
		StateMask =(On | Series | Point | Marker | Dimmed | Url | Attribute),

		Transition = 0x0100,
		PointChange = 0x0200,
		SeriesChange = 0x0400,
		ModeChange = 0x0800,
		GlobalChange = 0x1000,
		AttributeChange = 0x2000,

		/// <summary>
		/// Immediate and UrlCheck share 0x010000, so a test for either bit also matches the other.
		/// </summary>
		Immediate = 0x010000,
		UrlCheck = 0x010000
	}

	public enum HighlightSpeed
	{
		Fast = 1,
		Normal = 2,
		Slow = 3
	}

	public enum HighlightState
	{
		Always =-2,
		Never =-3
	}
}
