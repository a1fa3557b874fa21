using System.Drawing;
using SysaVo.ChartFX;
using System.Text;

namespace SysaVo.ChartFX.Base
{
	//      a helper structure for Pie/Donut labels and aura
	//
	public struct PercLabelInfo
	{
		/// <summary>
		/// Shared builder reused across labels to avoid reallocating.
		/// </summary>
		public StringBuilder	m_sb;
		public string			m_sFormat;
		public ILabelList		m_pLabel;
		/// <summary>
		/// The label count is held separately from m_pLabel.
		/// </summary>
		public int				m_nLabelCount;
		public Size				m_szSizeLabel;
	}
}
