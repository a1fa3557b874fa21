using System.Drawing;
using SysaVo.ChartFX.Base;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Values follow the IPaintX member order, from background through recalculation.
	/// </summary>
	public enum IPaintXMethod
	{
		PaintBackground=0, PaintBefore=1, PaintAfter=2, PaintRecalc=3
	}

	/// <summary>
	/// Interface for painting extensions.
	/// </summary>
	public interface IPaintX
	{
		/// <summary>
		/// caled to paint background.
		/// </summary>
		/// <param name="gx">grephics to draw on.</param>
		/// <param name="r">area to paint on.</param>
		/// <param name="print"><b>true</b> - in print, <b>false</b> - on screen.</param>
		/// <returns>true if handled, false otherwize.</returns>
		bool PaintBackground(IGraphicsEx gx, Rectangle r, bool print, int logX, int logY);
		bool PaintBefore(IGraphicsEx gx, Rectangle r, bool print, int logX, int logY);
		bool PaintAfter(IGraphicsEx gx, Rectangle r, bool print, int logX, int logY);
		/// <summary>
		/// Unlike the other paint callbacks, this one takes no logical X and Y values.
		/// </summary>
		bool PaintRecalc(IGraphicsEx gx, Rectangle r, bool print);
	}
}
