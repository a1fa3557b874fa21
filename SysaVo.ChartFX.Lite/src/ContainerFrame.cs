/*
 * Hosts a frame's bars as child controls of a Windows Forms container, which is the frame client
 * itself, so the base class lays out into the container's DisplayRectangle and walks its Controls
 * collection. Adding a bar prepares it (display info, enabled state), places it in the child order
 * by its level, attaches it to the frame and tells it whether the container is visible. Later
 * changes to a bar trigger a non-full relayout.
 */
using System.Drawing;
using System.Windows.Forms;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal sealed class ContainerFrame : FrameBase
	{
		internal ContainerControl container;

		public ContainerFrame(IFrameClient frameClient)
			: base(frameClient)
		{
			this.container = frameClient as ContainerControl;
		}

		protected override System.Collections.IEnumerable Bars
		{
			get
			{
				return this.container.Controls;
			}
		}

		protected override Rectangle ClientRectangle
		{
			get
			{
				return this.container.DisplayRectangle;
			}
		}

		public override void AddBar(IBar bar, bool known, bool disable)
		{
			var controls = this.container.Controls;

			// bars need to know some graphics-related info (like screen resolution) - 
			// all these infos are stored in DisplayInfo object
			RenderUtils.SetDisplayInfoRecursive(bar, this.client.DisplayInfo);

			var control = bar as Control;
			if (disable)
			{
				control.Enabled = false;
			}

			// The index is computed before the Add so the new bar is not compared with itself; -1
			// (level 0) leaves the bar at the end, where Add put it.
			int level = this.FindInsertIndex(bar);

			controls.Add(control);
			if (level != -1)
			{
				controls.SetChildIndex(control, level);
			}

			bar.AddToFrame(this, known);

			// post event now
			bar.BarEvent(BarEvent.ParentVisible, this.container.Visible);
		}

		public override void BarChanged(IBar bar)
		{
			this.RecalcLayout(null, 0);
		}

		/// <summary>
		/// A bar that was just added visible gets its size worked out and takes its room from
		/// the frame.
		/// </summary>
		public void AddVisibleBar(IBar bar)
		{
			bar.BarEvent(BarEvent.Recalc, 1);
			this.RecalcLayout(null, LayoutFlag.FullLayout);
		}

		public void PaintToGraphics(Graphics gdi, ref Rectangle rectDraw)
		{
			this.PaintBars(new GraphicsWrapper(gdi), ref rectDraw, PaintBar.Border | PaintBar.Normal);
		}

		public void ClearControls(bool bReleaseInDesignMode, Control exclude)
		{
			var controls = this.container.Controls;

			// Walks backwards because disposing a child control also removes it from this
			// collection, which would shift the later indices in a forward loop.
			for (int i = controls.Count - 1; i >= 0; i--)
			{
				Control control = controls[i];
				if (bReleaseInDesignMode || control != exclude)
				{
					control.Dispose();
				}
			}

			// Clear also detaches the excluded control, which was kept alive but not disposed.
			controls.Clear();
		}

		public void SetParentVisible(bool parentVisible)
		{
			this.BroadcastBarEvent(BarEvent.ParentVisible, parentVisible);
		}

		public void BroadcastBarEvent(BarEvent barEvent, object parentVisible)
		{
			foreach (var coB in this.Bars)
			{
				var bar = coB as IBar;
				if (bar == null)
				{
					continue;
				}
				bar.BarEvent(barEvent, parentVisible);
			}
		}

		public void RemoveBar(IBarImpl barImpl)
		{
			this.container.Controls.Remove((Control)barImpl.Control);
		}
	}
}
