using System;

namespace SysaVo.ChartFX.Base
{
	// Specifies which mouse button was pressed. Enumeration values can be combined with a bitwise-OR operation.
	[FlagsAttribute]
	public enum MouseButton
	{
		/// No buttons.
		None = 0x00000000,

		/// The left, typically primary, mouse button.
		Left = 0x00100000,

		/// The right mouse button.
		Right = 0x00200000,

		/// The middle mouse button.
		Middle = 0x00400000,

		/// The first of additional mouse buttons that  can be included to make a mouse have more than  three buttons.
		XButton1 = 0x00800000,
		
		/// The second of additional mouse buttons that  can be included to make a mouse have more than  three buttons.
		XButton2 = 0x01000000,
	}
}
