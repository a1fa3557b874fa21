using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	/// <summary>
	/// The LineInfo structure is used to encapsulate various line properties. This is
	/// frequently used in conjunction with the <see cref="BorderInfo"/> structure.
	/// </summary>
	public struct LineInfo : IPersistable
	{
		/// <summary>
		/// Line's width (in pixels).
		/// </summary>
		public int m_nWidth;
		/// <summary>
		/// Line style.
		/// </summary>
		public DashStyle m_nStyle;
		/// <summary>
		/// Line's color.
		/// </summary>
		public Color m_clr;
		/// <summary>
		/// Style of the line at the beginning.
		/// </summary>
		public LineCap m_nStartCap;
		/// <summary>
		/// Style of the line at the end.
		/// </summary>
		public LineCap m_nEndCap;

		/// <summary>
		/// The same call both saves and loads; each value reads or writes under its key, with the
		/// third argument as the default.
		/// </summary>
		public void Serialize(bool bSaving, IPersistBase pers)
		{			
			pers.Serialize("Width", ref m_nWidth, 1);
			pers.Serialize("Color", ref m_clr, Color.Empty);
			// Enum fields can't go through the ref overload, so the result is cast back and
			// assigned.
			m_nStyle = (DashStyle) pers.Serialize("Style", m_nStyle, DashStyle.Solid);
			m_nStartCap = (LineCap) pers.Serialize("StartCap", m_nStartCap, LineCap.Flat);
			m_nEndCap = (LineCap) pers.Serialize("EndCap", m_nEndCap, LineCap.Flat);
		}

		/// <summary>
		/// Create a GDI+ pen using the LineInfo data.
		/// </summary>
		/// <param name="clr">Specifies the pen color to use. This can also be Color.Empty in which case
		/// the <see cref="m_clr"/> field will be used for the pen color.</param>
		/// <returns>Returns a new <see cref="Pen"/> instance.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Pen CreatePen(Color clr)
		{
			// Color.Empty means no override, so the stored color is used; width comes from
			// m_nWidth.
			Pen p = new Pen(clr == Color.Empty ? m_clr : clr, m_nWidth);
			p.DashStyle = m_nStyle;
			p.StartCap = m_nStartCap;
			p.EndCap = m_nEndCap;
			// The caller owns the returned pen and must dispose it.
			return p;
		}
	}
}
