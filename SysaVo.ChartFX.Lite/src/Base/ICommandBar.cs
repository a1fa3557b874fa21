using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;


namespace SysaVo.ChartFX.Lite.Base {
#region ICommandBar
//	--------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.ICommandBar interface allows you to derive for your own custom panel containing tools and menu definitions.</para>
/// </summary>
	//	------------------
	public interface ICommandBar {
		// Methods
		void	OnDrawItem( Graphics g, Font f, int nID, int nSubIndex, int x, int y, int w, int h, DrawItemCmdState state, int nParam );
		/// <summary>
		/// Measuring is requested separately from drawing, so an implementation should report the
		/// same item size it later paints in OnDrawItem.
		/// </summary>
		void	OnMeasureItem( MeasureItemCmdEventArgs args );
		void	OnCommandEvent( CommandsEventArgs args );
		void	OnCommandChange( object objSource, int nPos, int nID, int nPos2, int nID2 );
		Bitmap	LoadTransparentBitmap( string sName, out Color clrTransparent );
		int		GetCommandPosFromID( int nID );
		/// <summary>
		/// The parameter is named nID but the method maps a position to a command, the inverse of
		/// GetCommandPosFromID; pass a position here.
		/// </summary>
		Command	GetCommandFromPos( int nID );
		/// <summary>
		/// The bForce argument lets a caller request initialization even when it would otherwise be
		/// deferred; the return value reports whether work was done.
		/// </summary>
		bool	DelayedInit( bool bForce );
		/// <summary>
		/// This overload returns a bool and carries an extra object, while the overload below adds
		/// a screen point, a handler and menu flags for popup use.
		/// </summary>
		bool	PushCommand( object objSource, int n, ICommand cmd, bool bSendListEvent, object objExtra );
		void	PushCommand( object objSource, int n, ICommand cmd, Point pt, CommandEventHandler handler, CommandMenuFlags menuFlags );
		/// <summary>
		/// The ID range runs from nBaseID to nLastID, and nReservedID seeds the values later handed
		/// out by GetNextReservedID.
		/// </summary>
		void	Init( ResourceSet resMgr, int nWidth, int nBaseID, int nLastID, int nReservedID );
		/// <summary>
		/// nCmd2 is an out parameter, so every implementation must assign it on every return path,
		/// including early exits.
		/// </summary>
		int		ProcessPush( object objSource, int n, ICommand icmd, out int nCmd2 );
		void	ShowCommandMenu( ICommand cmd, int nCmd, object objSource, Point pt, CommandEventHandler handler, CommandMenuFlags flags, object objExtra );
		// Properties
		ICommandPaint	Painter	{ get; set; }
		/// <summary>
		/// The indexer takes a position; use GetCommandPosFromID first when only an ID is known.
		/// </summary>
		Command			this[ int n ] { get; }
		/// <summary>
		/// Each call is expected to yield an ID not returned before, so callers should not cache
		/// and reuse one across commands.
		/// </summary>
		int GetNextReservedID();
		bool	IgnoreDirty	{ get; set; }

	} // ICommandBar

#endregion ICommandBar

#region ICommandList
//	-------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.ICommandList interface controls insertion and deletion of commands in the command bar.</para>
/// </summary>
	//	------------------
	public interface ICommandList : IEnumerable {
		// Properties
		int		this[ int n ] { get; set; }
		/// <summary>
		/// Count bounds the integer indexer, so valid positions run from 0 to Count - 1.
		/// </summary>
		int		Count	{ get; }
		int		Selected	{ get; set; }
		/// <summary>
		/// This searches by command ID rather than by position, unlike the indexer.
		/// </summary>
		int		FindSubCommandID( int nID );
	} // ICommandList
#endregion ICommandList

#region ICommandPaint
//	---------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.ICommandPaint interface implements tool and command drawing.</para>
/// </summary>
	//	----------------
	public interface ICommandPaint : IDisposable {
		// Methods
		void		SyncSystem( bool bMenu, CommandStyle cmdStyle );
		void		SetImage( Image img, int wImg, int hImg );
		/// <summary>
		/// The rectangle and the CommandPaint state are passed by ref, so the painter may adjust
		/// them and the caller sees the change after the call.
		/// </summary>
		void		Paint( ICommandBar cmds, Graphics g, ref Rectangle r, CommandPaintFlags flags, ICommand cmd, HiliteFlags hiliteFlags, ref CommandPaint cmdPaint, int nCmd, int nExtra );
		void		OnMeasureItem( ICommandBar cmds, MeasureItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd );
		void		OnDrawItem( ICommandBar cmds, DrawItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd );
		// Properties
		int		ListGapText		{ get; }
		Size	SizeFull	{ get; }
		Size	SizeGap	{ get; }
		int		SeparatorGap	{ get; }
		int		SelectorBox	{ get; }
		Font	Font		{ get; set; }
		CommandPaintStyle	Style	{ get; set; }
	} // ICommandPaint
	/// <summary>
	/// This delegate matches ICommandBar.OnMeasureItem, so a handler can forward its arguments to a
	/// command bar unchanged.
	/// </summary>
	public delegate void MeasureItemCmdEventHandler( object sender, MeasureItemCmdEventArgs e );
#endregion ICommandPaint

#region ICommandUI
//	---------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.ICommandUI interface is the top level interface to display menus.</para>
/// </summary>
	//	----------------
	public interface ICommandUI {
		// Methods
		void ShowMenu( object objSource, Point pt, ICommandBar cmdBar, ICommand cmd, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handlerSetup, object objExtra );
		// Properties
		Font	MenuFont			{ get; }
		Size	MenuCheckSize	{ get; }
		bool	IsClient			{ get; }
	} // ICommandUI
#endregion

#region IData
//	-----------
///	<summary>
/// <para>Interface required to define the manipulation of the data in a chart</para>
/// </summary>
	//	--------
	public interface IData {
		/// <summary>
		/// Values, XValues and IniValues share the IDataArrayEx shape and reach the owning IData
		/// through DataObj.
		/// </summary>
		IDataArrayEx	Values	{ get; set; }
		IDataArrayEx	XValues	{ get; set; }
		IDataArrayEx	IniValues	{ get; set; }

