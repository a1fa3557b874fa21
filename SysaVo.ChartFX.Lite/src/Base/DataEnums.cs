using System;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum DataProviderFlags
	public enum DataProviderFlags
	{
		/// <summary>
		/// Bits 0x1 to 0x40. There is no [Flags] attribute, but the values are powers of two.
		/// </summary>
		ColumnNames = 1,
		DelayReadToBind = 2,
		AllocHidden = 4,
		PostColumnInfo = 8,
		ProvidesPointSeries = 0x10,
		IgnoreDataTypes = 0x20,
		Reset = 0x40
	}
	#endregion
	#region enum DataStyle
	[Flags]
	public enum DataStyle
	{
		/// <summary>
		/// Bits below 8 are not used. Default (0) means no style is set.
		/// </summary>
		NoMinMax = 8,
		Transpose = 16,
		UseBlobText = 32,
		KeepSerLeg = 64,
		KeepLegend = 128,
		AllocHidden = 256,
		ReadXValues = 512,
		ReadIniValues = 1024,
		Default = 0
	}
	#endregion
}
