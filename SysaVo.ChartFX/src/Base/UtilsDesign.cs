/*
 * Helpers that build a path under an install folder read from the registry, and that cut a token
 * out of a string.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.IO;
using Microsoft.Win32;


namespace SysaVo.ChartFX.Base
{
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct UtilsDesign
	{
		public static string GetAssemblyPath(string sName, bool bURI)
		{
			RegistryKey kh = Registry.LocalMachine.OpenSubKey(ChartInfo.RegistryPath);

			if (kh == null)
				return string.Empty;

			object oName = kh.GetValue("PathName");
			string sPath = sName;

			if (oName != null && oName is string)
			{
				sPath = (string)oName;

				if (sPath.Length != 0)
				{
					string sTmp = System.IO.Path.Combine(System.IO.Path.Combine(sPath, "bin"), sName);

					if (bURI)
						sPath = "file:///" + sTmp.Replace("\\", "/");
					else
						sPath = sTmp;
				}
			}

			kh.Close();
			return sPath;
		}
		internal static string GetToken(string s, string sStart, char cEnd)
		{
			int nStart;

			// Returns the text after sStart up to cEnd: GetToken("a=1;b=2", "b=", ';') gives "2"
			// because no ';' follows. A null sStart starts at 0, and an sStart that is not found
			// gives an empty string.
			if (sStart == null)
				nStart = 0;
			else
			{
				nStart = s.IndexOf(sStart);

				if (nStart == -1)
					return string.Empty;

				nStart += sStart.Length;
			}

			int nEnd = s.IndexOf(cEnd, nStart);

			if (nEnd == -1)
				return s.Substring(nStart);
			else
				return s.Substring(nStart, nEnd - nStart);
		}
	}
}
