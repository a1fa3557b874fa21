/*
 * An output handler that can build a design or runtime variant of itself, save and load chart
 * bytes by id, and open output streams. It is IDisposable.
 */
using System;
using System.IO;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface IOutputHandler:IDisposable
	{
		IOutputHandler BuildOutputHandler(bool design);
		string SaveChart(byte [] chartData, int length);
		byte [] LoadChart(string chartId);
		Stream CreateStream(OutputText output, IOutputWriter outputWriter, OutputInfo info);
	} 

}
