/*
 * Two-dimensional value access by series and point index.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IDataArray
	{
		double this[int series, int point]
		{
			get;
			set;
		}
	} // IDataArray

}
