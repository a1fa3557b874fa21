/*
 * Declares gallery property flags, each a single bit from 0x1 to 0x20000000, so all of a gallery
 * type's traits fit in one int.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum GalleryProp
	{
		OneSeries = 0x00001,
		NeedPen = 0x00002,
		Connected = 0x00004,
		MustCluster = 0x00008,
		Stacked = 0x00010,
		Horz = 0x00020,
		Marker = 0x00040,
		SideBySide = 0x00080,
		NoDetect = 0x00100,
		XY = 0x00200,
		Centered = 0x000400,
		Cylinder = 0x000800,
		Axis = 0x001000,
		No3D = 0x002000,
		No3DView = 0x004000,
		DynamicSeries = 0x008000,
		NoMulti = 0x010000,
		Percentage = 0x020000,
		UseIniValues = 0x040000,
		InfoString = 0x080000,
		NoClip = 0x0100000,
		AcumScale = 0x0200000,
		NoScale = 0x0400000,
		NoCluster = 0x0800000,
		ClipStraight = 0x1000000,
		Zoom = 0x2000000,
		ForcePointLabel = 0x4000000,

		AcumSeries = 0x8000000,
		AlwaysHorz = 0x10000000,

		/// <summary>
		/// The highest bit, 0x20000000, stays below the sign bit, so ORing every one of the 30
		/// members still gives a positive int.
		/// </summary>
		NoTransparency = 0x20000000
	}
}
