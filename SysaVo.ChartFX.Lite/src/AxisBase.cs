/*
 * Holds the scale, tick, grid, label and title state of a chart axis and turns it into layout
 * sizes and pixel positions. The scale starts empty, with the minimum at double.MaxValue and the
 * maximum at double.MinValue. IncludeValue widens the scale while AutoScale is set, RoundAutoScale
 * snaps it to round bounds, and UpdateStepValue picks a label step from the measured label size.
 * LayoutTicks then derives the scroll range in scale units, and SetPixelFactor turns that range
 * into pixels per unit for ValueToPixel and PixelToValue. Serialize and the public properties read
 * and write the same fields, and many setters ask Host for a redraw, so SetDisplayInfo must run
 * before they are used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SysaVo.ChartFX.Lite
{
  [ System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)) ]
  public abstract partial class AxisBase : System.MarshalByRefObject, Base.IAxis, Base.IRequiresDisplayInfo, IDisposable, Base.IPersistable, Base.IUIObjPaint
	{
		internal int ExtraFlags;
		internal bool IsYAxis;
		internal int AxisIndex;
		internal Base.AxisStyle StyleFlags;
		/// <summary>
		/// User or auto-scaled bounds in value units. double.MaxValue for the minimum and
		/// double.MinValue for the maximum mean no value has been seen yet. The pair is stored
		/// swapped when the axis is inverted.
		/// </summary>
		internal double UserMin;
		internal double UserMax;
		/// <summary>
		/// Working bounds in value units, copied from UserMin and UserMax whenever those are set,
		/// loaded or rounded.
		/// </summary>
		internal double ScaleMin;
		internal double ScaleMax;
		/// <summary>
		/// A negative step is one computed by UpdateStepValue and may be recomputed; a positive
		/// step is user set and is left alone.
		/// </summary>
		internal double StepValue;
		internal double MinorStepValue;
		/// <summary>
		/// Starts at 40 for non-Y axes; ComputeTickCounts overwrites it when the scroll range is in
		/// use.
		/// </summary>
		internal double PixelsPerUnit;
		/// <summary>
		/// Minor-step counts that ApplyScaleRange uses to trim the scroll range: LeadingTicks from
		/// the minimum side and the rest of TotalTicks from the maximum side.
		/// </summary>
		internal int TotalTicks;
		internal int LeadingTicks;
		/// <summary>
		/// Zero means a linear scale; any other value is the logarithm base used by ValueToScale
		/// and ScaleToValue.
		/// </summary>
		internal double LogBase;
		/// <summary>
		/// Values are divided by this before being formatted as text, and UpdateStepValue uses it
		/// as the unit size that caps the label count.
		/// </summary>
		internal double ScaleUnit;
		/// <summary>
		/// When not 1.0, UpdateStepValue snaps the step to a multiple or a whole-number fraction of
		/// this value.
		/// </summary>
		internal double LabelValue;
		internal short LabelAngle;
		internal Line GridLine;
		internal Line MinorGridLine;
		internal Base.TickMark MajorTickMark;
		internal Base.TickMark MinorTickMark;
		internal bool ShowGridlines;
		internal bool ShowMinorGridlines;
		internal int FirstLabelIndex;
		internal Color TextColorValue;
		internal Line AxisLine;
		internal Base.AxisPosition PositionValue;
		internal int Separation;
		internal Color AlternateColor;
		internal bool UseSecondaryScale;
		internal bool UseScrollRange;
		internal Base.SetPropFlag SetPropFlags;
		/// <summary>
		/// Visible range in scale units, meaning after the logarithm when LogBase is set; pixel
		/// offsets are measured from ScrollMin.
		/// </summary>
		internal double ScrollMin;
		internal double ScrollMax;
		internal double PrevUserMin;
		internal double PrevUserMax;
		/// <summary>
		/// Pixels per scale unit, set by SetPixelFactor from the axis length.
		/// </summary>
		internal double PixelFactor;
		internal SysaVo.ChartFX.Lite.Title AxisTitle;
		/// <summary>
		/// Set by SetDisplayInfo. Many members use it without a null check, so they need that call
		/// to have run first.
		/// </summary>
		internal ChartDisplayInfo Host;
		internal LabelList Labels;
		internal ValueFormat LabelFormatter;
		internal ValueFormat DataFormatter;
		internal UIObjectFactory Annotations;
		internal UIObjectFactory Overlays;
		internal int SelectedIndex;
		internal bool IsDirty;
		internal Rectangle PaintBounds;

		/// <summary>
		/// Creates an axis that carries Y data.
		/// </summary>
		protected AxisBase() 
      : this(true)
		{
		}

		/// <summary>
		/// Sets up an empty scale: minimums at double.MaxValue and maximums at double.MinValue, so
		/// the first IncludeValue call replaces both. Non-Y axes also get 40 pixels per unit and
		/// zero label decimals.
		/// </summary>
		internal AxisBase(bool bYData)
		{
			IsYAxis = bYData;
			LabelFormatter = new ValueFormat(this);
			DataFormatter = null;
			if (!IsYAxis)
			{
				PixelsPerUnit = 40;
				LabelFormatter.Decimals = 0;
			}
			ScaleUnit = LabelValue = 1.0;
			StyleFlags = Base.AxisStyle.Default;
			ScaleMin = UserMin = double.MaxValue;
			ScaleMax = UserMax = double.MinValue;
			MajorTickMark = Base.TickMark.Outside;
			MinorTickMark = Base.TickMark.Inside;
			PixelFactor = 1.0f;
			PositionValue = Base.AxisPosition.Near;
			SelectedIndex = -1;
			ExtraFlags = 0;
			Annotations = null;
			IsDirty = false;
			LogBase = 0;
			LabelAngle = 0;
			ShowMinorGridlines = false;
			FirstLabelIndex = 0;
			Separation = 0;
			AlternateColor = Color.Empty;
			AxisLine = null;
			MinorGridLine = null;
		}


		/// <summary>
		/// Reads or writes the axis through persist. Each group of settings is gated by a bit in
		/// the file mask. The same sequence of calls serves both saving and loading, and each call
		/// passes the current field together with its default.
		/// </summary>
		void Base.IPersistable.Serialize(bool saving, Base.IPersistBase persist)
		{
			// Kept so that a load without the Scale group can restore the Hide bit below.
			Base.AxisStyle previousStyle = StyleFlags;
			StyleFlags = (Base.AxisStyle)persist.Serialize("Style", (Enum)StyleFlags, (Enum)Base.AxisStyle.Default);
			Base.FileMask mask = (Base.FileMask)persist.FileMask;
			// User-level persistence also writes the AutoScale, Notify, Visible and ForceZero bits
			// as separately named flags, then folds them back into StyleFlags.
			if ((persist.Flags & Base.PersFlags.User) != 0)
			{
				uint styleBits = (uint)StyleFlags;
				styleBits = RenderUtils.SerializeFlag(persist, "AutoScale", styleBits, (uint)Base.AxisStyle.AutoScale, true, true);
				styleBits = RenderUtils.SerializeFlag(persist, "Notify", styleBits, 2u, false, true);
				styleBits = RenderUtils.SerializeFlag(persist, "Visible", styleBits, (uint)Base.AxisStyle.Hide, true, false);
				styleBits = RenderUtils.SerializeFlag(persist, "ForceZero", styleBits, 8192u, true, true);
				StyleFlags = (Base.AxisStyle)styleBits;
			}
			if ((mask & Base.FileMask.General) != 0)
			{
				LabelFormatter = (ValueFormat)persist.Serialize("LabelsFormat", (object)LabelFormatter, "ValueFormat", Base.ObjFlags.None);
				DataFormatter = (ValueFormat)persist.Serialize("DataFormat", (object)DataFormatter, "ValueFormat", Base.ObjFlags.None);
				// After a load, each formatter's owner is set to this axis.
				if (!saving)
				{
					if (LabelFormatter != null)
						LabelFormatter.owningAxis = this;
					if (DataFormatter != null)
						DataFormatter.owningAxis = this;
				}
				persist.Serialize("LogBase", ref LogBase, 0.0);
				persist.Serialize("LabelAngle", ref LabelAngle, (short)0);
				GridLine = (Line)persist.Serialize("Grid", GridLine, "Line", Base.ObjFlags.None);
				MinorGridLine = (Line)persist.Serialize("MinorGrid", MinorGridLine, "Line", Base.ObjFlags.None);
				MajorTickMark = (Base.TickMark)persist.Serialize("TickMark", (Enum)MajorTickMark, (Enum)Base.TickMark.Outside);
				MinorTickMark = (Base.TickMark)persist.Serialize("MinorTickMark", (Enum)MinorTickMark, (Enum)Base.TickMark.Inside);
				persist.Serialize("Gridlines", ref ShowGridlines, false);
				persist.Serialize("MinorGridlines", ref ShowMinorGridlines, false);
				persist.Serialize("FirstLabel", ref FirstLabelIndex, 0);
				AxisLine = (Line)persist.Serialize("Line", AxisLine, "Line", Base.ObjFlags.None);
				PositionValue = (Base.AxisPosition)persist.Serialize("Position", (Enum)PositionValue, (Enum)Base.AxisPosition.Near);
				persist.Serialize("Separation", ref Separation, 0);
				// Older file versions neither read nor write AlternateColor, so it keeps its
				// current value.
				if (persist.FileVersion >= 15)
				{
					persist.Serialize("AlternateColor", ref AlternateColor, Color.Empty);
				}
			}
			if ((mask & Base.FileMask.Labels) != 0)
			{
				Labels = (LabelList)persist.Serialize("LabelList", (object)Labels, "LabelList", Base.ObjFlags.Collection);
				// Labels on a secondary axis are indexed by data index.
				if (!saving && Labels != null)
					Labels.UseDataIndices = IsSecondaryAxis();
			}
			if ((mask & Base.FileMask.Fonts) != 0)
			{
				persist.Serialize("TextColor", ref TextColorValue, Color.Empty);
			}
			// IsYAxis defaults to true unless the secondary scale is in use; in that case its
			// current value is the default.
			bool defaultYAxis = UseSecondaryScale ? IsYAxis : true;
			persist.Serialize("YAxis", ref IsYAxis, defaultYAxis);
			if ((mask & Base.FileMask.Scale) != 0)
			{
				// When saving an auto-scaled axis, the current bounds are passed as their own
				// defaults. In every other case the empty-scale sentinels are the defaults.
				if (saving && ((StyleFlags & Base.AxisStyle.AutoScale) != 0))
				{
					persist.Serialize("Min", ref UserMin, UserMin);
					persist.Serialize("Max", ref UserMax, UserMax);
				}
				else
				{
					persist.Serialize("Min", ref UserMin, double.MaxValue);
					persist.Serialize("Max", ref UserMax, double.MinValue);
				}
				persist.Serialize("ScrollMin", ref ScrollMin, ScrollMin);
				persist.Serialize("ScrollMax", ref ScrollMax, ScrollMax);
				// Loaded bounds become the working scale at once.
				if (!saving)
				{
					ScaleMin = UserMin;
					ScaleMax = UserMax;
				}
				// A positive, user-set step passes 0 as its default, while a negative, computed
				// step passes itself.
				persist.Serialize("Step", ref this.StepValue, (StepValue >= 0) ? 0 : StepValue);
				persist.Serialize("MinorStep", ref this.MinorStepValue, (MinorStepValue >= 0) ? 0 : MinorStepValue);
				persist.Serialize("ScaleUnit", ref ScaleUnit, 1.0);
				persist.Serialize("LabelValue", ref LabelValue, 1.0);
				double defaultPixPerUnit = IsYAxis ? 0 : 40;
				persist.Serialize("PixPerUnit", ref PixelsPerUnit, defaultPixPerUnit);
			}
			else
			{
				// Without scale data, a load keeps the Hide bit from before the call, whatever the
				// Style entry held.
				if (!saving)
				{
					StyleFlags &= ~Base.AxisStyle.Hide;
					StyleFlags |= previousStyle & Base.AxisStyle.Hide;
				}
			}
			if ((mask & Base.FileMask.Titles) != 0)
			{
				AxisTitle = (SysaVo.ChartFX.Lite.Title)persist.Serialize("Title", (object)AxisTitle, "Title", Base.ObjFlags.None);
			}
		}

		/// <summary>
		/// Clears labels and annotations through ClearLabels, which also requests a redraw when
		/// Host is set, and then drops both grid lines.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			ClearLabels();
			GridLine = null;
			MinorGridLine = null;
		}


		/// <summary>
		/// Attaches the host to this axis and to each owned child object, and gives the axis line
		/// and both grid lines the axes-and-gridlines element color. It then recomputes which
		/// margin this axis affects, without notifying the axis collection.
		/// </summary>
		void Base.IRequiresDisplayInfo.SetDisplayInfo(Base.IDisplayInfo displayInfo)
		{
			Host = (ChartDisplayInfo)displayInfo;
			RenderUtils.SetDisplayInfoRecursive(Labels, Host);
			RenderUtils.SetDisplayInfoRecursive(Annotations, Host);
			RenderUtils.SetDisplayInfoRecursive(AxisTitle, Host);
			RenderUtils.SetDisplayInfoRecursive(GridLine, Host);
			RenderUtils.SetDisplayInfoRecursive(MinorGridLine, Host);
			RenderUtils.SetDisplayInfoRecursive(AxisLine, Host);
			if (GridLine != null)
			{
				GridLine.ElementColor = Base.ElementColor.AxesAndGridlines;
			}
			if (MinorGridLine != null)
			{
				MinorGridLine.ElementColor = Base.ElementColor.AxesAndGridlines;
			}
			if (AxisLine != null)
			{
				AxisLine.ElementColor = Base.ElementColor.AxesAndGridlines;
			}
			UpdateSetPropFlags(false);
		}


		void Base.IUIObjPaint.GetPaintLocation(out object owner, out Rectangle bounds)
		{
			owner = Host.Owner.ClientPanelControl;
			bounds = PaintBounds;
		}

		/// <summary>
		/// Creates the grid line on first read, so the returned info always comes from an existing
		/// line.
		/// </summary>
		Base.LineInfo Base.IAxis.GridInfo
		{
			get
			{
				if (GridLine == null)
				{
					GridLine = CreateGridLine();
				}
				return GetLineInfo(GridLine);
			}
		}

		double Base.IAxis.StepBase
		{
			get
			{
				return (StepValue);
			}

			set
			{
				StepValue = value;
			}
		}

		double Base.IAxis.MinorStep
		{
			get
			{
				return (MinorStepValue);
			}

			set
			{
				MinorStepValue = value;
			}
		}

		int Base.IAxis.AxisPos
		{
			get
			{
				return (AxisIndex);
			}
		}

		int Base.IAxis.FirstLabel
		{
			get
			{
				return (FirstLabelIndex);
			}
		}

		Base.AxisStyle Base.IAxis.Style
		{
			get
			{
				return (StyleFlags);
			}
		}

		double Base.IAxis.Factor
		{
			get
			{
				return (PixelFactor);
			}
		}

		bool Base.IAxis.YAxis
		{
			get
			{
				return (IsYAxis);
			}

			set
			{
				IsYAxis = value;
			}
		}

		Base.AxisPosition Base.IAxis.Position
		{
			get
			{
				return (PositionValue);
			}

			// Changing sides changes the margin this axis affects, so the flags are recomputed and
			// the axis collection is told.
			set
			{
				PositionValue = value;
				UpdateSetPropFlags(true);
			}
		}

		internal Line CreateGridLine()
		{
			return new Line(Host, Base.ElementColor.AxesAndGridlines);
		}

		/// <summary>
		/// Copies the line's info and replaces its color with the line's Color property.
		/// </summary>
		internal Base.LineInfo GetLineInfo(Line line)
		{
			Base.LineInfo info = line.LineInfo;
			info.Color = line.Color;
			return info;
		}

		void Base.IAxis.ApplyLabelStyle(Base.ChartElement element, int size)
		{
			UpdateStepValue(element, size);
		}

		/// <summary>
		/// Computes an automatic label step for an axis that is size pixels long and stores it
		/// negated in StepValue. A positive StepValue, a hidden axis or an empty scale skips the
		/// computation. Example with 0 decimals and ScaleUnit 1: range 0..97 with 10 labels fitting
		/// gives a raw step of 9.7. The exponent is 1, so ceiling(0.97)*10 gives 10. The overshoot
		/// of 0.3 is within a tenth of the range, so StepValue becomes -10.
		/// </summary>
		internal void UpdateStepValue(Base.ChartElement element, int size)
		{
			if ((StyleFlags & Base.AxisStyle.Hide) == 0 && !(StepValue > 0) && ScaleMin != double.MaxValue)
			{
				// On a log axis, or when no length is given, the step is the whole scroll range.
				if (LogBase != 0 || size < 0)
				{
					StepValue = -Math.Abs(ScrollMax - ScrollMin);
				}
				else
				{
					int labelCount;
					int decimals = LabelFormatter.decimalPlaces;
					double range;
					// Used to round steps to the label's precision; 2 decimals give 100.
					double decimalFactor = Math.Pow(10, decimals);

					range = UseScrollRange ? Math.Abs(ScrollMax - ScrollMin) : Math.Abs(ScaleMax - ScaleMin);
					double step, roundedStep;
					bool horizontal;
					Size labelSize;
					double maxSteps;
					bool roundStep;
					int labelTotal;
					MeasureLabels(element.graphicsContext, false, out labelSize, out labelTotal);
					horizontal = IsHorizontal();
					// With two-level labels the length is doubled, except on a horizontal axis
					// once the element is ready.
					if ((StyleFlags & Base.AxisStyle.Show2Levels) != 0)
					{
						if (!element.isReady || !horizontal)
							size *= 2;
					}

					int verticalCount, horizontalCount;
					// Once the element is ready, both ends of the length are projected through the
					// 3D renderer, and the count is how many label sizes fit into the projected
					// span. For rotated text on a horizontal axis, only the horizontal span
					// counts.
					if (element.isReady)
					{
						Base.Point3D origin = new Base.Point3D();
						origin.x = origin.y = origin.z = 0;
						Point start = element.renderer3D.Proyect(ref origin);
						if (horizontal)
							origin.x = size;
						else
							origin.y = size;
						Point end = element.renderer3D.Proyect(ref origin);
						horizontalCount = Math.Abs(end.X - start.X) / labelSize.Width;
						if (!horizontal || (StyleFlags & Base.AxisStyle.RotateText) == 0)
						{
							verticalCount = Math.Abs(end.Y - start.Y) / labelSize.Height;
							labelCount = Math.Max(verticalCount, horizontalCount);
						}
						else
							labelCount = horizontalCount;
					}
					else
					{
						// Before the element is ready, the count is the raw length divided by the
						// label width or height.
						labelCount = size / (horizontal ? labelSize.Width : labelSize.Height);
					}
					maxSteps = labelCount;
					roundStep = (StyleFlags & Base.AxisStyle.NoRoundStep) == 0;
					// Rounded steps cap the label count at the number of whole units in the range
					// at label precision. For example, a range of 3 with 0 decimals allows at most
					// 3 labels.
					if (roundStep)
					{
						maxSteps = RenderUtils.FloorWithTolerance(range * decimalFactor / ScaleUnit);
						labelCount = (int)Math.Min(labelCount, maxSteps);
					}

					// Math.Max keeps a zero label count from dividing by zero.
					step = Math.Abs(range / Math.Max(labelCount, 1));
					int exponent;
					double magnitude;

					// A zero step, or the NoRoundStep style, stores the raw division unchanged.
					if (step == 0.0 || !roundStep)
					{
						StepValue = -step;
					}
					else
					{
						exponent = (int)RenderUtils.FloorWithTolerance(Math.Log10(range));
						magnitude = Math.Pow(10, exponent);
						roundedStep = RenderUtils.CeilingWithTolerance(step / magnitude) * magnitude;
						// If rounding up at the range's power of ten overshoots the raw step by
						// more than a tenth of the range, rounding is redone one power lower. When
						// that power is finer than the label decimals, rounding is done at those
						// decimals instead. Example: range 100 with 3 labels gives 33.3, which
						// rounds to 100. The overshoot of 66.7 exceeds 10, so rounding at 10 gives
						// 40.
						if (roundedStep - step > 0.1 * range)
						{
							magnitude = Math.Pow(10, exponent - 1);
							if (magnitude > Math.Pow(10.0, -decimals))
								roundedStep = RenderUtils.CeilingWithTolerance(step / magnitude) * magnitude;
							else
								roundedStep = RenderUtils.CeilingWithTolerance(step * decimalFactor) / decimalFactor;
						}
						step = roundedStep;
						// A LabelValue other than 1 makes the step a whole multiple of it when
						// larger, or LabelValue divided by a whole number when smaller. For
						// example, LabelValue 5 and step 2 give 5/3, about 1.67.
						if (LabelValue != 1.0)
						{
							if (step > LabelValue)
							{
								step = RenderUtils.CeilingWithTolerance(step / LabelValue) * LabelValue;
							}
							else
							{
								step = LabelValue / RenderUtils.CeilingWithTolerance(LabelValue / step);
							}
						}
						else if ((labelCount == 0) || (maxSteps != labelCount))
						{
							// Otherwise the step is rounded up to the label decimals whenever the
							// count is zero or differs from maxSteps.
							step = RenderUtils.CeilingWithTolerance(step * decimalFactor) / decimalFactor;
						}
						// Stored negative to mark the step as computed.
						StepValue = -step;
					}
				}
			}
			// A zero or computed minor step follows the major step's size.
			if (MinorStepValue <= 0)
			{
				MinorStepValue = -Math.Abs(StepValue);
			}
		}

		/// <summary>
		/// Swaps each min/max pair; IncludeValue uses this to put an inverted axis's bounds into
		/// reversed order.
		/// </summary>
		internal void SwapScaleBounds()
		{
			RenderUtils.SwapDoubles(ref UserMin, ref UserMax);
			RenderUtils.SwapDoubles(ref ScaleMin, ref ScaleMax);
			RenderUtils.SwapDoubles(ref PrevUserMin, ref PrevUserMax);
		}

		void Base.IAxis.SetZoomFactor(double value)
		{
			IncludeValue(value);
		}

		/// <summary>
		/// Widens an auto-scaled axis to contain value, and sets RESCALE on Host whenever a bound
		/// moves. Hidden values, and axes without AutoScale, are ignored. With the empty sentinels,
		/// the first value becomes both bounds: value 5 sets UserMin and UserMax to 5.
		/// </summary>
		internal void IncludeValue(double value)
		{
			if ((StyleFlags & Base.AxisStyle.AutoScale) == 0 || ChartDataStore.IsHiddenValue(value))
				return;
			if ((StyleFlags & Base.AxisStyle.Inverted) == 0)
			{
				if (value < UserMin)
				{
					ScaleMin = UserMin = value;
					PrevUserMin = value;
					Host.ScaleMode |= Base.ScaleFlag.RESCALE;
				}
				if (value > UserMax)
				{
					ScaleMax = UserMax = value;
					PrevUserMax = value;
					Host.ScaleMode |= Base.ScaleFlag.RESCALE;
				}
			}
			else
			{
				// An inverted axis keeps the larger value in UserMin. The pair is swapped first if
				// it is in normal order or still empty, so the tests below compare against the
				// reversed pair.
				if (UserMin < UserMax || UserMin == double.MaxValue)
					SwapScaleBounds();
				if (value < UserMax)
				{
					ScaleMax = UserMax = value;
					PrevUserMax = value;
					Host.ScaleMode |= Base.ScaleFlag.RESCALE;
				}
				if (value > UserMin)
				{
					ScaleMin = UserMin = value;
					PrevUserMin = value;
					Host.ScaleMode |= Base.ScaleFlag.RESCALE;
				}
			}
		}

		/// <summary>
		/// Returns the data formatter only when it is requested and set; otherwise returns the
		/// label formatter.
		/// </summary>
		internal ValueFormat SelectValueFormat(bool useDataFormat)
		{
			if (useDataFormat && DataFormatter != null)
				return DataFormatter;
			else
				return LabelFormatter;
		}

		Base.IValueFormat Base.IAxis.GetValueFormat(bool useDataFormat)
		{
			return SelectValueFormat(useDataFormat);
		}

		Base.ILabelList Base.IAxis.GetLabels(out int count)
		{
			return GetLabelList(out count);
		}

		void Base.IAxis.GetScaleRange(out double min, out double max, bool toValues)
		{
			GetScaleRange2(out min, out max, toValues);
		}

		/// <summary>
		/// Returns the scroll range in scale units. With toValues set, it converts the range back
		/// to values, putting the smaller scale end first.
		/// </summary>
		internal void GetScaleRange2(out double min, out double max, bool toValues)
		{
			if (!toValues)
			{
				min = ScrollMin;
				max = ScrollMax;
			}
			else
			{
				if (ScrollMin < ScrollMax)
				{
					min = ScaleToValue(ScrollMin);
					max = ScaleToValue(ScrollMax);
				}
				else
				{
					min = ScaleToValue(ScrollMax);
					max = ScaleToValue(ScrollMin);
				}
			}
		}

		Font Base.IAxis.MyFont
		{
			get
			{
				return AxisFont;
			}
		}

		/// <summary>
		/// The axis has no font of its own and uses the chart's font.
		/// </summary>
		internal System.Drawing.Font AxisFont
		{
			get
			{
				return Host.Owner.ChartFont;
			}
		}

		string Base.IAxis.FormatLabel(string label)
		{
			return GetAxisLabelX(label);
		}

		string Base.IAxis.ExtractLabelPart(string label, int series, int point)
		{
			return GetPointLabelX(label, series, point);
		}

		/// <summary>
		/// Implemented by derived axes; FormatLabel and ExtractLabelPart pass straight through to
		/// these two.
		/// </summary>
		protected abstract string GetAxisLabelX(string label);
		protected abstract string GetPointLabelX(string label, int series, int point);



		void Base.IAxis.DrawPointLabel(Base.ChartElement element, double value, ref System.Drawing.Point point, ref Base.TextPainter painter)
		{
			PaintPointLabel(element, value, ref point, ref painter);
		}

		/// <summary>
		/// Takes the text from the host's info string when the owner has a resource name; otherwise
		/// it formats value divided by ScaleUnit with the data format. GetPointLabelX then adjusts
		/// the text, and nothing is drawn if it returns null.
		/// </summary>
		internal void PaintPointLabel(Base.ChartElement element, double value, ref System.Drawing.Point point, ref Base.TextPainter painter)
		{
			string text;
			if (Host.Owner.ResourceName != null)
				text = Host.GetInfoString(element, Host.Owner.ResourceName, HitType.Point, element.leftMargin, element.rightMargin, 0, null);
			else
				text = SelectValueFormat(true).FormatNumber(value / ScaleUnit);
			text = GetPointLabelX(text, element.leftMargin, element.rightMargin);
			if (text != null)
			{
				// The graphics context's current object is cleared for the text draw and restored
				// afterwards, so later drawing sees the previous object.
				object obj = element.graphicsContext.CurrentObject;
				element.graphicsContext.CurrentObject = null;
				painter.DrawTextAt(element.graphicsContext, element.labelFont, text, point);
				element.graphicsContext.CurrentObject = obj;
			}
		}

		/// <summary>
		/// Offset from ScrollMin in pixels; adding 0.5 before the int cast rounds non-negative
		/// offsets to the nearest pixel.
		/// </summary>
		private int ValueToOffset(double value)
		{
			return (int)((ValueToScale(value) - ScrollMin) * PixelFactor + 0.5);
		}

		/// <summary>
		/// Converts a value to a pixel coordinate. It takes the value's offset from ScrollMin in
		/// scale units times PixelFactor, clamped to about plus or minus 2^30 so the int cast stays
		/// in range, then scales and shifts it by Host values chosen by axis direction. Example:
		/// ScrollMin 0, PixelFactor 2 and value 10 give an offset of 20.
		/// </summary>
		public int ValueToPixel(double value)
		{
			double offset = (ValueToScale(value) - ScrollMin) * PixelFactor + 0.5;
			if (offset > 1073741823.0)
			{
				offset = 1073741823.0;
			}
			else if (offset < -1073741824.0)
			{
				offset = -1073741824.0;
			}
			if (IsYAxis)
			{
				return Host.LabelCount + Host.LabelSpacing * (int)offset;
			}
			else
			{
				return Host.MajorStep + Host.LabelSize * (int)offset;
			}
		}

		/// <summary>
		/// Reverses ValueToPixel: removes the same Host shift, divides by PixelFactor times the
		/// same Host multiplier, adds ScrollMin and maps the result back through ScaleToValue.
		/// </summary>
		public double PixelToValue(int xyPixel)
		{
			double scaleValue;
			if (IsYAxis)
			{
				scaleValue = (xyPixel - Host.LabelCount) / (PixelFactor * Host.LabelSpacing) + ScrollMin;
			}
			else
			{
				scaleValue = (xyPixel - Host.MajorStep) / (PixelFactor * Host.LabelSize) + ScrollMin;
			}
			return ScaleToValue(scaleValue);
		}


		/// <summary>
		/// Reenables axis autoscaling.
		/// </summary>
		public void ResetScale()
		{
			// Returns the bounds to the empty sentinels and zeroes both steps so they are
			// recomputed.
			ScaleMax = UserMax = double.MinValue;
			ScaleMin = UserMin = double.MaxValue;
			StepValue = MinorStepValue = 0.0;
			StyleFlags |= Base.AxisStyle.AutoScale;
		}

		/// <summary>
		/// Picks the margin flag this axis affects: top or bottom for a horizontal axis, right or
		/// left for a vertical one, according to the side its labels sit on. With notify set, the
		/// axis collection also refreshes its scale flags.
		/// </summary>
		internal void UpdateSetPropFlags(bool notify)
		{
			bool horizontal = IsHorizontal();
			bool farSide = IsLabelOnFarSide();
			if (farSide)
			{
				SetPropFlags = horizontal ? Base.SetPropFlag.TopMargin : Base.SetPropFlag.RightMargin;
			}
			else
			{
				SetPropFlags = horizontal ? Base.SetPropFlag.BottomMargin : Base.SetPropFlag.LeftMargin;
			}
			if (notify)
				Host.Owner.Axes.UpdateScaleFlags();
		}

		internal void NotifyChanged(bool notify)
		{
			if (notify && Host != null)
				Host.RequestUpdate(SetPropFlags | Base.SetPropFlag.Invalidate | Base.SetPropFlag.Editor);
		}

		/// <summary>
		/// Snaps auto-scaled bounds outward to round numbers. Reversed bounds are swapped for the
		/// work and swapped back afterwards. ForceZero pins a non-negative minimum to 0 and leaves
		/// it unrounded.
		/// </summary>
		internal void RoundAutoScale()
		{
			if ((StyleFlags & Base.AxisStyle.AutoScale) == 0)
				return;
			double range, magnitude;
			int exponent;
			bool swapped = UserMin > UserMax;
			if (swapped)
				RenderUtils.SwapDoubles(ref UserMin, ref UserMax);
			bool forceZero = (StyleFlags & Base.AxisStyle.ForceZero) != 0 && UserMin >= 0;
			if (forceZero)
				UserMin = 0;
			// Log scale: the bounds move to whole powers of LogBase. With base 10, 3..450 becomes
			// 1..1000.
			if (LogBase != 0) // log
			{
				if (!forceZero)
				{
					UserMin = Math.Pow(LogBase, RenderUtils.FloorWithTolerance(ValueToScale(UserMin))); // ValueToScale is the LogBase logarithm of UserMin
				}
				UserMax = Math.Pow(LogBase, RenderUtils.CeilingWithTolerance(ValueToScale(UserMax)));
			}
			else
			{
				// Linear scale: bounds are rounded at the range's power of ten, or one power lower
				// if that would exceed 110% of the range. Example: 12..95 has range 83; 90 is
				// within 91.3, so magnitude 10 gives 10..100. A zero range is left alone.
				range = Math.Abs(UserMax - UserMin);
				if (range != 0)
				{
					exponent = (int)RenderUtils.FloorWithTolerance(Math.Log10(range));
					magnitude = Math.Pow(10, exponent);
					if (RenderUtils.CeilingWithTolerance(range / magnitude) * magnitude > 1.1 * range)
					{
						magnitude = Math.Pow(10, exponent - 1);
					}
					if (!forceZero)
						UserMin = RenderUtils.FloorWithTolerance(UserMin / magnitude) * magnitude;
					UserMax = RenderUtils.CeilingWithTolerance(UserMax / magnitude) * magnitude;
				}
			}
			if (swapped)
				RenderUtils.SwapDoubles(ref UserMin, ref UserMax);

			ScaleMin = UserMin;
			ScaleMax = UserMax;
		}


		internal void GetScaleBounds(out double min, out double max)
		{
			GetScaleRange2(out min, out max, true);
		}

		/// <summary>
		/// True only when BreakZero is set and the scroll range spans zero. The sign factor flips a
		/// reversed range, so one test covers both orders.
		/// </summary>
		internal bool CrossesZero()
		{
			if ((StyleFlags & Base.AxisStyle.BreakZero) == 0)
				return false;
			int sign = ScrollMin > ScrollMax ? -1 : 1;
			return sign * ScrollMin < 0 && sign * ScrollMax > 0;
		}

		/// <summary>
		/// Returns the pixel depth this axis needs beside the plot. It is zero when the scale is
		/// hidden or empty, or when FastLegends is set. Otherwise it is the label height for a
		/// horizontal axis or the label width for a vertical one, plus the layout extents.
		/// </summary>
		internal int MeasureExtent(Base.IGraphicsEx graphics)
		{
			if (!IsVisibleScale() || (Host.Owner.ChartStyleFlags & Base.ChartStyleEx.FastLegends) != 0)
				return 0;

			Size labelSize;
			int labelCount;
			bool horizontal;
			int size;
			ChartLayout layout;

			MeasureLabels(graphics, false, out labelSize, out labelCount);
			horizontal = IsHorizontal();
			size = horizontal ? labelSize.Height : labelSize.Width;
			Rectangle[] marginRects = Host.GetMarginRects();
			ComputeLayout(graphics, Host.IsChartType(Base.ChartType.Show3D), horizontal, marginRects, out layout);
			return ComputeExtent(size, ref layout, horizontal);
		}

		/// <summary>
		/// HideText drops only the label size, and two-level labels double it. Separation is
		/// converted with Host.XScrToPrn before it is added to the layout's extent, sides and
		/// padding.
		/// </summary>
		internal int ComputeExtent(int size, ref ChartLayout layout, bool horizontal)
		{
			if ((StyleFlags & Base.AxisStyle.HideText) != 0)
				size = 0;

			if ((StyleFlags & Base.AxisStyle.Show2Levels) != 0)
				size *= 2;

			if (HasScrollBar())
				size += 8;

			size += Host.XScrToPrn(Separation);

			return size + layout.Extent + Math.Abs(layout.Left) + Math.Abs(layout.Right) + (horizontal ? layout.Padding.Height : layout.Padding.Width);
		}

		/// <summary>
		/// IgnoreLabels, or a missing label list, falls back to LabelList.GetDefault().
		/// </summary>
		internal LabelList GetLabelList(out int count)
		{
			LabelList list;

			if ((StyleFlags & Base.AxisStyle.IgnoreLabels) != 0)
				list = null;
			else
				list = Labels;

			if (list == null)
				list = LabelList.GetDefault();
			count = list.Count;
			return list;
		}

		/// <summary>
		/// For angled labels, the measured size is passed through RenderUtils.RotateSize with the
		/// label angle.
		/// </summary>
		private LabelList MeasureLabels(Base.IGraphicsEx graphics, bool measureAll, out Size size, out int count)
		{
			LabelList list = ComputeLabelSize(graphics, measureAll, out size, out count);
			if (LabelAngle != 0)
			{
				RenderUtils.RotateSize(ref size, LabelAngle);
			}
			return list;
		}

		/// <summary>
		/// A sentinel value is replaced by fallback. If fallback is a sentinel too, the size is 0
		/// by 0, so an empty scale takes no room.
		/// </summary>
		internal Size MeasureValue(Base.IGraphicsEx graphics, Font font, double value, double fallback, ValueFormat format)
		{
			if (value == double.MaxValue || value == double.MinValue) // avoid showing weird values
				value = fallback;
			if (value != double.MaxValue && value != double.MinValue)
			{
				string text = format.FormatNumber(value / ScaleUnit);
				return graphics.MeasureString(text, font).ToSize();
			}
			else
				return new Size(0, 0);
		}

		/// <summary>
		/// Takes the larger width and height of the formatted maximum and minimum, falling back to
		/// UserMax and UserMin while the working bounds are sentinels.
		/// </summary>
		internal Size MeasureLabelBounds(Base.IGraphicsEx graphics, Font font, bool useDataFormat)
		{
			Size maxSize, minSize;
			ValueFormat format = SelectValueFormat(useDataFormat);
			maxSize = MeasureValue(graphics, font, ScaleMax, UserMax, format);
			minSize = MeasureValue(graphics, font, ScaleMin, UserMin, format);
			return new Size(Math.Max(minSize.Width, maxSize.Width), Math.Max(minSize.Height, maxSize.Height));
		}

		/// <summary>
		/// A Y axis is horizontal only when the host is inverted, and an X axis only when it is
		/// not; without a host the result is false.
		/// </summary>
		internal bool IsHorizontal()
		{
			if (Host == null)
				return false;
			return ((Host.IsInverted && IsYAxis) || (!Host.IsInverted && !IsYAxis));
		}

		internal bool IsSecondaryHidden(GalleryRenderer renderer)
		{
			return (IsSecondaryAxis() && !Host.IsReversed);
		}

		/// <summary>
		/// Reverses ValueToScale: raises LogBase to the scale value, using Math.Exp for base e.
		/// </summary>
		internal double ScaleToValue(double scaleValue)
		{
			if (LogBase != 0)
			{
				if (LogBase == Math.E)
				{
					return Math.Exp(scaleValue);
				}
				else
				{
					return Math.Pow(LogBase, scaleValue);
				}
			}
			else
				return scaleValue;
		}

		/// <summary>
		/// On a log axis, values at or below zero map to minus the label decimals, so 2 decimals
		/// give -2. Bases other than 10 and e use the change-of-base formula.
		/// </summary>
		internal double ValueToScale(double value)
		{
			double logBase;
			if ((logBase = LogBase) != 0)
			{
				if (value <= 0)
				{
					return -LabelFormatter.decimalPlaces;
				}
				else if (logBase == 10)
				{
					return Math.Log10(value);
				}
				else if (logBase == Math.E)
				{
					return Math.Log(value);
				}
				else
				{
					logBase = Math.Log(logBase);
					return Math.Log(value) / logBase;
				}
			}
			else
				return value;
		}

		/// <summary>
		/// True when the axis is not hidden and both working bounds are set.
		/// </summary>
		internal bool IsVisibleScale()
		{
			return ((StyleFlags & Base.AxisStyle.Hide) == 0 && ScaleMin != double.MaxValue && ScaleMax != double.MinValue);
		}

		/// <summary>
		/// Returns false for an empty minimum and true for a minimum of double.MinValue; otherwise
		/// true only when ScaleMin is above ScaleMax.
		/// </summary>
		internal bool HasScale()
		{
			if (ScaleMin == double.MaxValue)
				return false;
			if (ScaleMin == double.MinValue)
				return true;
			return ScaleMin > ScaleMax;
		}

		/// <summary>
		/// A zero length clears both counts, and a zero minor step leaves them unchanged. With the
		/// scroll range in use, LeadingTicks counts whole minor steps between the scale minimum and
		/// ScrollMin. TotalTicks adds the steps between ScrollMax and the maximum, and
		/// PixelsPerUnit spreads the length minus 8 pixels over the scroll range.
		/// </summary>
		private void ComputeTickCounts(int length)
		{
			int count;
			double minorStep;

			if (length == 0)
			{
				TotalTicks = LeadingTicks = 0;
				return;
			}

			if ((minorStep = Math.Abs(MinorStepValue)) == 0)
				return;

			int previousTotal = TotalTicks;
			if (UseScrollRange)
			{
				LeadingTicks = (int)RenderUtils.FloorWithTolerance(Math.Abs((ScrollMin - ValueToScale(ScaleMin)) / minorStep));
				TotalTicks = LeadingTicks + (int)RenderUtils.CeilingWithTolerance(Math.Abs(ValueToScale(ScaleMax) - ScrollMax) / minorStep);
				PixelsPerUnit = (length - 8) / Math.Abs(ScrollMax - ScrollMin);
			}
			else
			{
				count = 0;
				TotalTicks = count;
				LeadingTicks = Math.Min(LeadingTicks, count);
			}
			// Host updates the margin only when the axis moves between having ticks and having
			// none.
			if ((TotalTicks != 0 && previousTotal == 0) || (TotalTicks == 0 && previousTotal != 0))
			{
				Host.RequestUpdate(SetPropFlags);
			}
		}

		/// <summary>
		/// Sets the scroll range from the scale bounds in scale units, trimmed by LeadingTicks
		/// minor steps at the start and by the remaining ticks at the end. The step takes the sign
		/// of the scale direction, so a reversed range is also trimmed inward. Example: scale
		/// 0..100, minor step 10, 2 leading of 5 total gives ScrollMin 20 and ScrollMax 70.
		/// </summary>
		internal void ApplyScaleRange()
		{
			double step;
			if (ScaleMin > ScaleMax)
			{
				step = -Math.Abs(MinorStepValue);
			}
			else
			{
				step = Math.Abs(MinorStepValue);
			}

			if (step == 0)
			{
				ScrollMin = ValueToScale(ScaleMin);
				ScrollMax = ValueToScale(ScaleMax);
			}
			else
			{
				ScrollMin = ValueToScale(ScaleMin) + LeadingTicks * step;
				ScrollMax = ValueToScale(ScaleMax) - (TotalTicks - LeadingTicks) * step;

				if (IsSecondaryAxis())
					Host.SetLineOffset((int)(ScrollMin - ScaleMin));
			}
		}


		/// <summary>
		/// Tick counts must be computed first, because ApplyScaleRange reads them.
		/// </summary>
		internal void LayoutTicks(int length)
		{
			ComputeTickCounts(length);
			ApplyScaleRange();
		}

		/// <summary>
		/// Turns AutoScale on, rounds the current bounds, and asks Host for a resize and a redraw.
		/// </summary>
		public void AdjustScale()
		{
			StyleFlags |= Base.AxisStyle.AutoScale;
			RoundAutoScale();
			Host.RequestUpdate(SetPropFlags | Base.SetPropFlag.SizeChanged | Base.SetPropFlag.Invalidate);
		}

		/// <summary>
		/// Gives pixels per scale unit over the scroll range, so length 400 over 0..100 gives 4. An
		/// empty scale or a zero-width range gives 1.0, which avoids dividing by zero.
		/// </summary>
		internal void SetPixelFactor(int length)
		{
			PixelFactor = ScaleMin != double.MaxValue && ScrollMax != ScrollMin ? length / (ScrollMax - ScrollMin) : 1.0;
		}

		/// <summary>
		/// Only a non-Y axis using the secondary scale counts as secondary.
		/// </summary>
		internal bool IsSecondaryAxis()
		{
			return ((!IsYAxis) && UseSecondaryScale);
		}

		/// <summary>
		/// Starts from whether the position is Far, and flips that when this axis is visible and
		/// the other axis's HasScale is true.
		/// </summary>
		internal bool IsLabelOnFarSide()
		{
			bool farSide = (PositionValue == Base.AxisPosition.Far);
			AxisBase otherAxis = IsYAxis ? Host.Owner.HorizontalAxis : Host.Owner.VerticalAxis;
			if ((StyleFlags & Base.AxisStyle.Hide) == 0 && otherAxis.HasScale())
				farSide = !farSide;
			return farSide;
		}

		private bool HasScrollBar()
		{
			return false;
		}

		private void DrawAxisBreak(GalleryRenderer renderer, Base.IGraphicsEx graphics, ref Rectangle bounds, int direction)
		{
		}

		/// <summary>
		/// Draws an optional grid line and a tick at position. On the far side the tick length is
		/// -SideIndex times its size; on the near side offset is added to the length first. A
		/// non-zero offset shifts the start by SideIndex, and on the far side it also draws a
		/// connector from FaceDepth to depth.
		/// </summary>
		private void DrawHorizontalTick(GalleryRenderer renderer, Base.IGraphicsEx graphics, Pen pen, int position, int length, int offset, bool drawGrid, int start, int depth)
		{
			if (drawGrid)
				Host.DrawHorizontalGridLine(renderer, graphics, pen, position, true);

			if (IsLabelOnFarSide())
			{
				if (offset != 0)
				{
					start += Host.SideIndex;
					renderer.renderer3D.DrawLine(graphics, pen, start, position, Host.FaceDepth, start, position, depth);
				}
				length = -Host.SideIndex * Math.Abs(length);
			}
			else
			{
				if (offset != 0)
				{
					start -= Host.SideIndex;
				}
				length += offset;
				length = Host.SideIndex * Math.Abs(length);
			}

			if (length != 0)
			{
				renderer.renderer3D.DrawLine(graphics, pen, start, position, depth, start + length, position, depth);
			}
		}

		/// <summary>
		/// Ticks are drawn only when Host.InvertDepthSide is set. Otherwise only the grid line is
		/// drawn, from the plot bottom to just above its top at FaceDepth.
		/// </summary>
		private void DrawVerticalTick(GalleryRenderer renderer, Base.IGraphicsEx graphics, Pen pen, int position, int length, int offset, bool drawGrid, int start, int depth)
		{
			if (Host.InvertDepthSide)
			{
				if (drawGrid)
					Host.DrawVerticalGridLine(renderer, graphics, pen, position, true);

				if (IsLabelOnFarSide())
				{
					if (offset != 0)
					{
						start += 1;
						renderer.renderer3D.DrawLine(graphics, pen, position, start, Host.FaceDepth, position, start, depth);
					}
				}
				else
				{
					if (offset != 0)
						start -= 1;
					length += offset;
				}

				if (length != 0)
				{
					renderer.renderer3D.DrawLine(graphics, pen, position, start, depth, position, start + length, depth);
				}
			}
			else
			{
				if (drawGrid)
					renderer.renderer3D.DrawLine(graphics, pen, position, Host.PlotRect.bottom, Host.FaceDepth, position, Host.PlotRect.top - 1, Host.FaceDepth);
			}
		}

		/// <summary>
		/// On a log axis, moves current up one power and returns true once value plus current
		/// exceeds current*logBase plus current/logBase. With base 10 and current 1 the threshold
		/// is 10.1, so value 10 (sum 11) advances current to 10. Otherwise it returns false for a
		/// value other than current unless intermediate log labels are shown. Linear axes always
		/// return true.
		/// </summary>
		private bool NextLogValue(double logBase, double value, ref double current)
		{
			if (logBase != 0)
			{
				if (value + current > current * logBase + current / logBase)
				{
					current = current * logBase;
					return true;
				}
				else if (value != current && ((StyleFlags & Base.AxisStyle.ShowIntermediateLogLabels) == 0))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Positions the title in the margin rectangle selected by layout.Level. A horizontal axis
		/// puts it below or above, and a vertical axis to the left or right, depending on
		/// layout.IsVisible. Before the renderer is ready, the border grows by 0.7071 times
		/// layout.Top.
		/// </summary>
		internal void PlaceTitle(GalleryRenderer renderer, Base.IGraphicsEx graphics, Rectangle[] rects, ref ChartLayout layout)
		{
			if (AxisTitle == null)
				return;

			Rectangle bounds;
			int border;

			bounds = rects[layout.Level];
			border = Host.BorderWidth;
			if (!renderer.isReady)
				border += (int)(layout.Top * 0.7071);

			if (IsHorizontal())
			{
				if (layout.IsVisible)
				{
					bounds.Y = bounds.Bottom - border + layout.Extent;
					bounds.X += border;
				}
				else
				{
					bounds.Y -= layout.Padding.Height + layout.Extent;
				}
				bounds.Height = layout.Padding.Height;
			}
			else
			{
				if (layout.IsVisible)
				{
					bounds.X -= layout.Padding.Width - border + layout.Extent;
					bounds.Y -= border;
				}
				else
				{
					bounds.X = bounds.Right + layout.Extent;
				}
				bounds.Width = layout.Padding.Width;
			}

			// When the renderer's legend-visible flag is set, the area is filled black instead of
			// drawing the title.
			if (renderer.isLegendVisible)
				graphics.FillRectangle(Brushes.Black, bounds);
			else
				AxisTitle.DrawTitle(renderer, graphics, null, ref bounds, false);
		}

		/// <summary>
		/// Docks the title on the side matching PositionValue: bottom or top when horizontal, left
		/// or right when vertical. It then sets NoChangeDockArea to hold that dock area.
		/// </summary>
		internal void ApplyTitleDock()
		{
			AxisTitle.titleFlags &= ~Base.TitleFlag.OtherSideSizeTooBig;
			switch (this.PositionValue)
			{
				case Base.AxisPosition.Near:
					AxisTitle.dockArea = AxisTitle.secondaryDockArea = IsHorizontal() ? Base.DockArea.Bottom : Base.DockArea.Left;
					break;
				case Base.AxisPosition.Far:
					AxisTitle.dockArea = AxisTitle.secondaryDockArea = IsHorizontal() ? Base.DockArea.Top : Base.DockArea.Right;
					break;
			}
			AxisTitle.titleFlags |= Base.TitleFlag.NoChangeDockArea;
		}

		/// <summary>
		/// Clears this axis' label collection.
		/// </summary>
		public void ClearLabels()
		{
			if (Labels != null)
			{
				Labels.Clear();
				Labels = null;
			}
			// Annotations are reset and dropped along with the labels.
			if (Annotations != null)
			{
				Annotations.Reset();
				Annotations = null;
			}
			if (Host != null)
			{
				Base.SetPropFlag flags = Base.SetPropFlag.Invalidate;
				// A secondary axis also makes the legend box recalculate and adds ToolOther to the
				// update.
				if (IsSecondaryAxis() && Host.Owner.LegendBoxControl != null)
				{
					flags |= Base.SetPropFlag.ToolOther;
					((Base.IBarClient)Host.Owner.LegendBoxControl).BarEvent(Base.BarEvent.Recalc, (object)1);
				}
				Host.RequestUpdate(flags);
			}
		}


		/// <summary>
		/// Gets or sets the linear minimum value to be represented in this axis.
		/// </summary>
		[TypeConverter(typeof(SysaVo.ChartFX.Lite.Design.MinMaxConverter))]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Min"), RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public double Min
		{
			get
			{
				return UserMin;
			}
			// A real value fixes the minimum and turns AutoScale off. Either sentinel empties
			// UserMin and turns AutoScale back on, leaving ScaleMin as it was.
			set
			{
				if (value != double.MaxValue && value != double.MinValue)
				{
					ScaleMin = UserMin = value;
					StyleFlags &= ~Base.AxisStyle.AutoScale; // disabling autoscale
				}
				else
				{
					UserMin = double.MaxValue;
					StyleFlags |= Base.AxisStyle.AutoScale; // enabling autoscale
				}
				if (Host.Owner.IsDesignMode)
				{
					Host.Owner.PrimaryData.RequestUpdate(LabelPlacement.NoRestoreScale);
				}
				// The other axis chooses its label side from this axis's HasScale, so its margin
				// flags are recomputed and included in the update.
				AxisBase otherAxis = IsYAxis ? Host.Owner.HorizontalAxis : Host.Owner.VerticalAxis;
				otherAxis.UpdateSetPropFlags(true);
				Host.RequestUpdate(SetPropFlags | otherAxis.SetPropFlags | Base.SetPropFlag.SizeChanged | Base.SetPropFlag.Invalidate);
			}
		}

		/// <summary>
		/// Gets or sets the linear maximun value to be represented in this axis.
		/// </summary>
		[TypeConverter(typeof(SysaVo.ChartFX.Lite.Design.MinMaxConverter))]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Max"), RefreshProperties(RefreshProperties.All), NotifyParentProperty(true)]
		public double Max
		{
			get
			{
				return UserMax;
			}
			// Follows the same rules as Min, with double.MinValue as the empty value.
			set
			{
				UserMax = value;
				if (value != double.MinValue && value != double.MaxValue)
				{
					ScaleMax = UserMax = value;
					StyleFlags &= ~Base.AxisStyle.AutoScale;//disabling autoscale
				}
				else
				{
					UserMax = double.MinValue;
					StyleFlags |= Base.AxisStyle.AutoScale;//enabling autoscale
				}
				if (Host.Owner.IsDesignMode)
				{
					Host.Owner.PrimaryData.RequestUpdate(LabelPlacement.NoRestoreScale);
				}
				AxisBase otherAxis = IsYAxis ? Host.Owner.HorizontalAxis : Host.Owner.VerticalAxis;
				otherAxis.UpdateSetPropFlags(true);
				Host.RequestUpdate(SetPropFlags | otherAxis.SetPropFlags | Base.SetPropFlag.SizeChanged | Base.SetPropFlag.Invalidate);
			}
		}



		/// <summary>
		/// Gets or sets the property to control the number of display digits after the comma.If the actual number of decimals exceeds this value the number is rounded.
		/// </summary>
		[ Browsable(false) 
		, EditorBrowsable(EditorBrowsableState.Never)
		, System.Obsolete("Use LabelsFormat.Decimals instead")
		, System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int Decimals
		{
			get
			{
				return LabelFormatter.Decimals;
			}
			set
			{
				LabelFormatter.Decimals = value;
			}
		}

		/// <summary>
		/// Gets or sets the axis text (label's text) color.
		/// </summary>
		[NotifyParentProperty(true)]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.TextColor")]
		public Color TextColor
		{
			get
			{
				// Returns the color Host resolves for axis labels from the stored value.
				return Host.GetElementColor(Base.ElementColor.AxisLabels, TextColorValue);
			}
			set
			{
				TextColorValue = value;
				Host.RequestUpdate(Base.SetPropFlag.Invalidate);
			}
		}

		/// <summary>
		/// Gets or sets a flag controling whether the axis displays grid lines.
		/// </summary>
		[NotifyParentProperty(true)]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Gridlines"), DefaultValue(false)]
		public bool Gridlines
		{
			get
			{
				return ShowGridlines;
			}
			set
			{
				ShowGridlines = value;
				Host.RequestUpdate(Base.SetPropFlag.Invalidate | Base.SetPropFlag.ToolAxisY | Base.SetPropFlag.ToolAxisX);
			}
		}

		/// <summary>
		/// Gets the line information (style, color, etc.) for this axis' grid lines.
		/// </summary>
		[NotifyParentProperty(true)]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Grid")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Line Grid
		{
			get
			{
				if (GridLine == null)
				{
					GridLine = CreateGridLine();
				}
				return GridLine;
			}
		}

		/// <summary>
		/// Gets or sets a flag indicating wether this axis is visible.
		/// </summary>
		[NotifyParentProperty(true)]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Visible"), DefaultValue(true)]
		public bool Visible
		{
			get
			{
				return (StyleFlags & Base.AxisStyle.Hide) == 0;
			}
			set
			{
				if (!value)
					StyleFlags |= Base.AxisStyle.Hide;
				else
					StyleFlags &= ~Base.AxisStyle.Hide;
				Host.RequestUpdate(SetPropFlags | Base.SetPropFlag.Invalidate);
			}
		}

		/// <summary>
		/// Gets or sets the kind of format of this axis label values.Expand this property to gain access to the number format and exponent properties.
		/// </summary>
		[ Browsable(false) 
		, EditorBrowsable(EditorBrowsableState.Never) 
		, System.Obsolete("Use LabelsFormat.Format instead")
		, System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public AxisFormat Format
		{
			get
			{
				return LabelFormatter.Format;
			}
			set
			{
				LabelFormatter.Format = value;
			}
		}

		/// <summary>
		/// Gets an object encapsulating information on how the label values are shown in the axis.
		/// </summary>
		[ Browsable(true)
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Content) 
		, SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.LabelsFormat"), NotifyParentProperty(true)
		]
		public ValueFormat LabelsFormat
		{
			get
			{
				return LabelFormatter;
			}
		}

		/// <summary>
		/// Gets an object encapsulating information on the title of this axis.
		/// </summary>
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(true)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[SysaVo.ChartFX.Lite.Design.EldevexDescription("AxisBase.Title")]
		public Title Title
		{
			get
			{
				// Created on first read with near alignment, attached to Host and docked according
				// to PositionValue.
				if (AxisTitle == null)
				{
					AxisTitle = new Title();
					RenderUtils.SetDisplayInfoRecursive(AxisTitle, Host);
					AxisTitle.verticalAlignment = AxisTitle.textAlignment = StringAlignment.Near;
					ApplyTitleDock();
				}
				return AxisTitle;
			}
			set
			{
				AxisTitle = value;
				Host.RequestUpdate(Base.SetPropFlag.Invalidate);
			}
		}

		[SysaVo.ChartFX.Lite.Design.EldevexDescription("Axis.ForceZero"), NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool ForceZero
		{
			get
			{
				return HasStyle(Base.AxisStyle.ForceZero);
			}
			set
			{
				// Changes the flag without a redraw; it takes effect at the next RoundAutoScale.
				SetStyle(Base.AxisStyle.ForceZero, value, false);
			}
		}



		/// <summary>
		/// Indicates whether the property Min should be serialized at design time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMin()
		{
			// The designer writes only a fixed, non-sentinel minimum; the same rule applies to the
			// maximum below.
			return (StyleFlags & Base.AxisStyle.AutoScale) == 0 && UserMin != double.MaxValue;
		}

		/// <summary>
		/// Indicates whether the property Max should be serialized at design time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeMax()
		{
			return (StyleFlags & Base.AxisStyle.AutoScale) == 0 && UserMax != double.MinValue;
		}

		/// <summary>
		/// Indicates whether the property TextColor should be serialized at design time.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeTextColor()
		{
			return TextColorValue != Color.Empty;
		}

		public override string ToString()
		{
			return "SysaVo.ChartFX.Lite.Axis";
		}

		internal bool HasStyle(Base.AxisStyle style)
		{
			return ((StyleFlags & style) != 0);
		}

		internal void SetStyle(Base.AxisStyle style, bool enable, bool notify)
		{
			if (enable)
				StyleFlags |= style;
			else
				StyleFlags &= ~style;
			// With notify set, this requests only an Invalidate.
			if (notify)
				Host.RequestUpdate(Base.SetPropFlag.Invalidate);
		}
  }
}
