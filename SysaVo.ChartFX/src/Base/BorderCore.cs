/*
 * Defines bit flags that pick which edges of a border to draw and how, plus border styles built
 * from a base kind bit and a variant bit.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	#region BorderBump
	#endregion BorderBump

	#region BorderCore

#pragma warning disable 612

	[Flags]
	public enum BorderCoreFlag
	{
		Top = 0x01,
		Left = 0x02,
		Right = 0x04,
		Bottom = 0x08,

		/// <summary>
		/// Rect is 0x0F, all four edges.
		/// </summary>
		Rect =(Top | Left | Right | Bottom),

		Mono = 0x010,
		Middle = 0x020,
		Adjust = 0x080,
		Swap = 0x100
	}

	[Flags]
	public enum BorderCoreType
	{
		None = 0,
		Inner = 1,
		Outer = 2,
		Flat = 4,

		/// <summary>
		/// Each style keeps its base bit, so SunkenInner is 0x11 and DarkOuter is 0x106; masking
		/// with Inner, Outer or Flat recovers the kind.
		/// </summary>
		SunkenInner = Inner | 0x010,
		RaisedInner = Inner | 0x020,

		SunkenOuter = Outer | 0x040,
		RaisedOuter = Outer | 0x080,

		DarkOuter = Outer | Flat | 0x100,
		LightOuter = Outer | Flat | 0x0200
	}
#pragma warning restore 612
	#endregion BorderCore
}
