namespace SysaVo.ChartFX.Lite.Base
{
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Read-only descriptor base: set and reset do nothing, nothing is serialized, and
	/// ComponentType is null.
	/// </summary>
	internal abstract class BasicDescriptor : PropertyDescriptor
	{
		public BasicDescriptor(string sName) : base(sName, null) {}
		public override bool CanResetValue(object obj) { return false; }
		public override Type ComponentType { get { return null; } }

		public override bool IsReadOnly { get { return true; } }

		public override void ResetValue(object obj) {}
		public override void SetValue(object obj, object objValue) {}
		public override bool ShouldSerializeValue(object obj) { return false; }
	}
}