		/// <summary>
		/// Series and Points together give the logical grid size; AdjustSize changes both in one
		/// call.
		/// </summary>
		int		Series	{ get; set; }
		int		Points	{ get; set; }
		int		RealTimeBufferSize	{ get; set; }

		/// <summary>
		/// OpenData and CloseData take a channel flag, so each OpenData should be closed with the
		/// same DataChangeFlags value.
		/// </summary>
		void	OpenData( DataChangeFlags wChannel, int n1, int n2 );
		void	CloseData( DataChangeFlags wChannel );
		void	ClearData( ClearDataFlag dwMask );
		/// <summary>
		/// The parameter names differ between GetDataIndex and GetDataIndexFromOffset, but both map
		/// a series and point pair to a flat index.
		/// </summary>
		int		GetDataIndex( int nSerie, int nValue );
		int		GetDataIndexFromOffset( int nSeries, int nValue );
		void	AdjustSize( int nSeries, int nPoints );
		/// <summary>
		/// bYAxis selects whether the value is fitted against the Y axis or the X data.
		/// </summary>
		void	FitNewValue( int nSeries, int nPoint, bool bYAxis, double dValue );
		int		GetPointFromIndex( int nPointNow );
		/// <summary>
		/// The argument is a flat index of the kind returned by GetDataIndex, not a series and
		/// point pair.
		/// </summary>
		double	NoHiddenValue( int nIndex );
	} // IData
#endregion /* IData */

#region IDataArray
//	----------------
///	<summary>
/// <para>Interface to define access to the data values for a given series and point</para>
/// </summary>
	//	-------------
	public interface IDataArray {
		// Properties
		double	this[ int series, int point ] { get; set; }
	} // IDataArray
#endregion /* IDataArray */

#region IDataArrayEx
//	----------------
///	<summary>
/// <para>Extended interface to define access to the data values</para>
/// </summary>
	//	-------------
	public interface IDataArrayEx : IDataArray {
		// Methods
		void	ReOrder( int series, int point, bool allocHidden );
		/// <summary>
		/// This overload takes no arguments, unlike IData.ClearData, which takes a mask.
		/// </summary>
		void	ClearData();
		// Properties
		double	this[ int nIndex ]	{ get; set; }
		bool	HasData	{ get; }
		IData	DataObj	{ get; set; }
	} // IDataArrayEx
#endregion /* IDataArrayEx */

#region IDisplayInfo
//	------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IDisplayInfo interface gives child objects access to display information.</para>
/// </summary>
	//	----------------
	public interface IDisplayInfo {
		// Methods
		void Repaint();
		/// <summary>
		/// The SetPropFlag argument tells which margins changed; SetPropFlag.Margins covers all
		/// four sides.
		/// </summary>
		void UpdateMargin( SetPropFlag ospMargin );
		Font Font { get; }
		/// <summary>
		/// Both sizes are passed by ref, so the callee fills them in place, left and top in one and
		/// right and bottom in the other.
		/// </summary>
		void GetMargins( ref Size szLeftTop, ref Size szRightBottom );
		Color GetElementColor( ElementColor elem, Color color );
		/// <summary>
		/// This converts a screen measure to printer units for print layouts.
		/// </summary>
		int		XScrToPrn( int n );
	} // IDisplayInfo
#endregion /* IDisplayInfo */

#region IExternalDesigner
//	-----------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IExternalDesigner interface</para>
/// </summary>
	//	---------------------
	public interface IExternalDesigner {
		//  Methods
		object	OnVerb( DesignVerb verb, object chart, object objControlDesigner, bool bNewChart );
		/// <summary>
		/// GetProperty and SetProperty take the chart as an untyped object, so the implementation
		/// must cast it itself.
		/// </summary>
		object	GetProperty( DesignProperty prop, object chart );
		void	SetProperty( DesignProperty prop, object chart, object value );
	} // IExternalDesigner
#endregion /* IExternalDesigner */

#region IExternalEditor
//	-----------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IExternalEditor interface allows you to derive a UI to edit control properties available in a property browser.</para>
/// </summary>
	//	------------------
	public interface IExternalEditor {
		// Methods
		void			Init( object objContext, object objEditorService, object objValue );
		/// <summary>
		/// The value returned here is the edited result that replaces objValue.
		/// </summary>
		object			GetCurrentValue( object objContext, object objValue );
	} // IExternalEditor
#endregion /* IExternalEditor */

#region IFrame
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IFrame interface describes a frame object as seen by child objects.</para>
/// </summary>
	//	--------------------
	public interface IFrame {
		/// <summary>
		/// LayoutFlag.FullLayout and LayoutFlag.Print let one call serve both screen and print
		/// layout passes.
		/// </summary>
		void		RecalcLayout( IGraphicsEx gx, LayoutFlag flags );
		/// <summary>
		/// AdornmentInfo is filled by reference, and the chosen adornment is also returned.
		/// </summary>
		IAdornment	GetAdornmentInfo( ref AdornmentInfo info );
		IAdornment	Adornment		{ get; set; }
		bool		FullBorder		{ get; }
		IFrameAmbient Ambient		{ get; }
		// Properties
		int			IgnoreLayout	{ get; set; }
	} // IFrame 
#endregion /* IFrame */

#region IFrameAmbient
	//	--------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IFrameAmbient interface describes the default provider of painting information to
/// all objects encapsulated in a frame</para>
/// </summary>
	//	------------------------
	public interface IFrameAmbient {
		/// <summary>
		/// The clr argument is a fallback colour passed along with the element that is requested.
		/// </summary>
		Color	GetElementColor( ElementColor elem, Color clr );
	} // IFrameAmbient
#endregion /* IFrameAmbient */

#region IFrameClient
//	-------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IFrameClient interface describes child objects to a frame object.</para>
/// </summary>
	//	--------------------
	public interface IFrameClient : IFrameAmbient {
		/// <summary>
		/// LayoutClient runs once per LayoutClientState stage, from PreLayout through LayoutPaint.
		/// </summary>
		void		LayoutClient( BarLayoutEventArgs args, LayoutClientState layoutState );
		IBar		CreateKnownBar( int nID );
		void		GetAdornmentInfo( ref AdornmentInfo info );

