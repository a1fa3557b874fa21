namespace SysaVo.ChartFX.Lite
{
	using SysaVo.ChartFX.Lite.Base;

/// <summary>
/// A toolbar command; resource commands come from the bar's binary blob, others are created at run
/// time.
/// </summary>
public sealed class Command : ICommand, IPersistable
{
	internal string text;
	internal int pictureIndex;
	internal int commandId;
	internal CommandState state;
	internal CommandStyle style;
	internal CommandList subCommands;
	internal int position;			//pos within list where stored
	internal CommandBar owner;
	internal int selectorId;

	internal Command( CommandBar cmds, int nPos, int nID) {
		owner = cmds;
		position = nPos;
		commandId = nID;
	}

	internal Command(CommandBar cmds, ref ResourceBundle resInfo, int n, int nBaseID) {
		owner = cmds;
		position = n;
		commandId = nBaseID + n;

		//Load the Command struct

		resInfo.Stream.Position = 4 + n * 4 * 4;
		pictureIndex = resInfo.Reader.ReadInt32();		//Picture
		style = (CommandStyle)resInfo.Reader.ReadInt32(); //Style
		int pSubs = resInfo.Reader.ReadInt32();		//Pointer to SubCommand array
		int cntSubs = resInfo.Reader.ReadInt32();		//Num SubCommands

		if (cntSubs != 0) {
			if ((style & CommandStyle.SelectorChild) != 0) {
				// For selector children the count field carries the selector's id instead.
				this.selectorId = cntSubs;
			}
			else {
				if (cntSubs < 0) {
					CommandList list = SubCommandID;
					// A negative count means a virtual list of that many items.
					list.SetVirtualCount(-cntSubs);
				}
				else {
					CommandList list = SubCommandID;
					resInfo.Stream.Position = pSubs;
					for (int i = 0; i < cntSubs; i++) {
						int subId = resInfo.Reader.ReadInt32();
						// -1 entries are kept as is; other sub ids are relative to the base id.
						if (subId != -1) {		
							subId += nBaseID;
						}
						list.SetItem(i, subId);
					}
				}
			}
		}
		
		// The text resource is keyed by position, e.g. "5".
		text = resInfo.Resources.GetString(n.ToString(owner.culture));
	}

	void IPersistable.Serialize(bool b, IPersistBase d) {
		d.Serialize("Text", ref text, string.Empty);
		d.Serialize("Picture", ref pictureIndex, 0);
		state = (CommandState)d.Serialize("State", state, (CommandState)0);
		style = (CommandStyle)d.Serialize("Style", style, (CommandStyle)0);
		subCommands = (CommandList)d.Serialize("Subcommands", subCommands, null, ObjFlags.None);
	}

	/// <summary>
	/// A value indicating whether the Command is enabled (can be clicked.)
	/// </summary>
	public bool Enabled
	{
		get
		{
			if ((state & CommandState.Disabled) == 0)
			{
				return true;
			}
			return false;
		}
		set
		{
			if (value)
			{
				state &= ~CommandState.Disabled;
			}
			else
			{
				state |= CommandState.Disabled;
			}
		}
	}

	/// <summary>
	/// A value indicating if the Command is checked or not.
	/// </summary>
	public bool Checked
	{
		get
		{
			if ((state & CommandState.Checked) == 0)
			{
				return false;
			}
			return true;
		}
		set
		{
			if (value)
			{
				// Setting the same state does nothing; a change goes through the bar's push logic
				// so group rules apply.
				if ((state & CommandState.Checked) != 0) {
					return;
				}
			}
			else {
				if ((state & CommandState.Checked) == 0) {
					return;
				}
			}
			int i;
			owner.ApplyPush(null, position, this, out i );
		}
	}
	
	/// <summary>
	/// The ID of the command
	/// </summary>
	public int ID {
		get { return commandId; }
	}


	/// <summary>
	/// Indicates the picture number of the image to use on the Command.
	/// </summary>
	public int Picture {
		get { return pictureIndex; }
		set { pictureIndex = value; MarkDirty(0); }
	}
	
	/// <summary>
	/// The string displayed to the user along with the image.
	/// </summary>
	public string Text {
		get { return text; }
		set { text = value; MarkDirty(0); }
	}
	
	/// <summary>
	/// The drawing style of the Command.
	/// </summary>
	public CommandStyle Style {
		get { return style; }
		set { style = value; MarkDirty(0); }
	}

	CommandState ICommand.State {
		get { return state;}
		set { state = value;}
	}

	public CommandList SubCommandID {
		get {
			if (subCommands == null) {
				subCommands = new CommandList(commandId, owner);
			}
			return subCommands;
		}
	}

	ICommandList ICommand.List {
		get { return subCommands; }
	}

	public int FindSubCommandID(int nID) {
		if (subCommands == null) {
			return -1;
		}
		return subCommands.FindSubCommandID(nID);
	}

    public void InsertSubCommands(int count, int index) {
		SubCommandID.InsertSubCommands(count, index);
	}

	public void RemoveAllSubCommands() {
		if (subCommands != null) {
			SubCommandID.RemoveAllSubCommands();
		}
	}

	public void RemoveSubCommand(int index) {
		SubCommandID.RemoveSubCommand(index);
	}
	 
	/// <summary>
	/// With IgnoreDirty set only the given state bits are added; otherwise the command and the
	/// matching bar flag are marked dirty.
	/// </summary>
	internal void MarkDirty(CommandState b) {
		state |= b;
		if ((owner.flags & CommandBar.CommandBarFlags.IgnoreDirty) != 0) {
			return;
		}
		state |= CommandState.Dirty;
		if (position < owner.resourceCount) {
			owner.flags |= CommandBar.CommandBarFlags.BaseDirty;
		} else {
			owner.flags |= CommandBar.CommandBarFlags.ExtraCommands;
		}
	}
}

}
