/*
 * Plain holder of a Name string and a short Version, set without checks.
 */
using System;

namespace SysaVo.ChartFX.Extensions
{
	public class ExtensionInfo
	{
		public short Version {get {return version;} set {version = value;}}

		public string Name {get {return name;} set {name = value;}}

		private short version;
		private string name;
	}

}
