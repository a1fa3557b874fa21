/*
 * The main data store of a chart. It holds Values, XValues and IniValues arrays sized by Series
 * and Points, and maps between series/point pairs and flat offsets.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IData
	{
		IDataArrayEx Values {get; set;}
		IDataArrayEx XValues {get; set;}
		IDataArrayEx IniValues {get; set;}

		int Series {get; set;}
		int Points {get; set;}

		int RealTimeBufferSize {get; set;}

		/// <summary>
		/// OpenData takes a channel and two sizes; CloseData takes the same channel type.
		/// </summary>
		void OpenData(COD wChannel, int n1, int n2);
		void CloseData(COD wChannel);
		void ClearData(ClearDataFlag dwMask);

		int GetDataIndex(int nSerie, int nValue);
		int GetDataIndexFromOffset(int nSerie, int nValue);
		void AdjustSize(int nSeries, int nPoints);
		void FitNewValue(int nSeries, int nPoint, COD nChannel, double dValue);
		int GetPointFromIndex(int nPoint);
		double NoHiddenValue(int nIndex);
		int GetValueIndex(int nValue);
		int GetValueIndexFromOffset(int nValue);
	} // interface IData

	

}
