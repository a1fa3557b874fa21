/*
 * Lays out, paints and runs a row of command buttons inside a host bar. Each ToolItem in items
 * refers to a command of the attached CommandBar, and the host calls in through IBarClient for
 * painting, docking and tooltips and through IBarClientMouse for mouse input. A mouse move hit
 * tests the items into hotIndex, a left press records m_nPressed and captures the mouse, and a
 * release over the same button runs its command through PushCommand. CommandChange notifications
 * from the command bar repaint only the buttons they name. Commands and the host from
 * BarEvent.SetBarImpl must both be in place before buttons with command IDs are added, painted or
 * clicked.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
    /// <summary>
    /// Encapsulates a toolbar control and provides methods and properties that your
    /// application can use to modify the toolbar.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public sealed partial class ToolBar : IBarClient, IBarClientMouse, IToolBar, IPersistable
    {
        /// <summary>
        /// Command bar whose commands the buttons show; painting, the painter's sizes and
        /// PushCommand all go through this field.
        /// </summary>
        internal CommandBar     commandBar;
        private ICommandBar     m_commandBar;

        /// <summary>
        /// Item order is display order, and hotIndex, m_nToolTipItem and m_nPressed are indexes
        /// into this array, so any resize must keep them in range or reset them.
        /// </summary>
        internal ToolItem[]     items;

        /// <summary>
        /// Style bits double as state: Style1 is set by ToolItem when a selector command is
        /// attached, Style2 shows text only and turns off tooltips, Style3 marks the items for
        /// saving, Style4 lays buttons out vertically, Style5 keeps the bar hidden, and Style6 is
        /// set while a clicked command runs.
        /// </summary>
        internal StyleFlags     flags;

        /// <summary>
        /// Host bar supplied through BarEvent.SetBarImpl; until then it is null, and only Visible
        /// checks for that.
        /// </summary>
        private IBarImpl        m_bar;

        /// <summary>
        /// -1 means "none" for all three. hotIndex is the item under the mouse, m_nPressed is the
        /// item pressed while the mouse is captured, and m_nToolTipItem mirrors hotIndex for
        /// tooltips.
        /// </summary>
        internal int            hotIndex, m_nToolTipItem, m_nPressed;
        /// <summary>
        /// Highlight of the hotIndex item as last painted; OnMouseMove saves it before changing it
        /// so UpdateHilite can see what changed.
        /// </summary>
        internal HiliteFlags    hiliteState;

        /// <summary>
        /// Band across the bar that OnMouseMove tests the cross-axis coordinate against to decide
        /// whether the pointer is over the buttons.
        /// </summary>
        private Rectangle       m_rectDraw;
        /// <summary>
        /// Half its width becomes the text gap in SetUpCmdPaint.
        /// </summary>
        private Size            m_sizeButton;
        /// <summary>
        /// Color.Transparent here means BackColor falls back to the host's ambient background.
        /// </summary>
        private Color           m_backColor;

        /// <summary>
        /// Initializes a new instance of the ToolBar class.
        /// </summary>
        public ToolBar()
        {
            // All three start at -1, so no button is hot, pressed or tooltipped before the first
            // mouse move.
            hotIndex = -1;
            m_nToolTipItem = -1;
            m_nPressed = -1;

            m_backColor = Color.Transparent;
        }

        /// <summary>
        /// Returns the number of items in this toolbar.
        /// </summary>
        public int Length
        {
            // Reads items directly, so it is only valid once Init, the indexer, InsertAt or
            // loading has created the array; after Clear, items is null.
            get { return items.Length; }
        }

        /// <summary>
        /// Runs as soon as the host is attached: adds the grabber adornment, keeps the bar out of
        /// printing and applies a hidden state that Visible recorded in Style5 before any host
        /// existed.
        /// </summary>
        private void InitBar()
        {
            m_bar.Flags |= BarFlags.AdornmentGrabber | BarFlags.DontShowInPrint;
            m_bar.ToolBorder = ToolBorder.External;

            if ((flags & StyleFlags.Style5) != 0)
            {
                m_bar.Visible = false;
            }
        }

        void IPersistable.Serialize(bool bSaving, IPersistBase pers)
        {
            // Nothing is read or written for user-level persistence.
            if ((pers.Flags & PersFlags.User) != 0) return;

            // Flags are handled before Items because, on load, the Style3 bit they restore decides
            // below whether Items is read.
            flags = (StyleFlags)pers.Serialize("Flags", flags, default(StyleFlags));
            commandBar = (CommandBar)pers.Serialize("CommandBar", commandBar, null, ObjFlags.None);

            pers.Serialize("BackColor", ref m_backColor, Color.Transparent);

            if ((flags & StyleFlags.Style3) != 0)
            {
                // Items are written only when marked dirty, so a bar built by Init and never
                // edited saves no item list.
                items = (ToolItem[])pers.Serialize("Items", items, null, ObjFlags.Array);

                if (!bSaving && items != null)
                {
                    // Loaded items have no owner, so their CommandID setter kept the raw ID in
                    // commandPos; setting OwnerBar resolves that ID against commandBar, which was
                    // restored just above.
                    foreach (ToolItem item in items)
                        item.OwnerBar = this;
                }
            }

            // A loaded bar starts with no command in progress, so Paint will not draw the hot item
            // pushed.
            if (!bSaving)
                flags &= ~StyleFlags.Style6;
        }

        object IBarClient.HitTest(bool bButton, int nX, int nY, ref object oCookie, ref HitType nType)
        {
            // Button hit testing is done by HitTestItem from the mouse handlers; the host gets no
            // hit object here.
            return null;
        }

        private void Paint(System.Drawing.Graphics graphics)
        {
            // With no items there is nothing to paint, and the painter is not touched.
            if (items == null) return;

            CommandPaint cmdPaint;
            ICommandPaint painter;
            // SetUpCmdPaint fills cmdPaint with new brushes and a pen, and cmdPaint is disposed at
            // the end.
            CommandPaintFlags paintFlags = SetUpCmdPaint(out cmdPaint);

            painter = ((ICommandBar)commandBar).Painter;

            // Make sure the painter is up to date.
            painter.SyncSystem(false, 0);

            // Every button is drawn with no highlight first; the hot button is redrawn pushed over
            // it only while a click's command runs.
            foreach (ToolItem item in items)
                painter.Paint(commandBar, graphics, ref item.bounds, paintFlags, item.command,
                            HiliteFlags.None, ref cmdPaint, item.commandPos, 0);

            if ((flags & StyleFlags.Style6) != 0)
                PaintItem(graphics, hotIndex, m_rectDraw, (HiliteFlags.On | HiliteFlags.Pushed));

            cmdPaint.Dispose();
        }

        bool IBarClient.PaintClient(PaintBar paintType, ref PaintInfo pi)
        {
            // The paint type is ignored; every call repaints the whole button row and returns
            // true.
            System.Drawing.Graphics gr = pi.gx.Graphics;            
            Paint(gr);

            return true;
        }

        void IBarClient.GetCompactDisplay(Docked nDocked, ref Rectangle rect, ref Size sizeMin, ref Size sizeMax)
        {
        }

        /// <summary>
        /// The return value depends on the event: ChangeDock returns 28, Level returns 100 or 110,
        /// and every other event returns 0.
        /// </summary>
        int IBarClient.BarEvent(BarEvent nEvent, object pUserData)
        {
            switch (nEvent)
            {
            case BarEvent.SetBarImpl:
                // ChangeDock and most other members use m_bar, so this event has to come first.
                m_bar = (IBarImpl)pUserData;

                InitBar();
                break;

            case BarEvent.ChangeDock:
                // Any docking without the Top bit sets Style4, which switches SetUpCmdPaint,
                // AdjustToolRect, HitTestItem and OnMouseMove to the vertical axis.
                if ((m_bar.Docked & Docked.Top) != 0)
                    flags &= ~StyleFlags.Style4;
                else
                    flags |= StyleFlags.Style4;

                return 28;

            case BarEvent.ChangeClient:
                // The client area changed, so the button rectangles are recomputed.
                RecalculateRects();
                break;

            case BarEvent.LateInit:
                ((ICommandBar)commandBar).DelayedInit(true);
                RecalculateRects();
                break;

            case BarEvent.Level:
                // Text-only bars report a different level value than image bars.
                return ((flags & StyleFlags.Style2) != 0) ? 100 : 110;
            }

            return 0;
        }

        bool IBarClient.ShowToolTips()
        {
            // Tooltips are offered only when images are shown.
            return ((flags & StyleFlags.Style2) == 0);
        }

        bool IBarClient.GetToolTipText(Point pt, ref string buf)
        {
            // Uses the item recorded by OnMouseMove; true is returned even for an empty item,
            // leaving buf as it was.
            if (m_nToolTipItem >= 0)
            {
                Command cmd = items[m_nToolTipItem].command;

                if (cmd != null)
                    buf = cmd.Text;

                return true;
            }

            buf = "";

            return false;
        }

        /// <summary>
        /// Gets or sets whether the toolbar automatically re-sizes itself based on the size of
        /// buttons.
        /// </summary>
        public bool AutoSize
        {
            // This and the other size, dock and visibility properties forward to the host bar, so
            // they need SetBarImpl to have run; only Visible tolerates a missing host.
            get { return m_bar.AutoSize; }
            set { m_bar.AutoSize = value; }
        }

        /// <summary>
        /// Gets or sets which areas the toolbar can dock to.
        /// </summary>
        public Docked Docked
        {
            get { return m_bar.Docked; }
            set { m_bar.Docked = value; }
        }

        /// <summary>
        /// Gets or sets the back color of the toolbar.
        /// </summary>
		public Color BackColor
		{
            get
            {
                // Transparent means the ambient background color is used.
                if (m_backColor == Color.Transparent)
                     return m_bar.Frame.Ambient.GetElementColor(ElementColor.Background, Color.Empty);

                return m_backColor;
            }
            // Storing a color does not repaint; call Invalidate to show it.
            set { m_backColor = value; }
		}

        /// <summary>
        /// Gets or sets the width of the toolbar. AutoSize must be false.
        /// </summary>
        public int Width
        {
            get { return m_bar.Width; }
            set { m_bar.Width = value; }
        }

        /// <summary>
        /// Gets or sets the height of the toolbar. AutoSize must be false.
        /// </summary>
        public int Height
		{
            get { return m_bar.Height; }
            set { m_bar.Height = value; }
        }

        /// <summary>
        /// Gets or sets whether the toolbar is visible or hidden.
        /// </summary>
        public bool Visible
        {
            // False until a host is attached, whatever Style5 says.
            get { return (m_bar != null && m_bar.Visible); }
            set
            {
                // Style5 keeps the requested state even with no host yet, so InitBar can apply it
                // later.
                if (value)
                    flags &= ~StyleFlags.Style5;
                else
                    flags |= StyleFlags.Style5;

                if (m_bar != null)
                    m_bar.Visible = value;
            }
        }

        /// <summary>
        /// Invalidates the drawing area of the control (causing a repaint).
        /// </summary>
        public void Invalidate()
        {
            m_bar.Invalidate();
        }

        IBarImpl IBarClient.Bar
        {
            get { return m_bar; }
        }

        /// <summary>
        /// Gets or sets the CommandBar object with which the toolbar contains buttons for.
        /// </summary>
        public CommandBar Commands
        {
            get { return commandBar; }
            set
            {
                // Both fields hold the same object: ToolItem resolves IDs through commandBar, and
                // FindCommandItem uses m_commandBar.
                commandBar = value;
                m_commandBar = (ICommandBar)value;

                // The value must not be null, since its event is subscribed here; from now on
                // OnCommandChange repaints buttons when commands change.
                commandBar.CommandChange += new CommandEventHandler(OnCommandChange);
            }
        }

        void IToolBar.Init(int[] command)
        {
            int i;
            // Each ID becomes one item in the same order; ToolItem resolves IDs other than -1
            // through commandBar, so Commands must be set first.
            int length = command.Length;

            // Replaces the array without going through SetItems, so the bar is not marked dirty by
            // this call.
            items = new ToolItem[length];

            for (i = 0; i < length; i++)
            {
                items[i] = new ToolItem(this, command[i]);
            }

            RecalculateRects();
        }

        void IToolBar.RecalculateItems()
        {
            RecalculateRects();

            Invalidate();
        }

        bool IToolBar.Dirty
        {
            // Maps to Style3, the same bit that decides whether Serialize writes the item list;
            // the indexer setter, SetItems and the insert and remove methods set it.
            get { return ((flags & StyleFlags.Style3) != 0); }
            set
            {
                if (value)
                    flags |= StyleFlags.Style3;
                else
                    flags &= ~StyleFlags.Style3;
            }
        }

        /// <summary>
        /// Gets or sets whether the toolbar displays images or the Text property of the buttons.
        /// </summary>
        public bool ShowImages
        {
            // Inverse of Style2. Turning images off also turns off tooltips, changes the level
            // reported to the host and makes clicks pass TopMenu to PushCommand.
            get { return ((flags & StyleFlags.Style2) == 0); }
            set
            {
                if (value)
                    flags &= ~StyleFlags.Style2;
                else
                    flags |= StyleFlags.Style2;
            }
        }

        /// <summary>
        /// Grows the array to exactly nPos + 1; new slots get empty items until they are filled.
        /// </summary>
        private void MakeSureArrayBigEnough(int nPos)
        {
            // Neither branch marks the bar dirty or recomputes layout; the indexer setter does
            // that after calling here.
            if (items == null)
            {
                items = new ToolItem[nPos + 1];

                FillNewItems(items, 0, nPos + 1);
            }
            else
            {
                int length = items.Length;

                // Example: with 3 items and nPos 5, a 6-slot array keeps items 0 to 2 and
                // FillNewItems puts empty items in slots 3 to 5; an nPos below the length leaves
                // the array alone.
                if (nPos >= length)
                {
                    ToolItem[] newArray = new ToolItem[nPos + 1];

                    System.Array.Copy(items, newArray, length);

                    FillNewItems(newArray, length, nPos + 1 - length);

                    items = newArray;
                }
            }
        }

        /// <summary>
        /// Gets or sets the button at the specified zero-based position.
        /// </summary>
        public int this[int nPos]
        {
            get
            {
                MakeSureArrayBigEnough(nPos);

                // Reading a position past the end grows the array and returns the new empty
                // item's -1.
                return items[nPos].CommandID;
            }
            set
            {
                // Grows first so positions past the end can be assigned directly; the old item at
                // nPos is discarded.
                MakeSureArrayBigEnough(nPos);

                items[nPos] = new ToolItem(this, value);

                // Layout is recomputed and Style3 set so the change is laid out and saved, but no
                // repaint is requested here.
                RecalculateRects();

                flags |= StyleFlags.Style3;
            }
        }

        internal void SetItems(ToolItem[] newArray)
        {
            // Any wholesale replacement counts as an edit that Serialize must save.
            flags |= StyleFlags.Style3;
            items = newArray;

            // Keep the hot and tooltip indexes within the new array.
            int newLength = (newArray == null) ? 0 : newArray.Length;

            // Example: removing items so the length drops from 5 to 3 resets a hotIndex of 4 to
            // -1, while an index of 2 is kept even if a different button now sits there.
            if (hotIndex >= newLength) hotIndex = -1;
            if (m_nToolTipItem >= newLength) m_nToolTipItem = -1;

            RecalculateRects();
            Invalidate();
        }
        
        /// <summary>
        /// Clears all of the buttons from the toolbar.
        /// </summary>
        public void Clear()
        {
            // With a null array, Length, RemoveAt and HitTestItem need items again before they can
            // be used, while Paint and OnMouseMove check for null.
            SetItems(null);
        }

        /// <summary>
        /// Removes a specified number of buttons starting at the specified zero-based position.
        /// </summary>
        /// <param name="nPos">Index of the first button to remove.</param>
        /// <param name="nItems">The number of buttons to remove.</param>
        public void RemoveAt(int nPos, int nItems)
        {
            int length = items.Length;

            // Positions at or past the end remove nothing and leave the flags untouched.
            if (nPos >= length) return;

            // Example: 5 items, nPos 3 and nItems 4 give nEnd 7, clamped to 5, so nItems becomes 2
            // and a 3-item array keeps positions 0 to 2.
            int nEnd = nPos + nItems;

            if (nEnd > length) nEnd = length;

            nItems = nEnd - nPos;

            ToolItem[] newArray = new ToolItem[length - nItems];

            // Copies the part before the removed range, then the part after it, shifted down to
            // nPos.
            System.Array.Copy(items, 0, newArray, 0, nPos);
            System.Array.Copy(items, nEnd, newArray, nPos, length - nEnd);

            SetItems(newArray);
        }

        /// <summary>
        /// Removes the button at the specified zero-based position.
        /// </summary>
        /// <param name="nPos">Index of the button to remove.</param>
        public void RemoveAt(int nPos)
        {
            RemoveAt(nPos, 1);
        }

        internal void FillNewItems(ToolItem[] newArray, int nPos, int nItems)
        {
            // Writes nItems fresh items with ID -1 and no command, starting at nPos; the array
            // must already have room for them.
            int i = 0;

            while (i < nItems)
            {
                newArray[nPos] = new ToolItem(this, -1);
                i++;
                nPos++;
            }
        }

        /// <summary>
        /// Inserts the specified number of buttons at the specified zero-based position.
        /// </summary>
        /// <param name="nPos">Index at which to insert the new buttons.</param>
        /// <param name="nItems">Number of buttons to insert.</param>
        public void InsertAt(int nPos, int nItems)
        {
            // With no array yet, positions before nPos are filled with empty items too, and the
            // method returns before SetItems, so this path neither sets Style3 nor recomputes
            // rectangles or repaints.
            if (items == null)
            {
                items = new ToolItem[nPos + nItems];

                FillNewItems(items, 0, nPos + nItems);
                return;
            }

            int length = items.Length;

            // A position past the end appends. Example: 3 items, nPos 7 and nItems 2 give nPos 3
            // and a 5-slot array with the old items at 0 to 2 and empty items at 3 and 4.
            nPos = System.Math.Min(nPos, length);

            ToolItem[] newArray = new ToolItem[length + nItems];

            System.Array.Copy(items, 0, newArray, 0, nPos);

            // When appending there is no tail to shift.
            if (nPos != length)
                System.Array.Copy(items, nPos, newArray, nPos + nItems, length - nPos);

            FillNewItems(newArray, nPos, nItems);

            SetItems(newArray);
        }

        /// <summary>
        /// Inserts a button at the specified zero-based position.
        /// </summary>
        /// <param name="nPos">Index at which to insert the new button.</param>
        public void InsertAt(int nPos)
        {
            InsertAt(nPos, 1);
        }

        internal void SyncSelectorPicture(Command cmd, int nPos)
        {
            // Selector commands with a virtual list are left untouched.
            if ((cmd.style & CommandStyle.VirtualList) != 0) return;

            CommandList list = cmd.subCommands;

            // Records nPos as the list's selection; with ChildImage, the selector then shows the
            // picture of the subcommand that the list entry at nPos names in commandBar.
            list.selectedIndex = nPos;

            if ((cmd.style & CommandStyle.ChildImage) != 0)
                cmd.pictureIndex = commandBar[list[nPos]].Picture;
        }

        private Font MakeFont
        {
            get
            {
                // The command bar's font wins; the host's font is used only when the command bar
                // has none.
                System.Drawing.Font font = commandBar.Font;

                if (font != null) return font;

                return m_bar.MyFont;
            }
        }

        private CommandPaintFlags SetUpCmdPaint(out CommandPaint ppaint)
        {
            // Uses the resolved BackColor, so a transparent setting paints with the ambient
            // background.
            Color back = BackColor;

            Color shadow, darkShadow;

            // The border pen color derives from the background: for 200,200,200 the shadow is
            // 150,150,150.
            ColorShading.GetShadowColors(back, out shadow, out darkShadow);

            ppaint.brushBack = new System.Drawing.SolidBrush(back);
            ppaint.penBorder = new System.Drawing.Pen(shadow);
            ppaint.fontText = MakeFont;
            // Example: a button 23 pixels wide gives a text gap of 11.
            ppaint.xGapText = m_sizeButton.Width / 2;
            ppaint.brushText = System.Drawing.SystemBrushes.ControlText;
            ppaint.brushTextDisabled = new System.Drawing.SolidBrush(System.Drawing.SystemColors.GrayText);
            ppaint.cmdStyle = 0;
            ppaint.imageGap = 0;

            if ((flags & StyleFlags.Style2) != 0)
                ppaint.cmdStyle |= CommandStyle.ShowTextOnly;

            // Every toolbar paint uses ComboEdit and Toolbar; Horz is added for bars laid out
            // along the x axis.
            CommandPaintFlags paintFlags = (CommandPaintFlags.ComboEdit | CommandPaintFlags.Toolbar);

            if ((flags & StyleFlags.Style4) == 0)
                paintFlags |= CommandPaintFlags.Horz;

            return paintFlags;
        }

        private void AdjustToolRect(ref Rectangle rc)
        {
            // Centers a full-size button across the bar and insets it by the painter's gap along
            // the bar. Example: a horizontal rc 30 high with SizeFull 22 high moves down 4, moves
            // right by the gap width and takes the SizeFull size.
            int n;
            Size size = commandBar.painter.SizeFull;
            Size gap = commandBar.painter.SizeGap;

            if ((flags & StyleFlags.Style4) == 0)
            {
                n = (rc.Height - size.Height) / 2;
                rc.X += gap.Width;
                rc.Y += n;
            }
            else
            {
                n = (rc.Width - size.Width) / 2;
                rc.X += n;
                rc.Y += gap.Height;
            }

            rc.Size = size;

            return;
        }

        internal void PaintItem(System.Drawing.Graphics graphics, int nPos, Rectangle rc,
                    HiliteFlags hilite)
        {
            CommandPaint paint;
            // nPos must be a valid index, and callers check for -1 before calling; the item's own
            // bounds decide where it is drawn.
            ToolItem item = items[nPos];

            // Paint settings are rebuilt for each call and disposed after drawing.
            CommandPaintFlags paintFlags = SetUpCmdPaint(out paint);

            commandBar.painter.Paint(commandBar, graphics, ref item.bounds, paintFlags,
                    item.command, hilite, ref paint, item.commandPos, 0);

            paint.Dispose();
        }

        internal void RedrawItem(int nPos, HiliteFlags hilite)
        {
            // An ObjectDisposedException raised while drawing is swallowed, and the redraw is
            // skipped.
            try
            {
                // Draws straight to the host with its own Graphics, outside a paint event, so
                // highlight changes show at once.
                System.Drawing.Graphics gr = m_bar.CreateGraphics();

                PaintItem(gr, nPos, m_rectDraw, hilite);

                gr.Dispose();
            }
            catch (System.ObjectDisposedException)
            {
            }
        }

        internal int FindCommandItem(int nCommand, int nSubCommand, bool bDoMDI, out int pnSubPos)
        {
            // pnSubPos stays -1 unless a selector match sets it.
            pnSubPos = -1;

            if (items == null) return -1;

            int i;
            int length = items.Length;
            int nPos2;
            int nID;
            // Subcommand matching only happens when a selector command is on the bar (Style1).
            bool bDoMorphStuff = ((flags & StyleFlags.Style1) != 0);

            if (!bDoMorphStuff)
                nSubCommand = -1;

            // Items are checked in order, and for each one a direct position match is tried before
            // the selector lookup, so the first item that matches either way wins.
            for (i = 0; i < length; i++)
            {
                nPos2 = items[i].commandPos;

                // Empty items carry commandPos -1 and never match.
                if (nPos2 == -1)
                    continue;

                if (nPos2 == nCommand)
                    return i;

                if (bDoMorphStuff)
                {
                    ICommand cmd = m_commandBar.GetCommandFromPos(nPos2);

                    // See if this button is the one we're looking for.
                    if ((cmd.Style & CommandStyle.Selector) != 0)
                    {
                        ICommandList list = cmd.List;

                        // nSubCommand is looked up in the selector's list; a result other than -1
                        // is handed back in pnSubPos.
                        nID = list.FindSubCommandID(nSubCommand);

                        if (nID != -1)
                        {
                            pnSubPos = nID;

                            return i;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the index of the item whose bounds contain the point, or -1 when the point falls
        /// between or past the buttons; items must not be null.
        /// </summary>
        internal int HitTestItem(int nX, int nY)
        {
            int i; int length = items.Length;
            int value;

            // value is the coordinate along the bar: x for a horizontal bar, y when Style4 is set.
            if ((flags & StyleFlags.Style4) == 0)
                value = nX;
            else
                value = nY;

            // Check the old one first.
            if (hotIndex == -1)
            {
                for (i = 0; i < length; i++)
                {
                    ToolItem item = items[i];

                    if (item.bounds.Contains(nX, nY))
                        return i;
                }
            }
            else
            {
                // The search walks away from the hot item toward the point and relies on items
                // being ordered along the axis.
                i = hotIndex;

                ToolItem item = items[i];

                if (item.bounds.Contains(nX, nY))
                    return i;

                bool bUp;

                // bUp means the point lies before the hot item, so the walk goes to lower indexes.
                if ((flags & StyleFlags.Style4) == 0)
                    bUp = value < item.bounds.Left;
                else
                    bUp = value < item.bounds.Top;

                while (true)
                {
                    if (bUp)
                    {
                        if (--i < 0)
                            break;
                    }
                    else
                    {
                        if (++i == length)
                            break;
                    }

                    item = items[i];

                    if (item.bounds.Contains(nX, nY))
                        return i;

                    // Example, horizontal bar: hot item 2 starts at x 50 and the pointer is at x
                    // 30. Items 1 and 0 are tried, and the walk stops at the first one whose Right
                    // is at or before 30, since nothing further left can contain the point.
                    if (bUp)
                    {
                        if ((flags & StyleFlags.Style4) == 0)
                        {
                            if (value < item.bounds.Right)
                                continue;
                        }
                        else
                        {
                            if (value < item.bounds.Bottom)
                                continue;
                        }

                        break;
                    }
                    else
                    {
                        // Walking up, the search stops at the first item that starts after the
                        // point.
                        if ((flags & StyleFlags.Style4) == 0)
                        {
                            if (value >= item.bounds.Left)
                                continue;
                        }
                        else
                        {
                            if (value >= item.bounds.Top)
                                continue;
                        }

                        break;
                    }
                }
            }

            return -1;
        }

        internal void UpdateHilite(int nPos, HiliteFlags hilite)
        {
            // Callers pass the index and highlight from before their change; nothing is drawn when
            // neither changed.
            if (hotIndex != nPos || hiliteState != hilite)
            {
                System.Drawing.Graphics gr = m_bar.CreateGraphics();

                // The previous item is painted plain first, then the current hot item with
                // hiliteState on top, so the new state wins when both are the same item. Example:
                // moving from item 2 to 3 paints 2 off, then 3 on.
                if (nPos != -1)
                    PaintItem(gr, nPos, m_rectDraw, HiliteFlags.Off);

                if (hotIndex != -1)
                    PaintItem(gr, hotIndex, m_rectDraw, hiliteState);

                gr.Dispose();
            }
        }

        bool IBarClientMouse.OnMouseMove(MouseButton button, int nX, int nY, int nMouseX, int nMouseY)
        {
            int nMouseOverOld;
            ToolItem item;
            HiliteFlags hiliteOld;
            bool bInRect;

            Rectangle rect = m_bar.DisplayRectangle;

            // Bail if not in our rectangle and not tracking.
            if (m_nPressed == -1 && !rect.Contains(nX, nY) || null == items) return false;

            // Only the coordinate across the bar is tested here: y for a horizontal bar, x when
            // Style4 is set.
            if ((flags & StyleFlags.Style4) == 0)
                bInRect = (nY >= m_rectDraw.Top && nY < m_rectDraw.Bottom);
            else
                bInRect = (nX >= m_rectDraw.Left && nX < m_rectDraw.Right);

            nMouseOverOld = hotIndex;
            hiliteOld = hiliteState;
            // The highlight restarts as plain On, and Pushed is added back only while the pressed
            // button is under the pointer. Example: press item 1 and drag onto item 2 within the
            // band; hotIndex stays 1 without Pushed, so releasing runs nothing.
            hiliteState = HiliteFlags.On;

            // If the mouse point is in the real rect, get the new item.
            if (bInRect)
            {
                if (m_nPressed == -1)
                {
                    // The mouse is not down, get the point as normal.
                    hotIndex = HitTestItem(nX, nY);
                }
                else
                {
                    // The mouse is down.
                    item = items[m_nPressed];
                    
                    if (item.bounds.Contains(nX, nY))
                        hiliteState |= HiliteFlags.Pushed;

                    hotIndex = m_nPressed;                        
                }
            }
            else
            {
                // Outside the band the pressed item stays hot, or no item is hot when nothing is
                // pressed.
                hotIndex = m_nPressed;
            }

            // Tooltips follow the hit item before the enabled check below, so disabled buttons
            // still get tooltip text.
            m_nToolTipItem = hotIndex;

            // Disabled commands never become hot unless they are the pressed item.
            if (hotIndex != -1 && hotIndex != m_nPressed)
            {
                Command cmd;

                cmd = items[hotIndex].command;

                if (cmd != null)
                {
                    if (!cmd.Enabled)
                        hotIndex = -1;
                }
            }

            // The old values are passed so UpdateHilite can erase the previous highlight and draw
            // the new one.
            UpdateHilite(nMouseOverOld, hiliteOld);

            return true;
        }

        bool IBarClientMouse.OnMouseDown(MouseButton button, int nX, int nY, int nMouseX, int nMouseY)
        {
            // Only a left press over a hot button starts tracking.
            if (button != MouseButton.Left) return false;

            if (!m_bar.DisplayRectangle.Contains(nX, nY)) return false;

            if (hotIndex == -1) return false;

            // Captures the mouse and records the pressed item, which OnMouseMove keeps tracking
            // even outside the bar.
            m_bar.Capture = true;

            m_nPressed = hotIndex;

            hiliteState = HiliteFlags.On | HiliteFlags.Pushed;

            RedrawItem(hotIndex, hiliteState);

            return true;
        }

        bool IBarClientMouse.OnMouseUp(MouseButton button, int nX, int nY, int nMouseX, int nMouseY)
        {
            // Only a release that ends a press from OnMouseDown is handled.
            if (m_nPressed == -1) return false;

            m_nPressed = -1;
            
            m_bar.Capture = false;

            // Only run the command if the button is still pushed over an item.
            if ((hiliteState & HiliteFlags.Pushed) != 0 && hotIndex != -1)
            {
                CommandMenuFlags menuFlags = 0;
                ToolItem item = items[hotIndex];

                // Style6 stays set while PushCommand runs, so a repaint or OnMouseLeave during the
                // command keeps this button drawn pushed.
                flags |= StyleFlags.Style6;

                // Text-only bars pass TopMenu to PushCommand.
                if ((flags & StyleFlags.Style2) != 0)
                    menuFlags |= CommandMenuFlags.TopMenu;

                ((ICommandBar)commandBar).PushCommand(m_bar.Control, item.commandPos, item.command,
                    new System.Drawing.Point(item.bounds.Left, item.bounds.Bottom), null, menuFlags);

                // After the command returns, the button is redrawn plain and Style6 is cleared.
                RedrawItem(hotIndex, HiliteFlags.Off);

                flags &= ~StyleFlags.Style6;
            }

            // hotIndex is cleared in every case, so the next move hit tests afresh.
            hotIndex = -1;

            return true;
        }

        void IBarClientMouse.OnMouseLeave()
        {
            // We want to stay hilited in this case.
            if ((flags & StyleFlags.Style6) != 0) return;

            // Clears the hot button's highlight and forgets it.
            if (hotIndex != -1)
            {
                RedrawItem(hotIndex, HiliteFlags.Off);

                hotIndex = -1;
            }
        }

        void IBarClientMouse.OnMouseEnter()
        {
        }

        void IBarClientMouse.OnCancel()
        {
        }

        private void OnCommandChange(object sender, CommandsEventArgs e)
        {
            // The Graphics comes from the host, so the host must be attached before command
            // changes are raised.
            System.Drawing.Graphics gr = m_bar.CreateGraphics();

            if (e.nID == -1)
            {
                // Turned into a wildcard event. Need to repaint whole bar.
                Paint(gr);

                return;
            }

            int nPos, nSubPos;
            // Style1 means a selector command is on the bar, whose picture may need syncing.
            bool bDoMDI = ((flags & StyleFlags.Style1) != 0);

            // Changes raised by this toolbar itself are skipped unless selector syncing is active.
            if (e.objSource != this || bDoMDI)
            {
                // Remove subcommand hilite and check under what was selected.

                nPos = FindCommandItem(e.nPos, e.nID, true, out nSubPos);

                if (nPos != -1)
                {
                    // Remove hilite in any case.
                    HiliteFlags hilite = HiliteFlags.Off;

                    // For selectors, the selection and picture follow the new subcommand position;
                    // a plain command raised by this bar returns without repainting.
                    if (bDoMDI)
                    {
                        Command cmd = items[nPos].command;

                        if ((cmd.style & CommandStyle.Selector) != 0)
                        {
                            if (nSubPos != -1)
                                SyncSelectorPicture(cmd, nSubPos);
                        }
                        else if (e.objSource == this)
                            return;
                    }

                    PaintItem(gr, nPos, m_rectDraw, hilite);
                }
            }

            if (e.nID2 != -1)
            {
                // When the event names a second command, that button is repainted plain as well.
                nPos = FindCommandItem(e.nPos2, e.nID2, false, out nSubPos);

                if (nPos != -1)
                {
                    PaintItem(gr, nPos, m_rectDraw, HiliteFlags.Off);
                }
            }

            gr.Dispose();
        }
    }
}
