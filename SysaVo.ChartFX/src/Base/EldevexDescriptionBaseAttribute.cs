/*
 * Resolves the constructor's key to description text through the dictionary a derived class
 * stores. On the first lookup the dictionary is created and filled from the assembly's XML
 * documentation file, found through UtilsDesign.GetAssemblyPath. A missing file or key leaves the
 * key itself as the description.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Specialized;

namespace SysaVo.ChartFX.Base
{
	public abstract class EldevexDescriptionBaseAttribute : DescriptionAttribute
	{
		public abstract StringDictionary Dictionary {get; set;}

		public EldevexDescriptionBaseAttribute()
		{
		}

		public EldevexDescriptionBaseAttribute(string s)
		{
			DescriptionValue = GetDescription(s);
		}

		private void LoadDictionary()
		{
			string sPath = UtilsDesign.GetAssemblyPath(Assembly.GetAssembly(GetType()).GetName().Name + ".xml", false);

			if (!File.Exists(sPath))
				return;

			StringDictionary t = Dictionary;
			XmlDocument doc = new XmlDocument();

			doc.XmlResolver = null;
			doc.Load(sPath);

			foreach (XmlNode n1 in doc.DocumentElement.ChildNodes)
			{
				if (n1.Name == "members")
				{
					foreach (XmlNode n2 in n1.ChildNodes)
					{
						XmlAttribute a = n2.Attributes["name"];

						if (a != null)
						{
							string sName = a.Value;

							if (sName != null && sName.StartsWith("P:"))
							{
								int nPos = sName.LastIndexOf('.');
								// Keeps the last two dotted parts: "P:A.B.ChartCore.Title" becomes
								// "ChartCore.Title", then "Chart.Title".
								nPos = sName.LastIndexOf('.', nPos - 1);
								sName = sName.Substring(nPos + 1);

								if (sName.StartsWith("ChartCore."))
									sName = sName.Replace("ChartCore.", "Chart.");

								try 
									{t.Add(sName, n2.ChildNodes[0].InnerText);}
								catch (ArgumentException) {} // ignore duplicated members
							}
						}
					}

					break;
				}
			}
		}
		private string GetDescription(string sKey)
		{
			if (Dictionary == null)
			{
				// The dictionary is stored before loading, so a malformed file leaves it empty and
				// it is never loaded again.
				Dictionary = new StringDictionary();

				try
					{LoadDictionary();}
				catch (XmlException) {} // file may be malformed
			}

			string s = Dictionary[sKey];

			if (s == null)
				return sKey;
			else
				return s;
		}
	}
}
