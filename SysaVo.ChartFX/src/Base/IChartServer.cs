/*
 * Server-side hooks that map a tag to an output writer or a configuration reader, open the stream
 * for output, and look up strings by key.
 */
using System.IO;

namespace SysaVo.ChartFX.Base
{
	public interface IChartServer
	{
		IOutputWriter GetTagOutputWriter(string sTag, bool bDesign, bool bUseMember);
		IPersistBase GetConfigReader(string sTag);
		Stream CreateOutputStream(OutputText output, IOutputWriter outputWriter, OutputInfo info);
		string GetStringFromTable(string key);
	} // IChartServer

	

} // namespace
