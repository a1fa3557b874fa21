/*
 * Display services: repaint, margin updates and queries, font, element colors and XScrToPrn.
 */
namespace SysaVo.ChartFX.Base
{
	using System.Drawing;

	public interface IDisplayInfo
	{
		void Repaint();
		void UpdateMargin(SetPropFlag ospMargin);
		Font Font {get;}
		void GetMargins(ref Size szLeftTop, ref Size szRightBottom);
		Color GetElementColor(ElementColor elem, Color color);
		int XScrToPrn(int n);
	}
}
