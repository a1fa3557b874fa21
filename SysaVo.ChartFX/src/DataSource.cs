/*
 * Defines data column roles for a chart data source, plus the flags and element kinds used by data
 * providers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX
{
	public enum DataType
	{
		Default = 0,
		Label = 1,
		Value = 2,
		XValue = 3,
		/// <summary>
		/// Values are explicit and not in order: KeyLegend is 4, IniValue is 5, and NotUsed is -2.
		/// </summary>
		IniValue = 5,
		KeyLegend = 4,
		Series = 6,
		Point = 7,
		NotUsed =-2
	}
}

namespace SysaVo.ChartFX.Base
{
	public enum DataProviderFlags
	{
		ColumnNames = 0x01,
		DelayReadToBind = 0x02,
		AllocHidden = 0x04,
		PostColumnInfo = 0x08,
		ProvidesPointSeries = 0x10,
		IgnoreDataTypes = 0x20
	}

	public enum DataElement
	{
		YValue = 0,
		XValue = 1,
		IniValue = 2
	}
}
