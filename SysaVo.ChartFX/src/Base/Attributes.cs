/*
 * Two attributes, each allowed only on classes, that keep the strings passed to their constructors
 * and expose them read-only: one holds a single name, the other an assembly name and a type name.
 */
using System;

namespace SysaVo.ChartFX.Base
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WriterNameAttribute : Attribute
	{
		private string m_sName;

		public WriterNameAttribute(string sName)
		{
			m_sName = sName;
		}

		public string Name
		{
			get
			{
				return m_sName;
			}
		}

		public override string ToString()
		{
			return m_sName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class WizardControlAttribute : Attribute
	{
		private string m_sAssembly;
		private string m_sType;

		public WizardControlAttribute(string sAssembly, string sType)
		{
			m_sAssembly = sAssembly;
			m_sType = sType;
		}

		public string Assembly
		{
			get
			{
				return m_sAssembly;
			}
		}

		public string Type
		{
			get
			{
				return m_sType;
			}
		}

		public override string ToString()
		{
			// Joins the parts with '#', so assembly "A" and type "B" print as "A#B"; a null part
			// prints as empty.
			return m_sAssembly + "#" + m_sType;
		}
	}
}
