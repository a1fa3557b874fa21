/*
 * Holds a per-point color override that is persisted and, when set, applied to a chart style.
 */
namespace SysaVo.ChartFX.Lite
{
	using System.Drawing;

	using SysaVo.ChartFX.Lite.Base;
	
	public sealed class PointAttributes : IPersistable
	{
		private Color color;

		void	IPersistable.Serialize(bool bSaving, IPersistBase ar)
		{
			ar.Serialize("Color", ref color, Color.Empty);
		}

		public Color Color
		{
			get {return color;}
			set {color = value;}
		}

		internal void ApplyTo(Base.ChartStyleBase target)
		{
			// Color.Empty means no override, which leaves the target's color as it is.
			if (color != Color.Empty) target.PrimaryColor = color;
		}
	}
}
