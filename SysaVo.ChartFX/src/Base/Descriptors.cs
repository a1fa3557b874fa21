/*
 * Minimal read-only PropertyDescriptor types. The base refuses resets, ignores writes, never asks
 * for serialization and reports no component type. The typed subclass reports a chosen property
 * type and returns the component itself as the value.
 */
using System;
using System.ComponentModel;

namespace SysaVo.ChartFX.Base
{
	public abstract class BasicDescriptor : PropertyDescriptor
	{
		public BasicDescriptor(string sName) : base(sName, null)
		{
		}

		public override bool CanResetValue(object obj)
		{
			return false;
		}

		public override Type ComponentType
		{
			get
			{
				return null;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		public override void ResetValue(object obj)
		{
		}

		/// <summary>
		/// Writes are dropped silently rather than throwing, in line with IsReadOnly returning
		/// true.
		/// </summary>
		public override void SetValue(object obj, object objValue)
		{
		}

		public override bool ShouldSerializeValue(object obj)
		{
			return false;
		}
	}

	public class TypedDescriptor : BasicDescriptor
	{
		protected Type m_type;

		public TypedDescriptor(string sName, Type type) : base(sName)
		{
			m_type = type;
		}

		public override Type PropertyType
		{
			get
			{
				return m_type;
			}
		}

		public override object GetValue(object obj)
		{
			return obj;
		}
	}
}
