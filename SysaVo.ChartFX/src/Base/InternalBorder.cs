/*
 * Border sides as flags. Top and Bottom hold the 0x100 bit and Left and Right hold the 0x200 bit,
 * so masking with HorzMask or VertMask tells the orientation. For example, Right (0x203) &
 * VertMask is 0x200, while Bottom (0x102) & VertMask is 0.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum InternalBorder
	{
		Top		= 0x100,	
		Left	= 0x201,	
		Bottom	= 0x102,	
		Right	= 0x203,	
		HorzMask = 0x100,	
		VertMask = 0x200
	}


}