		void		Invalidate();
		IDisplayInfo DisplayInfo	{ get; }
		/// <summary>
		/// The rectangle is passed by ref, so a client can shrink it to report the area it
		/// consumed.
		/// </summary>
		void		PaintClient( PaintBar paint, IGraphicsEx gx, ref Rectangle r );
	} // IFrameClient 
#endregion /* IFrameClient */

#region IGalleryDesign
//	--------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IGalleryDesign interface provides sample data support</para>
/// </summary>
	//	---------------------
	public interface IGalleryDesign {
		/// <summary>
		/// The caller supplies the buffer and the Random source, so sample data can be repeated
		/// when the same seed is used.
		/// </summary>
		void GetRandomData( double[] dData, Random random );
		double	SetRange( double dMin, double dMax );
	} // IGalleryDesign
#endregion /* IGalleryDesign */

#region IGraphicsEx
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IGraphicsEx interface provides painting support</para>
/// </summary>
	//	--------------------
	public interface IGraphicsEx {
		// Methods
		void	Dispose();
		/// <summary>
		/// Integer coordinates are used throughout, so callers round any float positions before
		/// drawing.
		/// </summary>
		void	DrawLine( Pen pen, int x, int y, int x2, int y2 );
		void	FillRectangle( Brush brush, Rectangle r );
		void	FillRectangle( Brush brush, int x, int y, int w, int h );
		void	FillRectangles( Brush brush, Rectangle[] r );
		void	DrawRectangle( Pen pen, int x, int y, int w, int h );
		int		GetFontHeight( Font font );
		SizeF	MeasureString( string s, Font font );
		void	DrawString( string s, Font font, Brush brush, Rectangle r, StringFormat format );
		void	DrawString( string s, Font font, Brush brush, int x, int y, StringFormat format );
		/// <summary>
		/// ptCenter sets the pivot for the rotated text; the overloads below omit it.
		/// </summary>
		void	DrawStringAngle( string s, Font font, Brush brush, Rectangle rect, StringFormat format, float angle, Point ptCenter );
		void	DrawStringAngle( string s, Font font, Brush brush, Rectangle rect, StringFormat format, float angle );
		void	DrawStringAngle( string s, Font font, Brush brush, Point p, StringFormat format, float angle );
		void	FillPolygon( Brush brush, Point[] p );
		void	DrawPolygon( Pen pen, Point[] p );
		void	FillEllipse( Brush brush, int x, int y, int w, int h );
		void	DrawEllipse( Pen pen, int x, int y, int w, int h );
		/// <summary>
		/// The angles are doubles here, unlike Graphics.DrawArc, which takes floats.
		/// </summary>
		void	DrawArc( Pen pen, int x, int y, int w, int h, double dStartAngle, double EndAngle ) ;
		void	DrawImage( Image image, int x, int y );
		void	DrawImage( Image image, Rectangle r );
		/// <summary>
		/// The rectangle is passed by ref, so an implementation may adjust it, for example to keep
		/// a slice inside bounds.
		/// </summary>
		void	DrawPie( Pen pen, ref Rectangle r, double dStartAngle, double dSweepAngle );
		void	FillPie( Brush brush, ref Rectangle r, double dStartAngle, double dSweepAngle );
		void	FillPath( Brush brush, GraphicsPath path );
		void	DrawPath( Pen pen, GraphicsPath path );
		/// <summary>
		/// nStart and nCount select a subrange of pt; the float argument is the curve tension.
		/// </summary>
		void	DrawCurve( Pen pen, Point[] pt, int nStart, int nCount, float f );
		/// <summary>
		/// The origin shifts later integer coordinates, so it must be set before drawing.
		/// </summary>
		void	SetOrigin( int x, int y );
		// Properties
		Graphics	Graphics	{ get; set; }
		GraphicsExCaps	Caps	{ get; }
		SmoothFlags	Smooth	{ get; set; }
		object		CurrentObject	{ get; set; }
		IPaintDCHost CurrentHost	{ get; set; }
		Region		Clip	{ get; set; }
	} // IGraphicsEx
#endregion /* IGraphicsEx */

#region IHitTest
//	--------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IHitTest interface provides hit testing support</para>
/// </summary>
	//	------------------------------
	public interface	IHitTest {
		/// <summary>
		/// objExtra is passed by ref, so a hit test can return extra detail along with the hit
		/// object.
		/// </summary>
		object	HitTest( int x, int y, ref object objExtra );
	} // IHitTest
#endregion /* IHitTest */

#region ILabelList
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.ILabelList interface describes an array of labels for a specific axis</para>
/// </summary>
	//	--------------------
	public interface ILabelList {
		string	this[ int n ]	{ get; set; }
		/// <summary>
		/// The fresh flag reports whether the extent was just computed rather than reused from an
		/// earlier call.
		/// </summary>
		Size	GetTextExtent( IGraphicsEx gx, Font font, bool setFont, out bool fresh );
	} // ILabelList
#endregion /* ILabelList */

#region ILicense
//	------------------
///	<summary>
/// <para>Provides access to licensing information</para>
/// </summary>
	//	-------------------
	public interface ILicense { // license
		// Properties
		bool	Trial	{ get; }
		/// <summary>
		/// Trial and Expired are separate flags, so a license can be a trial that has not yet
		/// expired.
		/// </summary>
		bool	Expired	{ get; }
		string	Extra	{ get; }
	} // ILicense
#endregion /* ILicense */

#region IListPersist
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IListPersist interface provides support for data serialization based on index</para>
/// </summary>
	//	--------------------
	public interface IListPersist {
		/// <summary>
		/// The return value is the number of index dimensions, and sIndexNames names each one.
		/// </summary>
		int			GetIndexes( out string[] sIndexNames );
		object		AddNewItem( int[] nIndex );
		void		AddNewItem( int[] nIndex, object obj );
		/// <summary>
		/// This is the reverse of AddNewItem: it splits an enumerated item back into its index
		/// array and its payload.
		/// </summary>
		void		EnumaratedItemToIndex( object objItem, out int[] nIndex, out object obj );
		void		Clear();
	} // IListPersist
#endregion /* IListPersist */

#region IPaintDCHost
//	------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IPaintDCHost interface provides a painting display context</para>
/// </summary>
	//	-------------------
	public interface IPaintDCHost {
		/// <summary>
		/// This wraps any painted object in an IUIObject for hit testing and menus.
		/// </summary>
		IUIObject			BuildUIObject( object obj );
	} // IPaintDCHost
#endregion /* IPaintDCHost */

#region IPersistBase
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IPersistBase interface provides support for data serialization</para>
/// </summary>
	//	--------------------
	public interface	IPersistBase {
		// Properties
		PersFlags		Flags			{ get; set; }
		/// <summary>
		/// FileMask and FileVersion let a reader decide which fields a stored stream contains.
		/// </summary>
		int				FileMask		{ get; set; }
		int				FileVersion		{ get; set; }
		System.Globalization.CultureInfo Culture	{ get; set; }
		// Methods
		bool			Start( object objMain, string sSignature, PersFlags flagsInit );
		void			End();
		/// <summary>
		/// Each overload takes a default, which lets a value equal to its default be skipped and
		/// restored on read.
		/// </summary>
		bool			Serialize( string sName, ref bool	b, bool bDefault);
		bool			Serialize( string sName, ref short	n, short nDefault);
		bool			Serialize( string sName, ref int	n, int nDefault);
		bool			Serialize( string sName, ref double	d, double dDefault);
		bool			Serialize( string sName, ref float	f, float fDefault);
		bool			Serialize( string sName, ref string s, string sDefault);
		bool			Serialize( string sName, ref Color	clr, Color clrDefault);
		/// <summary>
		/// Enums are passed and returned by value rather than by ref, so the caller must assign the
		/// result.
		/// </summary>
		Enum			Serialize( string sName, Enum obj, Enum objDefault);
		bool			Serialize( string sName, ref Image img, ObjFlags flags );
		object			SerializeAsFont( string sName, object objFont, ObjFlags flags );
		object			Serialize( string sName, object obj, string sType, ObjFlags flags );

