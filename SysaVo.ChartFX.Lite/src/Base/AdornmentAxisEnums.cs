using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum ACCUMFLAG - Accumulation Behavior
	/// <summary>
	/// Allows fine grained control over the accumulation operators.  By 
	/// default, the ACCUMFLAG.Accumulate flag by itself accumulates values 
	/// by point.  By specifying either ACCUMFLAG.PerSeries or 
	/// ACCUMFLAG.PerValue, the method of accumulation can be individually
	/// specified.  See the various Accumulate methods for an illustration
	/// of the differences.  ACCUMFLAG.ReplacePercentage should only be used 
	/// when using the Accumulate method only to avoid problems with 
	/// dynamic data.  Please see the StackedAccumulate method which 
	/// accumulates per value and correctly deals with dynamic data 
	/// Alternatively, use the StackedPercentages method to perform the
	/// percentage calculation separately.  When using the 
	/// ACCUMFLAG.ReplacePercentage flag, have data between 0 and 100 or
	/// percentages will be bad.
	/// </summary>
	[Flags]
	public enum ACCUMFLAG
	{
		/// <summary>
		/// No accumulate happens.
		/// </summary>
		None,
		/// <summary>
		/// Data is accumulated as a stacked chart.
		/// </summary>
		Accumulate = 1,
		/// <summary>
		/// Data is accumulated along individual series.
		/// </summary>
		PerSeries = 2,
		/// <summary>
		/// Data is accumulated along individual values.
		/// </summary>
		PerValue = 4,
		/// <summary>
		/// Accumulates and replaces existing values with percentages.
		/// Use only when calling Accumulate method.
		/// </summary>
		ReplacePercentage = 8
	}
	#endregion
	#region enum AdornmentFlags - Characteristics of an Adornment
	/// <summary>
	/// Flags for an adornment.
	/// </summary>
	[Flags]
	public enum AdornmentFlags
	{
		/// <summary>
		/// Needs to paint.
		/// </summary>
		Paint = 1,
		/// <summary>
		/// Advanced DIB flags enabled.
		/// </summary>
		AdvancedDIB = 2,
		/// <summary>
		/// A border that occupies the entire frame.
		/// </summary>
		FullBorder = 4,
		/// <summary>
		/// Place the inner border/fill on the client area.
		/// </summary>
		InternalLine = 8,
		/// <summary>
		/// Use double buffering.
		/// </summary>
		DoubleBuffer = 0x10,
		/// <summary>
		/// Paint printable.
		/// </summary>
		Printable = 0x20,
		None = 0
	}
	#endregion
	#region enum AdornmentItem - Adornments for an Adornment Host
	/// <summary>
	/// Possible adornment items
	/// </summary>
	public enum AdornmentItem
	{
		/// <summary>
		/// External border.
		/// </summary>
		Border,
		/// <summary>
		/// Internal border.
		/// </summary>
		InternalBorder,
		/// <summary>
		/// A rectangular border surrounding the internal border.
		/// </summary>
		InternalRectBorder,
		/// <summary>
		/// Background area.
		/// </summary>
		Background
	}
	#endregion
	#region enum AdornmentElement - Adornment Elements for Chart controls.
	/// <summary>
	/// An adornment element that can be drawn by an adornment host.
	/// Presently only the title area appears and this is the only route to
	/// paint the title.
	/// </summary>
	public enum AdornmentElement
	{
		/// <summary>
		/// The main title area of a Chart.
		/// </summary>
		MainTitle = 1
	}
	#endregion
	#region struct AdornmentInfo - Adornment Layout Information
	/// <summary>
	/// Contains information used to layout, size, and paint adornments.
	/// </summary>
	public struct AdornmentInfo
	{
		/// <summary>
		/// The <see cref="T:SysaVo.ChartFX.Lite.Base.IAdornmentHost"/> of an <see cref="T:SysaVo.ChartFX.Lite.Base.IAdornment"/>.
		/// </summary>
		public IAdornmentHost host;
		/// <summary>
		/// The secondary adornment object from the host.  Should only be used by
		/// the primary adornment, as it queries the host for this info, adding
		/// useful information.
		/// </summary>
		public IAdornment adornmentOutside;
		/// <summary>
		/// The primary background adornment of the host.
		/// </summary>
		public IAdornment adornmentBack;
		/// <summary>
		/// General purpose parameter used for different things like drawing
		/// the bricks of an adornment.
		/// </summary>
		public int nParam;
		/// <summary>
		/// The default background color of the host.
		/// </summary>
		public Color clrBack;
		/// <summary>
		/// The color of the external border if available.
		/// </summary>
		public Color clrExternal;
		/// <summary>
		/// The external border rectangle if available.  This can be
		/// different from the area that the adornment is drawn in
		/// if there is a secondary, external adornment.
		/// </summary>
		public Rectangle rBack;
		/// <summary>
		/// Allows no primary border or background adornment.
		/// </summary>
		public bool bNoBack;
		/// <summary>
		/// Prevents drawing the main adornment.
		/// </summary>
		public bool bNoAdornment;
		/// <summary>
		/// An offset used to shift a drawing area within the main adornment.
		/// This was intended for central 3D where the offset should be zero.
		/// </summary>
		public Point ptOffset;
		/// <summary>
		/// The <see cref="T:SysaVo.ChartFX.Lite.ToolBorder"/> for the adornment host.
		/// </summary>
		public ToolBorder toolBorder;
	}
	#endregion
	#region enum AxesStyle - Additional Input styles for the 'SetAxes' method
	/// <summary>
	/// Additional style of axes 
	/// </summary>
	public enum AxesStyle
	{
		/// <summary>
		/// Do not show any axes.
		/// </summary>
		None,
		/// <summary>
		/// Create Cartesian Frame with perspective.
		/// </summary>
		Frame3D,
		/// <summary>
		/// Create a pair of axes (x and y) centered at 0,0.
		/// </summary>
		Math,
		/// <summary>
		/// Create Cartesian plane without perspective (in 2D).
		/// </summary>
		FlatFrame
	}
	#endregion
	#region enum AxisItem - Axis Objects of an Axes Collection
	/// <summary>
	/// Axis item
	/// </summary>
	public enum AxisItem
	{
		/// <summary>
		/// The primary Y-axis.
		/// </summary>
		Y,
		/// <summary>
		/// The secondary Y-axis.
		/// </summary>
		Y2,
		/// <summary>
		/// The primary X-axis.
		/// </summary>
		X,
		/// <summary>
		/// THe secondary X-axis.
		/// </summary>
		X2
	}
	#endregion
	#region enum AxisPosition - Axis Directions
	/// <summary>
	/// Possible locations for an axes object.
	/// </summary>
	public enum AxisPosition
	{
		/// <summary>
		/// Axis is near the origin.
		/// </summary>
		Near,
		/// <summary>
		/// Axis is centered within the chart.
		/// </summary>
		Center,
		/// <summary>
		/// Axis is far from the origin.
		/// </summary>
		Far
	}
	#endregion
	#region enum AxisStyle - Axis Behavior
	/// <summary>
	/// Fine grained control over axis behavior.
	/// </summary>
	[Flags]
	public enum AxisStyle
	{
		/// <summary>
		/// Eliminates the tick marks adjacent to the axis labels.
		/// </summary>
		HideText = 0x1,
		/// <summary>
		/// Used internally to tell an <see cref="T:SysaVo.ChartFX.Lite.ILabel"/> when an axis
		/// is being used for text only.
		/// </summary>
		Notify = 0x2,
		/// <summary>
		/// Allows two levels of text labels on an axis.
		/// </summary>
		Show2Levels = 0x4,
		/// <summary>
		/// Forces axis labels to be drawn on a single line.
		/// </summary>
		SingleLine = 0x8,
		/// <summary>
		/// Not used.
		/// </summary>
		BreakZero = 0x20,
		/// <summary>
		/// Eliminates the axis from the visible area.
		/// </summary>
		Hide = 0x40,
		/// <summary>
		/// Not used.  May be removed in a future release.
		/// </summary>
		NotClipped = 0x80,
		/// <summary>
		/// Alternates axis colors making it easier to see the partitions.
		/// </summary>
		Interlaced = 0x100,
		/// <summary>
		/// Keeps the axis label centered on the axis, as opposed to placing it at the end of
		/// interval.
		/// </summary>
		Centered = 0x200,
		/// <summary>
		/// Alternates axis label direction.
		/// </summary>
		RotateText = 0x400,
		/// <summary>
		/// All tick marks are extended beyond the interior gridlines.
		/// </summary>
		LongTick = 0x800,
		/// <summary>
		/// Automatically scales the axis per available data.  The axis still
		/// honors the minimum and maximum user settings.
		/// </summary>
		AutoScale = 0x1000,
		/// <summary>
		/// Not used.  This option is deprecated in favor of having the
		/// Data Provider handle all values.
		/// </summary>
		ForceZero = 0x2000,
		/// <summary>
		/// Not used.  May be implemented in a future release.
		/// </summary>
		ShowEnds = 0x4000,
		/// <summary>
		/// Eliminates the rounding the major step internally, forcing the
		/// plot to use the exact step size requested.
		/// </summary>
		NoRoundStep = 0x8000,
		/// <summary>
		/// Ignores any labels specified for the axis and lets the Data Provider
		/// specify the labels or uses the values.
		/// </summary>
		IgnoreLabels = 0x10000,
		/// <summary>
		/// Places grid-lines on top of the chart data as opposed to under.
		/// </summary>
		GridFront = 0x20000,
		/// <summary>
		/// Labels are inverted so the greatest value is on the left.
		/// </summary>
		Inverted = 0x40000,
		/// <summary>
		/// If the region is for the XAxis, then the region's
		/// ID is actually its data point index.  This is
		/// good for aiding in region design.
		/// </summary>
		DetectArea = 0x80000,
		/// <summary>
		/// Whether to display the log10 axis in real values
		/// rather than powers of 10.
		/// </summary>
		ShowIntermediateLogLabels = 0x100000,
		/// <summary>
		/// The default axis flags.
		/// </summary>
		Default = ForceZero | AutoScale | LongTick | BreakZero | SingleLine
	}
	#endregion
	#region enum attributes keys
	/// <summary>
	/// A key enum used for getting attribute values.
	/// </summary>
	public enum AttributeCode
	{
		/// <summary>
		/// TypeMask is fixed at 0 and every later key counts up by one, ending at DelayedLegend =
		/// 33. Any reorder or insert changes the keys.
		/// </summary>
		TypeMask = 0, CylSides, MarkerShape, MarkerSize, 
		Picture, Volume, LineWidth, LineStyle,
		BorderColor, PointLabelAlign, PointLabelAngle,
		Scheme, BorderEffect, Color, AlternateColor, URL,
		SmoothFlags, MarkerStep, Stacked, YAxis,
		Gallery, Pattern, Visible, Border, PointLabels,
		SeparateSlice, PointLabelColor, PointLabelFont,
		Tag, HandlePostbackEvent, LineStartCap, LineEndCap,
		DelayedMultiMask, DelayedLegend
	}
	#endregion
}
