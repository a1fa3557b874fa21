/*
 * Represents one command of a CommandBar: its text, image, style, state flags and optional
 * sub-command list, loaded from a binary resource stream plus a resource set or through
 * IPersistable. Picture, Text and Style setters go through UpdateState, which flags the command
 * and sets the bar's update flags; Enabled notifies the bar directly and Checked is handed to the
 * bar's push handling. The sub-command list is made on first use and shares the command's ID and
 * bar.
 */
namespace SysaVo.ChartFX {
	using System;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Resources;
	using System.Security.Permissions;
	using SysaVo.ChartFX.Base;
	using SysaVo.ChartFX.Base.Design;

	public sealed class Command : ICommand, IPersistable
	{
		#region Members
		internal string m_sText;
		/// <summary>
		/// -1 means no picture; pictures loaded from resources are offset by firstImage.
		/// </summary>
		internal int m_nPicture;
		internal int m_nID;
		internal CommandState m_State;
		internal CommandStyle m_Style;
		/// <summary>
		/// Created on first use of SubCommandID; ICommand.List returns it as is, even while null.
		/// </summary>
		internal CommandList m_SubCommandID;
		internal int m_nPos;
		internal CommandBar m_Cmds;
		/// <summary>
		/// For a selector child, the position of its selector, read from the resource sub-count or
		/// set by the selector's list.
		/// </summary>
		internal int m_nSelPos;
		#endregion Members
		#region Construction-Destruction
		internal Command(CommandBar cmds, int nPos, int nID) {
			m_Cmds = cmds;
			m_nPos = nPos;
			m_nID = nID;
		}
		internal Command(CommandBar cmds, ref ResourceStreamInfo resInfo, int pos, int resourceOffset, int nBaseID, bool force, int firstImage) {
			m_Cmds = cmds;
			m_nPos = pos;
			m_nID = nBaseID + resourceOffset;
			// Each entry is four ints (picture, style, sub-list offset, sub-count) after a 4-byte
			// header; offset 3 seeks to 4 + 3 * 16 = 52.
			resInfo.stream.Position = (long) (4 + resourceOffset * 4 * 4);
			m_nPicture = resInfo.reader.ReadInt32();
			if(m_nPicture != -1)
				m_nPicture += firstImage;
			m_Style = (CommandStyle) resInfo.reader.ReadInt32();
			int nSubOffset = resInfo.reader.ReadInt32();
			int nSubCount = resInfo.reader.ReadInt32();
			// A nonzero sub-count means the selector position for a SelectorChild, a virtual list
			// of that many items when negative, or a count of IDs to read from nSubOffset when
			// positive.
			if(nSubCount != 0) {
				if((m_Style & CommandStyle.SelectorChild) != 0) {
					m_nSelPos = nSubCount;
				}
				else if(nSubCount < 0)
					this.SubCommandID.CreateSubCommandArray(-nSubCount);
				else {
					int j;
					CommandList cmdIDs = this.SubCommandID;
					resInfo.stream.Position = nSubOffset;
					for(j = 0; j < nSubCount; j++) {
						int nSubID = resInfo.reader.ReadInt32();
						// Stored IDs are relative to nBaseID; -1 stays an empty slot.
						if(nSubID != -1)
							nSubID += nBaseID;
						cmdIDs.SetSubCommandID(j, nSubID);
						if(force)
							cmdIDs[j].ToString();
						}
					}
				}
			
			// The text key is the resource offset formatted with the bar's culture.
			m_sText = resInfo.resourceSet.GetString(resourceOffset.ToString(m_Cmds.m_culture));
		}
		/// <summary>
		/// Position and resource offset are the same, with no forcing and no image offset.
		/// </summary>
		internal Command(CommandBar cmds, ref ResourceStreamInfo resInfo, int n, int nBaseID) : this(cmds, ref resInfo, n, n, nBaseID, false, 0) {	}
		#endregion Construction-Destruction
		#region IPersistable
		void IPersistable.Serialize(bool bStore, IPersistBase writer) {
			writer.Serialize("Text",		 ref m_sText,			string.Empty);
			writer.Serialize("Picture",		 ref m_nPicture,		0);
			m_State		= (CommandState)	 writer.Serialize("State",		(Enum)m_State,			(CommandState)0);
			m_Style		= (CommandStyle)	 writer.Serialize("Style",		(Enum)m_Style,			(CommandStyle)0);
			m_SubCommandID= (CommandList)	 writer.Serialize("Subcommands", m_SubCommandID,	null,			ObjFlags.None);
			}
		#endregion IPersistable
		#region Properties
		public bool Enabled {
			get {
				if((m_State & CommandState.Disabled) == 0)
					return true;
				return false;
			}
			set {
				// Only a real change reaches the bar's OnCommandChange; setting the current value
				// returns early.
				if(value) {
					if((m_State & CommandState.Disabled) == 0)
						return;
					m_State &= ~CommandState.Disabled;
				}
				else {
					if((m_State & CommandState.Disabled) != 0)
						return;
					m_State |= CommandState.Disabled;
				}
				((ICommandBar)m_Cmds).OnCommandChange(this, m_nPos, m_nID, -1, -1);
			}
		}
		public bool Checked {
			get {
				if((m_State & CommandState.Checked) == 0)
					return false;
				return true;
			}
			set {
				// This setter never flips the Checked bit itself; an actual change is passed to
				// the bar's ProcessPush.
				if(value) {
					if((m_State & CommandState.Checked) != 0)
						return;
				}
				else {
					if((m_State & CommandState.Checked) == 0)
						return;
				}
				int nRes;
				m_Cmds.ProcessPush(null, m_nPos, this, out nRes);
			}
		}
		public int ID {
				get {
				return m_nID;
			}
		}
		public int Picture {
				get {
				return m_nPicture;
			}
			set {
				m_nPicture = value;
				UpdateState(0);
			}
		}
		public string Text {
				get {
				return m_sText;
			}
			set {
				m_sText = value;
				UpdateState(0);
			}
		}
		public CommandStyle Style {
				get {
				return m_Style;
			}
			set {
				m_Style = value;
				UpdateState(0);
			}
		}
		CommandState ICommand.State {
			get {	return m_State;		}
			// Writes the flags directly, without UpdateState or any notification.
			set {	m_State = value;	}
		}
		public CommandList SubCommandID {
			get {
				if(m_SubCommandID == null)
					m_SubCommandID = new CommandList(m_nID, m_Cmds);
				return m_SubCommandID;
			}
		}
		ICommandList ICommand.List {	get {	return m_SubCommandID;	}	}
		public int FindSubCommandID(int nID) {
			if(m_SubCommandID == null)
				return -1;
			return m_SubCommandID.FindSubCommandID(nID);
		}
		public void InsertSubCommands(int count, int index) {
			this.SubCommandID.InsertSubCommands(count, index);
		}
		public void RemoveAllSubCommands() {
			// Avoids creating a list only to clear it.
			if(m_SubCommandID != null)
				this.SubCommandID.RemoveAllSubCommands();
		}
		public void RemoveSubCommand(int index) {
			// Creates the list if needed, so removing from a command without one throws from
			// ArrayList.RemoveAt.
			this.SubCommandID.RemoveSubCommand(index);
		}
		#endregion Properties
		#region Implementation
		/// <summary>
		/// The given bits are merged even while the bar is frozen, but Dirty and the bar's update
		/// flags are then left untouched. IDs outside m_nResOrg..m_nResLast request a full
		/// update; others request a plain update.
		/// </summary>
		internal void UpdateState(CommandState state) {
			m_State |= state;
			if((m_Cmds.m_nFlags & CommandBar.Flags.IgnoreDirty) != 0)
				return;
			m_State |= CommandState.Dirty;
			// Example: with m_nResOrg 100 and m_nResLast 199, ID 150 sets Commands and ID 250 sets
			// AddedCommands.
			bool bRelease = m_nID < m_Cmds.m_nResOrg || m_nID > m_Cmds.m_nResLast;
			if(!bRelease)
				m_Cmds.m_nFlags |= CommandBar.Flags.Commands;
			else
				m_Cmds.m_nFlags |= CommandBar.Flags.AddedCommands;
		}
		#endregion Implementation
	}
}
