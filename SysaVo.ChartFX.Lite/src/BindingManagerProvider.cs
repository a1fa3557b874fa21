/*
 * Adapts a Windows Forms BindingManagerBase to IDataCursor so that rows can be read one at a time.
 * MoveNext steps Position from the first row to the last, and Current, Count and GetItemProperties
 * read straight from the manager. The row count used by MoveNext is captured at construction,
 * while Count reports the live one.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Lite
{
    class BindingManagerProvider : SysaVo.ChartFX.Lite.Base.IDataCursor
    {
        private System.Windows.Forms.BindingManagerBase m_bindMgr;
        private int m_nCount;
        private bool m_bFirst;

        public BindingManagerProvider(System.Windows.Forms.BindingManagerBase bindMgr)
        {
            m_bindMgr = bindMgr;
            m_nCount = m_bindMgr.Count;
            m_bFirst = true;
        }

        System.ComponentModel.PropertyDescriptorCollection SysaVo.ChartFX.Lite.Base.IDataCursor.GetItemProperties()
        {
            return m_bindMgr.GetItemProperties();
        }

        object SysaVo.ChartFX.Lite.Base.IDataCursor.Current
        {
            get { return m_bindMgr.Current; }
        }

        int SysaVo.ChartFX.Lite.Base.IDataCursor.Position
        {
            get { return m_bindMgr.Position; }
            set { m_bindMgr.Position = value; }
        }

        int SysaVo.ChartFX.Lite.Base.IDataCursor.Count
        {
            get { return m_bindMgr.Count; }
        }

        bool SysaVo.ChartFX.Lite.Base.IDataCursor.MoveNext()
        {
            // See if this is the first time through.
            if (m_bFirst)
            {
                m_bFirst = false;

                // Reading starts at the first record, not at the bound controls' current row.
                if (m_nCount != 0)
                    m_bindMgr.Position = 0;
                return (m_nCount != 0);
            }

            // See if we're at the end.
            if (m_bindMgr.Position == m_nCount - 1)
                return false;

            // Advance the position.
            m_bindMgr.Position += 1;

            return true;
        }

        SysaVo.ChartFX.Lite.Base.DataProviderFlags SysaVo.ChartFX.Lite.Base.IDataCursor.Flags
        {
            get { return SysaVo.ChartFX.Lite.Base.DataProviderFlags.ColumnNames | SysaVo.ChartFX.Lite.Base.DataProviderFlags.Reset; }
        }
    }
}