		/// <summary>
		/// This lets a caller check whether a name is handled before calling Serialize.
		/// </summary>
		bool			CanSerialize( string sName );
	} // IPersistBase
#endregion /* IPersistBase */

#region IPersistable
//	---------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IPersistable interface provides support for data serialization</para>
/// </summary>
	//	---------------------
	public interface IPersistable {
		/// <summary>
		/// bSaving picks the direction, so one method handles both reading and writing through the
		/// same calls.
		/// </summary>
		void Serialize( bool bSaving, IPersistBase pers );
	} // IPersistable
#endregion //IPersitable

#region IProvidesDisplayInfo
//	--------------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IProvidesDisplayInfo interface retrieves painting context information</para>
/// </summary>
	//	--------------------------
	public interface IProvidesDisplayInfo {
		/// <summary>
		/// The requesting object is passed so a provider can return context specific to it.
		/// </summary>
		IDisplayInfo GetDisplayInfo( object objRequires );
	} // IProvidesDisplayInfo
#endregion /* IProvidesDisplayInfo */

#region IRequiresDisplayInfo
//	--------------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IRequiresDisplayInfo interface describes painting context information</para>
/// </summary>
	//	--------------------------
	public interface IRequiresDisplayInfo {
		/// <summary>
		/// This is the receiving side of IProvidesDisplayInfo.GetDisplayInfo.
		/// </summary>
		void SetDisplayInfo( IDisplayInfo displayInfo );
	} // IRequiresDisplayInfo
#endregion /* IRequiresDisplayInfo */

#region IToolBar
//	------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IToolBar interface describes the functionality for a tool bar</para>
/// </summary>
	//	-------------------
	public interface IToolBar {
		/// <summary>
		/// The array lists the command IDs to show, in toolbar order.
		/// </summary>
		void Init( int[] nItems );
		/// <summary>
		/// Setting Dirty marks the items for a later RecalculateItems call.
		/// </summary>
		bool Dirty		{ get; set; }
		void RecalculateItems();
	} // IToolBar
#endregion /* IToolBar */

#region IUIObjPaint
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IUIObjPaint interface provides UI painting functionality</para>
/// </summary>
	//	--------------------
	public interface IUIObjPaint {
		/// <summary>
		/// Both the control and the rectangle are out parameters, so an implementation must assign
		/// both.
		/// </summary>
		void GetPaintLocation( out object objControl, out Rectangle r );
	} // IUIObjPaint
#endregion /* IUIObjPaint */

#region IUIObject
//	----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IUIObject interface describes a UI object</para>
/// </summary>
	//	-------------------
	public interface IUIObject {
		// Methods
		HitType	HitType	{ get; }
		/// <summary>
		/// The UIString values select a title, a URL, a URL target, a postback value or an ID.
		/// </summary>
		string	GetString( UIString nString );
		Color	GetColor( UIColor nColor );
		/// <summary>
		/// The coordinates are relative to objControl, which is passed as an untyped object.
		/// </summary>
		int		GetCommandMenu( object objControl, int x, int y );
		void	OnCommandEvent( object objSender, CommandsEventArgs command );
		// Methods
		bool	MouseTrack( int x, int y );
	} // IUIObject
#endregion /* IUIObject */

#region IUIObjectTrack
//	---------------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IUIObjectTrack interface provides mouse tracking in a UI object</para>
/// </summary>
	//	-----------------------
	public interface IUIObjectTrack : IUIObject {
		// Methods
		UITrackDirection	BeginMouseTrack( int x, int y );
		/// <summary>
		/// The expected order is BeginMouseTrack, then MouseTracking repeatedly, then
		/// EndMouseTrack.
		/// </summary>
		void				MouseTracking( int x, int y );
		void				EndMouseTrack( int x, int y );
	} // IUIObjectTrack
#endregion /* IUIObjectTrack */

#region IUIPaint
//	-----------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IUIPaint interface provides UI painting functionality</para>
/// </summary>
	//	--------------------
	public interface IUIPaint : IDisposable {
		// Methods
		void			SetImage( Image img, int wImg, int hImg );
		/// <summary>
		/// The rectangle and the CommandPaint state are passed by ref and may be changed by the
		/// painter.
		/// </summary>
		void			PaintImage( Graphics g, int nImg, HiliteFlags flags, CommandState commandState, ref Rectangle r, ref CommandPaint cmdPaint );
		/// <summary>
		/// imageGap is added around the image when computing the size.
		/// </summary>
		Size			CalcSize( int imageGap );
	} // IUIPaint
#endregion /* IUIPaint */

#region IValueFormat
//	------------
///	<summary>
/// <para>The SysaVo.ChartFX.Lite.IValueFormat interface describes the format for a chart axis</para>
/// </summary>
	//	--------
	public interface IValueFormat {
		// Properties
		string	CustomFormat	{ get; set; }
		/// <summary>
		/// When CustomFormat is set it typically supersedes Format and Decimals, but that depends
		/// on the implementation.
		/// </summary>
		AxisFormat Format		{ get; set; }
		int		Decimals		{ get; set; }
		// Methods
		string	FormatNumber( double d );
		string	FormatDateTime( DateTime dt );
	} // IValueFormat
#endregion /* IValueFormat */

#region ImageMode
	//	------------
///	<summary>
/// <para>The ImageMode enumeration defines how an image is drawn</para>
/// </summary>
	//	--------
	public enum ImageMode : int {
		/// <summary>
		/// The numeric values are explicit, so stored settings keep their meaning when members are
		/// reordered.
		/// </summary>
		Stretch    = 0,
		Clipped    = 1,
		Tile       = 2,
		Center     = 3,
		Watermark  = 4
	}
#endregion /* ImageMode */

#region Interlaced
	//	------------
///	<summary>
/// <para>The Interlaced enumeration defines how an image is drawn</para>
/// </summary>
	//	--------
	public enum Interlaced : int  {
		None       = 0,
		Horizontal = 1,
		Vertical   = 2
	}
#endregion

#region InternalBorder
//	------------
///	<summary>
/// <para>The InternalBorder enumeration</para>
/// </summary>
	//	--------
	[Flags] public enum InternalBorder : int {
		/// <summary>
		/// Bit 256 marks horizontal edges and bit 512 marks vertical ones, and the low bits tell
		/// the sides apart, so Bottom is 258 and Right is 515.
		/// </summary>
		Top		= 256,
		Left	= 512 + 1,
		Bottom	= 256 + 2,
		Right	= 512 + 3,
		/// <summary>
		/// Masking with HorzMask or VertMask tests the orientation; Left and Right still carry low
		/// bits, so they cannot be told apart by a mask alone.
		/// </summary>
		HorzMask = Top,
		VertMask = 512
	}
#endregion

#region LabelAlign
	//	------------
///	<summary>
/// <para>The LabelAlign enumeration determines the alignment of an item</para>
/// </summary>
	//	--------
	[Flags] public enum LabelAlign : int {
		/// <summary>
		/// Horizontal values occupy bits 1 to 4 and vertical values bits 16 to 64, so one of each
		/// can be OR'd together.
		/// </summary>
		Left    = 1,
		Center  = 2,
		Right   = 4,
		Top     = 16,
		VCenter = 32,
		Bottom  = 64
	} // LabelAlign
#endregion /* LabelAlign */

#region LayoutClientState
	//	------------------------
///	<summary>
/// <para>The LayoutClientState enumeration provides layout client state information</para>
/// </summary>
	//	--------------------
	public enum LayoutClientState : int {
		/// <summary>
		/// The values follow the stage order, and each paint state is the matching layout state
		/// plus 2.
		/// </summary>
		PreLayout = 0,
		Layout = 1,
		PreLayoutPaint = 2,
		LayoutPaint = 3
	}
#endregion /* LayoutClientState */

#region LayoutFlag
	//	------------------------
///	<summary>
/// <para>The LayoutFlag enumeration provides layout state information</para>
/// </summary>
	//	--------------------
		public enum LayoutFlag : int { None = 0, FullLayout = 1, NoVisible = 2, Print = 4, PrintLike = 8, ClientImage = 16, BuiltinBorder = 32, Compute = FullLayout, LayoutPaint = NoVisible } // LayoutFlag
#endregion /* LayoutFlag */

#region LegendBoxFlag
//	-----------------------
///	<summary>
/// <para>The LegendBoxFlag enumeration controls behavior for a legend box based UI</para>
/// </summary>
	//	--------------------
	[Flags] public enum LegendBoxFlag : int { WordBreak = 1, SkipEmpty = 2, ShowMenu = 4, RightAlign = 16, NoColor = 32, Inverted = 64, Default = ShowMenu } // LegendBox
#endregion /* LegendBoxFlag */

#region MouseButton
	//	------------------------
///	<summary>
/// <para>The MouseButton enumeration provides access to mouse events</para>
/// </summary>
	//	--------------------
	[Flags] public enum MouseButton :int {
		None     = 0,
		/// <summary>
		/// These bits start at 0x00100000, clear of the low bits that other flags use.
		/// </summary>
		Left     = 0x00100000,
		Right    = 0x00200000,
		Middle   = 0x00400000,
		XButton1 = 0x00800000,
		XButton2 = 0x01000000
	} // MouseButton
#endregion /* MouseButton */

#region MultiFlag
	//	------------
///	<summary>
/// <para>The MultiFlag enumeration selects per-series attributes</para>
/// </summary>
	//	--------
	[Flags] public enum MultiFlag : int {
		/// <summary>
		/// All is 0x7FFFFFFF, every bit below the sign bit, which includes LineCap at 0x40000000.
		/// </summary>
		TypeMask		= 0x00000001,
		CylSides		= 0x00000002,
		MarkerShape		= 0x00000004,
		MarkerSize		= 0x00000008,
		Picture			= 0x00000010,
		Volume			= 0x00000020,
		BorderWidth		= 0x00000040,
		BorderStyle		= 0x00000080,
		BorderColor		= 0x00000100,
		LabelAlign		= 0x00000200,
		LabelAngle		= 0x00000400,
		Scheme			= 0x00000800,
		BorderEffect	= 0x00001000,
		Color			= 0x00002000,
		BkColor			= 0x00004000,
		Url				= 0x00008000,
		SmoothFlags		= 0x00010000,
		MarkerStep		= 0x00020000,
		Stacked			= 0x00040000,
		YAxis			= 0x00080000,
		Gallery			= 0x00100000,
		Pattern			= 0x00200000,
		Visible			= 0x00400000,
		Border			= 0x00800000,
		PointLabels		= 0x01000000,
		SeparateSlice	= 0x02000000,
		LabelColor		= 0x04000000,
		LabelFont		= 0x08000000,
		Tag				= 0x10000000,
		HandlePostbackEvent	= 0x20000000,
		LineCap = 0x40000000,
		FillEffect		= Picture | Scheme | Pattern,
		All				= 0x7FFFFFFF,
	}
#endregion /* MultiFlag */

#region ObjFlags
	//	------------
///	<summary>
/// <para>The ObjFlags enumeration provides function flags</para>
/// </summary>
	//	--------
	[Flags] public enum ObjFlags : int {
		/// <summary>
		/// None is 0, so flags are tested with a bitwise AND against a member, never compared with
		/// ==.
		/// </summary>
		None		= 0x00000000,
		PrefixName	= 0x00000001,
		Reference	= 0x00000002,
		Collection	= 0x00000004,
		NoCode		= 0x00000008,
		NoName		= 0x00000010,
		Array		= 0x00000020,
		External	= 0x00000040,
		NoType		= 0x00000080,
		ArrayReuse	= 0x00000100,
	} // ObjFlags
#endregion /* ObjFlags */

#region Ohlc
	//	------------
///	<summary>
/// <para>The Ohlc enumeration determines the high, low, open and close values in a chart</para>
/// </summary>
	//	--------
	public enum Ohlc : int {
		/// <summary>
		/// The order runs Low, Open, Close, High, which does not match the letter order of the
		/// name.
		/// </summary>
		Low     = 0,
		Open    = 1,
		Close   = 2,
		High    = 3
	}
#endregion /* Ohlc */

#region Orientation
	//	------------
///	<summary>
/// <para>The Orientation enumeration determines the page orientation</para>
/// </summary>
	//	--------
	public enum Orientation : int {
		Default    = 0,
		Portrait   = 1,
		Landscape  = 2
	}
#endregion /* Orientation */

#region Outside
	//	------------
///	<summary>
/// <para>The Outside enumeration determines the outside style for a chart</para>
/// </summary>
	//	--------
	[Flags] public enum Outside : int {
		/// <summary>
		/// Vertical is Up OR Down, which is 3, and Horizontal is Left OR Right, which is 12.
		/// </summary>
		Up    = 1,
		Down  = 2,
		Vertical = 3,
		Left = 4,
		Right = 8,
		Horizontal = 12
	}
#endregion /* Outside */

#region PaintBar
	//	------------------------
///	<summary>
/// <para>The PaintBar enumeration describes chart parts</para>
/// </summary>
	//	--------------------
	public enum PaintBar : int { Normal = 1, Print = 2, Background = 4, Dispatch = 8, PrintLike = 0x20, FullBackground = 0x40, Border = 0x80, UseBorder = 0x100, ClientImage = 0x200, FullBorder = 0x400, Mouse = 0x800, Right = 0x1000, Shadow = 0x2000, All = Normal | Background | Border }
#endregion /* PaintBar */

#region PaintFlags
//	--------------------
///	<summary>
/// <para>The PaintFlags enumeration describes how to paint a chart</para>
/// </summary>
	//	---------------------
	[Flags] public enum PaintFlags : int { Normal = 0, Print = 2, Background = 4, Border = 128 } // PaintFlags
#endregion /* PaintFlags */

#region PaintInfo
	//	----------
///	<summary>
/// <para>The PaintInfo struct provides painting and painting surface allocation information</para>
/// </summary>
	//	---------
	public struct PaintInfo {
		/// <summary>
		/// gx is the surface to draw on, and the Rectangle fields give the regions used during
		/// painting.
		/// </summary>
		public IGraphicsEx gx;
		public Rectangle	r;
		public Rectangle	rClient;
		public Rectangle	rAll;
		public Rectangle	rMain;
		public IAdornment	adornment;
		public IAdornment	adornmentBack;
		public AdornmentInfo	adornmentInfo;
	} // PaintInfo
#endregion /* PaintInfo */

#region PaintMarkFlags
//	-----------------
///	<summary>
/// <para>The PaintMarkFlags enumeration determines how marks are drawn in a chart</para>
/// </summary>
	//	--------------------
	[Flags] public enum PaintMarkFlags : int {
		InBetween	= 1,
		UseXData	= 2
	}
#endregion

#region PercLabelInfo
	//	---------------
///	<summary>
/// <para>The PercLabelInfo struct describes label details for a percentage label</para>
/// </summary>
	//	------------------
	public struct PercLabelInfo {
		/// <summary>
		/// The StringBuilder is a reference, so copies of this struct share the same buffer.
		/// </summary>
		public System.Text.StringBuilder	m_sb;
		public string			m_sFormat;
		public ILabelList		m_pLabel;
		public int				m_nLabelCount;
		public Size				m_szSizeLabel;
	} // PercLabelInfo
#endregion /* PercLabelInfo */

#region PersFlags
	//	------------
///	<summary>
/// <para>The PersFlags enumeration defines the access for serialization</para>
/// </summary>
	//	--------
	[Flags] public enum PersFlags : int {
		/// <summary>
		/// These are bit values, so several may be OR'd into Flags.
		/// </summary>
		ReturnCurrValues	= 0x00000001,
		User				= 0x00000002,
		Init				= 0x00000004,
		FullName			= 0x00000008,
		Java				= 0x00000010,
		WebFormFakeNames	= 0x00000020,
	}
#endregion /* PersFlags */

#region PersonalizedFlags
	//	------------
///	<summary>
/// <para>The PersonalizedFlags enumeration provides storage and loading of user customizations</para>
/// </summary>
	//	--------
	[Flags] public enum PersonalizedFlags : int {
		None				= 0,
		AutoLoad			= 0x00000001,
		AutoSave			= 0x00000002,
		EnableRestore		= 0x00000004,
		ServerSide			= 0x00000008,
	}
#endregion /* PersonalizedFlags */

#region RealTimeStyle
	//	------------
///	<summary>
/// <para>The RealTimeStyle enumeration describes rule enforcement in certain aspects of runtime charting</para>
/// </summary>
	//	--------
	[Flags] public enum RealTimeStyle : int {
		Default		= 0,
		LoopPos	 = 1,
		NoWaitArrow = 2,
	}
#endregion /* RealTimeStyle */

#region ScaleFlag
	//	------------
///	<summary>
/// <para>The ScaleFlag enumeration describes user scaling</para>
/// </summary>
	//	--------
	[Flags] public enum ScaleFlag : int {
		/// <summary>
		/// RESCALE is separate from the four margin bits, so the margin bits can be combined with
		/// it.
		/// </summary>
		LEFTMARGIN		= 0x0001,
		TOPMARGIN		= 0x0002,
		RIGHTMARGIN		= 0x0004,
		BOTTOMMARGIN	= 0x0008,
		RESCALE			= 0x0010,
	} // ScaleFlag
#endregion CHAPIT.scaleFlag

#region Scheme
	//	------------
///	<summary>
/// <para>The Scheme enumeration describes a color scheme</para>
/// </summary>
	//	--------
	public enum Scheme : int {
		Solid		= 0,
		BWPattern	= 1,
		Pattern		= 2,
		Gradient	= 3
	} 
#endregion CHAPIT.Scheme

#region SetPropFlag
	//	---------------------
///	<summary>
/// <para>The SetPropFlag enumeration describes properties for setting</para>
/// </summary>
 	//	---------------------
	[Flags] public enum SetPropFlag : int	{
		// margins
		LeftMargin		= 0x000001,
		/// <summary>
		/// Margins is 0x0F, the four margin bits OR'd together.
		/// </summary>
		TopMargin		= 0x000002,
		RightMargin		= 0x000004,
		BottomMargin	= 0x000008,
		Margins			= 0x00000F,

		// size & layout
		SizeChanged		= 0x000010,
		Invalidate		= 0x000020,
		Editor			= 0x000040,

		// legend
		LegendSeries	= 0x000080,
		LegendValues	= 0x000100,
		LegendUser		= 0x000200,

		// visual changes
		ToolBar			= 0x000400,
		MenuBar			= 0x000800,
		Recalc			= 0x001000,
		InvalidateFrame = 0x002000,
		ToolOther  		= 0x004000,

		/// <summary>
		/// ToolAll is 0x07C000, covering ToolOther through ToolAxisX.
		/// </summary>
		ToolGallery		= 0x008000,
		Tool3D			= 0x010000,
		ToolAxisY		= 0x020000,
		ToolAxisX		= 0x040000,
		ToolAll			= 0x07C000,

		/// <summary>
		/// InvalidateAll is 0x1003E0, which is ApplyToAll OR Tools OR Invalidate.
		/// </summary>
		ApplyToAll		= 0x100000,
		/// <summary>
		/// Tools is 0x0003C0, which covers Editor, LegendSeries, LegendValues and LegendUser rather
		/// than the Tool* bits.
		/// </summary>
		Tools			= 0x0003C0,
		InvalidateAll	= 0x1003E0
    } // SetPropFlag
#endregion IFrame.SetPropFlag

#region Shadows
	//	------------
///	<summary>
/// <para>The Shadow enumeration describes how to draw a shadow</para>
/// </summary>
	//	--------
	public enum Shadow : int {
		/// <summary>
		/// Shadow and Shadows hold the same values, so a cast between them keeps the meaning.
		/// </summary>
		None		= 0,
		Fixed		= 1,
		Realistic	= 2,
	}
#endregion /* Shadows */

#region Shadows
//	------------
///	<summary>
/// <para>The Shadows enumeration describes how to draw a shadow</para>
/// </summary>
	//	--------
 	public enum Shadows : int { None = 0, Fixed = 1, Realistic = 2	}
#endregion

#region TickMark
	//	-----------
///	<summary>
/// <para>The TickMark enumeration describes how to draw a tickmark</para>
/// </summary>
	//	-------
	public enum TickMark : int {
		None	= 0,
		Outside = 1,
		Inside	= 2,
		Cross	= 3
	} 
#endregion /* TickMark */

#region TitleFlag
	//	-----------
///	<summary>
/// <para>The TitleFlag enumeration describes how to place and show a title</para>
/// </summary>
	//	-------
	[Flags] public enum TitleFlag : int {
		DrawingArea = 1,
		Hidden = 2,
		ExcludeFromBorder = 4,
		NoChangeDockArea = 8,
		/// <summary>
		/// HiddenByBorder is 32768, a bit far above the others.
		/// </summary>
		HiddenByBorder = 32768,
		OtherSideSizeTooBig = 0x10,
		BarBottom = 0x20,
		Border = 0x40
	}
#endregion

#region ToolAlignment
	//	------------
///	<summary>
/// <para>The ToolAlignment enumeration describes tool alignment in a toolbar</para>
/// </summary>
	//	--------
	public enum ToolAlignment : int {
		Spread	= 0,
		Near	= 1,
		Center	= 2,
		Far		= 3
	}
#endregion ToolAlignment

#region UIColor
//	----------------
///	<summary>
/// <para>The UIColor enumeration describes color for a UI object</para>
/// </summary>
	//	-----------------
	public enum UIColor : int { Default = 0, Text = 1 } // UIColor
#endregion /* UIColor */

#region UIString
	//	----------------
///	<summary>
/// <para>The UIString enumeration describes the string for a UI object</para>
/// </summary>
	//	-----------------
	public enum UIString : int { Title = 0, URL = 1, URLTarget = 2, URLPostBack = 3, ID = 4 } // UIString
#endregion /* UIString */

#region UITrackDirection
	//	----------------
///	<summary>
/// <para>The UITrackDirection enumeration describes the tracking for a UI object</para>
/// </summary>
	//	-----------------
	public enum UITrackDirection : int { None = 0, Horizontal = 1, Vertical = 2, Both  = 3 } // UITrackDirection
#endregion /* UITrackDirection */

#region YAxis
	//	----------------
///	<summary>
/// <para>The YAxis enumeration selects an axis for a serie</para>
/// </summary>
 	//	-----------------
	public enum YAxis : int {
		/// <summary>
		/// Main is 0, so a zero value selects the main axis.
		/// </summary>
		Main = 0,
		Secondary = 1
	} // YAxis
#endregion CHAPIT.YAxis

} // SysaVo.ChartFX.Lite.Base
