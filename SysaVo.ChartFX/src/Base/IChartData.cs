/*
 * Exposes a chart's data stores, its axes by index and its legend label lists.
 * IGalleryTypeEx.Activate receives an instance of it.
 */
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	public interface IChartData
	{
		IData Data
		{
			get;
		}
		IData RawData
		{
			get;
		}
		bool DualData
		{
			get;
			set;
		}

		ILabelList GetLegendList(bool keys);
		ILabelList GetSerLegList(bool keys);
		IAxisBase GetAxis( int axisIndex);
		void ReuseLabelList(bool seriesNew, bool seriesOld);
	} // IChartData

} // namespce
