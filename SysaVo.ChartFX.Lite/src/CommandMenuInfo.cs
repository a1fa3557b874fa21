/*
 * Turns a command bar's command lists into owner-drawn Windows Forms menus. PopulateMenu builds
 * one CommandMenuInfo per menu level, lays the parent's list out as a grid, and adds a
 * CommandMenuItem for each cell. When an item's command has its own list, the item calls
 * PopulateMenu again, so submenus are built depth-first. Items hand measuring and painting to the
 * bar's Painter, and a click either calls the supplied handler or pushes the command on the bar.
 */
namespace SysaVo.ChartFX.Lite
{
	using System;
	using SysaVo.ChartFX.Lite.Base;
	
	internal sealed class CommandMenuInfo
	{
		internal CommandStyle style;
		internal ICommandBar commands;
		internal CommandPaintFlags paintFlags;
		internal ICommand command;
		internal CommandEventHandler handler, setupHandler;
		internal int commandId;
		internal bool isOwnerDraw, hasExternalHandler;
		internal object extraObject;
		
		public CommandMenuInfo(ICommandBar cmds, ICommand cmdParent, CommandEventHandler handler, bool bExternalHandler, CommandEventHandler handlerSetup, object objExtra)
		{
			commands = cmds;
			command = cmdParent;
			
			style = cmdParent.Style;
			this.handler = handler;
			setupHandler = handlerSetup;
			commandId = cmdParent.ID;
			isOwnerDraw = ((style & CommandStyle.OwnerDraw) != 0);
			hasExternalHandler = bExternalHandler;
			extraObject = objExtra;
			
			// For example, VirtualList without PreferImage gives
			// List|NoSelector|MenuBar|Text|NoImage and forces owner drawing, while a plain style
			// gets ComboEdit instead of NoImage.
			paintFlags = CommandPaintFlags.List | CommandPaintFlags.NoSelector | CommandPaintFlags.MenuBar | CommandPaintFlags.Text;
			
			if ((style & CommandStyle.VirtualList) != 0)
			{
				paintFlags |= CommandPaintFlags.NoImage;
				isOwnerDraw = true;
			}
			else
			{
				paintFlags |= CommandPaintFlags.ComboEdit;
			}
			if (handler != null)
				paintFlags |= CommandPaintFlags.NoListSel;			
			
			// This is checked last so that PreferImage overrides the VirtualList branch: NoImage
			// is cleared and MenuFixes is added.
			if ((style & CommandStyle.PreferImage) != 0)
			{
				paintFlags |= CommandPaintFlags.MenuFixes;
				paintFlags &= ~CommandPaintFlags.NoImage;
			}
		}
	}

	internal sealed class CommandMenuItem : System.Windows.Forms.MenuItem
	{
		private ICommand command;
		/// <summary>
		/// Holds a position in the bar, a virtual-list index, or -1 for a filler cell, depending on
		/// which constructor branch is taken.
		/// </summary>
		private int position;

		private CommandMenuInfo menuInfo;
		private int indent;	// indent level
		
		internal CommandMenuItem(ICommandBar cmds, CommandMenuInfo info, ICommand cmd, int nID)
		{
			menuInfo = info;
			
			base.OwnerDraw = true;
			
			// -1 marks a grid cell with no command behind it, so the item stays disabled.
			if (nID == -1)
			{
				command = null;
				position = -1;
				base.Enabled = false;
			}
			else if ((info.style & CommandStyle.VirtualList) != 0)
			{
				position = nID;
				command = info.command;	// command is the parent object; position is the position
			}
			else
			{
				// With no command object, nID is a command ID that still has to be resolved;
				// otherwise nID is already the position. PopulateMenu uses the first form for a
				// SmartList's single sub-command.
				if (cmd == null)
				{
					position = cmds.GetCommandPosFromID(nID);
					command = cmds.GetCommandFromPos(position);
				} 
				else
				{
					position = nID;
					command = cmd;
				}	
				
				base.Enabled = command.Enabled;

				ICommandList list = command.List;
				
				// A non-empty list makes this item a submenu, built with this level's handlers and
				// extra object.
				if (list != null && list.Count > 0)
				{
					PopulateMenu(cmds, command, this, info.handler, info.hasExternalHandler, info.setupHandler, info.extraObject);
				}				
			}
		}

