/*
 * Extends series/point access with flat-index access and reordering, plus back-links to the owning
 * IData and its channel.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IDataArrayEx: IDataArray
	{
		double this[int nIndex]
		{
			get;
			set;
		}
		void ReOrder(int series, int point, bool allocHidden );
		void ClearData();
		bool HasData
		{
			get;
		}
		IData DataObj
		{
			get;
			set;
		}
		COD Channel
		{
			get;
			set;
		}
	} // IDataArrayEx

}
