namespace SysaVo.ChartFX.Lite.Base
{
    /// <summary>
    /// Identifies a single toggle button on a toolbar.
    /// </summary>
    public sealed class ToolItem : IPersistable
    {
        private ToolBar             m_toolBar;
        internal Command            command;
        internal int                commandPos;
        internal System.Drawing.Rectangle      bounds;

        /// <summary>
        /// Initializes a new instance of the ToolItem class.
        /// </summary>
        public ToolItem()
        {
        }

        internal ToolItem(ToolBar toolBar)
        {
            m_toolBar = toolBar;
        }

        internal ToolItem(ToolBar toolBar, int nID)
            : this(toolBar)
        {
            // Resolves the ID against the owner's command bar; with no owner the raw value is kept
            // for OwnerBar to resolve later.
            this.CommandID = nID;
        }

        void IPersistable.Serialize(bool bSaving, IPersistBase pers)
        {
            // A missing command saves as -1, and -1 clears the item on load; a value absent from
            // storage loads as 0.
            int nID = 0;

            if (bSaving)
				nID = (command == null ? -1 : command.ID);

			pers.Serialize("Cmd", ref nID, 0);

            if (!bSaving)
				this.CommandID = nID;
        }

        /// <summary>
        /// Gets or sets the ID of a command from the CommandBar.
        /// </summary>
        public int CommandID
        {
            get
            {
                if (command == null) return -1;

                return command.ID;
            }
            set
            {
                if (value == -1)
                {
                    commandPos = -1;
                    command = null;

                    return;
                }

                // With no owner, commandPos temporarily holds the command ID rather than a
                // position; OwnerBar reapplies it as an ID.
                if (m_toolBar == null)
                {
                    commandPos = value;

                    return;
                }

                ICommandBar commands = m_toolBar.commandBar;

                // An unknown ID is not checked here; command may come back null, and such items
                // paint and match as empty slots.
                commandPos = commands.GetCommandPosFromID(value);
                command = commands.GetCommandFromPos(commandPos);

                // If this is a command with a list of commands, we need to
                // set flags and get the original image.
                if (command != null && ((command.style & CommandStyle.Selector) != 0))
                {
                    int k;
                    CommandList list;

                    list = command.subCommands;

                    // Set a flag so the paint routine knows this is a special, dynamic, bar.
                    m_toolBar.flags |= StyleFlags.Style1;

                    // A virtual list has no images to pick from.
                    if ((command.style & CommandStyle.VirtualList) == 0)
                    {
                        int nCount = list.Count;

                        // If several subcommands are checked, the last one decides the selection
                        // and picture.
                        for (k = 0;  k < nCount; k++)
                        {
		                    ICommand cmd = commands[list[k]];

		                    if (cmd.Checked)
                                m_toolBar.SyncSelectorPicture(command, k);
                        }
                    }
                    else
                    {
                        // A virtual list starts at its first entry.
                        list.selectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the style of the command.
        /// </summary>
		public CommandStyle CommandStyle
		{
            get
            {
                if (command == null) return 0;

                return command.style;
            }
		}

        internal ToolBar OwnerBar
        {
            get { return m_toolBar; }
            set
            {
                if (m_toolBar != value)
                {
                    int nID = (m_toolBar == null ? commandPos : this.CommandID);

                    m_toolBar = value;

                    // Re-resolves the stored value against the new owner; see the ownerless case
                    // in CommandID.
                    this.CommandID = nID;
                }
            }
        }
    }
}