		internal static void PopulateMenu(ICommandBar cmds, ICommand cmdParent, System.Windows.Forms.Menu menu, CommandEventHandler handler, bool bExternalHandler, CommandEventHandler handlerSetup, object objExtra)
		{
			System.Windows.Forms.Menu.MenuItemCollection items = menu.MenuItems;
			CommandMenuItem item;
			int n = 0;
			int nKx, nKy;
			bool bPreferImage;
			bool bTrans;
			int nPos;
			ICommand cmd;

			CommandMenuInfo lpInfo = new CommandMenuInfo(cmds, cmdParent, handler, bExternalHandler, handlerSetup, objExtra);		// data shared by each command
			
			int nIndent = 0;
			
			ICommandList cmdList = lpInfo.command.List;
			int nCount = cmdList.Count;
			
			bTrans = ((lpInfo.style & CommandStyle.Transposed) != 0) ? true : false;
			
			// With PreferImage, the setup handler may report the grid shape through
			// GetSelectorLayout; if the reported size is empty, the shape is computed from the
			// count. Without PreferImage, all items form one run.
			if ((lpInfo.style & CommandStyle.PreferImage) != 0)
			{
				CommandsEventArgs args = new CommandsEventArgs(cmdParent.ID, -1);
				args.nNotify = CommandEventNotify.GetSelectorLayout;
				
				if (handlerSetup != null)
					handlerSetup(null, args);

				if (args.size.IsEmpty)
				{	
					ConvertHelper.ComputeGridDimensions(nCount, out nKx, out nKy);
				} 
				else
				{
					nKx = args.size.Width;
					nKy = args.size.Height;
				}
				
				bPreferImage = true;
			}
			else 
			{
				bPreferImage = false;
				
				nKx = nCount;
				nKy = 1;
			}
			
			int nX = 0;
			int nY = 0;
			// Every cell gets an item. A 3x2 grid over 5 commands makes the sixth cell a disabled
			// filler, and a grid smaller than the list leaves the remaining commands out.
			int nArr0 = (nKx * nKy);
			
			for (n = 0; n < nArr0; n++)
			{
				// Transposed reads the list column-major: with nKx=3 and nKy=2, cells 0 to 5 take
				// entries 0, 2, 4, 1, 3, 5.
				int nID2 = ((bTrans) == false ? n : ((nX * nKy) + nY));
				int nID = (nID2 < nCount) ? cmdList[nID2] : -1;
				
				if (nID != -1 && (lpInfo.style & CommandStyle.VirtualList) == 0)
				{
					Command cmdFound;
					
					nPos = cmds.GetCommandPosFromID(nID);
					cmdFound = cmds.GetCommandFromPos(nPos);

					// A SmartList with exactly one sub-command is replaced by that sub-command,
					// passed as an ID with a null command.
					if ((cmdFound.Style & CommandStyle.SmartList) != 0 && cmdFound.SubCommandID.Count == 1)
					{
						nPos = cmdFound.SubCommandID[0];
						cmdFound = null;
					}
					
					cmd = cmdFound;
				
				}
				else
				{
					cmd = null;
					nPos = nID;
				}

				item = new CommandMenuItem(cmds, lpInfo, cmd, nPos);
				item.indent = nIndent;

				// Break opens a new menu column at each group of nKx items, so the grid shows as
				// nKy columns.
				if (bPreferImage && nX == 0)
				{
					item.Break = true;
				}
			
				items.Add(item);
				
				nX++;
				if (nX == nKx)
				{
					nX = 0; 
					nY++;
				}
			}
		}
		
		internal static void SyncPainter(ICommandBar cmds, CommandStyle nStyle)
		{
			cmds.Painter.SyncSystem(true, nStyle);
		}
		
		/// <summary>
		/// Painting uses the item's own command and position even on owner-drawn levels, unlike
		/// measuring.
		/// </summary>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			CommandPaintFlags nAa = ((CommandMenuInfo) this.menuInfo).paintFlags;
			
			if (indent != 0)
				nAa |= CommandPaintFlags.IndentText;
				
			((CommandMenuInfo) this.menuInfo).commands.Painter.OnDrawItem(((CommandMenuInfo) this.menuInfo).commands, ConvertHelper.CreateDrawItemArgs(e, null, position), nAa, command, position);
		}

		/// <summary>
		/// Owner-drawn levels, every virtual list included, are measured against the parent command
		/// and its ID.
		/// </summary>
		private void GetPaintTarget(out ICommand cmd, out int nID)
		{
			if (menuInfo.isOwnerDraw)
			{
				cmd = menuInfo.command;
				nID = menuInfo.commandId;
			}
			else
			{
				cmd = command;	// command item is not owner-drawn
				nID = position;
			}
		}

		protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			ICommand cmd;
			int nAgg;

			GetPaintTarget(out cmd, out nAgg);
			MeasureItemCmdEventArgs args = ConvertHelper.CreateMeasureItemArgs(e, null, nAgg, e.Index);

			CommandPaintFlags nAa = menuInfo.paintFlags;
			
			if (indent != 0) nAa |= CommandPaintFlags.IndentText;
			
			menuInfo.commands.Painter.OnMeasureItem(((CommandMenuInfo) this.menuInfo).commands, args, nAa, cmd, nAgg);	
		
			e.ItemWidth = args.ItemWidth;
			e.ItemHeight = args.ItemHeight;
		}

		protected override void OnClick(System.EventArgs e)
		{
			int nID = position;
			
			// Virtual-list clicks report the index negated, so position 3 is sent as -3.
			if ((menuInfo.style & CommandStyle.VirtualList) != 0) nID = - position;

			// A handler takes over the click, and the return below keeps PushCommand from also
			// running.
			if (menuInfo.handler != null)
			{
				CommandsEventArgs args;
				
				if (menuInfo.hasExternalHandler)	// external handler?
				{
					int nCmd;
					
					// Which pair goes into the event depends on whether this command has a further
					// list.
					int n = menuInfo.commands.ProcessPush((System.Windows.Forms.MenuItem) this, nID, command, out nCmd);
					// is the selection at this level, or is there more depth?
					ICommandList list = command.List;
					
					if (list == null || list.Count == 0)
					{
						args = new CommandsEventArgs(n, nCmd);
					}
					else
					{
						args = new CommandsEventArgs(command.ID, n);	// absolute ID + relative
					}
					
					System.Windows.Forms.ContextMenu menu = GetContextMenu();
					object oThis = menu.SourceControl;
				}
				else
				{
					// This path sends the raw position, not the negated virtual-list value.
					args = new CommandsEventArgs(null, command.ID, position, -1, -1);
				}
				
				args.objExtra = menuInfo.extraObject;
				menuInfo.handler(null, args);
				return;
			}

			menuInfo.commands.PushCommand(null, nID, command, true, menuInfo.extraObject);
		}
	}
}
