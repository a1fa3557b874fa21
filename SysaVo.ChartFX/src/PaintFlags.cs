/*
 * Flags describing the kind of paint pass.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	[Flags]
	public enum PaintFlags
	{
		/// <summary>
		/// Normal is zero, so it cannot be detected with a bitwise AND; it means no other flag is
		/// set.
		/// </summary>
		Normal = 0x0000,
		Print = 0x0002,
		Background = 0x0004,
		Border = 0x0080,
		Metafile = 0x0800
	}

	#region IPrinterEx

	#endregion IPrinterEx

	#region IGraphicsEx

	#endregion IGraphicsEx

	#region IGraphicsCurve

	#endregion IGraphicsCurve

	#region IGraphicsPolyBleed

	#endregion IGraphicsPolyBleed

	#region IBitmap

	#endregion IBitmap
}
