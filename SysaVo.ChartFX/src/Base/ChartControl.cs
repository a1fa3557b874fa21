/*
 * Declares the delegate type for handlers that receive a MeasureItemCmdEventArgs.
 */
using SysaVo.ChartFX;
using System.Windows.Forms;
using System.Resources;


namespace SysaVo.ChartFX.Base
{
	public delegate void MeasureItemCmdEventHandler(object sender,MeasureItemCmdEventArgs e);
}
