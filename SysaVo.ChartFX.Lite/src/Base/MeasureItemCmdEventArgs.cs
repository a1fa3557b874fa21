using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
    /// <summary>
    /// Represents event argument data for MeasureItemCmd events.
    /// </summary>
	public sealed class MeasureItemCmdEventArgs : System.EventArgs
	{
        private System.Drawing.Graphics      m_graphics;
        /// <summary>
        /// ItemWidth and ItemHeight start at zero; handlers of the measure event are expected to
        /// set them, and the constructor never does.
        /// </summary>
        private int         m_nIndex, m_nItemWidth, m_nItemHeight;
        /// <summary>
        /// Left internal so owning code can read or replace the font without going through the
        /// read-only Font property.
        /// </summary>
        internal System.Drawing.Font        font;
        private int         m_nSubIndex;

        /// <summary>
        /// Creates a MeasureItemCmdEventArgs object from the specified objects and indices.
        /// </summary>
        /// <param name="graphics">Graphics object to be used to make a size determination.</param>
        /// <param name="font">Font to be used to make a size determination.</param>
        /// <param name="nIndex">Item index for which to make a size determination.</param>
        /// <param name="nSubIndex">Subcommand index for which to make a size determination.</param>
        public MeasureItemCmdEventArgs(System.Drawing.Graphics graphics, System.Drawing.Font font, int nIndex, int nSubIndex)
        {
            // SubIndex is stored as given; no range check is made against the command's list.
            m_graphics = graphics;
            m_nIndex = nIndex;
            this.font = font;
            m_nSubIndex = nSubIndex;
        }

        /// <summary>
        /// Gets the Graphics object to perform measurement on.
        /// </summary>
        public Graphics Graphics
        {
            get { return m_graphics; }
        }

        /// <summary>
        /// Gets the command ID for which to measure.
        /// </summary>
        public int Index
        {
            get { return m_nIndex; }
        }

        /// <summary>
        /// Gets or sets width of the command.
        /// </summary>
        public int ItemWidth
        {
            get { return m_nItemWidth; }
            set { m_nItemWidth = value; }
        }

        /// <summary>
        /// Gets or sets the height of the command.
        /// </summary>
        public int ItemHeight
        {
            get { return m_nItemHeight; }
            set { m_nItemHeight = value; }
        }

        /// <summary>
        /// Gets the font with which the command will be drawn.
        /// </summary>
        public System.Drawing.Font Font
        {
            get { return font; }
        }

        /// <summary>
        /// Gets the subcommand index.
        /// </summary>
        public int SubIndex
        {
            get { return m_nSubIndex; }
        }
	}
}
