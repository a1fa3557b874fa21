using System.Windows.Forms;

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Values mirror the IMouseX members in declaration order.
	/// </summary>
	public enum IMouseXMethod
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2
	}
	/// <summary>
	/// Interface for mouse events processing.
	/// </summary>
	public interface IMouseX
	{
		bool MouseDown(MouseEventArgs e);
		bool MouseUp(MouseEventArgs e);
		bool MouseMove(MouseEventArgs e);
	}
}
