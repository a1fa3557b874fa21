namespace SysaVo.ChartFX.Lite.Base
{
	using System;

	internal class TypedDescriptor : BasicDescriptor
	{
		protected Type m_type;

		public TypedDescriptor(string sName, Type type) : base(sName) {
			m_type = type;
		}

		public override Type PropertyType
		{
      get
      {
        return m_type;
      }
    }

    /// <summary>
    /// Returns the component itself as the property value, typed as m_type.
    /// </summary>
    public override object GetValue(object obj) { return obj; }
	}
}
