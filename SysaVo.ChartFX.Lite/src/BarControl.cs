/*
 * Hosts a bar client inside an owning frame as a WinForms control, keeping its dock, flags, bounds
 * and titles in a BarLayout. Tooltip, hit-test, paint and most bar events are passed on to Client,
 * and the frame is asked to recalculate layout when visibility, size or docking changes. Mouse
 * input goes first to the frame's ambient mouse target, then to MouseHandler, which is normally
 * the client. On a resizeable bar, a press near the splitter edge swaps in a SplitterDrag until
 * mouse-up or Escape. Client is dereferenced without null checks in most members, so it has to be
 * set by the second constructor or by Serialize before use.
 */
using System;
using SB = System.Drawing;
using SD = System.Drawing.Drawing2D;
using SBase = SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	using System.Windows.Forms;
	using System.Drawing.Text;
	using SysaVo.ChartFX.Lite.Base;
	
	/// <summary>
	/// The class implements both IBar and IBarClient, so calls made on its client side are mostly
	/// relayed to the real Client.
	/// </summary>
	internal sealed class BarControl : Control, IToolTipProvider, Base.IBarImpl, Base.IBar, Base.IBarClient, Base.IPersistable, Base.IHitTest, Base.IDisplayInfo, Base.IRequiresDisplayInfo
	{
		/// <summary>
		/// While this is nonzero, OnVisibleChanged and OnParentChanged skip frame relayout, and
		/// OnResize sends ChangeClient with false.
		/// </summary>
		internal int LayoutSuspendCount;
		/// <summary>
		/// In State.LayoutChanges, the Disabled bit marks a splitter drag that owns the mouse, the
		/// Focused bit records the ParentVisible event, and the Pressed bit lets a parent change
		/// trigger relayout.
		/// </summary>
		internal BarLayout State;
		internal SBase.IFrame OwnerFrame;
		/// <summary>
		/// Set only when the frame's Ambient implements IMouseTarget; it sees mouse down and mouse
		/// up before anything else.
		/// </summary>
		internal IMouseTarget FrameAmbient;
		internal SBase.IBarClient Client;
		/// <summary>
		/// This is the client cast to IBarClientMouse, or null if the client does not implement it;
		/// it is replaced by a SplitterDrag during a resize.
		/// </summary>
		internal SBase.IBarClientMouse MouseHandler;
		/// <summary>
		/// Taken from the last bar rectangle in RecalcLayout and handed to painting as the
		/// adornment offset.
		/// </summary>
		internal SB.Point BarLocation;
		internal ToolTipController ToolTips;
		
		public BarControl()
		{
			ToolTips = new ToolTipController(this);

			State = new BarLayout();
			State.ResetDefaults();

			// All drawing goes through OnPaint, and ResizeRedraw repaints the control on every
			// size change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
		}

		public BarControl(SBase.IBarClient client) : this()
		{
			SetClient(client);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				ToolTips.Dispose();
			}
			base.Dispose( disposing );
		}

		private void SetClient(SBase.IBarClient value)
		{
			Client = value;
			// The client is told about this implementation before the mouse handler is derived
			// from it.
			Client.BarEvent(Base.BarEvent.SetBarImpl, this);
			MouseHandler = Client as SBase.IBarClientMouse;
		}
		
		#region IBarClient helpers
		/// <summary>
		/// Tooltip queries from ToolTipController arrive through IToolTipProvider and are answered
		/// by the client, the same way as the IBarClient versions below.
		/// </summary>
		bool IToolTipProvider.GetToolTipText(SB.Point point, ref string text)
		{
			return Client.GetToolTipText(point, ref text);
		}

		bool IToolTipProvider.ShowToolTips()
		{
			return Client.ShowToolTips();
		}

		bool SBase.IBarClient.GetToolTipText(SB.Point point, ref string text)
		{
			return Client.GetToolTipText(point, ref text);
		}

		bool SBase.IBarClient.ShowToolTips()
		{
			return Client.ShowToolTips();
		}

		object SBase.IBarClient.HitTest(bool full, int x, int y, ref object item, ref HitType hitType)
		{
			// In compact mode, points outside PaintArea are treated as outside the bar. The
			// resulting null makes CreateMouseArgs return null, so the frame target is skipped.
			if (State.IsCompact && !State.PaintArea.Contains(x, y))
				return null;
			return Client.HitTest(full, x, y, ref item, ref hitType);
		}
		
		void SBase.IPersistable.Serialize(bool saving, SBase.IPersistBase persist)
		{
			int width = Width;
			int height = Height;
			bool visible = Visible;
			// When user settings are loaded, the sizes start at -1, and a dimension still at -1
			// afterwards is skipped by the >= 0 checks below.
			bool userMode = (persist.Flags & SBase.PersFlags.User) != 0;
			if (userMode && !saving)
				width = height = -1;
			// Size is read or written in every case except saving user settings of an auto-sized
			// bar.
			if (!userMode || !saving || !State.AutoSize)
			{
				persist.Serialize("Width", ref width, -1);
				persist.Serialize("Height", ref height, -1);
			}
			persist.Serialize("Visible", ref visible, true);
			
			// SerializeState takes Client by ref. An existing client is re-attached before
			// loading, and a client that only appears after serialization is attached afterwards.
			bool noClient = Client == null;
			if (!saving && !noClient)
				SetClient(Client);
			State.SerializeState(saving, persist, ref Client);
			if (!saving)
				RenderUtils.SetDisplayInfoRecursive(State.Titles, this);
			if (noClient)
				SetClient(Client);			
			
			if (!saving)
			{
				// The count is raised so that making the control visible below does not start a
				// frame relayout through OnVisibleChanged.
				LayoutSuspendCount++;
				if (userMode || !State.AutoSize)
				{
					// SetDockedSize also turns AutoSize off.
					if (width >= 0)
						SetDockedSize(width, true);
					if (height >= 0)
						SetDockedSize(height, false);
				}
				Visible = visible;
				LayoutSuspendCount--;
			}
		}
		
		object Base.IHitTest.HitTest(int x, int y, ref object item)
		{
			HitType hitType = HitType.Background;
			// The IHitTest path runs a non-full hit test through the same compact-mode check.
			return ((Base.IBarClient)this).HitTest(false, x, y, ref item, ref hitType);
		}
		#endregion IBarClient helpers
		
		#region Control overrides
		protected override void OnVisibleChanged(System.EventArgs args)
		{
			// Relayout happens only when not suspended, when attached to a frame, and when that
			// frame is not ignoring layout.
			if (LayoutSuspendCount == 0 && OwnerFrame != null && OwnerFrame.IgnoreLayout == 0)
				OwnerFrame.RecalcLayout(null, 0);
		}
		
		protected override void SetVisibleCore(bool visible)
		{
			if (visible)
			{
				// The requested visibility is mirrored into BarFlags.Visible, which
				// IBarClient.Visible reports while the parent is not marked visible.
				State.Flags |= SBase.BarFlags.Visible;
			}
			else
			{
				State.Flags &= ~SBase.BarFlags.Visible;
			}			
			base.SetVisibleCore(visible);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Escape during a splitter drag makes the drag erase its band, then restores the
			// client as mouse handler.
			if ((State.LayoutChanges & ItemFlags.Disabled) != 0 && e.KeyCode == Keys.Escape)
			{
				// Cancel current mouse operation
				MouseHandler.OnCancel();
				
				// cleanup
				ClearMouseOwner();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			MouseEventArgsX args = CreateMouseArgs(e);
			// The frame target can consume the press. After it, MouseHandler can consume it, and
			// only then is the splitter checked.
			if (FrameAmbient != null && args != null)
			{
				FrameAmbient.OnMouseDown(args);
				if (args.handledFlag)
					return;
			}

			// The WinForms button value is converted to Base.MouseButton by a numeric cast.
			if (MouseHandler != null && MouseHandler.OnMouseDown(unchecked((Base.MouseButton)e.Button), e.X, e.Y, e.Clicks, e.Delta))
				return;
			
			if ((State.Flags & Base.BarFlags.Resizeable) != 0)
			{
				if (IsOnSplitter(e.X, e.Y))
				{
					// The drag handler stays in place until ClearMouseOwner runs, either on
					// mouse-up or on Escape.
					MouseHandler = new SplitterDrag(this, e.X, e.Y);
					State.LayoutChanges |= ItemFlags.Disabled;
				}
			}
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			if (MouseHandler != null)
				MouseHandler.OnMouseEnter();
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			ToolTips.OnMouseLeft(e);
			if (MouseHandler != null)
				MouseHandler.OnMouseLeave();
		}
		
		protected override void OnHandleDestroyed(EventArgs e)
		{
			ToolTips.Release(e);
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			ToolTips.OnMouseMoved(e);
			// The splitter cursor is handled only when no drag is active. A move over the splitter
			// stops here, while during a drag the move reaches the SplitterDrag.
			if ((State.Flags & Base.BarFlags.Resizeable) != 0 && (State.LayoutChanges & ItemFlags.Disabled) == 0)
			{
				if (IsOnSplitter(e.X, e.Y))
				{
					// A bar docked left or right has a vertical splitter, so it gets the VSplit
					// cursor.
					Cursor = (State.Dock & Docked.Horizontal) != 0 ? System.Windows.Forms.Cursors.VSplit : System.Windows.Forms.Cursors.HSplit;
					return;
				}
				else
					Cursor = System.Windows.Forms.Cursors.Arrow;
			}
			if (MouseHandler != null)
				MouseHandler.OnMouseMove((Base.MouseButton)e.Button, e.X, e.Y, e.Clicks, e.Delta);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			MouseEventArgsX args = CreateMouseArgs(e);
			if (FrameAmbient != null && args != null)
			{
				// Mouse-up is passed to the frame's OnMouseUp handler.
				FrameAmbient.OnMouseUp(args);
				if (args.handledFlag)
					return;
			}

			bool handled = false;
			if (MouseHandler != null)
			{
				handled = MouseHandler.OnMouseUp((Base.MouseButton)e.Button, e.X, e.Y, e.Clicks, e.Delta);
				// This ends a splitter drag. For the client handler it does nothing, because the
				// Disabled bit is clear.
				ClearMouseOwner();
			}
			// A right-button release that no handler consumed asks the client for a context menu
			// at the client coordinates.
			if (!handled && e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				Client.BarEvent(Base.BarEvent.ShowContextMenu, new System.Drawing.Point(e.X, e.Y));
			}
		}

		protected override void OnParentChanged(EventArgs ev)
		{
			// A new parent triggers relayout only while the Pressed bit is set.
			if (LayoutSuspendCount == 0 && (State.LayoutChanges & ItemFlags.Pressed) != 0 && OwnerFrame != null && OwnerFrame.IgnoreLayout == 0)
				OwnerFrame.RecalcLayout(null, 0);
		}
		
		protected override void OnResize(EventArgs e)
		{
			// Resizes caused by this control's own layout report ChangeClient false; all other
			// resizes report true.
			if (LayoutSuspendCount != 0)
				Client.BarEvent(Base.BarEvent.ChangeClient, false);
			else
				Client.BarEvent(Base.BarEvent.ChangeClient, true);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			Base.PaintInfo info = new Base.PaintInfo();
			
			info.gx = new Base.GraphicsWrapper(e.Graphics);
			// Painting starts with the whole client area. The external color is copied from the
			// frame's background, and the offset comes from the last layout.
			info.rClient = info.rAll = info.r = ClientRectangle;
			if (OwnerFrame != null)
				info.adornment = OwnerFrame.GetAdornmentInfo(ref info.adornmentInfo);
			info.adornmentInfo.clrExternal = info.adornmentInfo.clrBack;
			info.adornmentInfo.ptOffset = BarLocation;
			info.adornmentInfo.toolBorder = State.BorderStyle;
			
			// call any/all painting related to image (IBar)
			((Base.IBar)this).Paint(Base.PaintBar.All, ref info);
		}
		
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// we need to paint drawn area to handle special border style
			// which requires us to block this method
		}
		#endregion Control overrides
		
		#region IBar helpers
		void Base.IBar.AddToFrame(Base.IFrame frame, bool known)
		{
			// OwnerFrame is set before the client hears SetFrame. The frame must be non-null,
			// because its Ambient is read right away.
			OwnerFrame = frame;
			Client.BarEvent(Base.BarEvent.SetFrame, frame);
			FrameAmbient = OwnerFrame.Ambient as IMouseTarget;
			if (known)
				State.Flags |= SBase.BarFlags.FrameKnown;
		}

		bool Base.IBar.PaintTest(Base.PaintBar paint)
		{
			return State.ShouldPaintForPrint(paint);
		}

		bool Base.IBar.Paint(Base.PaintBar paint, ref Base.PaintInfo info)
		{
			return State.PaintBarContent(paint, ref info, Client);
		}
		
		void Base.IBar.RecalcLayout(Base.BarLayoutEventArgs args)
		{
			// State.RecalcDockedLayout reports whether the layout changed; the count is raised
			// around SetBounds only then, so the resulting OnResize reports a suspended change.
			bool changed = State.RecalcDockedLayout(Client, args, State.BorderBounds.Size);
			BarLocation = args.m_rectLastBar.Location;
			// With NoVisible set, the layout is computed but the control is neither moved nor
			// repainted.
			if ((args.m_flags&Base.LayoutFlag.NoVisible) == 0)
			{
				if (changed)
					LayoutSuspendCount++;
				SetBounds(args.m_rectLastBarClient.X, args.m_rectLastBarClient.Y, args.m_rectLastBarClient.Width, args.m_rectLastBarClient.Height);
				if (changed)
					LayoutSuspendCount--;
				// Passing true also repaints child controls.
				Invalidate(true);
			}
		}
		
		int SBase.IBarClient.BarEvent(Base.BarEvent barEvent, object data)
		{
			// Four events are handled here and every other event goes to the client. For Level, a
			// non-zero answer from the client wins; for example, a client answering 0 yields 1000.
			switch (barEvent)
			{
				case Base.BarEvent.SetDoubleBuffer:
					SetStyle(ControlStyles.DoubleBuffer, (bool)data);
					return 0;
				case Base.BarEvent.ParentVisible:
					if ((bool)data)
						State.LayoutChanges |= ItemFlags.Focused;
					else
						State.LayoutChanges &= ~ItemFlags.Focused;
					return 0;
				case Base.BarEvent.Invalidate:
					Invalidate();
					return 0;
				case Base.BarEvent.Level:
					int level = Client.BarEvent(barEvent, data);
					if (level != 0)
						return level;
					return 1000;
				default:
					return Client.BarEvent(barEvent, data);
			}
		}
		#endregion IBar helpers
		
		#region IBarClient role
		internal void SetDockedSize(int size, bool horizontal)
		{
			// Size is the client size and the inset is added on top. For example, size 100 with an
			// inset width of 6 gives BorderBounds.Width and Spacing of 106. Setting AutoSize false
			// also clears the Pressed bit.
			AutoSize = false;
			SB.Size inset = State.GetTotalInset();
			if (horizontal)
			{
				State.BorderBounds.Width = size + inset.Width;
				State.Spacing = State.BorderBounds.Width;
			}
			else
			{
				State.BorderBounds.Height = size + inset.Height;
				State.Thickness = State.BorderBounds.Height;
			}
		}
		
		int Base.IBarClient.Width
		{
			get { return Width; }
			set
			{
				// Setting the width through the client interface resizes the bar and relays out
				// the frame at once.
				SetDockedSize(value, true);
				if (OwnerFrame != null)
					OwnerFrame.RecalcLayout(null, 0);
			}
		}
		
		int Base.IBarClient.Height
		{
			get { return Height; }
			set
			{
				SetDockedSize(value, false);
				if (OwnerFrame != null)
					OwnerFrame.RecalcLayout(null, 0);
			}
		}
		
		bool Base.IBarClient.PaintClient(Base.PaintBar paint, ref Base.PaintInfo info)
		{
			// The bar draws nothing itself in its client role.
			return false;
		}
		
		void Base.IBarClient.GetCompactDisplay(Docked dock, ref SB.Rectangle rect, ref SB.Size minSize, ref SB.Size maxSize)
		{
		}
		
		SB.Color Base.IBarClient.BackColor
		{
			get { return Client.BackColor; }
			set { Client.BackColor = value; }
		}
		
		Base.IFrame Base.IBar.Frame
		{
			get { return OwnerFrame; }
		}

		SBase.IBarImpl Base.IBarClient.Bar
		{
			get { return null; }
		}

		bool Base.IBarClient.Visible
		{
			get
			{
				// While the parent is marked visible, the real Control.Visible is reported.
				// Otherwise the flag is used, because WinForms reports a child of a hidden parent
				// as not visible.
				if ((State.LayoutChanges & ItemFlags.Focused) != 0)
					return Visible;
				else
					return (State.Flags & Base.BarFlags.Visible) != 0;
			}
			set
			{
				Visible = value;
			}
		}
		#endregion
		
		System.Drawing.Font Base.IBarImpl.MyFont { get { return this.Font; } }
		
		void Base.IBarImpl.RecalcFrameLayout(bool resize)
		{
			// An auto-size resize also sets the Pressed bit, so a later parent change relays out
			// again. This method requires a frame.
			if (resize && State.AutoSize)
				State.LayoutChanges |= (ItemFlags.Hovered|ItemFlags.Pressed);
			OwnerFrame.RecalcLayout(null, 0);
		}
		
		object Base.IBarImpl.TitleCollection
		{
			get
			{
				// The collection is created on first use and given this control as display info.
				if (State.Titles == null)
				{
					State.Titles = new TitleCollection();
					RenderUtils.SetDisplayInfoRecursive(State.Titles, this);
				}
				return State.Titles;
			}
		}

		int Base.IBarImpl.ExternalGap
		{
			get
			{
				// The gap counts only while CompactPaint is set, but the setter always stores the
				// value.
				if ((State.Flags & SBase.BarFlags.CompactPaint) == 0)
					return 0;
				return State.ScreenGap;
			}
			set
			{
				State.ScreenGap = value;
			}
		}
		SB.Size Base.IBarImpl.InternalGap
		{
			get { return State.FixedSize; }
			set { State.FixedSize = value; }
		}

		object Base.IBarImpl.Control
		{
			get { return this; }
		}

		/// <summary>
		/// WinForms lays out child controls inside the area within the bar's borders.
		/// </summary>
		public override SB.Rectangle DisplayRectangle { get { return GetInnerRectangle(); } }
		SB.Rectangle Base.IBarImpl.PaintRectangle { get { return State.PaintArea; } }
		public Docked Docked
		{
			get { return State.Dock; }
			set
			{
				State.SetDock(value);
				// The frame relayout runs only when a frame is attached.
				if (OwnerFrame != null)
					((Base.IBarImpl)this).RecalcFrameLayout(true);
			}
		}
		public bool AutoSize
		{
			get { return State.AutoSize; }
			set
			{
				State.AutoSize = value;
				// Enabling auto-size marks the Pressed bit and relays out; disabling clears that
				// bit without relayout.
				if (value)
				{
					State.LayoutChanges |= ItemFlags.Pressed;
					if (OwnerFrame != null)
						OwnerFrame.RecalcLayout(null, 0);
				}
				else
					State.LayoutChanges &= ~ItemFlags.Pressed;
			}
		}
	
		public bool DrawingArea
		{
			get { return State.DrawingAreaEnabled; }
			set { State.DrawingAreaEnabled = value; Invalidate(); }
		}

		public bool Compact
		{
			get { return State.IsCompact; }
			set { State.IsCompact = value; Invalidate(); }
		}

		public ToolBorder ToolBorder
		{
			get { return State.Border; }
			set { State.Border = value; Invalidate(); }
		}
		
		public SysaVo.ChartFX.Lite.Base.IAdornment BorderObject
		{
			get	{ return State.Adornment; }
			set	{ State.Adornment = value; }
		}
		
		/// <summary>
		/// StyleFlags and Flags both read and write State.Flags.
		/// </summary>
		public Base.BarFlags StyleFlags
		{
			get	{ return State.Flags; }
			set	{ State.Flags = value; }
		}

		public int BarId
		{
			get	{ return State.ID; }
			set	{ State.ID = value; }
		}
		public Base.BarFlags Flags
		{
			get	{ return State.Flags; }
			set	{ State.Flags = value; }
		}

		/// <summary>
		/// Clean up our 'MouseOwned' state if never called by client
		/// </summary>
		private void ClearMouseOwner()
		{
			// This does nothing unless a splitter drag set the Disabled bit.
			if ((State.LayoutChanges & ItemFlags.Disabled) != 0)
			{
				MouseHandler = Client as SBase.IBarClientMouse;
				State.LayoutChanges &= ~ItemFlags.Disabled;
			}
		}

	    /// <summary>
	    /// Calculate the client rectangle inside the bar's borders
    	/// </summary>
		private SB.Rectangle GetInnerRectangle()
		{
			SB.Rectangle rect = ClientRectangle;
			// An empty rectangle is returned unchanged, without deflating.
			if (rect.Width == 0 || rect.Height == 0)
				return rect;

			State.DeflateBounds(ref rect, false);
			return rect;
		}

		bool Base.IBarImpl.Capture
		{
			get { return Capture; }
			set { Capture = value; }
		}

		/// <summary>
		/// The splitter sits on the inner edge: the right edge, at FullBorderBounds width, for a
		/// left dock, and x = 0 for a right dock. Any position within 4 pixels of it counts. For
		/// example, a left dock of width 120 with x = 118 gives |118 - 120| = 2, so it is on the
		/// splitter.
		/// </summary>
		private bool IsOnSplitter(int x, int y)
		{
			// map to client
			int edge = 0;
			int pos;
			Docked dock = State.Dock;
			bool horizontal = (dock & Docked.Horizontal) != 0;
			if (horizontal)
			{
				if (dock == Docked.Left)
					edge = State.FullBorderBounds.Width;
				pos = x;
			}
			else
			{
				if (dock == Docked.Top)
					edge = State.FullBorderBounds.Height;
				pos = y;
			}
			return (Math.Abs((pos - edge)) < 4);
		}
		
		private MouseEventArgsX CreateMouseArgs(MouseEventArgs e)
		{
			object item = null;
			HitType hitType = HitType.Background;
			// A full hit test is used, and no hit target means no args for the frame.
			object target = ((SBase.IBarClient)this).HitTest(true, e.X, e.Y, ref item, ref hitType);
			if (target == null)
				return null;
			return new MouseEventArgsX(e, target, item, hitType);
		}
		
		void Base.IRequiresDisplayInfo.SetDisplayInfo(SBase.IDisplayInfo info)
		{
			State.DisplayInfo = info;
			// The display info is also passed down to the client.
			RenderUtils.SetDisplayInfoRecursive(Client, info);
		}
		
		System.Drawing.Font Base.IDisplayInfo.Font
		{
			// The font is null until SetDisplayInfo has been called. GetElementColor and XScrToPrn
			// below require that call as well.
			get { return State.DisplayInfo != null ? State.DisplayInfo.Font : null; }
		}

		void Base.IDisplayInfo.Repaint()
		{
			Invalidate();
		}
		
		void Base.IDisplayInfo.UpdateMargin(SBase.SetPropFlag sz)
		{
			// Repainting happens only when HandleSetProperty reports a change.
			if (State.HandleSetProperty(sz, Client))
				Invalidate();
		}
		
		void Base.IDisplayInfo.GetMargins(ref System.Drawing.Size min, ref System.Drawing.Size max)
		{
			min.Width = min.Height = max.Width = max.Height = 0;
		}

		System.Drawing.Color Base.IDisplayInfo.GetElementColor(SBase.ElementColor element, System.Drawing.Color defaultColor)
		{
			return State.DisplayInfo.GetElementColor(element, defaultColor);
		}
		int Base.IDisplayInfo.XScrToPrn(int x)
		{
			return State.DisplayInfo.XScrToPrn(x);
		}

		System.Drawing.Graphics Base.IBarImpl.CreateGraphics()
		{
			return base.CreateGraphics();
		}
		void Base.IBarClient.Invalidate()
		{
			Invalidate();
		}
	}
}
