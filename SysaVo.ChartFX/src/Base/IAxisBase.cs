/*
 * Specifies the axis operations the chart relies on: scale limits and steps, label and value
 * formatting, gridline styles, and conversion between values and pixels.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public interface IAxisBase
	{
		Font MyFont
		{
			get;
		}

		/// <summary>
		/// Min and Max are settable, while FitNewValue, AdjustScale and ResetScale form the method
		/// side of scale handling.
		/// </summary>
		double Min
		{
			get;
			set;
		}

		double Max
		{
			get;
			set;
		}

		int Decimals
		{
			get;
			set;
		}

		Color TextColor
		{
			get;
			set;
		}

		bool Gridlines
		{
			get;
			set;
		}

		LineInfo GridInfo
		{
			get;
		}

		bool Visible
		{
			get;
			set;
		}

		AxisFormat Format
		{
			get;
			set;
		}

		double StepBase
		{
			get;
			set;
		}

		double MinorStep
		{
			get;
			set;
		}

		int AxisPos
		{
			get;
		}

		int FirstLabel
		{
			get;
		}

		AxisStyle Style
		{
			get;
		}

		double Factor
		{
			get;
		}

		LineInfo LineInfo
		{
			get;
		}

		LineInfo MinorGridInfo
		{
			get;
		}

		bool YAxis
		{
			get;
			set;
		}

		AxisPosition Position
		{
			get;
			set;
		}

		int Pane
		{
			get;
		}

		double[] CustomStepsArray
		{
			get;
		}

		double ScaleUnit
		{
			get;
			set;
		}

		double LabelValue
		{
			get;
		}

		void ClearLabels();
		/// <summary>
		/// PixelToValue and ValueToPixel are the two directions of one mapping, with pixels as int
		/// and values as double.
		/// </summary>
		double PixelToValue(int xyPixel);
		int ValueToPixel(double dValue);
		/// <summary>
		/// The limits come back through out parameters; bNormalized selects which form is returned.
		/// </summary>
		void GetMinMax(out double pdMin, out double pdMax, bool bNormalized);
		string GetAxisLabel(string sLabel);
		string GetPointLabel(string sLabel, int nSeries, int nPoint);
		IValueFormat GetValueFormat(bool bData);
		void ShowPointLabel(PaintMarkBase pms, double dValue, ref Point p, DrawText udt);
		void CalculateStep(PaintMarkBase pms, int nDist);
		void FitNewValue(double dNewValue);
		void AdjustScale();
		void ResetScale();
		/// <summary>
		/// Returns the label list and reports its length through pnCount.
		/// </summary>
		ILabelList GetILabelList(out int pnCount);
	}
}
