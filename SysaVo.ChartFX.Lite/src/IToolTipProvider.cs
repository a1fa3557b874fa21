/*
 * Same two signatures as IBarClient: the tooltip text for a point returns through the ref string.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Lite
{
	#region interface IToolTipProvider
	internal interface IToolTipProvider
	{
		bool GetToolTipText(Point pt, ref string sToolTip);
		bool ShowToolTips();
	}
	#endregion
}
