using System.Windows.Forms;

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Values follow the member order of IKeyboardX; keep them in step when adding a method.
	/// </summary>
	public enum IKeyboardXMethod
	{
		KeyDown=0, KeyUp=1, SetFocus=2
	}
	/// <summary>
	/// Extension interface for keyboard.
	/// </summary>
	public interface IKeyboardX
	{
		/// <summary>
		/// Called when pressed key.
		/// </summary>
		/// <param name="e">Key event arguments.</param>
		/// <returns>true if processed, false otherwize.</returns>
		bool KeyDown(KeyEventArgs e);

		/// <summary>
		/// Called when key was released.
		/// </summary>
		/// <param name="e">Key event arguments.</param>
		/// <returns>true if processed, false otherwize.</returns>
		bool KeyUp(KeyEventArgs e);

		/// <summary>
		/// Called when container was get/loose focus.
		/// </summary>
		/// <param name="focus">true if get and false if loose focus.</param>
		/// <returns>true if processed, false otherwize.</returns>
		bool SetFocus(bool focus);
	}
}
