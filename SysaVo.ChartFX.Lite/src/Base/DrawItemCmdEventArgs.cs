/*
 * Carries one owner-draw request to a handler: the Graphics and font to draw with, the item
 * bounds, its index, state flags, sub-index and an extra parameter, all fixed by the constructor
 * and exposed read-only.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	public class DrawItemCmdEventArgs : EventArgs
	{
		Graphics	graphics;
		int			nIndex;
		Rectangle	bounds;
		DrawItemCmdState	nState;
		int	nSubIndex;
		int nParam;
		Font font;

		public DrawItemCmdEventArgs(Graphics g, Font font, Rectangle r, int nIndex, DrawItemCmdState nState, int nSubIndex, int nParam)
		{
			graphics = g;
			this.nIndex = nIndex;
			bounds = r;
			this.nState = nState;
			this.nSubIndex = nSubIndex;
			this.nParam = nParam;
			this.font = font;
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}
		public int Index
		{
			get { return nIndex; }
		}
		public Rectangle Bounds
		{
			get { return bounds; }
		}
		public DrawItemCmdState State
		{
			get { return nState; }
		}
		public int SubIndex
		{
			get { return nSubIndex; }
		}
		public int Param
		{
			get { return nParam; }
		}
		public Font Font
		{
			get { return font; }
		}
	}
}
