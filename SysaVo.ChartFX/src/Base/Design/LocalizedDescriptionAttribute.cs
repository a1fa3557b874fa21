/*
 * Description attribute for properties and events; its lookup table is one static dictionary
 * shared by every instance of this class, which the base class creates and fills on first use.
 */
using System;
using System.Collections.Specialized;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base.Design
{
	[AttributeUsage(
		AttributeTargets.Property
		|AttributeTargets.Event)]
	internal class LocalizedDescriptionAttribute : EldevexDescriptionBaseAttribute
	{
		private static StringDictionary descriptions;

		public LocalizedDescriptionAttribute(string s) : base(s)
		{
			
		}
		

		public override StringDictionary Dictionary 
		{
			get {return descriptions;} 
			set {descriptions = value;}
		}
	}
}
