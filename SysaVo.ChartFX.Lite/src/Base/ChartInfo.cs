namespace SysaVo.ChartFX.Lite.Base {
    using System;
    using Microsoft.Win32;


public class ChartInfo {
	public const string Version = "6.0";
    public const string Folder = "cfxlite6";
	public const string Name = "ChartFX Lite for .NET";

	/// <summary>
	/// Registry key under the current product name and version, e.g. ending in "\6.0".
	/// </summary>
	public static string RegistryPath { get { return String.Format(@"Software\Contoso Graphics Corp\{0}\{1}", Name, Version); } }
}

}
