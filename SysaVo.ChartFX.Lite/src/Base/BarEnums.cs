using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum BarEvent - How to configure a Custom Bar Object
	/// <summary>
	/// BarEvent is used to configure a custom Bar implementation
	/// </summary>
	public enum BarEvent
	{
		/// <summary>
		/// The Bar implementation is being created.
		/// Lparam is null.
		/// </summary>
		SetBarImpl,
		/// <summary>
		/// Docked has changed.  Lparam contains the
		/// new Docked value.
		/// </summary>
		ChangeDock,
		/// <summary>
		/// ClientSize has changed.  Lparam contains the
		/// new ClientSize value.  This message can also
		/// indicate construction.
		/// </summary>
		ChangeClient,
		/// <summary>
		/// The Bar should recalculate its display. 
		/// Lparam is null.
		/// </summary>
		Recalc,
		/// <summary>
		/// Return proposed BestSize to Lparam.
		/// </summary>
		BestSize,
		/// <summary>
		/// A Frame wants to know the desired gap around
		/// the Bar.  Lparam contains a Size.
		/// </summary>
		GetGap,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		LateInit,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		SetDoubleBuffer,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		ShowContextMenu,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		ParentVisible,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		PrepareGraphics,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		SetFrame,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		ChangeColors,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		Invalidate,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		Level
	}
	#endregion
	#region enum BarFlags - Characteristics of a Bar
	/// <summary>
	/// Flags for bar behavior.
	/// </summary>
	[Flags]
	public enum BarFlags
	{
		/// <summary>
		/// The bar will paint its entire client area.
		/// </summary>
		PaintBackground = 1,
		/// <summary>
		/// Not used.  May be implemented in a future release.
		/// </summary>
		AdornmentGrabber = 4,
		/// <summary>
		/// Deprecated.
		/// </summary>
		FrameKnown = 8,
		/// <summary>
		/// Allows a bar to participate in the Frame's titles collection.
		/// </summary>
		SupportTitles = 16,
		/// <summary>
		/// This bar does not paint unless print flags say to paint.
		/// </summary>
		DontShowInPrint = 32,
		/// <summary>
		/// This bar is only painted when the chart is printed.
		/// </summary>
		ShowInPrint = 64,
		/// <summary>
		/// This is an internal bar in its Frame.
		/// </summary>
		InternalLine = 0x800,
		/// <summary>
		/// The bar is compacted.
		/// </summary>
		Compact = 0x1000,
		/// <summary>
		/// Obsolete parameter.
		/// </summary>
		CompactPaint = 0x2000,
		/// <summary>
		/// This is the central bar in a Frame serving as the main drawing area.
		/// </summary>
		DrawingArea = 0x4000,
		/// <summary>
		/// The bar is visible.
		/// </summary>
		Visible = 0x8000,
		/// <summary>
		/// The bar is resizable.
		/// </summary>
		Resizeable = 0x20000,
	}
	#endregion
}
