using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base {

/// <summary>
/// Holds the GDI+ objects for one paint pass. The caller must call Dispose after painting.
/// </summary>
public struct CommandPaint : IDisposable {
	public Brush			brushBack;
	public Pen				penBorder;
	public Brush			brushText;
	public SolidBrush		brushTextDisabled;
	public Font				fontText;
	public int				xGapText;
	public CommandStyle		cmdStyle;
	public int				imageGap;

	#region IDisposable Members

	/// <summary>
	/// Only the objects created per pass are disposed. brushText and fontText are left alone
	/// because they can be system or shared objects.
	/// </summary>
	public void Dispose() {
		if (penBorder != null) {
			penBorder.Dispose();
			penBorder = null;
		}
		if (brushBack != null) {
			brushBack.Dispose();
			brushBack = null;
		}
		if (brushTextDisabled != null) {
			brushTextDisabled.Dispose();
			brushTextDisabled = null;
		}
	}

	#endregion
}

/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs"]/*' />
public class DrawItemCmdEventArgs: EventArgs {
	
	private Graphics    m_g;
	private int         m_nIndex;
	private Rectangle   m_r;
	private DrawItemCmdState  m_nState;
	private int         m_nSubIndex;
	private int         m_nParam;
    private Font        m_fnt;

	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.DrawItemCmdEventArgs"]/*' />
	/// <devdoc>
	///    <para>Provides data for the <see cref='SysaVo.ChartFX.Base.Command.Paint'/> event.</para>
	/// </devdoc>
	public DrawItemCmdEventArgs(Graphics g, Font font, Rectangle r, int nIndex, DrawItemCmdState nState, int nSubIndex, int nParam): base() {
		m_g         = g;
		m_nIndex    = nIndex;
		m_r         = r;
		m_nState    = nState;
		m_nSubIndex = nSubIndex;
		m_nParam    = nParam;
        m_fnt       = font;
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.Graphics"]/*' />
	/// <devdoc>
	///    <para>Gets the <see cref='SysaVo.ChartFX.Base.IGraphicsEx'/> for the <see cref='SysaVo.ChartFX.Base.Command'/> .</para>
	/// </devdoc>
	public Graphics Graphics {
		get {return m_g;}
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.Index"]/*' />
	/// <devdoc>
	///    <para>Gets the index of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
	public int Index {
		get {return m_nIndex;}
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.Bounds"]/*' />
	/// <devdoc>
	///    <para>Gets the
	///       rectangle the <see cref='SysaVo.ChartFX.Base.Command'/> should be drawn in.</para>
	/// </devdoc>
	public Rectangle Bounds {
		get {return m_r;}
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.State"]/*' />
	/// <devdoc>
	///    <para>Gets the state of the <see cref='SysaVo.ChartFX.Base.Command'/> in the rectangle.</para>
	/// </devdoc>
	public DrawItemCmdState State {
		get {return m_nState;}
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.SubIndex"]/*' />
	/// <devdoc>
	///    <para>Gets the subindex of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
	public int SubIndex {
		get {return m_nSubIndex;}
	}
	
	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.Param"]/*' />
	/// <devdoc>
	///    <para>Gets the parameter of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
	public int Param {
		get {return m_nParam;}
	}

	/// <include file='doc\DrawItemCmdEventArgs.uex' path='docs/doc[@for="DrawItemCmdEventArgs.Font"]/*' />
	/// <devdoc>
	///    <para>Gets the font of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
    public Font Font {
        get {return m_fnt;}
    }
}

/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs"]/*' />
/// <devdoc>
///    <para>Provides data for the <see cref='SysaVo.ChartFX.Base.Command.DrawItem'/>
///       event.</para>
/// </devdoc>
public sealed class MeasureItemCmdEventArgs: EventArgs {
	
	private	Graphics    m_g;
	private int         m_nIndex;
	private int         m_nWidth;
	private int         m_nHeight;
	private int         m_nSubIndex;
    /// <summary>
    /// Internal rather than private, so code in the same assembly can change the font after
    /// construction.
    /// </summary>
    internal Font       m_fnt;

	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.MeasureItemCmdEventArgs"]/*' />
	/// <devdoc>
	///    <para>Provides data for the <see cref='SysaVo.ChartFX.Base.Command.DrawItem'/> event.</para>
	/// </devdoc>
	public MeasureItemCmdEventArgs(Graphics g, Font font, int nIndex, int nSubIndex): base() {
		m_g         = g;
		m_nIndex    = nIndex;
		m_nSubIndex = nSubIndex;
        m_fnt       = font;
	}
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.Graphics"]/*' />
	/// <devdoc>
	///    <para>Gets the <see cref='SysaVo.ChartFX.Base.IGraphicsEx'/> for the <see cref='SysaVo.ChartFX.Base.Command'/> .</para>
	/// </devdoc>
	public Graphics Graphics {
		get {return m_g;}
	}
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.Index"]/*' />
	/// <devdoc>
	///    <para>Gets the index of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
	public int Index {
		get {return m_nIndex;}
	}
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.ItemWidth"]/*' />
	/// <devdoc>
	///    <para>Gets
	///       or
	///       sets
	///       the
	///       width of the
	///       <see cref='SysaVo.ChartFX.Base.Command'/> .</para>
	/// </devdoc>
	public int ItemWidth {
		get {return m_nWidth;}
		set {m_nWidth = value;}
	}
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.ItemHeight"]/*' />
	/// <devdoc>
	///    <para>Gets or sets the height of the <see cref='SysaVo.ChartFX.Base.Command'/> .</para>
	/// </devdoc>
	public int ItemHeight {
		get {return m_nHeight;}
		set {m_nHeight = value;}
	}
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.Font"]/*' />
	/// <devdoc>
	///    <para>Gets the font of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
    public Font Font {
        get {return m_fnt;}
    }
	
	/// <include file='doc\MeasureItemCmdEventArgs.uex' path='docs/doc[@for="MeasureItemCmdEventArgs.SubIndex"]/*' />
	/// <devdoc>
	///    <para>Gets the subindex of the <see cref='SysaVo.ChartFX.Base.Command'/> being drawn.</para>
	/// </devdoc>
	public int SubIndex {
		get {return m_nSubIndex;}
	}
}

public sealed class CommandsEventArgs : System.EventArgs	{

	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.nNotify"]/*' />
	/// <devdoc>
	///    <para>Reason for the notify.</para>
	/// </devdoc>
	public CommandEventNotify   nNotify;            // in
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.nPos"]/*' />
	/// <devdoc>
	///    <para>List index.</para>
	/// </devdoc>
	public int                   nPos;              // in
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.nID"]/*' />
	/// <devdoc>
	///    <para>The ID of the command involved.</para>
	/// </devdoc>
	public int                   nID;               // in
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.nPos2"]/*' />
	/// <devdoc>
	///    <para>List index if associated to cmd2.</para>
	/// </devdoc>
	public int                   nPos2;             // in
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.nID2"]/*' />
	/// <devdoc>
	///    <para>CommandID of the second command to notify.</para>
	/// </devdoc>
	public int                   nID2;              // in
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.objSource"]/*' />
	/// <devdoc>
	///    <para>Source object.</para>
	/// </devdoc>
	public Object                objSource;         // in-out
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.size"]/*' />
	/// <devdoc>
	///    <para>Size of image.</para>
	/// </devdoc>
	public Size                 size;              // in-out
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.objExtra"]/*' />
	/// <devdoc>
	///    <para>extra.</para>
	/// </devdoc>
	public Object                objExtra;
	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.bContinue"]/*' />
	/// <devdoc>
	///    <para>(FUTURE) true to continue propagation.</para>
	/// </devdoc>
	public  bool                 bContinue;

	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.CommandsEventArgs"]/*' />
	/// <devdoc>
	///    <para>Constructor.</para>
	/// </devdoc>
	public CommandsEventArgs(int nIDParam, int nID2Param) {
		// Notify defaults to Click. Both positions are -1 because no list position is known.
		nNotify    = CommandEventNotify.Click;
		nID        = nIDParam;
		nID2       = nID2Param;
		nPos       = nPos2 = -1;
		objSource = null;
	}

	/// <include file='doc\CommandsEventArgs.uex' path='docs/doc[@for="CommandsEventArgs.CommandsEventArgs1"]/*' />
	/// <devdoc>
	///    <para>Constructor.</para>
	/// </devdoc>
	public CommandsEventArgs(Object objSource, int nPosParam, int nIDParam, int nPos2Param, int nID2Param) {
		nNotify     = CommandEventNotify.Click;
		nID         = nIDParam;
		nID2        = nID2Param;
		nPos        = nPosParam;
		nPos2       = nPos2Param;
		this.objSource = objSource;
	}
}
}
