/*
 * Attribute that gives a property a description string and keeps one string dictionary shared by
 * all its instances.
 */
using System;
using System.Collections.Specialized;

namespace SysaVo.ChartFX.Base.Design
{
	[AttributeUsageAttribute(AttributeTargets.Property)]
	// Specifies a description for a property.
	public class EldevexDescriptionAttribute : EldevexDescriptionBaseAttribute
	{
		public EldevexDescriptionAttribute(string s)
			: base(s)
		{
		}
		/// <summary>
		/// Static, so setting Dictionary through any instance changes it for all of them; it is
		/// null until set.
		/// </summary>
		static StringDictionary co;
		public override StringDictionary Dictionary
		{
			get { return co; }
			set { co = value; }
		}
	}	// class
}	// namespace
