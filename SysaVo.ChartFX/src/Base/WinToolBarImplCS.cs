/*
 * A toolbar client for a host bar: an array of ToolItem entries, each bound by ID to a command in
 * a CommandBar, painted with the command bar's painter and driven by mouse callbacks. The host
 * passes its IBarImpl through BarEvent.SetBarImpl, and most members read m_bar, so that event must
 * come first. Commands must be set before items resolve IDs, because ToolItem.CommandID looks them
 * up in the owner's m_cmds. Hover, press and highlight state lives in m_nOver, m_nPressed and
 * m_nHilite. m_tbFlags holds orientation, text-only mode, dirtiness, visibility, popup and
 * list-selector bits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace SysaVo.ChartFX.Base {

[ ToolboxItem(false) ]
public sealed partial class ToolBar : IBarClient, IBarClientMouse, IToolBar, IPersistable {

	/// <summary>
	/// Command bar whose commands the items point at. m_cmdBar holds the same object seen as
	/// ICommandBar and is set only by the Commands setter.
	/// </summary>
	internal   CommandBar     m_cmds;
	private    ICommandBar    m_cmdBar;
	/// <summary>
	/// A null array means no items, and Length then reports 0.
	/// </summary>
	internal   ToolItem[]     m_items;
	internal   TB             m_tbFlags;
	private    IBarImpl       m_bar;
	/// <summary>
	/// Index of the item under the pointer, or -1 for none.
	/// </summary>
	internal   int            m_nOver;
	private    int            m_nToolTipItem;
	/// <summary>
	/// Index of the item pressed while the mouse is captured, or -1 when no button is down.
	/// </summary>
	private    int            m_nPressed;
	internal   HiliteFlags    m_nHilite;
	/// <summary>
	/// Band tested in OnMouseMove: its top and bottom for a horizontal bar, its left and right for
	/// a vertical one.
	/// </summary>
	private    Rectangle      m_rDrawn;
	private    Size           m_size;
	/// <summary>
	/// Transparent means no color of its own, so BackColor falls back to the ambient background.
	/// </summary>
	private    Color          m_color;

	/// <summary>
	/// The -1 values mark no hovered, tooltip or pressed item.
	/// </summary>
	public ToolBar() : base() {
		m_nOver    = -1;
		m_nToolTipItem = -1;
		m_nPressed = -1;
		m_color    = Color.Transparent;
	}

	/// <include file='doc\ToolBar.uex' path='docs/doc[@for="ToolBar.Length"]/*' />
	/// <devdoc>
	///    <para>Returns the number of items.</para>
	/// </devdoc>
	public int         Length {
	    get {return m_items == null ? 0 : m_items.Length;}
	}

	/// <summary>
	/// Runs when the host bar is attached. Reapplies a Visible = false that was set before any bar
	/// existed.
	/// </summary>
	private void SetTB() {
		m_bar.Flags |= BarFlags.AdornmentGrabber | BarFlags.DontShowInPrint;
		m_bar.ToolBorder = ToolBorder.External;
		// Set visibility.
		if ((m_tbFlags & TB.VisibleOff) != 0)
			m_bar.Visible = false;
	}

	/// <summary>
	/// User-level persistence is skipped entirely.
	/// </summary>
	void IPersistable.Serialize(bool bSaving, IPersistBase persist) {
		
		if ((persist.Flags & PersFlags.User) != 0)
			return;

		// Flags are read before the Dirty test below, so on load that test uses the loaded flags.
		// Items are only stored when the list was edited.
		m_tbFlags  = (TB)persist.Serialize("Flags", (Enum)m_tbFlags, (Enum)(TB)0);
		m_cmds     = (CommandBar)persist.Serialize("CommandBar", m_cmds, null, ObjFlags.None);
		persist.Serialize("BackColor", ref m_color, Color.Transparent);

		if ((m_tbFlags & TB.Dirty) != 0) {
			m_items = (ToolItem[])persist.Serialize("Items", m_items, null, ObjFlags.Array);
			// Loaded items get their owner set again, which resolves their command IDs.
			if (!bSaving && m_items != null) {
				foreach (ToolItem item in m_items)
					item.Toolbar = this;
			}
		}
		
		// A popup cannot be open after loading, so the flag is cleared so that it does not block
		// OnMouseLeave or force a pushed highlight in Paint.
		if (!bSaving)
			m_tbFlags &= ~TB.PopupActive;
	}

    object IBarClient.HitTest(bool bAll, int x, int y, ref Object objExtra, ref HitType nHitType) {
        return null;
    }

	/// <summary>
	/// Paints each item with no highlight, then repaints the hovered one as pushed while its popup
	/// is open.
	/// </summary>
	private void Paint(Graphics gr) {
		if (m_items == null)
			return;
		CommandPaint pnt;
		CommandPaintFlags flags = GetPaint(out pnt);
		ICommandPaint cp = ((ICommandBar)m_cmds).Painter;
		cp.SyncSystem(false, 0);
		foreach (ToolItem item in m_items)
			cp.Paint(m_cmds, gr, ref item.m_rectBut, flags, item.m_cmd, HiliteFlags.None, ref pnt, item.m_nPos, 0);
		if ((m_tbFlags & TB.PopupActive) != 0)
			HiliteButton(gr, m_nOver, m_rDrawn, HiliteFlags.On | HiliteFlags.Pushed);
		// Disposes the brushes and pen that GetPaint created. The system text brush is not
		// disposed.
		pnt.Dispose();
	}

	bool IBarClient.PaintClient(PaintBar pb, ref PaintInfo pi) {
		Graphics gr = pi.gx.Graphics;
		Paint(gr);
		return true;
	}

	void IBarClient.GetCompactDisplay(IGraphicsEx gx, Docked nDock, ref Rectangle rClient, ref Size sizeReq, ref Size sizeMin) {
	}

	int IBarClient.BarEvent(BarEvent m, Object data) {
		switch (m) {
			case BarEvent.SetBarImpl:
				m_bar = (IBarImpl)data;
				SetTB();
				break;
			case BarEvent.ChangeDock:
				// Any dock value with the Top bit gives a horizontal layout. Every other value,
				// including none, sets Vert.
				if ((m_bar.Docked & Docked.Top) != 0)
					m_tbFlags &= ~TB.Vert;
				else
					m_tbFlags |= TB.Vert;
				return 28;
			case  BarEvent.ChangeClient:
				RecalcLayout();
				break;
			case BarEvent.LateInit:
                ((ICommandBar)m_cmds).DelayedInit(true);
				RecalcLayout();
				break;
			// Returns 100 in text-only mode and 110 otherwise. Unhandled events return 0.
			case BarEvent.Level:
				return (m_tbFlags & TB.ShowTextOnly) != 0 ? 100 : 110;
		}
		return 0;
	}
	
	bool IBarClient.ShowToolTips() {
		return (m_tbFlags & TB.ShowTextOnly) == 0;
	}

	/// <summary>
	/// Uses the item recorded by the last mouse move. It returns true even when that item has no
	/// command, leaving sText as passed in.
	/// </summary>
	bool IBarClient.GetToolTipText(Point ptToolTip, ref String sText) {
		if (m_nToolTipItem >= 0) {
			Command cmd = m_items[m_nToolTipItem].m_cmd;
			if (cmd != null)
				sText = cmd.Text;
			return true;
		}
		sText = String.Empty;
		return false;
	}

	public bool AutoSize {
		get {
			return m_bar.AutoSize;
		}
		
		set {
			m_bar.AutoSize = value;
		}
	}
	
	public Docked Docked {
		get {
			return m_bar.Docked;
		}
		set {
			m_bar.Docked = value;
		}
	}

	public Color BackColor {
		get {
			if (m_color == Color.Transparent)
				return m_bar.Frame.Ambient.GetElementColor(ElementColor.Background, Color.Empty);
			return m_color;
		}

		set {
			m_color = value;
		}
	}

	public int Width {
		get {
			return m_bar.Width;
		}
		
		set {
			m_bar.Width = value;
		}
	}
	
	public int Height {
		get {
			return m_bar.Height;
		}
		
		set {
			m_bar.Height = value;
		}
	}

	/// <summary>
	/// The state is also kept in VisibleOff so SetTB can apply it once a bar is attached. The
	/// getter reads false while there is no bar.
	/// </summary>
	public bool Visible {
		get {
			return m_bar != null && m_bar.Visible;
		}
		
		set {
			if (value)
				m_tbFlags &= ~TB.VisibleOff;
			else
				m_tbFlags |= TB.VisibleOff;
			if (m_bar != null)
				m_bar.Visible = value;
		}
	}

	public void Invalidate() {
	    m_bar.Invalidate();
	}

	IBarImpl IBarClient.Bar {
	    get {return m_bar;}
	}

	/// <summary>
	/// Each assignment subscribes OnCommandChange on the new command bar. HitTest relies on
	/// m_cmdBar, which only this setter fills.
	/// </summary>
	public CommandBar   Commands {
		get {
			return m_cmds;
		}
		
		set {
			m_cmds   = value;
			m_cmdBar = value;
			m_cmds.CommandChange += new CommandEventHandler(OnCommandChange);
		}
	}
	
	/// <summary>
	/// One item per ID, in the given order, each resolved against m_cmds. Unlike the indexer, this
	/// does not set Dirty.
	/// </summary>
	void IToolBar.Init(int[] anIDs) {
		int nCount = anIDs.Length;
		m_items    = new ToolItem[nCount];
		for (int n = 0; n < nCount; n ++)
			m_items[n] = new ToolItem(this, anIDs[n]);
		RecalcLayout();
	}
	
	void IToolBar.RecalculateItems() {
		RecalcLayout();
		Invalidate();
	}
	
	bool IToolBar.Dirty {
		get {return (m_tbFlags & TB.Dirty) != 0;}
		set {
			if (value)
				m_tbFlags |= TB.Dirty;
			else
				m_tbFlags &= ~TB.Dirty;
		}
	}

	/// <summary>
	/// Only items whose command was not found try again; m_nPos holds their ID.
	/// </summary>
	void IToolBar.ReassignItems() {
		if (m_items == null)
			return;
		foreach (ToolItem item in m_items)
			item.IDAssignmentChanged();
	}

	/// <summary>
	/// Only toggles ShowTextOnly; no layout or repaint happens here.
	/// </summary>
	public bool ShowImages {
		get {
			return (m_tbFlags & TB.ShowTextOnly) == 0;
		}
		set {
			if (value)
				m_tbFlags &= ~TB.ShowTextOnly;
			else 
				m_tbFlags |= TB.ShowTextOnly;
		}
	}
	
	/// <summary>
	/// Grows the array so index nPos exists. New slots get empty items until they are filled.
	/// </summary>
	private void EnsureCommand(int nPos) {
		// Example: with 3 items and nPos 5, a 6-slot array gets the 3 old items and unbound items
		// in slots 3 to 5.
		if (m_items == null) {
			m_items = new ToolItem[nPos + 1];
			AddIDs(m_items, 0, nPos + 1);
		}
		else {
			int nPrev = m_items.Length;
			if (nPos >= nPrev) {
				ToolItem[] items = new ToolItem[nPos + 1];
				Array.Copy(m_items, items, nPrev);
				AddIDs(items, nPrev, nPos + 1 - nPrev);
				m_items = items;
			}
		}
	}

	/// <summary>
	/// Reading an index past the end grows the array as a side effect.
	/// </summary>
	public int this[int n] {
		get {
			EnsureCommand(n);
			// If the slot at n was just added or never set, it holds an empty item, so this returns -1.
			return m_items[n].CommandID;
		}
		
		// Dirty makes Serialize write the item array.
		set {
			EnsureCommand(n);
			m_items[n] = new ToolItem(this, value);
			RecalcLayout();
			m_tbFlags |= TB.Dirty;
		}
	}

	/// <summary>
	/// Stores the array reference as given and clamps the hover and tooltip indexes. m_nPressed is
	/// left as it is.
	/// </summary>
	internal void SetItems(ToolItem[] values) {
		m_tbFlags |= TB.Dirty;
		m_items    = values;
		// Keep the hovered and tooltip indexes within the new array.
		int nCount = (values == null) ? 0 : values.Length;
		if (m_nOver >= nCount) m_nOver = -1;
		if (m_nToolTipItem >= nCount) m_nToolTipItem = -1;
		RecalcLayout();
		Invalidate();
	}

	public void Clear() {
		SetItems(null);
	}

	public void RemoveAt(int nPos, int nItems) {
		if (m_items == null)
			return;
		int nCount = m_items.Length;
		if (nPos >= nCount)
			return;
		// Example: 5 items, nPos 3, nItems 4: nMax is clamped to 5, so nItems becomes 2 and the
		// new array keeps items 0 to 2.
		int nMax = nPos + nItems;
		if (nMax > nCount)
			nMax = nCount;
		nItems   = nMax - nPos;
		ToolItem[] itemsNew = new ToolItem[nCount - nItems];
		Array.Copy(m_items, 0,    itemsNew, 0,       nPos);
		Array.Copy(m_items, nMax, itemsNew, nPos, nCount - nMax);
		SetItems(itemsNew);
	}

	public void RemoveAt(int nPos) {
		RemoveAt(nPos, 1);
	}

	/// <summary>
	/// Fills nItems slots starting at nPos with unbound items of ID -1.
	/// </summary>
	internal void AddIDs(ToolItem[] items, int nPos, int nItems) {
		for (int n = 0; n < nItems; n++) {
			items[nPos] = new ToolItem(this, -1);
			nPos ++;
		}
	}

	/// <summary>
	/// With no array, this creates nPos + nItems unbound items and returns without marking Dirty or
	/// recalculating layout.
	/// </summary>
	public void InsertAt(int nPos, int nItems) {
		if (m_items == null) {
			m_items = new ToolItem[nPos + nItems];
			AddIDs(m_items, 0, nPos+nItems);
			return;
		}
		int nCount = m_items.Length;
		// Example: 4 items and InsertAt(9, 2): nPos is clamped to 4, giving 6 slots with blanks at
		// 4 and 5.
		nPos = Math.Min(nPos, nCount);
		ToolItem[] items = new ToolItem[nCount + nItems];
		Array.Copy(m_items, 0,    items, 0,        nPos);
		if (nPos != nCount)
			Array.Copy(m_items, nPos, items, nPos + nItems, nCount - nPos);
		AddIDs(items, nPos, nItems);
		SetItems(items);
	}

	public void InsertAt(int nPos) {
		InsertAt(nPos, 1);
	}

	/// <summary>
	/// Records the selected child of a list command. With ChildImage, the parent also takes that
	/// child's picture. Virtual lists are left untouched.
	/// </summary>
	internal void PushListCommand(Command cmd, int nChild) {
		if ((cmd.m_dwStyle & CommandStyle.VirtualList) != 0)
			return;
		CommandList commands = cmd.m_list;
		commands.m_nChildSelected = nChild;
		if ((cmd.m_dwStyle & CommandStyle.ChildImage) != 0)
			cmd.m_picture = m_cmds[commands[nChild]].Picture;
	}

	/// <summary>
	/// The command bar's font wins; otherwise the host bar's font is used.
	/// </summary>
	private Font Font {
		get {
			Font fnt = m_cmds.Font;
			if (fnt != null)
				return fnt;
            return m_bar.MyFont;
		}
	}

	/// <summary>
	/// The caller owns pnt and must Dispose it. Example: a white back color (255,255,255) gives
	/// (r+1)*3/4 = 192 per channel, so the border pen is (192,192,192).
	/// </summary>
	private CommandPaintFlags GetPaint(out CommandPaint pnt) {
		Color clrBack = BackColor;
		Color clrTopLeft;
		Color clrBottomRight;
		
		Paint3D.Calculate2ndColor(clrBack, out clrTopLeft, out clrBottomRight);
		
		pnt.brushBack     = new SolidBrush(clrBack);
		pnt.penBorder     = new Pen(clrTopLeft);
		pnt.fontText      = Font;
		pnt.xGapText      = m_size.Width / 2;
		pnt.brushText     = SystemBrushes.ControlText;
		pnt.brushTextDisabled = new SolidBrush(SystemColors.GrayText);
		pnt.cmdStyle      = 0;
		pnt.imageGap      = 0;

		if ((m_tbFlags & TB.ShowTextOnly) != 0)
			pnt.cmdStyle |= CommandStyle.ShowTextOnly;
		CommandPaintFlags flags = CommandPaintFlags.ComboEdit | CommandPaintFlags.Toolbar;

		if ((m_tbFlags & TB.Vert) == 0)
			flags |= CommandPaintFlags.Horz;
		return flags;
	}

	/// <summary>
	/// Centers the button across the bar's thickness and offsets it by the gap along the bar.
	/// Example: a horizontal bar of height 30 and buttons 22 high gives nCenter 4.
	/// </summary>
	private void GetCommandRect(ref Rectangle r) {
		Size sizeBut = m_cmds.m_size.SizeFull;
		Size sizeGap = m_cmds.m_size.SizeGap;
		int  nCenter;
		if ((m_tbFlags & TB.Vert) == 0) {
			nCenter = (r.Height - sizeBut.Height) / 2;
			r.X += sizeGap.Width;
			r.Y += nCenter;
		}
		else {
			nCenter = (r.Width - sizeBut.Width) / 2;
			r.X += nCenter;
			r.Y += sizeGap.Height;
		}
		r.Size = sizeBut;
	}

	/// <summary>
	/// Out-of-range indexes are ignored. It paints through m_cmds.m_size rather than the Painter
	/// used by Paint.
	/// </summary>
	internal void HiliteButton(Graphics gr, int n, Rectangle r, HiliteFlags nHilite) {

		if (n < 0 || n >= m_items.Length)
			return;

		CommandPaint pnt;
		ToolItem item = m_items[n];
		CommandPaintFlags flags = GetPaint(out pnt);

		m_cmds.m_size.Paint(m_cmds, gr, ref item.m_rectBut, flags, item.m_cmd, nHilite, ref pnt, item.m_nPos, 0);
		pnt.Dispose();
	}

	/// <summary>
	/// Draws on a Graphics of its own. ObjectDisposedException is caught and ignored.
	/// </summary>
	internal void PaintButton(int n, HiliteFlags nHilite) {
		try {
			Graphics gr = m_bar.CreateGraphics();
			HiliteButton(gr, n, m_rDrawn, nHilite);
			gr.Dispose();
		}
		catch (System.ObjectDisposedException) {
		}
	}

	/// <summary>
	/// Here x is a command position and y a command ID, as OnCommandChange passes them. It returns
	/// the first item at that position. When NoCmdList is set, a Selector item whose list holds ID
	/// y also matches, with the child reported in nSelChild.
	/// </summary>
	internal int HitTest(int x, int y, bool bGetListChild, out int nSelChild) {
	
		nSelChild = -1;
			
		if (m_items == null)
			return -1;
			
		bool bCheckCmdList;
		int  n, nCnt = m_items.Length;
		
		// Check if command list is forced.
		bCheckCmdList = (m_tbFlags & TB.NoCmdList) != 0;
		if (!bCheckCmdList)
			y = -1;

		// Check if we are over command list in ToolBar, if so, return command index.
		// selected item within the command.
		for (n = 0; n < nCnt; n++) {

			ToolItem item = m_items[n];
			int      nPos = item.m_nPos;

			if (nPos != -1) {

				// Check for main command.
				if (nPos == x)
					return n;

				// Is command list selector?
				if (bCheckCmdList) {
					
					ICommand cmd = m_cmdBar.GetCommandFromPos(nPos);
					
					if ((cmd.Style & CommandStyle.Selector) != 0) {
						ICommandList list = cmd.List;
						int nCS = list.FindSubCommandID(y);
						if (nCS != -1) {
							nSelChild = nCS;
							return n;
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Geometric hit test on button rectangles. Without a hovered item it scans every item.
	/// Otherwise it starts at m_nOver and walks toward the pointer along the bar's axis.
	/// </summary>
	internal int HitTestPoint(int x, int y) {

		int n, nCnt = m_items.Length;
		int nDisplay;
		
		if ((m_tbFlags & TB.Vert) == 0)
			nDisplay = x;
		else
			nDisplay = y;

		ToolItem itemi;
		if (m_nOver == -1) {
			for (n = 0; n < nCnt; n ++) {
				itemi = m_items[n];
				if (itemi.m_rectBut.Contains(x, y))
					 return n;
			}
		} else {
			n     = m_nOver;
			itemi = m_items[n];
			if (itemi.m_rectBut.Contains(x, y))
				 return n;
			bool bLeft;
			if ((m_tbFlags & TB.Vert) == 0)
				bLeft = nDisplay < itemi.m_rectBut.Left;
			else
				bLeft = nDisplay < itemi.m_rectBut.Top;
			// Example: horizontal bar, m_nOver 2 with Left 50, pointer x 20: the walk checks items
			// 1 and 0 and stops early at an item whose Right is at or below 20.
			while (true) {
				if (bLeft) {
					if (--n < 0)
						break;
				}
				else {
					if (++n >= nCnt)
						break;
				}
				itemi = m_items[n];
				if (itemi.m_rectBut.Contains(x, y))
					 return n;
				if (bLeft) {
					if ((m_tbFlags & TB.Vert) == 0) {
						if (nDisplay >= itemi.m_rectBut.Right)
							break;
					}
					else {
						if (nDisplay >= itemi.m_rectBut.Bottom)
							break;
					}
				}
				else {
					if ((m_tbFlags & TB.Vert) == 0) {
						if (nDisplay < itemi.m_rectBut.Left)
							break;
					}
					else {
						if (nDisplay < itemi.m_rectBut.Top)
							break;
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// The arguments are the previous hovered index and highlight. Nothing is drawn unless one of
	/// them changed; the old item is redrawn off and the current m_nOver with m_nHilite.
	/// </summary>
	internal void SetOver(int nOver, HiliteFlags nHilite) {
		if (m_nOver != nOver || m_nHilite != nHilite) {
			Graphics gr = m_bar.CreateGraphics();
			if (nOver != -1)
				HiliteButton(gr, nOver, m_rDrawn, HiliteFlags.Off);
			if (m_nOver != -1)
				HiliteButton(gr, m_nOver, m_rDrawn, m_nHilite);
			gr.Dispose();
		}
	}

	/// <summary>
	/// While a button is pressed, m_nOver stays on it and Pushed is set only while the pointer is
	/// over its rectangle.
	/// </summary>
	bool IBarClientMouse.OnMouseMove(MouseEventArgs e) {
	
		int    x      = e.X;
		int    y      = e.Y;
	
		Rectangle	rBar    = m_bar.DisplayRectangle;
		// && binds first: leave if not pressing and outside the bar, or if there are no items.
		if (m_nPressed == -1 && !rBar.Contains(x, y) || m_items == null)
			return false;

		bool bOverDrawnRect;
		if ((m_tbFlags & TB.Vert) == 0)
			bOverDrawnRect = y >= m_rDrawn.Top  && y < m_rDrawn.Bottom;
		else
			bOverDrawnRect = x >= m_rDrawn.Left && x < m_rDrawn.Right;

		int nOldOver = m_nOver;
		HiliteFlags nOldHilite = m_nHilite;
		m_nHilite = HiliteFlags.On;
		if (bOverDrawnRect) {
			if (m_nPressed == -1)
				m_nOver = HitTestPoint(x, y);
			else {
				ToolItem item = m_items[m_nPressed];
				if (item.m_rectBut.Contains(x, y))
					m_nHilite |= HiliteFlags.Pushed;
				m_nOver = m_nPressed;
			}
		}
		else
			m_nOver = m_nPressed;

		// Set before the disabled check, so disabled buttons still get tooltips.
		m_nToolTipItem = m_nOver;

		// Test for dangling commands.
		if (m_nOver != -1 && m_nOver != m_nPressed) {
			Command cmd = m_items[m_nOver].m_cmd;
			if (cmd != null && !cmd.Enabled)
				m_nOver = -1;
		}


		SetOver(nOldOver, nOldHilite);

		return true;
	}

	bool IBarClientMouse.OnMouseDown(MouseEventArgs e) {
	
		if (e.Button != MouseButtons.Left)
			return false;

			
		if (!m_bar.DisplayRectangle.Contains(e.X, e.Y))
			return false;

		if (m_nOver == -1)
			return false;

		// Capture keeps move and up events coming when the pointer leaves the bar.
		m_bar.Capture = true;
		m_nPressed    = m_nOver;
		m_nHilite     = HiliteFlags.On | HiliteFlags.Pushed;
		PaintButton(m_nOver, m_nHilite);
		return true;
	}

	bool IBarClientMouse.OnMouseUp(MouseEventArgs e) {

		if (m_nPressed == -1)
			return false;
			
		m_nPressed = -1;
		m_bar.Capture = false;

		// The command fires only if the last move left the pressed button pushed, i.e. the pointer
		// is released over it.
		if ((m_nHilite & HiliteFlags.Pushed) != 0 && m_nOver != -1) {
			CommandMenuFlags  dwMenuFlags = 0;
			ToolItem item = m_items[m_nOver];

			// PopupActive is set while PushCommand runs, so OnMouseLeave keeps the highlight and
			// Paint shows the button pushed. The menu anchors at the button's bottom-left.
			m_tbFlags |= TB.PopupActive;
			if ((m_tbFlags & TB.ShowTextOnly) != 0)
				dwMenuFlags |= CommandMenuFlags.TopMenu;
			((ICommandBar)m_cmds).PushCommand(m_bar.Control, item.m_nPos, item.m_cmd,
							 new Point(item.m_rectBut.Left, item.m_rectBut.Bottom),
							 (CommandEventHandler)null,
							 dwMenuFlags
							 );
			PaintButton(m_nOver, HiliteFlags.Off);
			m_tbFlags &= ~TB.PopupActive;
		}
		m_nOver = -1;
		return true;
	}

	void IBarClientMouse.OnMouseLeave() {
	
		if ((m_tbFlags & TB.PopupActive) != 0)
			return;
			
		if (m_nOver != -1) {
			PaintButton(m_nOver, HiliteFlags.Off);
			m_nOver = -1;
		}
	}

	void IBarClientMouse.OnMouseEnter() {
	}

	void IBarClientMouse.OnMouseHover() {
	}

	void IBarClientMouse.OnCancel() {
	}

	/// <summary>
	/// An nID of -1 repaints the whole bar. Otherwise it repaints the item for the first command,
	/// and for the second command when nID2 is not -1.
	/// </summary>
	private void OnCommandChange(Object sender, CommandsEventArgs e) {

	    Graphics gr =  m_bar.CreateGraphics();
	    
		if (e.nID == -1) {
			Paint(gr);
			gr.Dispose();
			return;
		}

		int nListChild;
		int nItem;

		//
		// Handle new toolbar list selection.
		// E.g non copy commands or source is nother toolbar.
		//
		bool bNotCopyCmds = (m_tbFlags & TB.NoCmdList) != 0;
		// Only changes from another source, or any change in list-selector mode, update the first
		// item; PushListCommand then records the selected child.
		if (this != e.objSource || bNotCopyCmds) {

			nItem = HitTest(e.nPos, e.nID, true, out nListChild);
			if (nItem != -1) {
				HiliteFlags nState = HiliteFlags.Off;
				if (bNotCopyCmds) {
					Command cmd = m_items[nItem].m_cmd;
					// Check if it is toolbar command list, and
					// it is a valid list.
					if ((cmd.m_dwStyle & CommandStyle.Selector) != 0 && nListChild >= 0)
						PushListCommand(cmd, nListChild);
					else if (this == e.objSource) {
						gr.Dispose();
						return;
					}
				}
				HiliteButton(gr, nItem, m_rDrawn, nState);
			}
		}

		// The second lookup leaves list matching off, so only the position matches.
		if (e.nID2 != -1) {
			nItem = HitTest(e.nPos2, e.nID2, false, out nListChild);
			if (nItem != -1)
				HiliteButton(gr, nItem, m_rDrawn, HiliteFlags.Off);
		}
		gr.Dispose();
	}
}

/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem"]/*' />
/// <devdoc>
///    <para>Contains image and position for a command button in a
///    <see cref='SysaVo.ChartFX.Base.ToolBar'/>.</para>
/// </devdoc>
public sealed class ToolItem : IPersistable {
	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.m_toolbar"]/*' />
	/// <devdoc>
	///    <para>Toolbar that contains this item.</para>
	/// </devdoc>
	private ToolBar    m_toolbar;

	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.m_cmd"]/*' />
	/// <devdoc>
	///    <para>Command for this item.</para>
	/// </devdoc>
	internal Command   m_cmd;

	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.m_pos"]/*' />
	/// <devdoc>
	///    <para>Position of command in list (-1 if not valid).</para>
	/// </devdoc>
	internal int       m_nPos;

	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.m_rectBut"]/*' />
	/// <devdoc>
	///    <para>Button rectangle.</para>
	/// </devdoc>
	internal Rectangle m_rectBut;

	/// <summary>
	/// Leaves no owner and no command; m_nPos stays 0 until CommandID is set.
	/// </summary>
	public ToolItem() : base() {
	}

	internal ToolItem(ToolBar bar) : this() {
		m_toolbar = bar;
	}
	

	internal ToolItem(ToolBar bar, int nID) : this(bar) {
		this.CommandID = nID;
	}

	/// <summary>
	/// A missing command is written as -1. Loading passes the read ID back through CommandID.
	/// </summary>
	void IPersistable.Serialize(bool bSaving, IPersistBase persist) {

		int nID = 0;
		// Saving writes the ID; loading reads it and re-resolves it.
		if (bSaving)
			nID = m_cmd == null ? -1 : m_cmd.ID;
		persist.Serialize("Cmd", ref nID, 0);
		if (!bSaving)
			CommandID = nID;
	}

	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.ID"]/*' />
	/// <devdoc>
	///    <para>ID of command (including added command lists).</para>
	/// </devdoc>
	public int             CommandID {

	    // Reads -1 for an unresolved item even when m_nPos holds its ID.
	    get {
	        if (m_cmd == null)
	            return -1;
			return m_cmd.ID;
		}
	    
	    // Outcomes: -1 clears the item. With no owner, m_nPos keeps the raw ID. An ID not found
	    // also keeps it in m_nPos with m_cmd null, so IDAssignmentChanged can retry. A found ID
	    // makes m_nPos the command's position.
	    set {

            if (value == -1) {
                m_nPos = -1;
                m_cmd = null;
                return;
            }

			if (m_toolbar == null) {
				m_nPos = value;
				return;
			}
			
			ICommandBar cmdBar = m_toolbar.m_cmds;
			m_nPos = cmdBar.GetCommandPosFromID(value);
			if (m_nPos == -1) {
				m_nPos = value;
				m_cmd = null;
				return;
			}

			m_cmd = cmdBar.GetCommandFromPos(m_nPos);
			if (m_cmd != null &&  (m_cmd.m_dwStyle & CommandStyle.Selector) != 0) {
				int       i, nCount;
				CommandList list = m_cmd.m_list;
				// Any Selector item switches the whole toolbar into list-selector mode.
				m_toolbar.m_tbFlags |= TB.NoCmdList;
				if ((m_cmd.m_dwStyle & CommandStyle.VirtualList) == 0) {
					// Each checked child is pushed in turn, so when several are checked the last
					// one stays selected. A virtual list selects child 0.
					for (nCount = list.Count, i = 0; i < nCount; i ++) {
	    				ICommand cmd = cmdBar[list[i]];
						if (cmd.Checked)
							m_toolbar.PushListCommand(m_cmd, i);
					}
				}
				else
					list.m_nChildSelected = 0;
			}
	    }
	}
	
	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.Style"]/*' />
	/// <devdoc>
	///    <para>Command style for this item.</para>
	/// </devdoc>
	public CommandStyle    CommandStyle {

	    get {
	        if (m_cmd == null)
	            return 0;
			return m_cmd.m_dwStyle;
		}
	}
	
	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.Toolbar"]/*' />
	/// <devdoc>
	///    <para>Toolbar that contains this item.</para>
	/// </devdoc>
	internal ToolBar       Toolbar {

	    get {
	        return m_toolbar;
		}
	    
	    set {
			if (m_toolbar != value) {
				// m_nPos holds the ID while no command is resolved; otherwise it is a position on
				// the old bar, so the command's own ID is carried over.
				int nID = (m_cmd == null ? m_nPos : m_cmd.ID);
				m_toolbar = value;
				// Changing the owner re-resolves the ID against the new bar's commands.
				CommandID = nID;
			}
	    }
	}

	/// <include file='doc\ToolItem.uex' path='docs/doc[@for="ToolItem.IDAssignmentChanged"]/*' />
	/// <devdoc>
	///    <para>Command ID table for this toolbar has changed.
	///       For internal use only.</para>
	/// </devdoc>
	internal void IDAssignmentChanged() {

	    // Resolved items keep their command; only unresolved ones retry their stored ID.
	    if (m_cmd == null)
			CommandID = m_nPos;
	}
}
}
