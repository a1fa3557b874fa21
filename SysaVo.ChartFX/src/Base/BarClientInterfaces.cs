using System;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// Contract a docked bar exposes to its owner frame for events, painting, layout, tooltips and
	/// hit testing.
	/// </summary>
	public interface IBarClient
	{

		int BarEvent( BarEvent barEv, Object objParam);
		bool PaintClient(PaintBar paint, ref PaintInfo paintInfo);
		/// <summary>
		/// Margins come back through the ref sizes, so callers must pass initialized values that
		/// the client may adjust.
		/// </summary>
		void GetCompactDisplay(IGraphicsEx gx, Docked docked, ref System.Drawing.Rectangle r, ref System.Drawing.Size sizeLeftTop, ref System.Drawing.Size sizeRightBottom);
		bool ShowToolTips();
		bool GetToolTipText(System.Drawing.Point pt, ref string sToolTip);
		void Invalidate();

		// little API for the owner frame to
		Docked Docked {get; set; }
		int Width {get; set; }
		int Height {get; set; }
		bool Visible {get; set; }
		bool AutoSize {get; set; }
		System.Drawing.Color BackColor {get; set; }
		// returns its own IBar interface (this)
		IBarImpl Bar	{get; }

		/// <summary>
		/// Both objExtra and hitType are ref, so a caller reads the result from them as well as
		/// from the returned object.
		/// </summary>
		object HitTest( bool bEvent, int x, int y, ref object objExtra, ref HitType hitType);
	};

	// a tiny added interface for bar clients that want to 
	// handle mouse events directly (rather than through the frame mouse handler)

	public interface IBarClientMouse
	{
		/// <summary>
		/// The bool result presumably tells whether the client consumed the event.
		/// </summary>
		bool OnMouseDown( System.Windows.Forms.MouseEventArgs mouseArgs );
		bool OnMouseUp( System.Windows.Forms.MouseEventArgs mouseArgs );
		bool OnMouseMove( System.Windows.Forms.MouseEventArgs mouseArgs );
		void OnMouseEnter();
		void OnMouseLeave();
		void OnMouseHover();
		void OnCancel();
	};

	// all implementation side functions
	// used by the Frame

	public interface IBarImpl : IBar, IBarClient
	{
		System.Drawing.Graphics CreateGraphics();
		void RecalcFrameLayout( bool bNeedAutoSize );
		void InvalidateRect(System.Drawing.Rectangle r);
		void ResetMouseEventArgs();

		System.Drawing.Rectangle DisplayRectangle { get;}
		bool DrawingArea {get; set;}
		bool Compact {get; set;}
		ToolBorder ToolBorder {get; set;}

		System.Drawing.Font MyFont {get; }
		object TitleCollection {get; }
		
		int ExternalGap {get; set; }
		System.Drawing.Size InternalGap {get; set; }

		IAdornment BorderObject { get; set; }
		bool Capture {get; set; }
		object Control { get; }
		System.Drawing.Rectangle PaintRectangle { get;}
	};
}
