namespace SysaVo.ChartFX.Lite
{
	using System;
	using System.Drawing;
	using SysaVo.ChartFX.Lite.Base;

/// <summary>
/// Holds command definitions read from a resource blob, the picture strip with one cellWidth-wide
/// cell per picture, and dirty flags that decide what gets persisted.
/// </summary>
public sealed class CommandBar : MarshalByRefObject, ICommandBar, IDisposable, IPersistable
{
	private ResourceBundle resInfo;
    [Flags]
	internal enum CommandBarFlags : int { 
		None = 0,
		BaseDirty = 0x1,
		PictureDirty = 0x2,
		ExtraCommands = 0x4,
		IgnoreDirty = 0x10
	}

	/// <summary>
	/// Positions below resourceCount are resource commands; positions from resourceCount up to
	/// commandCount are added ones.
	/// </summary>
	internal int commandCount;
	internal int resourceCount;
	private Command[] commands;
	internal int baseId;
	internal int maxId;
	internal int nextReservedId;
	internal Image picture;
	internal int cellWidth, cellHeight;
	internal ICommandPaint painter;
	internal CommandBar.CommandBarFlags flags;
	internal static ICommandUI commandUI;
	internal static bool isClient;
	internal Color transparentColor;
	internal System.Globalization.CultureInfo culture;

	private CommandEventHandler commandEventHandler;
	private CommandEventHandler commandChangeHandler;
	private DrawItemCmdEventHandler drawItemHandler;
	private MeasureItemCmdEventHandler measureItemHandler;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static ICommandUI CmdUI {
		get { return commandUI; }
		// Setting this also sets isClient and the painter's UI provider, so a null value throws
		// here.
		set {
			commandUI = value;
			isClient = commandUI.IsClient;
			SysaVo.ChartFX.Lite.Base.PaintXP.uiProvider = value;
		}
	}

	public CommandBar()
	{
		painter = new SysaVo.ChartFX.Lite.Base.PaintXP();
		culture = System.Globalization.CultureInfo.InvariantCulture;
	}

	public void Dispose() {
		if (painter != null) {
			painter.Dispose();
			painter = null;
		}
		if (picture != null) {
			picture.Dispose();
			picture = null;
		}
		// Reader and Stream are created together in Init, so closing both when Reader is set is
		// consistent.
		if (resInfo.Reader != null) {
			resInfo.Reader.Close();
			resInfo.Stream.Close();
		}
	}

	void IPersistable.Serialize(bool b, IPersistBase d) {
		// User-level persistence skips the command bar entirely.
		if ((d.Flags & PersFlags.User) != 0) {
			return;
		}
		flags = (CommandBar.CommandBarFlags)d.Serialize("Flags", flags, CommandBar.CommandBarFlags.None);
		// Base commands are saved from position 0 only when BaseDirty is set; otherwise only added
		// commands from resourceCount onward are saved.
		if ((flags & (CommandBar.CommandBarFlags.BaseDirty | CommandBar.CommandBarFlags.ExtraCommands)) != 0) {
			if (b) {
				int j;
				int p = commandCount;
				if ((flags & CommandBar.CommandBarFlags.BaseDirty) != 0) {
					j = 0;
				} else {
					j = resourceCount;
				}
				// The count is written before the loop so loading can size the array before any
				// Pos entries arrive.
				d.Serialize("Commands", ref commandCount, 0);
				for (; j < p; j++) {
					Command q = commands[j];
					if (q != null && (q.state & CommandState.Dirty) != 0) {
						d.Serialize("Pos", ref q.position, 0);
						d.Serialize("ID", ref q.commandId, 0);
						d.Serialize("Command", q, null, ObjFlags.None);
					}
				}
				// A Pos of -1 ends the command list; loading stops on it.
				j = -1;
				d.Serialize("", ref j, 0);
			} else {
				int l = 0;
				int n = 0;
				int p = 0;
				d.Serialize("Commands", ref l, 0);
				if (l > commandCount) {
					this.ResizeCommands(l);
				}
				commandCount = l;
				while (true) {
					d.Serialize("Pos", ref p, 0);
					if (p == -1) {
						break;
					}
					d.Serialize("ID", ref n, 0);
					// Each loaded command replaces any existing one at that position, dirty or
					// not.
					Command r = new Command(this, p, n);
					commands[p] = r;
					d.Serialize("Command", r, null, ObjFlags.None);
					// Always true in this branch; sub-command lists are rebound to this bar and
					// the command id after loading.
					if (!b) {
						if (r.subCommands != null) {
							r.subCommands.commandBar = this;
							r.subCommands.commandId = n;
						}
					}
				}
			}
		}
		if ((flags & CommandBar.CommandBarFlags.PictureDirty) != 0) {
			Image s = null;
			if (b) {
				Graphics t;
				// The strip is copied onto a transparent-colour background so the saved image has
				// no alpha holes.
				s = this.CopyPicture(picture, picture.Width, cellHeight, out t);
				d.Serialize("ColorTransparent", ref transparentColor, Color.Empty);
				d.Serialize("Picture", ref s, ObjFlags.None);
				t.Dispose();
				s.Dispose();
				return;
			}
			d.Serialize("ColorTransparent", ref transparentColor, Color.Empty);
			d.Serialize("Picture", ref s, ObjFlags.None);
			// Transparency is restored with the saved colour, since the stored image carries it as
			// a solid colour.
			picture = s;
			((Bitmap)picture).MakeTransparent(transparentColor);
		}
	}

