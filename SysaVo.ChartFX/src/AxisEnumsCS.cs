/*
 * Fixed numeric value sets for chart axes and borders. AxesStyle, AxisFormat, AxisItem,
 * AxisPosition and BorderEffect are plain enumerations, and AxisStyle is a bit-flag set whose
 * members combine with |. Every member has an explicit value, so reordering the declarations does
 * not change any value.
 */
using System;

namespace SysaVo.ChartFX {

public enum AxesStyle {
	None      = 0,
	Frame3D   = 1,
	Math      = 2,
	FlatFrame = 3,
}

public enum AxisFormat {
	None       = 0,
	Number     = 1,
	Currency   = 2,
	Scientific = 3,
	Percentage = 4,
	Date       = 5,
	LongDate   = 6,
	Time       = 7,
	DateTime   = 8,
}

public enum AxisItem {
	Y  = 0,
	Y2 = 1,
	X  = 2,
	X2 = 3,
}

public enum AxisPosition {
	Near   = 0,
	Center = 1,
	Far    = 2,
}

[Flags]
public enum AxisStyle {
	HideText                  = 0x00000001,
	Notify                    = 0x00000002,
	Show2Levels               = 0x00000004,
	SingleLine                = 0x00000008,
	BreakZero                 = 0x00000020,
	Hide                      = 0x00000040,
	NotClipped                = 0x00000080,
	Interlaced                = 0x00000100,
	Centered                  = 0x00000200,
	RotateText                = 0x00000400,
	LongTick                  = 0x00000800,
	AutoScale                 = 0x00001000,
	ForceZero                 = 0x00002000,
	ShowEnds                  = 0x00004000,
	NoRoundStep               = 0x00008000,
	IgnoreLabels              = 0x00010000,
	GridFront                 = 0x00020000,
	Inverted                  = 0x00040000,
	DetectArea                = 0x00080000,
	ShowIntermediateLogLabels = 0x00100000,
	AutoMinorStep             = 0x00200000,
	AutoFirstLabel            = 0x00400000,
	AutoCenter                = 0x00800000,
	FixRightAligned           = 0x01000000,
	/// <summary>
	/// The OR of these eight flags is 0x8 | 0x20 | 0x800 | 0x1000 | 0x2000 | 0x200000 | 0x400000 |
	/// 0x800000, which is 0x00E03828.
	/// </summary>
	Default                   = SingleLine | BreakZero | LongTick | AutoScale | ForceZero | AutoMinorStep | AutoFirstLabel | AutoCenter,
}

public enum BorderEffect {
	None     = 0,
	Raised   = 1,
	Light    = 2,
	Dark     = 3,
	Opposite = 4,
	Shadow   = 5,
}
}
