/*
 * Defines how command events are notified and the flags that steer command menus and their
 * painting.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	public enum CommandEventNotify
	{
		Click = 0,
		GetSelectorLayout = 1,
		GetItemsCount = 2
	}

	[Flags]
	public enum CommandMenuFlags
	{
		ExternalHandler = 1,
		TopMenu = 2
	}

	[Flags]
	public enum CommandPaintFlags
	{
        /// <summary>
        /// Each paint flag is its own power of two, from 1 to 8192, so any mix can be ORed
        /// together.
        /// </summary>
        Horz = 1,
        List = 2,
        NoImage = 4,
        NoSelector = 8,
        NoListSel = 16,
        MenuBar = 32,
        NoCheck = 64,
        MenuFixes = 128,
        Text = 256,
        ComboEdit = 512,
        ForceOwnerDraw = 1024,
        Toolbar = 2048,
		IndentText = 4096,
		Combo = 8192
	}
}
