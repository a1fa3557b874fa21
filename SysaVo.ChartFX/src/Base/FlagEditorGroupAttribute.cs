/*
 * Property attribute that carries one integer of group flags, fixed at construction and read
 * through GroupFlags.
 */
using System;

namespace SysaVo.ChartFX.Base
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FlagEditorGroupAttribute : Attribute
	{
		private int groupFlags;

		public FlagEditorGroupAttribute(int nFlags)
		{
			groupFlags = nFlags;
		}

		public int GroupFlags
		{
			get {return groupFlags;}
		}
	}
}
