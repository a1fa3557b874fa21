/*
 * Supplies designer description text for properties. The attribute constructor looks up a key in a
 * dictionary that each subclass stores through the abstract Dictionary property. On first lookup,
 * that dictionary is filled from an XML documentation file named after the attribute's assembly.
 * The file is found in the bin folder under a path read from the registry. A key with no entry is
 * returned unchanged as its own description.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace SysaVo.ChartFX.Lite.Base
{
	#region utils

	// useful utilities may change in later version so don't rely on signature
	public struct UtilsDesign
	{
		public static string GetAssemblyPath(string sName, bool bURI)
		{
			Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ChartInfo.RegistryPath);
			if(rk == null)
				return String.Empty;
			object o = rk.GetValue("PathName");
			string sPath = sName;
			if(o != null && o is string)
			{
				sPath = (string)o;
				if(sPath.Length != 0)
				{
					sPath = System.IO.Path.Combine(System.IO.Path.Combine(sPath, "bin"), sName);
					if(bURI)
					{
						sPath = "file:///" + sPath.Replace("\\", "/");
					}
				}
			}
			rk.Close();
			return sPath;
		}

		/// <summary>
		/// Returns the text after the first occurrence of sTag, up to the next cEndToken or the end
		/// of the string. A null tag starts at index 0, and an absent tag gives an empty string.
		/// For example, ("a=1;b=2;", "b=", ';') gives "2".
		/// </summary>
		internal static string SubstringBetween(string sAttributes, string sTag, char cEndToken)
		{
			int nStart;
			if(sTag == null)
				nStart = 0;
			else
			{
				nStart = sAttributes.IndexOf(sTag);
				if(nStart == -1)
					return String.Empty;
				nStart += sTag.Length;
			}

			int nEnd = sAttributes.IndexOf(cEndToken, nStart);
			if(nEnd == -1)
				return sAttributes.Substring(nStart);
			return sAttributes.Substring(nStart, nEnd - nStart);
		}
	}

	#endregion

	#region EldevexDescriptionAttribute support

	public abstract class EldevexDescriptionBaseAttribute: DescriptionAttribute
	{
		public abstract StringDictionary Dictionary {get; set;}

		public EldevexDescriptionBaseAttribute()
		{
		}

		public EldevexDescriptionBaseAttribute( string s ) 
		{
			DescriptionValue = DescriptionLookup( s );
		}

		void ReadDocumentation()
		{
			// An empty path, returned when the registry key is missing, fails File.Exists, so
			// nothing is read. A bare file name is checked relative to the current directory.
			Assembly assembly = Assembly.GetAssembly(GetType());
			string sPath = UtilsDesign.GetAssemblyPath(assembly.GetName().Name + ".xml", false);
			if(!System.IO.File.Exists(sPath))
				return;

			StringDictionary sd = this.Dictionary;
			XmlDocument xd = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xd.XmlResolver = null;
			xd.Load(sPath);

			foreach(XmlNode xn in xd.DocumentElement.ChildNodes)
			{
				if(xn.Name == "members")
				{
					foreach(XmlNode xn2 in xn.ChildNodes)
					{
						XmlAttribute xa = xn2.Attributes["name"];
						if(xa != null)
						{
							string sName = xa.Value;
							// Only property entries are kept, keyed by their last two dotted
							// segments; "P:N.DefaultBorder.Color" becomes "DefaultBorder.Color".
							if(sName != null && sName.StartsWith("P:"))
							{
								int nDot = sName.LastIndexOf('.');
								nDot = sName.LastIndexOf('.', nDot - 1);
								sName = sName.Substring(nDot + 1);
								if(sName.StartsWith("ChartCore."))
								{
									sName = sName.Replace("ChartCore.", "Chart.");
								}
								try
								{
									// The first child's text becomes the description. A duplicate
									// key throws ArgumentException, which is ignored, so the first
									// entry wins.
									sd.Add(sName, xn2.ChildNodes[0].InnerText);
								}
								catch(ArgumentException)
								{
								}
							}
						}
					}
					// Only the first "members" element is read.
					break;
				}
			}
		}

		string DescriptionLookup( string s ) 
		{
			// The dictionary is assigned before reading, so a read that fails with XmlException is
			// not retried and keeps whatever entries were added.
			if(Dictionary == null)
			{
				Dictionary = new StringDictionary();
				try
				{
					ReadDocumentation();
				}
				catch(System.Xml.XmlException)
				{
					;
				}
			}
			// StringDictionary matches keys without regard to case and returns null for a missing
			// key.
			string sDescription = Dictionary[s];
			if(sDescription == null)
				return s;
			return sDescription;
		}
	}

	#endregion
}
