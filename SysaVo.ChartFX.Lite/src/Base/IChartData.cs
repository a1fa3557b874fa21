/*
 * Gives internal code the chart's displayed and raw data, the label lists for each, and axes
 * looked up by integer index.
 */
namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IChartData
	internal interface IChartData
	{
		IData Data { get; }
		IData RawData { get; }
		bool DualData { get; set; }
		ILabelList GetDisplayLabels(bool bCreate);
		ILabelList GetRawLabels(bool bCreate);
		IAxis GetAxis(int nIndex);
	}
	#endregion
}