	ICommandPaint ICommandBar.Painter {
		get { return painter; }
		set { painter = value; }
	}

	Bitmap ICommandBar.LoadTransparentBitmap(string b, out Color d) {
		if (resInfo.Resources == null) {
			d = Color.Empty;
			return null;
		}
		Bitmap e = (Bitmap) resInfo.Resources.GetObject(b);
		d = GetTransparentColor(e);
		return e;
	}

	/// <summary>
	/// The top-left pixel is taken as the transparent colour and made transparent on the bitmap
	/// itself.
	/// </summary>
	internal static Color GetTransparentColor(Bitmap b) {
		Color d = b.GetPixel(0, 0);
		b.MakeTransparent(d);
		return d;
	}

	internal void InitPicture() {
		if (picture == null) {
			picture = ((ICommandBar)this).LoadTransparentBitmap("Image", out transparentColor);
		}
		// The cell height is the full strip height; pictures are laid out side by side.
		cellHeight = picture.Size.Height;
		painter.SetImage(picture, cellWidth, cellHeight);
	}

	/// <summary>
	/// Pictures load lazily: immediately on a client, otherwise only when forced by b.
	/// </summary>
	bool ICommandBar.DelayedInit(bool b) {
		if (picture == null) {
			if (isClient || b) {
				this.InitPicture();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// d is the cell width, e the base id, f the max id (-1 means resourceCount), g the first
	/// reserved id.
	/// </summary>
	void ICommandBar.Init(System.Resources.ResourceSet b, int d, int e, int f, int g) {
		System.Resources.ResourceSet h = resInfo.Resources;
		resInfo.Resources = b;
		byte[] i;
		object l = resInfo.Resources.GetObject("Commands");
		// The command blob may be stored as Base64 text or as raw bytes.
		if (l is string) {
			i = Convert.FromBase64String((string)l);
		} else {
			i = (byte[])l;
		}
		resInfo.Stream = new System.IO.MemoryStream(i, false);

		// set up binary reader
		resInfo.Reader = new System.IO.BinaryReader(resInfo.Stream);

		// on reinitialization only reload the strings of the existing commands
		if (h != null && e == -1) {
			int n;
			for (n = 0; n < resourceCount; n++) {
				Command p = commands[n];
				if (p != null) {
					p.text = b.GetString(n.ToString(culture));
				}
			}
			return;
		}

		// load up main header
		resourceCount = resInfo.Reader.ReadInt32();
		// A nonzero commandCount, e.g. from earlier loading, is kept so added commands survive.
		if (commandCount == 0) {
			commandCount = resourceCount;
		}
		baseId = e;
		maxId = f == -1 ? resourceCount : f;
		nextReservedId = g;
		if (commands == null) {
			commands = new Command[commandCount];
		}
		cellWidth = d;
		if (isClient) {
			InitPicture();
		}
	}

	public Font Font {
		get { return painter.Font; }
		set { painter.Font = value; }
	}

	public CommandPaintStyle CommandPaintStyle {
		get { return painter.Style; }
		set { painter.Style = value; }
	}

	public Command AddCommand(int nID) {
		// Ids outside baseId..maxId are extra commands and are marked dirty so they get saved.
		bool flag = nID < baseId || nID > maxId;

		if (commands == null || commandCount == commands.Length) {
			// The array grows in steps of 10.
			ResizeCommands(commandCount + 10);
		}
		Command q = new Command(this, commandCount, nID);
		if (flag) {
			flags |= CommandBar.CommandBarFlags.ExtraCommands;
			q.state |= CommandState.Dirty;
		}
		commands[commandCount++] = q;
		return q;
	}

	public Command this[int nID] {
		get {
			int i = 0;
			// Resource commands are found by offset: with baseId 100, id 103 is position 3.
			if (nID >= baseId) {
				i = nID - baseId;
				if (i < resourceCount) {
					return this.GetCommandAt(i);
				}
			}
			i = this.GetCommandPos(nID);
			Command j;
			if (i == -1) {
				// An unknown id creates a new command instead of returning null.
				j = this.AddCommand(nID);
			} else {
				j = commands[i];
			}
			return j;
		}
	}

	int ICommandBar.GetCommandPosFromID(int b) {
		return GetCommandPos(b);
	}

	private int GetCommandPos(int b) {
		// check normal list first

		if (b >= baseId) {
			int i;
			i = b - baseId;
			if (i < resourceCount) {
				return i;
			}
		}

		int j;
		for (j = resourceCount; j < commandCount; j++) {
			Command k = commands[j];
			if (k != null && k.commandId == b) {
				return j;
			}
		}

		return -1;
	}

	Command ICommandBar.GetCommandFromPos(int b) {
		return GetCommandAt(b);
	}

	private Command GetCommandAt(int b) {
		Command q = commands[b];
		if (q == null) {
			// Resource commands are built from the blob on first access and cached.
			q = commands[b] = new Command(this, ref resInfo, b, baseId);
		}
		return q;
	}

	int ICommandBar.ProcessPush(object objSource, int nPos, ICommand icmd, out int nGroupOffset) {
		return ApplyPush(objSource, nPos, icmd, out nGroupOffset);
	}

	internal int ApplyPush(object objSource, int nPos, ICommand icmd, out int nGroupOffset) {
		Command cmd = icmd as Command;
		int nID = cmd.ID;
		bool bChanged = false;
		int nPosOld = -1;
		int nIDOld = -1;
		// nGroupOffset returns how far back the group head lies, so the caller can adjust its position.
		nGroupOffset = 0;	// tells parent how much to decrease its stack

		int nRet;

		if ((cmd.style & CommandStyle.VirtualList) != 0) {
			// Virtual lists pass the selected index as a negative nPos.
			cmd.subCommands.selectedIndex = -nPos;	//Selected index
			bChanged = true;
			nRet = -nPos;
		} else {	
			nRet = nID;
			if ((cmd.style & (CommandStyle.TwoState | CommandStyle.Group)) != 0) {
				bool bGroup = (
						cmd.style & CommandStyle.Group) != 0;
				Command cmdSibling;
				Command cmdSelector = cmd.selectorId != 0 ? GetCommandAt(cmd.selectorId) : null;

				if ((cmd.state & CommandState.SelectorList) != 0) {
					// Selector children: uncheck the sibling that was checked and check this one;
					// the result reports the selector id.
					foreach (int nSubID in cmdSelector.SubCommandID)
					{
						int nSubPos = GetCommandPos(nSubID);
						cmdSibling = GetCommandAt(nSubPos);
						if ((cmdSibling.state & CommandState.Checked) != 0) {
							nPosOld = nSubPos;
							nIDOld = nSubID;
							cmdSibling.state &= ~CommandState.Checked;
							break;
						}
					}
					cmd.state |= CommandState.Checked;
					nGroupOffset = nID;
					nRet = cmdSelector.ID;
				} else if ((cmd.state & CommandState.Checked) != 0 && !bGroup) {
					cmd.state &= ~CommandState.Checked;
				} else {
					if (bGroup) {
						int nScan = nPos;
						// Scan back to the group head, clearing any checked member on the way.
						for (; nScan >= 0; nScan--) {
							cmdSibling = GetCommandAt(nScan); 
							if ((cmdSibling.state & CommandState.Checked) != 0) {
								cmdSibling.state &= ~CommandState.Checked;
								nPosOld = nScan;
								nIDOld = cmdSibling.commandId;
							}
							if ((cmdSibling.style & CommandStyle.GroupHead) == CommandStyle.GroupHead) {
								nGroupOffset = nPos - nScan;
								break;
							}
						}
						// If nothing was checked before, scan forward until a group head or a
						// non-group command ends the group.
						if (nPosOld == -1) {	// nothing found so far
							nScan = nPos + 1;
							for (; nScan < commandCount; nScan++) {
								cmdSibling = GetCommandAt(nScan); 
								if ((cmdSibling.style & CommandStyle.GroupHead) == CommandStyle.GroupHead) {
									break;
								}
								if ((cmdSibling.style & CommandStyle.Group) == 0) {
									break;
								}
								if ((cmdSibling.state & CommandState.Checked) != 0) {
									cmdSibling.state &= ~CommandState.Checked;
									nPosOld = nScan;
									nIDOld = cmdSibling.commandId;
									break;
								}
							}
						}
					}
					cmd.state |= CommandState.Checked;
					// The result is the index within the group, e.g. id 12 with head 2 back gives
					// 10.
					nRet = nID - nGroupOffset;
				}
				bChanged = true;
				if (cmdSelector != null && (
					(cmdSelector.style & CommandStyle.Selector) != 0)) {
					cmdSelector.subCommands.selectedIndex = nID;
					// With ChildImage the selector shows the chosen child's picture.
					if ((cmdSelector.style & CommandStyle.ChildImage) != 0) {
						cmdSelector.pictureIndex = cmd.Picture;
					}
				}
			}				
		}
		if (bChanged && isClient && commandChangeHandler != null) {
			this.RaiseCommandChange(objSource, cmd.position, nID, nPosOld, nIDOld);
		}
		return nRet;
	}

	bool ICommandBar.PushCommand(object b, int d, ICommand e, bool f, object g) {
		if (e == null) {	// no button
			return false;
		}
		int k;
		int h = ApplyPush(b, d, e, out k);
		ICommandList l = e.List;
		// Commands without sub-commands raise their event at once; returning true tells the caller
		// to show a menu.
		if (l == null || l.Count == 0) {
			// no sub commands
			RaiseCommand(h, k, g);
			return false;
		}
		if (f) {
			RaiseCommand(e.ID, h, g);
		    return false;
		}
		return true;
	}

	void ICommandBar.PushCommand(object b, int d, ICommand e, System.Drawing.Point f, SysaVo.ChartFX.Lite.Base.CommandEventHandler g, SysaVo.ChartFX.Lite.Base.CommandMenuFlags h) {
		ICommandBar t = this;
		if (!t.PushCommand(b, d, e, false, null)) {
			return;
		}
		t.ShowCommandMenu(e, d, b, f, g, h, null);
	}

	void ICommandBar.ShowCommandMenu(ICommand b, int d, object e, Point f, CommandEventHandler g, CommandMenuFlags h, object i) {
		if (b == null) {
			b = this.GetCommandAt(d);
		}
		CmdUI.ShowMenu(e, f, this, b, g, h, commandEventHandler, i);
	}

	int ICommandBar.GetNextReservedID() {
		// Hands out reserved ids in increasing order.
		return nextReservedId++;
	}

	bool ICommandBar.IgnoreDirty {
		get { return (flags & CommandBar.CommandBarFlags.IgnoreDirty) != 0; }
		set {
			if (value) {
				flags |= CommandBar.CommandBarFlags.IgnoreDirty;
			} else {
				flags &= ~CommandBar.CommandBarFlags.IgnoreDirty;
			}
		}
	}

	/// <summary>
	/// Caller must dispose the returned bitmap and graphics; the area past the old strip stays
	/// transparent-coloured.
	/// </summary>
	private Bitmap CopyPicture(Image b, int d, int e, out Graphics f) {
		Bitmap g = new Bitmap(b, d, e);
		f = Graphics.FromImage(g);
		Brush h = new SolidBrush(transparentColor);
		f.FillRectangle(h, 0, 0, d, e);
		h.Dispose();
		f.DrawImageUnscaled(picture, 0, 0);
		return g;
	}

	public void ChangePicture(int n, Image img) {
		((ICommandBar)this).DelayedInit(true);
		if ((flags & CommandBar.CommandBarFlags.IgnoreDirty) == 0) {
			flags |= CommandBar.CommandBarFlags.PictureDirty;
		}
		Graphics h = Graphics.FromImage(picture);
		// Draws into cell n, at x = cellWidth * n; e.g. cell 3 at width 16 starts at x 48.
		h.DrawImageUnscaled(img, cellWidth * n, 0, img.Width, picture.Height);
		h.Dispose();
	}

	public int AddPicture(Image img) {
		((ICommandBar)this).DelayedInit(true);
		if ((flags & CommandBar.CommandBarFlags.IgnoreDirty) == 0) {
			flags |= CommandBar.CommandBarFlags.PictureDirty;
		}
		// The new picture is appended at the right end of the strip.
		int i = picture.Width;
		int j = picture.Height;
		int k = img.Width;
		Graphics l;
		Bitmap m = this.CopyPicture(picture, i + k, j, out l);
		l.DrawImageUnscaled(img, i, 0, k, j);
		l.Dispose();
		picture.Dispose();
		m.MakeTransparent(transparentColor);
		picture = m;
		painter.SetImage(picture, cellWidth, cellHeight);
		// Returns the new cell index, e.g. old width 64 with cell width 16 gives 4.
		return i / cellWidth;
	}

	private void ResizeCommands(int b) {
		Command[] d = new Command[b];
		if (commands != null) {
			// Only the first commandCount entries are copied; b must be at least commandCount.
			Array.Copy(commands, 0, d, 0, commandCount);
		}
		commands = d;
	}

	public event CommandEventHandler CommandEvent {
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		add {
			commandEventHandler += value;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		remove {
			commandEventHandler -= value;
		}
	}


 
	public event CommandEventHandler CommandChange {
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		add {
			commandChangeHandler += value;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		remove {
			commandChangeHandler -= value;
		}
	}

	public event DrawItemCmdEventHandler DrawItem {
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		add {
			drawItemHandler += value;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		remove {
			drawItemHandler -= value;
		}
	}

	public event MeasureItemCmdEventHandler MeasureItem {
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		add {
			measureItemHandler += value;
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		remove {
			measureItemHandler -= value;
		}
	}

	void ICommandBar.OnCommandEvent(CommandsEventArgs b) {
		this.RaiseCommandEvent(b);
	}

	internal void RaiseCommandEvent(CommandsEventArgs b) {
		if (commandEventHandler != null) {
			commandEventHandler(this, b);
		}
	}

	private void RaiseCommand(int b, int d, object e) {
		if (commandEventHandler != null) {
			CommandsEventArgs ef = new CommandsEventArgs(b, d);
			ef.objExtra = e;
			commandEventHandler(this, ef);
		}
	}

	void ICommandBar.OnCommandChange(object objSource, int nPos, int nID, int nPos2, int nID2) {
		RaiseCommandChange(objSource, nPos, nID, nPos2, nID2);
	}

	private void RaiseCommandChange(object objSource, int nPos, int nID, int nPos2, int nID2) {
		if (commandChangeHandler != null) {
			commandChangeHandler(this, new CommandsEventArgs(objSource, nPos, nID, nPos2, nID2));
		}
	}

	void ICommandBar.OnDrawItem(Graphics b, Font d, int e, int f, int g, int h, int i, int l, DrawItemCmdState n, int p) {
		if (drawItemHandler != null) {
			drawItemHandler(this, new DrawItemCmdEventArgs(b, d, new Rectangle(g, h, i, l), e, n, f, p));
		}
	}

	void ICommandBar.OnMeasureItem(MeasureItemCmdEventArgs b) {
		// Items default to 18 by 18 before handlers may change them.
		b.ItemWidth = b.ItemHeight = 18;
		if (measureItemHandler != null) {
			measureItemHandler(this, b);
		}
	}
}
}
