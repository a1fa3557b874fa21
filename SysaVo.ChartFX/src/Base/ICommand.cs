/*
 * Declares the owner-draw event delegate for commands and the item states it reports.
 */
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	public delegate void DrawItemCmdEventHandler(object sender, DrawItemCmdEventArgs e);

	/// <summary>
	/// Not marked Flags, but each state is a single bit, so states can be combined.
	/// </summary>
	public enum DrawItemCmdState
	{
		Selected = 0x0001,
		Grayed =   0x0002,
		Disabled = 0x0004,
		Checked  = 0x0008,
		Focus    = 0x0010,
		Default  = 0x0020,
		ComboBoxEdit = 0x01000,
		Toolbar = 0x2000
	}
}
