using System;
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region interface I3DRenderer
	/// <summary>
	/// The 3D projection contract, used for view angles, perspective and shapes drawn through an
	/// IGraphicsEx.
	/// </summary>
	public interface I3DRenderer
	{
		// Properties
		bool Show3D { get; set; }
		/// <summary>
		/// Show3DView is a separate setting from Show3D.
		/// </summary>
		bool Show3DView { get;set; }
		int AngleX { get; set; }
		int AngleY { get; set; }
		int Perspective { get; set; }
		Shadow Shadow { get; set; }
		// Methods
		void SelectView(ref RECT rWorld, ref RECT rScene, int z, int zf);
		/// <summary>
		/// The name Proyect is part of the contract, so implementations must match it exactly.
		/// </summary>
		Point Proyect(ref Point3D p3D);
		void Transform(ref Point3D p3D);
		void Resize(ref RECT r, int z, int zf, int nViews);
		bool IsVisible(int x, int y, int z, out Point3D p3DNormal);
		bool IsPlaneVisible(ref Point3D[] pPlane, out Point3D p3DNormal);
		/// <summary>
		/// BeginPaint and EndPaint take the same IGraphicsEx and bracket a drawing pass.
		/// </summary>
		void BeginPaint(IGraphicsEx gx);
		void EndPaint(IGraphicsEx gx);
		void SelectColor(IGraphicsEx gx, Brush brush, Color clr, BorderEffect borderEffect);
		void Plane(IGraphicsEx gx, Point3D[] p, int n, Brush brush, Pen pen);
		void DrawLine(IGraphicsEx gx, Pen pen, int x1, int y1, int z1, int x2, int y2, int z2);
		/// <summary>
		/// MoveTo3D sets the start point, and a following LineTo3D draws from it.
		/// </summary>
		void MoveTo3D(IGraphicsEx gx, int x1, int y1, int z1);
		void LineTo3D(IGraphicsEx gx, Pen pen, int x2, int y2, int z2);
		void SelectMarker(IGraphicsEx gx, object obj);
		void SelectMarker(IGraphicsEx gx, int x, int y);
		/// <summary>
		/// cyLeftBottom and cyRightTop are passed alongside the Face and Flag3D masks.
		/// </summary>
		void Cube(IGraphicsEx gx, Point3D p3D1, Point3D p3D2, Brush brush, Pen pen, Brush brushClip, 
			Face wFace, Flag3D flag3D, int cyLeftBottom, int cyRightTop);
		void Cylinder(IGraphicsEx gx, Point3D p3D1, Point3D p3D2, Brush brush, Pen pen, Brush brushClip, 
			int nFaces, Face wFace, Flag3D flag3D, int nVirtualHeight, int cyVirtualOffset);
		/// <summary>
		/// The angles are doubles. rHole is passed by ref for use when Flag3D includes PieHole.
		/// </summary>
		void PieSlice(IGraphicsEx gx, ref Rectangle r, double dStartAngle, double dSweepAngle, Brush brush, 
			Pen pen, Flag3D flag3D, int nThick, ref Rectangle rHole, bool bSides, bool b2DShadows);
		void EraseBkgnd(IGraphicsEx gx, Color clr);
		void Sphere(IGraphicsEx gx, Point3D p3DCenter, int nRadius, Brush brush, Pen pen);
		void Polygon3D(IGraphicsEx gx, Point3D[] p3D, int nPoints, Brush brush, Pen pen);
		/// <summary>
		/// Returns the UI object at the given pixel.
		/// </summary>
		IUIObject HitTest(int x, int y);
		/// <summary>
		/// Produces a separate renderer instance through the interface.
		/// </summary>
		I3DRenderer Clone();
	}
	#endregion
	#region interface IAdornment
	/// <summary>
	/// Interface that must be implemented by an adornment.
	/// Examples of adornments are <see cref="T:SysaVo.ChartFX.Lite.BorderAdornment"/>
	/// and <see cref="T:SysaVo.ChartFX.Lite.InternalBorderAdornment"/>.
	/// </summary>
	public interface IAdornment : IDisposable
	{
		/// <summary>
		/// Draws the adornment.
		/// </summary>
		/// <param name="adornment">An item to draw.</param>
		/// <param name="gx">A <see cref="T:SysaVo.ChartFX.Lite.IGraphicsEx"/> object.</param>
		/// <param name="r">The area to draw in.</param>
		/// <param name="info">An <see cref="T:SysaVo.ChartFX.Lite.Base.AdornmentInfo"/> structure with appropriate information.</param>
		/// <param name="paintInfo">A <see cref="T:SysaVo.ChartFX.Lite.PaintInfo"/> structure containing rendering information.</param>
		/// <returns>Flags relevant to the drawn adornment.</returns>
		AdornmentFlags Draw(AdornmentItem adornment, IGraphicsEx gx, ref Rectangle r, ref AdornmentInfo info, 
			ref PaintInfo paintInfo);
		/// <summary>
		/// Provides a way to change rectangles to accomodate a given adornment.
		/// </summary>
		/// <param name="adornment">The adornment to examine.</param>
		/// <param name="r">The external border rectangle.</param>
		/// <param name="rBack">The background adornment rectangle.</param>
		/// <param name="nParam">An integer that can be passed to the function.</param>
		void RecalcLayout(AdornmentItem adornment, ref Rectangle r, ref Rectangle rBack, int nParam);
		/// <summary>
		/// Retrieves offsets for drawing an internal border.
		/// </summary>
		/// <param name="adornment">The adornment to examine.</param>
		/// <param name="intBorder">The internal border.</param>
		/// <param name="nFrom">To return the offset of the 'from' side.</param>
		/// <param name="nTo">To return the offset of the 'to' side.</param>
		void GetInternalOffset(IAdornment adornment, InternalBorder intBorder, out int nFrom, out int nTo);
		/// <summary>
		/// Draws the main control.  Usually implemented for external adornments in order for a
		/// control to draw itself.  Rarely used directly (for a Frame internally).
		/// </summary>
		/// <param name="g">A <see cref="T:System.Drawing.Graphics"/> object to paint with.</param>
		/// <param name="r">The rectangle to draw in.</param>
		/// <param name="clrExternal">A color that can be used.</param>
		void Draw(Graphics g, Rectangle r, Color clrExternal);
		/// <summary>
		/// Retrieves the flags for this adornment.
		/// </summary>
		AdornmentFlags Flags { get; }
		/// <summary>
		/// The color to use to draw the adornment.
		/// </summary>
		Color Color { get; set; }
		/// <summary>
		/// The adornment host object.
		/// </summary>
		IAdornmentHost Host { get; set; }
	}
	#endregion
		#region interface IAdornmentHost - Basic Interface for a Custom Adornment Item
	/// <summary>
	/// An interface the adornment host must implement to be an adornment host.  Currently
	/// all Chart controls implement this interface, taking advantage of its usefulness.
	/// </summary>
	public interface IAdornmentHost
	{
		/// <summary>
		/// Gets information about an element that can be painted by an adornment.
		/// </summary>
		/// <param name="gx">A <see cref="T:SysaVo.ChartFX.Lite.IGraphicsEx"/> to measure the text.</param>
		/// <param name="element">Which element to get info about.</param>
		/// <param name="size">A <see cref="T:System.Drawing.Size"/> that will return the preferred size.</param>
		/// <returns>True/False whether paint will be attempted on the item.</returns>
		bool GetElementInfo(IGraphicsEx gx, AdornmentElement element, ref Size size);
		/// <summary>
		/// Paints an adornment element at the location specified.
		/// </summary>
		/// <param name="gx">A <see cref="T:SysaVo.ChartFX.Lite.IGraphicsEx"/> less memory pointer.</param>
		/// <param name="element">A <see cref="T:SysaVo.ChartFX.Lite.Base.AdornmentElement"/> specifying which item to paint.</param>
		/// <param name="rPos">The area to paint in.</param>
		void DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rPos);
		/// <summary>
		/// Generally not used, use the appropriate properties instead.
		/// </summary>
		/// <param name="paintInfo">A <see cref="T:SysaVo.ChartFX.Lite.PaintInfo"/> designating parameters to paint.</param>
		/// <param name="r">A <see cref="T:System.Drawing.Rectangle"/> to paint in.</param>
		/// <param name="toolBorder">A <see cref="T:SysaVo.ChartFX.Lite.ToolBorder"/> .</param>
		void PaintBackground(ref PaintInfo paintInfo, ref Rectangle r, ToolBorder toolBorder);
		/// <summary>
		/// Causes the host to immediately repaint.
		/// </summary>
		void Refresh();
		/// <summary>
		/// Forces a recalculation of the control's layout.  Generally not used.
		/// </summary>
		/// <param name="bFull">Whether all elements' layouts should be forced to be recalculated.</param>
		void RecalcLayout(bool bFull);
		/// <summary>
		/// Signifies an adornment is dirty and the host should inform the
		/// hierarchy appropriately.  Generally the host will refresh itself.
		/// </summary>
		/// <param name="bRecalc">Whether the adornment needs a layout recalculation.</param>
		/// <param name="bFull">Whether all adornments needs painting or just the given one.</param>
		void OnAdornmentDirty(bool bRecalc, bool bFull);
		/// <summary>
		/// The frame this adornment host resides in, can be null.
		/// </summary>
		IFrameAmbient FrameAmbient { get; }
	}
	#endregion
	#region interface IBar
	/// <summary>
	/// Main interface for a Bar implementation.
	/// </summary>
	public interface IBar : IBarClient
	{
		/// <summary>
		/// The frame this bar is added to.
		/// </summary>
		IFrame Frame { get; }
		/// <summary>
		/// Add the bar to a frame.
		/// </summary>
		/// <param name="frame">The frame to add to.</param>
		/// <param name="bKnown">Deprecated.</param>
		void AddToFrame(IFrame frame, bool bKnown);
		/// <summary>
		/// The ID of this bar.  Must be unique in a given frame
		/// if you expect the bar to be found later.
		/// </summary>
		int BarId {get;set;}
		/// <summary>
		/// Flags for the Bar.
		/// </summary>
		BarFlags Flags {get;set;}
		/// <summary>
		/// Do painting on all surfaces that need to be drawn.
		/// </summary>
		/// <param name="paint">The <see cref="T:SysaVo.ChartFX.Lite.PaintBar"/> object.</param>
		/// <returns>true/false whether the painting was attempt(ed).</returns>
		bool PaintTest(PaintBar paint);
		/// <summary>
		/// Paints the Bar.
		/// </summary>
		/// <param name="paint">The <see cref="T:SysaVo.ChartFX.Lite.PaintBar"/> object.</param>
		/// <param name="paintInfo">The <see cref="T:SysaVo.ChartFX.Lite.PaintInfo"/> object.</param>
		/// <returns>true/false whether the painting was attempt(ed).</returns>
		bool Paint(PaintBar paint, ref PaintInfo paintInfo);
		/// <summary>
		/// Recalculates the Bar's layout on size and event changes.
		/// </summary>
		/// <param name="layoutArgs">A <see cref="T:SysaVo.ChartFX.Lite.BarLayoutEventArgs"/> object.</param>
		void RecalcLayout(BarLayoutEventArgs layoutArgs);
	}
	#endregion
	#region interface IBarClient - Implement for User Defined Bar Elements
	/// <summary>
	/// Main interface for Bar clients providing implementation for 
	/// the Bar and allowing some interaction with the frame.
	/// A bar client can be hosted in any control derived from Control than
	/// may not support the rest of the IBarImpl interface that a Bar implementation
	/// class provides.
	/// </summary>
	public interface IBarClient
	{
		/// <summary>
		/// Handles events for the bar including common Bar Events and
		/// userdefined Bar Events.
		/// </summary>
		/// <param name="barEv">A <see cref="T:SysaVo.ChartFX.Lite.Base.BarEvent"/> constant.</param>
		/// <param name="objParam">Event argument whose meaning depends on the event itself.</param>
		/// <returns>Result depends on event specified.</returns>
		int BarEvent(BarEvent barEv, object objParam);
		/// <summary>
		/// Do painting on all surfaces that need to be drawn.
		/// </summary>
		/// <param name="paint">The <see cref="T:SysaVo.ChartFX.Lite.PaintBar"/> object.</param>
		/// <param name="paintInfo">The <see cref="T:SysaVo.ChartFX.Lite.PaintInfo"/> object.</param>
		/// <returns>true/false whether the painting was attempt(ed).</returns>
		bool PaintClient(PaintBar paint, ref PaintInfo paintInfo);
		/// <summary>
		/// Calculates the minimum display area when the bar is compacted.
		/// </summary>
		/// <param name="docked">The <see cref="T:SysaVo.ChartFX.Lite.Docked"/> orientation of the bar.</param>
		/// <param name="r">The rectangle inside which the minimum display area is calculated.</param>
		/// <param name="sizeLeftTop">Size from the top when the bar is compacted.</param>
		/// <param name="sizeRightBottom">Size from the bottom when the bar is compacted.</param>
		void GetCompactDisplay(Docked docked, ref Rectangle r, ref Size sizeLeftTop, ref Size sizeRightBottom);
		/// <summary>
		/// Whether Chart tooltips should be supported on this client.
		/// </summary>
		/// <returns>true/false whether the client should support tool tips.</returns>
		bool ShowToolTips();
		/// <summary>
		/// A hit-test on the bar.
		/// </summary>
		/// <param name="bEvent">true means this is an event hit test, paint otherwise.</param>
		/// <param name="x">The x-position where the hit test occurred.</param>
		/// <param name="y">The y-position where the hit test occurred.</param>
		/// <param name="objExtra">Extra information as appropriate.</param>
		/// <param name="hitType">A <see cref="T:SysaVo.ChartFX.Lite.HitType"/> to receive the hit type.</param>
		/// <returns>null if no hit was scored, or a client implemented object otherwise.</returns>
		object HitTest(bool bEvent, int x, int y, ref object objExtra, ref HitType hitType);
		/// <summary>
		/// Determine where to display a tooltip.
		/// </summary>
		/// <param name="pt">The current tool hint location.</param>
		/// <param name="sToolTip">Returns the tooltip to displace, if any.</param>
		/// <returns>true/false based on whether a tool tip should be displayed.</returns>
		bool GetToolTipText(Point pt, ref string sToolTip);
		/// <summary>
		/// Invalidate the bar and cause a repaint next time it is validated to the screen.
		/// </summary>
		void Invalidate();
		/// <summary>
		/// The <see cref="T:SysaVo.ChartFX.Lite.Docked"/> location for this bar.
		/// </summary>
		Docked Docked { get; set; }
		/// <summary>
		/// The width of the bar.
		/// </summary>
		int Width { get; set; }
		/// <summary>
		/// The height of the bar.
		/// </summary>
		int Height { get; set; }
		/// <summary>
		/// The bar's visibility.
		/// </summary>
		bool Visible { get; set; }
		/// <summary>
		/// Auto size behavior.
		/// </summary>
		bool AutoSize { get; set; }
		/// <summary>
		/// Background color of the bar.
		/// </summary>
		System.Drawing.Color BackColor { get; set; }
		/// <summary>
		/// Returns a reference to the IBarImpl object.
		/// </summary>
		IBarImpl Bar { get; }
	}
	#endregion
		#region interface IBarClientMouse - Mouse Event Handler for Bar Clients
	/// <summary>
	/// A mouse event handler interface for Bar clients.
	/// </summary>
	public interface IBarClientMouse
	{
		/// <summary>
		/// BarClient mouse down event.  The argument coordinates are
		/// relative to the bar client.
		/// </summary>
		bool OnMouseDown(MouseButton button, int x, int y, int nClicks, int nDelta);
		/// <summary>
		/// BarClient mouse up event.  The argument coordinates are
		/// relative to the bar client.
		/// </summary>
		bool OnMouseUp(MouseButton button, int x, int y, int nClicks, int nDelta);
		/// <summary>
		/// BarClient mouse move event.  The argument coordinates are
		/// relative to the bar client.
		/// </summary>
		bool OnMouseMove(MouseButton button, int x, int y, int nClicks, int nDelta);
		/// <summary>
		/// BarClient mouse out of region event.
		/// </summary>
		void OnMouseEnter();
		/// <summary>
		/// BarClient mouse leave event.
		/// </summary>
		void OnMouseLeave();
		/// <summary>
		/// BarClient cancel event.  
		/// </summary>
		void OnCancel();
	}
	#endregion
		#region interface IBarImpl - Main Interface for a Bar Implementation
	/// <summary>
	/// Main interface for a Bar implementation, provides the bar clients with service functions and properties.
	/// </summary>
	public interface IBarImpl : IBar, IBarClient
	{
		/// <summary>
		/// Create a graphics object to the underlying control.
		/// </summary>
		/// <returns>A Graphics object to the window, never null.</returns>
		Graphics CreateGraphics();
		/// <summary>
		/// Handles a size change on the Bar's underlying control.
		/// </summary>
		/// <param name="bNeedAutoSize">Implementation specified.</param>
		void RecalcFrameLayout(bool bNeedAutoSize);
		/// <summary>
		/// The client's display area relative to the underlying control.  This area excludes the border.
		/// </summary>
		Rectangle DisplayRectangle { get; }
		/// <summary>
		/// True if the client is the main drawing window.  When true, the frame's split side is deferred to the
		/// drawing window rectangle.
		/// </summary>
		bool DrawingArea { get; set; }
		/// <summary>
		/// Does nothing for a Bar implementation as support for this is deprecated.
		/// </summary>
		bool Compact { get; set; }
		/// <summary>
		/// The <see cref="T:SysaVo.ChartFX.Lite.ToolBorder"/> for this bar.
		/// </summary>
		ToolBorder ToolBorder {get;set;}
		/// <summary>
		/// A Font for this bar.
		/// </summary>
		System.Drawing.Font MyFont {get;}
		/// <summary>
		/// The bar's <see cref="T:SysaVo.ChartFX.Lite.TitleCollection"/>.
		/// </summary>
		object TitleCollection {get;}
		/// <summary>
		/// External gap to reserve in a <see cref="T:SysaVo.ChartFX.Lite.Frame"/> to draw the bar.
		/// The bar value fills this value in using code in its <see cref="M:SysaVo.ChartFX.Lite.Base.IBar.AddToFrame(SysaVo.ChartFX.Lite.IFrame,System.Boolean)"/>
		/// call.
		/// </summary>
		int ExternalGap { get; set; }
		/// <summary>
		/// Internal gap this bar should have to seperate it from other controls.  The gap is
		/// in X and Y dimensions.  Currently the vertical gap is the taller of the stacked
		/// <see cref="T:SysaVo.ChartFX.Lite.Base.IBar"/> controls.  This can be complicated if variable gaps are applied
		/// to the same <see cref="T:SysaVo.ChartFX.Lite.Frame"/>.
		/// </summary>
		Size InternalGap { get; set; }
		/// <summary>
		/// An Adornment that draws the bar's border.
		/// </summary>
		IAdornment BorderObject {get;set;}
		/// <summary>
		/// Capture state.  Forwards to underlying control.
		/// </summary>
		bool Capture { get; set; }
		/// <summary>
		/// The underlying control.  Can be null.
		/// </summary>
		object Control { get; }
		/// <summary>
		/// The paint rectangle.  Used internally by Frame.  This property is rarely needed by the user.
		/// </summary>
		Rectangle PaintRectangle { get; }
	}
	#endregion
}
