using System;
using System.Drawing.Drawing2D;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum PaintMarkFlags
	{
		/// <summary>
		/// InBetween has no note; the other flags steer attribute and resource handling.
		/// </summary>
		InBetween		= 0x1,
		UseXData		= 0x2,	// for LINE, will use XY instead of Y (Y is the coordinate then)
		NoHighlightAttr = 0x4,	// no need to modify attributes for highlight (palette...)
		/// <summary>
		/// Brush and pen flags mark resources created by the iterator.
		/// </summary>
		NewBrush		= 0x8,	// new brush created in iterator set for the values
		NewPen			= 0x10
	}
}
