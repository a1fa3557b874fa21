/*
 * Declares what an adornment needs from its host: element data, element drawing, background
 * painting, layout and refresh requests, and the frame ambient.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public enum AdornmentElement
	{
		MainTitle = 1,
		BackColor = 2
	}

	public interface IAdornmentHost
	{
		/// <summary>
		/// GetElementInfo returns object, so the caller casts the result according to the element
		/// asked for.
		/// </summary>
		object GetElementInfo(IGraphicsEx gx, AdornmentElement element);
		void SetElementInfo(AdornmentElement element, object data);
		void DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rPos);
		void PaintBackground(ref PaintInfo paintInfo, ref Rectangle r, ToolBorder toolBorder);
		void Refresh();
		void RecalcLayout(bool bFull);
		void OnAdornmentDirty(bool bRecalc, bool bFull);

		IFrameAmbient FrameAmbient
		{
			get;
		}
	}
}
