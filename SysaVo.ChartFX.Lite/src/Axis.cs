namespace SysaVo.ChartFX.Lite
{ 
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;

	/// <summary>
	/// The Axis class represents either the X- or Y-Axis of the control.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public sealed class Axis : AxisBase
	{
		/// <summary>
		/// Initializes a new instance of the Axis class.
		/// </summary>
		public Axis()
		{}

		internal Axis(bool bYData) : base(bYData)
		{}

		/// <summary>
		/// Overrides the base hook without transforming anything, so axis labels appear exactly as
		/// supplied.
		/// </summary>
		protected override string GetAxisLabelX(string label)
		{
			return label;
		}

		protected override string GetPointLabelX(string label, int series, int point)
		{
			return label;
		}

        /// <summary>
        /// Always false for this axis type; callers checking it take the standard layout path.
        /// </summary>
        internal bool UsesCustomLayout
		{
			get {return(false);}
		}

		/// <summary>
		/// True only when the AutoScale flag is set in the axis style.
		/// </summary>
		internal bool HasAutoScaleStyle
		{
			get {return(HasStyle(Base.AxisStyle.AutoScale));}
		}
	}
}
