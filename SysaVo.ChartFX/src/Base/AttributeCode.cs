/*
 * Lists series attribute codes as a plain enum whose values run from zero in declared order.
 */
namespace SysaVo.ChartFX.Base
{
	#region IPoint

	#endregion IPoint

	#region IPlot

	#endregion IPlot

	#region ISeries

	/// <summary>
	/// No value is set explicitly, so inserting or reordering members shifts the number of every
	/// member after them.
	/// </summary>
	public enum AttributeCode
	{
		TypeMask,
		CylSides,
		MarkerShape,
		MarkerSize,
		Picture,
		Volume,
		LineWidth,
		LineStyle,
		BorderColor,
		PointLabelAlign,
		PointLabelAngle,
		Scheme,
		BorderEffect,
		Color,
		AlternateColor,
		Link,
		SmoothFlags,
		MarkerStep,
		Stacked,
		YAxis,
		Gallery,
		Pattern,
		Visible,
		Border,
		PointLabels,
		SeparateSlice,
		PointLabelColor,
		PointLabelFont,
		Tag,
		V60_HandlePostbackEvent,
		LineStartCap,
		LineEndCap,
		InternalBorder,
		DelayedMultiMask,
		DelayedLegend
	}
	#endregion ISeries
}
