/*
 * Handler signature for user-change events: a sender plus ChangedByUserEventArgs.
 */
namespace SysaVo.ChartFX.Lite
{
	public delegate void ChangedByUserEventHandler(object sender, ChangedByUserEventArgs e);
}
