using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base {
/// <include file='doc\Paint3D.uex' path='docs/doc[@for="Paint3D"]/*' />
/// <devdoc>
///    <para>Provides
///    static method used for rendering controls with a raised or lowered 3-D appearance.</para>
/// </devdoc>

internal struct Paint3D {
	internal static void Calculate2ndColor(Color clr, out Color clrTopLeft, out Color clrBottomRight) {
		// Adding 1 before scaling lets 255 stay in range. For 255: 256*3/4=192, 256/2=128.
		int r = clr.R + 1;
		int g = clr.G + 1;
		int b = clr.B + 1;
		clrTopLeft     = Color.FromArgb(r * 3 / 4, g * 3 / 4, b * 3 / 4);
		clrBottomRight = Color.FromArgb(r / 2, g / 2, b / 2);
	}
	
	internal static void Calculate1stColor(Color clr, out Color clrTopLeft, out Color clrBottomRight) {
		int r = clr.R;
		int g = clr.G;
		int b = clr.B;
		// Lightens by 1/3 and 1/7, capped at 255. For 120: 160 and 137.
		clrTopLeft = Color.FromArgb(Math.Min(255, r + r / 3), 
									Math.Min(255, g + g / 3), 
									Math.Min(255, b + b / 3)
									);
		clrBottomRight = Color.FromArgb(Math.Min(255, r + r / 7), 
										Math.Min(255, g + g / 7), 
										Math.Min(255, b + b / 7)
										);
	}
	

	/// <include file='doc\Paint3D.uex' path='docs/doc[@for="Paint3D.Calculate3DColors"]/*' />
	/// <devdoc>
	///    <para>Calculates the color of the top, left, bottom, and right edges
	///       of 3D controls, based on the control's specified color.</para>
	/// </devdoc>
	public static void Calculate3DColors(Color clr, out Color clrTopLeft, out Color clrBottomRight, out Color clrTopLeftIn, out Color clrBottomRightIn) {
		Calculate2ndColor(clr, out clrTopLeft, out clrBottomRight);
		Calculate1stColor(clr, out clrTopLeftIn, out clrBottomRightIn);
	}
}
}
