/*
 * An image painter for command items. SetImage supplies an image with an item width and height,
 * PaintImage draws item nImg with highlight and command state, and CalcSize measures the result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface IUIPaint: IDisposable
	{
		void SetImage(Image img, int wImg, int hImg);
		void PaintImage(Graphics g, int nImg, HiliteFlags flags, CommandState commandState, ref Rectangle r, ref CommandPaint cmdPaint);
		Size CalcSize(int imageGap);
	};
}
