/*
 * Receives mouse down, move and up events, each as MouseEventArgsX.
 */
using System.Windows.Forms;

namespace SysaVo.ChartFX.Lite
{
	internal interface IMouseTarget
	{
		void OnMouseDown(MouseEventArgsX e);

		void OnMouseMove(MouseEventArgsX e);

		void OnMouseUp(MouseEventArgsX e);
	}
}
