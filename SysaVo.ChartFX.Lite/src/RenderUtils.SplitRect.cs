using System.Drawing;

namespace SysaVo.ChartFX.Lite
{
	internal partial class RenderUtils
	{
		/// <summary>
		/// Splits the band between outer and inner into four margin rectangles, indexed by DockArea
		/// (Left, Top, Right, Bottom), and puts inner itself at index 4. Each band runs the full
		/// length of outer; the last bottomReserve pixels of outer are left out of the side and
		/// bottom bands.
		/// </summary>
		internal static Rectangle[] SplitRect(ref Base.RECT outer, ref Base.RECT inner, int bottomReserve)
		{
			Rectangle[] bands = new Rectangle[5];
			int bottom = outer.bottom - bottomReserve;
			bands[(int)Base.DockArea.Left] = Rectangle.FromLTRB(outer.left, outer.top, inner.left, bottom);
			bands[(int)Base.DockArea.Top] = Rectangle.FromLTRB(outer.left, outer.top, outer.right, inner.top);
			bands[(int)Base.DockArea.Right] = Rectangle.FromLTRB(inner.right, outer.top, outer.right, bottom);
			bands[(int)Base.DockArea.Bottom] = Rectangle.FromLTRB(outer.left, inner.bottom, outer.right, bottom);
			bands[4] = inner;
			return bands;
		}
	}
}
