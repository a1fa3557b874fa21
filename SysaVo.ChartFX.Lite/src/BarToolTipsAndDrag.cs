/*
 * Provides the tooltip timing and splitter dragging used by BarControl. ToolTipController starts a
 * timer on mouse moves. Each tick asks the provider for text at the cursor, stops the timer with
 * the next delay, and updates the WinForms ToolTip only when the text changed. The timer is either
 * a Forms timer or a threading timer whose callback is marshalled through Invoke, chosen by the
 * runtime version. SplitterDrag draws a gray reversible band on the screen, moves it with the
 * mouse, and on release erases it, adjusts the bar's BorderBounds and relays out the frame.
 */
using System;
using SR = System.Drawing.Rectangle;
using SS = System.Drawing.Size;
using SP = System.Drawing.Point;
using SD = System.Drawing.Drawing2D;
using SBase = SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	using System.Windows.Forms;
	using System.Drawing;
	
	internal sealed class UiTimer : Timer, ITimerControl, IDisposable
	{
		/// <summary>
		/// Enabled is set before the interval, so the timer runs as soon as it is constructed.
		/// StopTimer with -1 keeps the current interval.
		/// </summary>
		public UiTimer(EventHandler handler, int nextInterval)
		{
			Enabled = true;
			Interval = nextInterval;
			Tick += handler;
		}
		
		void ITimerControl.StopTimer(int nextInterval, bool dispose)
		{
			Stop();
			if (nextInterval != -1)
				Interval = nextInterval;
			if (dispose)
				Dispose();
		}
		
		void ITimerControl.StartTimer()
		{
			Start();
		}
	}
	
	internal sealed class ThreadTimer : ITimerControl, IDisposable
	{
		private System.Threading.Timer timer;
		private EventHandler handler;
		private Control control;
		private int nextInterval;
		
		public ThreadTimer(Control control, EventHandler handler, int nextInterval)
		{
			this.handler = handler;
			this.control = control;
			this.nextInterval = nextInterval;
			// A due time and period of -1 keep the timer idle until StartTimer, and each start
			// fires only once.
			timer = new System.Threading.Timer(new System.Threading.TimerCallback(this.OnTimerCallback), null, -1, -1);
		}
		
		private void OnTimerCallback(object state)
		{
			// The callback runs on a pool thread, so the handler is run on the control's thread
			// through Invoke.
			control.Invoke(handler);
		}
		
		public void StopTimer(int nextInterval, bool dispose)
		{
			if (timer != null)
			{
				timer.Change(-1, -1);
				this.nextInterval = nextInterval;
				if (dispose)
					Dispose();
			}
		}
		
		public void StartTimer()
		{
			if (timer != null)
			{
				timer.Change(nextInterval, -1);
			}
		}
		
		public void Dispose()
		{
			if (timer != null)
			{
				timer.Dispose();
				timer = null;
			}
		}
	}
	
	internal sealed class ToolTipController : IDisposable
	{
		private ITimerControl timer;
		private string currentText;
		private bool textShown;
		
		internal Control Owner;
		internal IToolTipProvider Source;
		internal ToolTip ToolTip;
		
		public ToolTipController(Control ctrl)
		{
			Owner = ctrl;
			Source = Owner as IToolTipProvider;
			ToolTip = new ToolTip();
			currentText = null;
			ToolTip.Active = true;
			ToolTip.ShowAlways = true;
			textShown = false;
			
			Version version = Environment.Version;
			// Runtime versions matching this check get ThreadTimer, and all others get UiTimer.
			if (version.Major == 1 && version.Minor == 1 && version.Build <= 4322
				&& version.Revision < 535)
			{
				timer = new ThreadTimer(Owner, new EventHandler(OnTimerTick), ToolTip.InitialDelay);
			}
			else
				timer = new UiTimer(new EventHandler(OnTimerTick), ToolTip.InitialDelay);
		}
		
		public void Dispose()
		{
			ToolTip.Dispose();
			if (timer != null)
			{
				timer.Dispose();
				timer = null;
			}
		}
		
		public void ShowText(string text)
		{
			textShown = true;
			currentText = text;
			ToolTip.SetToolTip(Owner, text);
		}
		
		private void OnTimerTick(object sender, EventArgs e)
		{
			Point pt = System.Windows.Forms.Control.MousePosition;
			pt = Owner.PointToClient(pt);
			// The provider may rewrite strTipNew, and its return value picks ReshowDelay or
			// InitialDelay for the next start. The timer stays stopped until the next mouse move.
			string strTipNew = currentText;
			bool showPopupNext = Source.GetToolTipText(pt, ref strTipNew);
			timer.StopTimer(showPopupNext ? ToolTip.ReshowDelay : ToolTip.InitialDelay, false);
			if (currentText != strTipNew)
				ShowText(strTipNew);
		}

		public void Release(EventArgs e)
		{
			if (timer != null)
			{
				timer.StopTimer(-1, true);	// stop completely and don't start again
				timer = null;
			}
		}
		
		public void OnMouseMoved(MouseEventArgs e)
		{
			// The first mouse move after a tip is shown is ignored instead of restarting the
			// timer.
			if (textShown)
			{
				textShown = false;
			}
			else if (Source.ShowToolTips() && timer != null)
			{
				timer.StartTimer();
			}
		}
		
		public void OnMouseLeft(EventArgs e)
		{
			if (timer != null)
			{
				timer.StopTimer(ToolTip.InitialDelay, false);
			}
			// Clearing the text makes the same text show again on re-entry.
			currentText = null;
		}
	}
	
	internal sealed class SplitterDrag : SBase.IBarClientMouse
	{
		private BarControl bar;
		private SR splitter;
		private Docked dock;
		private int lastPos;
		private int startPos;

		public SplitterDrag(BarControl bar, int x, int y)
		{
			this.bar = bar;
			dock = this.bar.State.Dock;
			// Screen coordinates are used because FillReversibleRectangle draws on the screen. The
			// band is 4 pixels on the splitter edge: the right edge for a left dock and the left
			// edge for a right dock.
			splitter = this.bar.RectangleToScreen(this.bar.ClientRectangle);
			if ((dock & Docked.Horizontal) != 0)
			{
				if (dock == Docked.Left)
					splitter.X = splitter.Right - 4;
				splitter.Width = 4;
				lastPos = x;
			}
			else
			{
				if (dock == Docked.Top)
					splitter.Y = splitter.Bottom - 4;
				splitter.Height = 4;
				lastPos = y;
			}
			startPos = lastPos;
			// The first draw shows the band. Each later draw of the same rectangle erases it
			// again.
			ControlPaint.FillReversibleRectangle(splitter, System.Drawing.Color.Gray);
			try
			{
				// Focus lets Escape reach BarControl.OnKeyDown, and a SecurityException from the
				// call is ignored.
				bar.Focus();
			}
			catch (System.Security.SecurityException)
			{
			}
		}
		
		public bool OnMouseDown(SBase.MouseButton button, int x, int y, int clicks, int delta)
		{
			return false;
		}
		
		public bool OnMouseMove(SBase.MouseButton button, int x, int y, int clicks, int delta)
		{
			SP offset = new SP(0, 0);
			if ((dock & Docked.Horizontal) != 0)
			{
				offset.X = x - lastPos;
				lastPos = x;
				bar.Cursor = System.Windows.Forms.Cursors.VSplit;
			}
			else
			{
				offset.Y = y - lastPos;
				lastPos = y;
				bar.Cursor = System.Windows.Forms.Cursors.HSplit;
			}
			// Without movement, the band is not redrawn.
			if (offset.IsEmpty)
				return false;
			ControlPaint.FillReversibleRectangle(splitter, System.Drawing.Color.Gray);
			splitter.Offset(offset);
			ControlPaint.FillReversibleRectangle(splitter, System.Drawing.Color.Gray);
			return false;
		}
		
		public bool OnMouseUp(SBase.MouseButton button, int x, int y, int clicks, int delta)
		{
			// Erases the band drawn last; the size change is the distance from the press point,
			// e.g. pressing at 200 and releasing at 230 widens a left-docked bar by 30. A bar
			// docked right or bottom has its splitter on its inner edge, so it grows the other way.
			ControlPaint.FillReversibleRectangle(splitter, System.Drawing.Color.Gray);
			if ((dock & Docked.Horizontal) != 0)
			{
				if (x == startPos)
					return false;
				bar.State.BorderBounds.Width += dock == Docked.Left ? x - startPos : startPos - x;
			}
			else
			{
				if (y == startPos)
					return false;
				bar.State.BorderBounds.Height += dock == Docked.Top ? y - startPos : startPos - y;
			}
			// This requires the bar to have a frame.
			bar.OwnerFrame.RecalcLayout(null, 0);
			// Because this returns false, a right-button release still makes BarControl request a
			// context menu.
			return false;
		}
		
		public void OnMouseLeave()
		{
		}

		public void OnMouseEnter()
		{
		}
		
		public void OnCancel()
		{
			// Erasing the band is all a cancel does; the bar size is left unchanged.
			ControlPaint.FillReversibleRectangle(splitter, System.Drawing.Color.Gray);
		}
	}
}
