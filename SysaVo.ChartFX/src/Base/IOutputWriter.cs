/*
 * An output writer that renders into a stream. StartStream and EndStream bracket the writing,
 * CreateGraphics supplies the drawing surface, and NextWriter chains writers together.
 */
using System;

namespace SysaVo.ChartFX.Base
{
	public interface IOutputWriter
	{
		OutputFlags Flags { get; }
		string Mime {get; }
		string FileExtension {get;}
		IOutputWriter NextWriter {get; set;}
		string Type {get;}

		void InitInstance(Object host);
		void StartStream(System.IO.Stream stream, OutputText outputTag, OutputInfo info);
		void EndStream(System.IO.Stream stream, OutputText outputTag, OutputInfo info);
		void OnPreRender();
		IGraphicsEx CreateGraphics(OutputText outputMap, OutputInfo info);
		IOutputWriter Clone();
	} // IOutputWriter 
}
