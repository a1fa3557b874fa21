/*
 * Holds the ordered sub-command IDs of one command in a CommandBar, in one of two modes. In stored
 * mode the IDs live in subCommands; in virtual mode the count comes from the bar through a
 * GetItemsCount command event and each index is its own ID. virtualCount of -1 selects stored
 * mode. Changes to the list mark the owning command with DirtyList through ResetList. Assigning an
 * item on a Selector-style command links every stored sub-command back to the owner's position.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;

namespace SysaVo.ChartFX.Lite.Base
{
	public sealed class CommandList : ICommandList, IEnumerable, IPersistable
	{
		/// <summary>
		/// Boxed int command IDs; -1 marks a placeholder slot.
		/// </summary>
		internal ArrayList subCommands;
		internal int selectedIndex;
		/// <summary>
		/// -1 means stored mode; any other value is the last item count known for virtual mode.
		/// </summary>
		internal int virtualCount;
		internal CommandBar commandBar;
		internal int commandId;

		/// <summary>
		/// With this constructor commandBar stays null, and ResetList and the indexer setter then
		/// skip their bar updates.
		/// </summary>
		public CommandList()
		{
			subCommands = new ArrayList();
			selectedIndex = -1;
			virtualCount = -1;
		}

		internal CommandList(int nID, CommandBar cmds) : this()
		{
			commandBar = cmds;
			commandId = nID;
		}

		void IPersistable.Serialize(bool b, IPersistBase d)
		{
			// The same call writes or reads the count; -1 is the default value.
			d.Serialize("VirtualCount", ref virtualCount, -1);

			if(b)
			{
				// ToArray(typeof(int)) requires every entry to be a boxed int.
				int [] x = (int [])subCommands.ToArray(typeof(int));
				d.Serialize("Items", x, null, ObjFlags.Array);
			}
			else
			{
				int [] x = (int [])d.Serialize("Items", null, null, ObjFlags.Array);
				// Loaded items are appended after any entries already present.
				subCommands.AddRange(x);
			}
		}

		/// <summary>
		/// Each read raises GetItemsCount, and the handler's answer in nID2 is cached in
		/// virtualCount and returned.
		/// </summary>
		internal int VirtualItemCount
		{
			get
			{
				 // update
				CommandsEventArgs eNew = new CommandsEventArgs(commandId, virtualCount);
				eNew.nNotify = CommandEventNotify.GetItemsCount;
				commandBar.RaiseCommandEvent(eNew);
				return (virtualCount = eNew.nID2);
			}
		}

		public int Count 
		{
			get 
			{
				return virtualCount == -1? subCommands.Count: VirtualItemCount;
			}
		}

		/// <summary>
		/// Overwrites an existing slot, otherwise inserts. ArrayList.Insert throws for an index
		/// more than one past the end.
		/// </summary>
		internal void SetItem(int nItem, int nValue)
		{
			if(nItem < subCommands.Count)
				subCommands[nItem] = nValue;
			else
				subCommands.Insert(nItem, nValue);
		}

		public int this[int nItem] 
		{ 
			get
			{
				// In virtual mode the index is the ID, checked against the cached count: with
				// virtualCount 5, this[3] is 3 and this[5] is -1.
				if(virtualCount != -1)
				{
					if(nItem >= virtualCount)
						return -1;
					return nItem;
				}
	
				if(nItem < subCommands.Count)
					return (int)subCommands[nItem];
				return -1;
			}

			set
			{
				ResetList();
				SetItem(nItem, value);
				
				if(value != -1 && commandBar != null)
				{
					Command cmd = commandBar[commandId];
					if((cmd.Style & CommandStyle.Selector) != 0)
					{
						int nPos = ((ICommandBar)commandBar).GetCommandPosFromID(commandId);
						// Every stored sub-command records the owner's position as its selectorId
						// and gains the SelectorList state, and the newly assigned command gets
						// Group style.
						foreach(int nCmdID in subCommands)
						{
							Command cmdPopup = commandBar[nCmdID];
							cmdPopup.selectorId = nPos;
							cmdPopup.state |= CommandState.SelectorList;
						}
						commandBar[value].Style |= CommandStyle.Group;
					}
				}
			}
		}

		public void RemoveSubCommand(int nIndex)
		{
			ResetList();
			subCommands.RemoveAt(nIndex);
		}

		public void RemoveAllSubCommands()
		{
			ResetList();
			subCommands.Clear();
		}

		public int FindSubCommandID(int nID)
		{
			int nI, nN = subCommands.Count;

			for(nI = 0; nI < nN; nI++)
			{
				if(nID == (int)subCommands[nI])
					return nI;
			}

			return -1;

		}

		/// <summary>
		/// nIndex -1 appends. For example, [7,8] with (2,1) becomes [7,-1,-1,8].
		/// </summary>
		public void InsertSubCommands(int nItems, int nIndex)
		{
			if(nIndex == -1)
				nIndex = subCommands.Count;
			for(int n = 0; n < nItems; n++)
				subCommands.Insert(nIndex, -1);
			ResetList();
		}

		/// <summary>
		/// Entering virtual mode discards stored IDs and selects item 0. Passing -1 returns to
		/// stored mode with an empty list.
		/// </summary>
		internal void SetVirtualCount(int nVirtualCount)
		{
			virtualCount = nVirtualCount;
			subCommands.Clear();
			selectedIndex = 0;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if(virtualCount == -1)
				return subCommands.GetEnumerator();

			return new CommandVirtualList(VirtualItemCount);
		}

		#region  ICommandList 

		/// <summary>
		/// The setter clamps to at least 0, so after any assignment Selected never reads -1, even
		/// for an empty list.
		/// </summary>
		int ICommandList.Selected
		{
			get	{
			return selectedIndex;	}
			set	{
			// Clamped to 0..count-1, where count is virtualCount for a virtual list and the stored
			// item count otherwise.
			selectedIndex = Math.Max(Math.Min(value, (virtualCount == -1 ? subCommands.Count : virtualCount) - 1), 0);	}
		}

		#endregion

		#region internal stuff
		private void ResetList()
		{
			if(commandBar == null)
				return;
			Command cmd = commandBar[commandId];
			cmd.MarkDirty(CommandState.DirtyList);
		}

		#endregion
	}
}
