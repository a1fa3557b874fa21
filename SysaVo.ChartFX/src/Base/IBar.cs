/*
 * Defines bar flags, bar event codes and the IBar contract, which adds frame membership, painting,
 * layout and an ID to IBarClient.
 */
using System;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	[Flags]
	public enum BarFlags
	{
		PaintBackground = 0x01,
		AdornmentGrabber = 0x04,
		FrameKnown = 0x08,

		SupportTitles = 0x10,

		/// <summary>
		/// DontShowInPrint and ShowInPrint are separate bits, so a value may carry both or neither.
		/// </summary>
		DontShowInPrint = 0x20,
		ShowInPrint = 0x40,

		InternalLine = 0x0800,
		Compact = 0x1000,
		CompactPaint = 0x2000,
		DrawingArea = 0x4000,
		Visible = 0x8000,

		Resizeable = 0x020000,
		New = 0x040000
	}

	public enum BarEvent
	{
		SetBarImpl,
		ChangeDock,
		ChangeClient,
		Recalc,
		BestSize,
		GetGap,
		LateInit,
		SetDoubleBuffer,
		ShowContextMenu,
		ParentVisible,
		PrepareGraphics,
		SetFrame,
		ChangeColors,
		Invalidate,
		Level,
		VisibleChanged,
		FrameFlagsChanged
	}

	public interface IBar : IBarClient
	{
		void AddToFrame(IFrame frame, bool bKnown);

		/// <summary>
		/// PaintTest and Paint both take a PaintBar and return bool; Paint also receives PaintInfo
		/// by ref.
		/// </summary>
		bool PaintTest(PaintBar paint);
		bool Paint(PaintBar paint, ref PaintInfo paintInfo);
		void RecalcLayout(BarLayoutEventArgs layoutArgs);

		IFrame Frame
		{
			get;
		}

		int ID
		{
			get;
			set;
		}

		BarFlags Flags
		{
			get;
			set;
		}
	}
}
