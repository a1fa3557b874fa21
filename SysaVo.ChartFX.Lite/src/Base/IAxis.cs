/*
 * Declares the internal contract for a chart axis. It converts between pixel positions and values,
 * and it holds the scale range and step settings. It also covers formatting and drawing labels and
 * the style and position settings. Scale changes go through AdjustScale and ResetScale, and labels
 * are cleared with ClearLabels.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IAxis
	internal interface IAxis
	{
		double PixelToValue(int xyPixel);
		/// <summary>
		/// The reverse of PixelToValue: values are doubles and pixels are ints, so a round trip
		/// through both can lose fractions of a pixel.
		/// </summary>
		int ValueToPixel(double dValue);
		/// <summary>
		/// Both bounds come back through out parameters; bAdjusted selects which range is returned.
		/// </summary>
		void GetScaleRange(out double dMin, out double dMax, bool bAdjusted);
		string FormatLabel(string sFormatList);
		string ExtractLabelPart(string sLabel, int nStart, int nLength);
		IValueFormat GetValueFormat(bool bCreate);
		void DrawPointLabel(ChartElement element, double dValue, ref Point pt, ref TextPainter painter);
		void ApplyLabelStyle(ChartElement element, int nIndex);
		void SetZoomFactor(double dFactor);
		ILabelList GetLabels(out int nCount);
		Font MyFont { get; }
		double Min {get;set;}
		double Max {get;set;}
		int Decimals {get;set;}
		Color TextColor {get;set;}
		bool Gridlines {get;set;}
		LineInfo GridInfo {get;}
		bool Visible {get;set;}
		AxisFormat Format {get;set;}
		double StepBase {get;set;}
		double MinorStep {get;set;}
		int AxisPos {get;}
		int FirstLabel {get;}
		/// <summary>
		/// AxisStyle is a [Flags] set, so test single bits with a mask, not with equality.
		/// </summary>
		AxisStyle Style {get;}
		double Factor {get;}
		bool YAxis {get;set;}
		AxisPosition Position {get;set;}
		void ClearLabels();
		void AdjustScale();
		void ResetScale();
	}
	#endregion
}
