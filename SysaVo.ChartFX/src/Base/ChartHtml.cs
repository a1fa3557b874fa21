/*
 * Declares bit flags that describe chart output requests and writer capabilities, plus a minimal
 * text sink for emitted output.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Resources;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Extensions;


namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum OutputInfoFlags
	{
		None=0,
		Map=0x0001,
		Post=0x0002,
		Design=0x0004,
		NoNative=0x0008,
		Paint=0x0010,
		Failed=0x0020,
		UseClientLoader=0x0040,
		EmbeddedData=0x0080,
		Postback=0x0100
	}

	/// <summary>
	/// These are writer capability bits. Each member is a distinct power of two, so a writer's
	/// Flags value can combine several of them with bitwise OR.
	/// </summary>
	[Flags]
	public enum OutputFlags
	{
		MoveStream	= 0x0001,
		Paint		= 0x0002,
		Image		= 0x0004,
		Native		= 0x0008,
		Stateless	= 0x0010,
		AdvancedDIB	= 0x0020,
		Enhancer	= 0x0040,
		OwnStream	= 0x0080,
		MemStream	= 0x0100,
		BuiltIn		= 0x0200,
		ImageOwner	= 0x0400,
		CacheStart	= 0x0800,
		CacheEnd	= 0x1000,
		NoStream	= 0x2000,		// MUST NOT SEEK AT ALL
		Active		= 0x4000,
		Cloneable	= 0x8000
	}

	/// <summary>
	/// Write and WriteLine each accept either a plain string or a format string with arguments.
	/// </summary>
	public interface OutputText
	{
		void Write(string s);
		void Write(string s, params object[] args);
		void WriteLine(string s);
		void WriteLine(string s, params object[] args);
		void Flush();
	}
} // namespace
