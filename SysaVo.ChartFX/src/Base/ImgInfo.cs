/*
 * Groups three integer settings and one flag in a plain value type; nothing checks their ranges,
 * and a default instance holds zeros and false.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
    /// <summary>
    /// ImgInfo
    /// </summary>
    public struct ImgInfo
    {
        public int nQuality;
        public bool bSizeable;
        public int nCompression;
        public int nSmooth;
    }
}
