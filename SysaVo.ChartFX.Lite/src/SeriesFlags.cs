using System;

namespace SysaVo.ChartFX.Lite
{
	[Flags]
	internal enum SeriesFlags
	{
		None = 0,
		Solid = 1,
		Dashed = 2,
		Dotted = 4,
		/// <summary>
		/// AllStyles covers the three line style bits; the size names reuse the same high bits.
		/// </summary>
		AllStyles = 7,
		Large = 0x8000,
		Medium = 0x4000,
		Small = 0x2000,
		Wide = 0x4000,
		Extended = 0x8000,
		/// <summary>
		/// Axis painting: PaintAll asks every axis to paint, and an axis answers AfterPaint when it
		/// needs a second pass after the series are drawn.
		/// </summary>
		PaintAll = 0x10000,
		AfterPaint = 0x20000
	}
}
