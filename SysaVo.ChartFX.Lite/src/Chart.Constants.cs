/*
 * Compile-time defaults for legend size, margins, gallery and marker size, plus the mask that
 * selects data-change targets.
 */
namespace SysaVo.ChartFX.Lite
{
using System.Drawing.Design;

partial class Chart {

	internal const int DefaultLegendWidth							= 40;
	internal const int DefaultLegendHeight							= 50;
	internal const int DefaultTopMargin								= 30;
	internal const int DefaultBottomMargin							= 30;
	internal const int DefaultRightMargin							= 30;
	/// <summary>
	/// Keeps the low four bits of a DataChangeFlags value; OpenData and CloseData compare the
	/// result with Values.
	/// </summary>
	internal const int DataFlagMask									= 15;

	internal const Gallery DefaultGallery	= SysaVo.ChartFX.Lite.Gallery.Pie;

	internal const int DefaultMarkerSize							= 11;
}
}
