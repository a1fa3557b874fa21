/*
 * Stores and retrieves serialized charts and their rendered outputs as byte arrays keyed by id;
 * the load methods return an error code through nError.
 */
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface IChartService
	{
		byte[] LoadChart(string id, string requestInfo, out int nError);

		byte[] LoadOutput(string id, string requestInfo, string type, string mime, out int nError);

		void Reset();

		string SaveChart(string requestInfo, byte[] chartData);

		void SaveOutput(string id, string requestInfo, string type, string mime, byte[] outputData);
	}
}
