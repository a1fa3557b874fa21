/*
 * Holds constant product name, version and folder strings, and builds a registry subkey path under
 * Software from the name and version.
 */
using System;

namespace SysaVo.ChartFX.Base
{
	public class ChartInfo
	{
		public const string Version = "6.2";
		public const string Folder = "chartfx62";
		public const string Name = "ChartFX for .NET";

		public static string RegistryPath
		{
			get
			{
				return string.Format("Software\\SysaVo, Inc.\\{0}\\{1}", Name, Version);
			}
		}

		public ChartInfo()
		{
		}
	}
}
