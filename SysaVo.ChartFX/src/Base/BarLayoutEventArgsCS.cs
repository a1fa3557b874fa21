using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base {

/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize"]/*' />
/// <devdoc>
///    <para>Specifies the adornment size by providing the best size possible, the size
///       available, and the dock position.</para>
/// </devdoc>
public sealed class BarBestSize {
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.m_size"]/*' />
	/// <devdoc>
	///    <para>The desired size, in pixels.</para>
	/// </devdoc>
	public  Size               size;
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.m_sizeAvail"]/*' />
	/// <devdoc>
	///    <para>The size available for this adornment plus this adornment, in pixels.</para>
	/// </devdoc>
	public  Size               sizeAvail;
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.m_nDockPos"]/*' />
	/// <devdoc>
	///    <para>One of the <see cref='SysaVo.ChartFX.Docked'/> 
	///    enumeration values, specifying the dock position.</para>
	/// </devdoc>
	public  Docked             nDockPos;
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.m_nCurrDockPos"]/*' />
	/// <devdoc>
	///    <para>One of the <see cref='SysaVo.ChartFX.Docked'/> enumeration values, indicating the 
	///       current dock position.</para>
	/// </devdoc>
	public  Docked             nCurrDockPos;
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.rTotal"]/*' />
	/// <devdoc>
	///    <para>The client area dimension.</para>
	/// </devdoc>
	public  Rectangle          rTotal;		// in
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.gx"]/*' />
	/// <devdoc>
	///    <para>The current <see cref='SysaVo.ChartFX.Base.IGraphicsEx'/> for the adornment. Use
	///    the <see cref='SysaVo.ChartFX.Base.IGraphicsEx'/> to measure strings for accurate adornment
	///    size calculation.</para>
	/// </devdoc>
	public  IGraphicsEx        gx;			// in
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarBestSize.m_bPrint"]/*' />
	/// <devdoc>
	///    <para>A value indicating whether or not the chart is printing. If true, the
	///       chart is printing.</para>
	/// </devdoc>
	public  bool               bPrint;
}

/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs"]/*' />
/// <devdoc>
///    <para>Specifies the drawing and client origin and the bounding rectangles for
///       the specified adornment.</para>
/// </devdoc>
public sealed class BarLayoutEventArgs : System.EventArgs {
	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_adornment"]/*' />
	/// <devdoc>
	///    <para>The
	///       adornment
	///       to
	///       layout.</para>
	/// </devdoc>
	public  IAdornment      m_adornment;	// in

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_host"]/*' />
	/// <devdoc>
	///    <para>The
	///       adornment
	///       host.</para>
	/// </devdoc>
	public  IAdornmentHost  m_host;		// in

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rect"]/*' />
	/// <devdoc>
	///    <para>The client area of this adornment. (i.e. the border rectangle).</para>
	/// </devdoc>
	public  Rectangle       m_rect;		// out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rectBack"]/*' />
	/// <devdoc>
	///    <para>The background rectangle.</para>
	/// </devdoc>
	public  Rectangle       m_rectBack;	// out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rectFull"]/*' />
	/// <devdoc>
	///    <para>The total available space for this adornment.</para>
	/// </devdoc>
	public  Rectangle       m_rectFull;		// out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rectDraw"]/*' />
	/// <devdoc>
	///    <para>The origin, in pixels, for this adornment.</para>
	/// </devdoc>
	public  Rectangle          m_rectDraw;	// in-out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_gx"]/*' />
	/// <devdoc>
	///    <para>The current <see cref='SysaVo.ChartFX.Base.IGraphicsEx'/> for this adornment's
	///       host.</para>
	/// </devdoc>
	public  IGraphicsEx        m_gx;

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rectLastBar"]/*' />
	/// <devdoc>
	///    <para>The rectangle of the last layed out adornment.</para>
	/// </devdoc>
	public  Rectangle          m_rectLastBar;	// in-out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_rectLastBarClient"]/*' />
	/// <devdoc>
	///    <para>The client rectangle of the last layed out adornment.</para>
	/// </devdoc>
	public  Rectangle          m_rectLastBarClient;	// in-out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_bCalcDraw"]/*' />
	/// <devdoc>
	///    <para>If true, when return from OnBarLayout, m_rectDraw
	///       reflects the client rectangle of where to draw contents.</para>
	/// </devdoc>
	public  bool               m_bCalcDraw;	// in-out

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_bFixDraw"]/*' />
	/// <devdoc>
	///    <para>If true, layout has no control on m_rectFull but absolute value.</para>
	/// </devdoc>
	public  bool               m_bFixDraw;		// in

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.m_flags"]/*' />
	/// <devdoc>
	///    <para>Special layout flags.</para>
	/// </devdoc>
	public  LayoutFlag         m_flags;		// in

	/// <include file='doc\BarLayoutEventArgs.uex' path='docs/doc[@for="BarLayoutEventArgs.BarLayoutEventArgs"]/*' />
	/// <devdoc>
	///    <para>Constructor.</para>
	/// </devdoc>
	public BarLayoutEventArgs(
						IAdornment adornment,
						IAdornmentHost host,
						ref Rectangle r,
						IGraphicsEx gx,
						LayoutFlag flags){
		// The draw, client and full rectangles all start as the same input rectangle. Layout then
		// changes them.
		m_adornment = adornment;
		m_host      = host;
		m_rectDraw  = r;
		m_rect      = r;
		m_rectFull  = r;
		m_gx        = gx;
		// Both flags start true, so layout fixes the draw area and computes the draw rectangle
		// unless a handler clears them.
		m_bFixDraw  = true;
		m_bCalcDraw = true;
		m_flags     = flags;
	}
}
}
