namespace SysaVo.ChartFX.Lite
{
    using SysaVo.ChartFX.Lite.Base;
    using System;

    internal sealed partial class GalleryRenderer
    {
        /// <summary>
        /// Ends a paint or hit-test pass: a 3D renderer of the pass's own (a clone, or the flat
        /// default) is released; the chart's renderer stays.
        /// </summary>
        public override void FinishPaint()
        {
            if (renderer3D != null && renderer3D != OwnerChart.Renderer3D)
            {
                ((IDisposable)renderer3D).Dispose();
            }
            renderer3D = OwnerChart.Renderer3D;
        }

        /// <summary>
        /// Adds the point where the segment from (left, top) to (right, bottom) of segment crosses
        /// the line at height y, when that point lies inside inter. At most two crossings are
        /// kept; the last slot of infos is for the current point.
        /// </summary>
        private static void AddVerticalClipPoint(ref RECT segment, ref RECT inter, ref IntPoint[] infos, ref int count, int y)
        {
            if (count >= 2 || segment.top == segment.bottom || y < inter.top || y >= inter.bottom)
            {
                return;
            }
            int x = segment.left + (int)((long)(y - segment.top) * (segment.right - segment.left) / (segment.bottom - segment.top));
            if (x < inter.left || x >= inter.right)
            {
                return;
            }
            infos[count] = new IntPoint(x, y);
            count++;
        }

        /// <summary>
        /// Adds the point where the segment crosses the line at x, when it lies inside inter.
        /// </summary>
        private static void AddHorizontalClipPoint(ref RECT segment, ref RECT inter, ref IntPoint[] infos, ref int count, int x)
        {
            if (count >= 2 || segment.left == segment.right || x < inter.left || x >= inter.right)
            {
                return;
            }
            int y = segment.top + (int)((long)(x - segment.left) * (segment.bottom - segment.top) / (segment.right - segment.left));
            if (y < inter.top || y >= inter.bottom)
            {
                return;
            }
            infos[count] = new IntPoint(x, y);
            count++;
        }
    }
}
