/*
 * Attribute for properties that carries an integer group flag value, read back through GroupFlags.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace SysaVo.ChartFX.Lite.Base
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FlagEditorGroupAttribute : Attribute
	{
		int m_nFlags;

		public FlagEditorGroupAttribute(int nFlags)
		{
			m_nFlags = nFlags;
		}

		public int GroupFlags
		{
			get{
				return m_nFlags;}
		}

	}
}
