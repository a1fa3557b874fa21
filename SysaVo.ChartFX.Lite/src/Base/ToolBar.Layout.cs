using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
    public sealed partial class ToolBar
    {
        /// <summary>
        /// Lays the buttons out one after the other along the bar, inside its display rectangle:
        /// a command takes a full button cell, an empty slot (ID -1) a separator gap.
        /// </summary>
        private void RecalculateRects()
        {
            if (items == null || m_bar == null || commandBar == null)
                return;

            ICommandPaint painter = ((ICommandBar)commandBar).Painter;
            m_rectDraw = m_bar.DisplayRectangle;
            m_sizeButton = painter.SizeFull;
            bool vertical = (flags & StyleFlags.Style4) != 0;

            Rectangle next = m_rectDraw;
            foreach (ToolItem item in items)
            {
                if (item == null)
                    continue;
                Rectangle rc = next;
                AdjustToolRect(ref rc);
                if (item.command == null)
                {
                    if (vertical)
                        rc.Height = painter.SeparatorGap;
                    else
                        rc.Width = painter.SeparatorGap;
                }
                item.bounds = rc;
                if (vertical)
                {
                    next.Height -= rc.Bottom - next.Y;
                    next.Y = rc.Bottom;
                }
                else
                {
                    next.Width -= rc.Right - next.X;
                    next.X = rc.Right;
                }
            }
        }
    }
}
