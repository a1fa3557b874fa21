/*
 * Implements the chart as a Windows Forms user control whose public properties write into Frame
 * settings, margins, colors and the primary data store and then call ApplyPropertyChange. That
 * method turns SetPropFlag bits into margin bookkeeping, repaints of the plot panel, legends,
 * toolbar and editors, layout recalculation and tool command updates. Painting enters through
 * PaintFrame and PaintChart, which draw either a status message or the axes, series, titles and
 * gridlines. ClearData tears down data, per-series attributes, titles, labels and tools by flag
 * while layout is held off, and Dispose uses it to release everything.
 */
namespace SysaVo.ChartFX.Lite
{
using System;

using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using SysaVo.ChartFX.Lite.Base;

[
Designer( typeof(SysaVo.ChartFX.Lite.Design.ChartDesigner) ),
LicenseProvider( typeof(SysaVo.ChartFX.Lite.Base.RegistryLicenseProvider) ) //For Registration
]
public partial class Chart : UserControl, IFrameClient, IFrameAmbient, IAdornmentHost, IProvidesDisplayInfo
{

/// <summary>
/// Runs once per type. It builds the shared ResourceManager from a name made by dropping the first
/// ten characters of this namespace and prefixing "Res", caches its invariant-culture resource set,
/// and hands that set to LicenseManager2. DefaultPalette is created whether or not Resources was
/// already set.
/// </summary>
static Chart(){
	if (Resources == null){
		string rmName = typeof(Chart).Namespace;
		Resources = CreateResourceManager(
		 "Res"+rmName.Substring(10));
		ResourceSetCache = Resources.GetResourceSet( CultureInfo.InvariantCulture, true, true );
		LicenseManager2.Resources = ResourceSetCache;
	}
	DefaultPalette = new ColorPalette( "Default.Lite" );
}
#region Control Port
// License state validated when the control is created
internal ChartLicense LicenseInfoState = null;

// Initialized in InitializeComponent
private System.ComponentModel.Container components = null;

public Chart(){
	// License validation comes first, so LicenseInfoState is set before PaintChart or LicenseKey
	// can read it. LicenseManager.Validate throws when no valid license is granted, and no layout
	// or display state is created in that case.
	LicenseInfoState = (SysaVo.ChartFX.Lite.Base.ChartLicense)LicenseManager.Validate(typeof(Chart), this);
	LayoutEngineState = new ContainerFrame(this);
	DisplayInfoState = new ChartDisplayInfo(this);
	InitializeComponent();
	InitializeChart();
}

internal string LicenseKey
 {
	get { return LicenseInfoState.effectiveKey; }
}


protected override void Dispose(bool disposing){
	if (disposing){
		// Disposed is set before ClearData runs, so ClearData leaves axis scales alone and does
		// not add ClientPanelControl back to a closing control.
		StateFlags |= PaintFlags2.Disposed;
		// The second argument is true while Redraw is clear, which is the state the Font setter
		// leaves after installing its Arial 8 fallback.
		RenderUtils.DisposeFont(ref ChartFont, (StateFlags & PaintFlags2.Redraw) == 0);
		if (Frame != null)
			((IDisposable)Frame).Dispose();
		if (LayoutEngineState != null)
			LayoutEngineState.DisposeAdornments();

		// AllData widens to every clear flag, so data, per-series attributes, titles, labels and
		// tools are all released here.
		ClearData( ClearDataFlag.AllData );

		if (Renderer3D != null)
			((IDisposable)Renderer3D).Dispose();

		if (components != null){
			components.Dispose();
		}
	}
	base.Dispose(disposing);
}

private void InitializeComponent(){
	components = new System.ComponentModel.Container();
}

protected override void OnResize(System.EventArgs args){
	// Marks the right edge of the frame as changed before layout is redone. RecalcLayout2(false)
	// lays out without the Compute flag and then invalidates the control and its children.
	LayoutEngineState.frameState |= ViewFlags.Right;
	RecalcLayout2( false );
}

protected override void OnPaint(PaintEventArgs args){
	Rectangle rect = ClientRectangle;
	// PaintToGraphics takes a local copy of ClientRectangle by reference, so any change it makes
	// to the rectangle does not reach the control.
	LayoutEngineState.PaintToGraphics( args.Graphics, ref rect );
}
#endregion

#region Chart Win Port

[Design.EldevexDescription("Chart.Font")]
public override Font Font{
	get {
			return this.ChartFont;
	}
	// A non-null font sets Redraw, which ShouldSerializeFont reports. Null installs an Arial 8
	// font and clears Redraw, so the designer stops saving it. Either way all four margin flags go
	// to ApplyPropertyChange together with Invalidate.
	set{
		if (value != null){
			ChartFont = value;
			StateFlags |= PaintFlags2.Redraw;
		}
		else{
			ChartFont = new System.Drawing.Font("Arial", 8);
			StateFlags &= (PaintFlags2)(~PaintFlags2.Redraw);
		}
		ApplyPropertyChange(SetPropFlag.LeftMargin | SetPropFlag.TopMargin | SetPropFlag.RightMargin | SetPropFlag.BottomMargin | SetPropFlag.Invalidate);
	}
}

[
Design.EldevexDescription("Chart.Value"),
DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden),
Browsable(false)
]
public ChartDataObj Value{
	get {
		// Exposes the value accessor of the primary store; it is hidden from the designer and the
		// property grid.
		return PrimaryData.ValueDataObj;
	}
}

#endregion

#region Frame Port
[
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.BackColor")
]
public override Color BackColor {
	get{
		// While BackgroundColor is empty (its reset state), the palette supplies the Background
		// element color; ResolvedBackColor computes the same value.
		return Palette.ResolveColor( ElementColor.Background, BackgroundColor );
	}
	set{
		// Both the base control color and the field are updated. Because the flags carry
		// Invalidate but not SizeChanged, ApplyPropertyChange repaints the panel, the legend box,
		// the series legend, the editor and the outer frame.
		base.BackColor = value;
		BackgroundColor = value;
		ApplyPropertyChange(SetPropFlag.Invalidate | SetPropFlag.Editor | SetPropFlag.LegendSeries | SetPropFlag.LegendValues | SetPropFlag.LegendUser | SetPropFlag.InvalidateFrame | SetPropFlag.ApplyToAll);
	}
}

[
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.InsideColor")
]
public Color InsideColor {
	get {
		return Palette.ResolveColor( ElementColor.InsideBackground, InsideBackgroundColor );
	}
	set {
		// Only the plot panel is repainted. The getter falls back to the palette's
		// InsideBackground color while the field is empty.
		InsideBackgroundColor = value;
		ApplyPropertyChange(SetPropFlag.Invalidate);
	}
}

[
Design.EldevexDescription("Chart.Series"),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Browsable(false)
]
public SeriesAttributesCollection Series {
	get {
		// Created on first read and bound to Frame. ClearData and ResetAttribute set the field
		// back to null, so a reference a caller kept is no longer the chart's collection after
		// that.
		if (SeriesSettings == null)
			SeriesSettings = new SeriesAttributesCollection(Frame);
		return SeriesSettings;
	}
}

[
Design.EldevexDescription("Chart.Point"),
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
]
public PointAttributesCollection Point {
	get {
		if (PointSettings == null)
			PointSettings = new PointAttributesCollection(Frame);
		return PointSettings;
	}
}

[
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.Gallery"),
DefaultValue(Gallery.Bar)]
public Gallery Gallery {
	get{
		return Frame.ChartGallery;
	}
	set{
		// -1 applies the gallery chart-wide rather than to one series. In design mode the
		// scheduled series count is the larger of the current count and
		// Frame.Axis.GetPropertyIndex for the new gallery. For example, 2 series and an index of 3
		// schedule 3 series, and the point count is kept.
		Frame.ApplySeriesSettings( -1, value, null, false, false );
		if (DesignMode) {
			int mxNew = System.Math.Max(PrimaryData.SeriesCount, Frame.Axis.GetPropertyIndex( (int)value ));
				PrimaryData.ScheduleChange( mxNew, PrimaryData.PointCount, LabelPlacement.Auto );
		}
	}
}

[
Design.EldevexDescription("Chart.LineWidth"),
DefaultValue(1),
CategoryAttribute("Markers")
]
public int LineWidth{
	get{
		return Frame.Line.Width;
	}
	set {
		// int.MaxValue is not stored as a width. It only sets ChartTypeEx.RandomFixed in
		// ChartTypeFlags and returns, skipping the attribute reset and the repaint.
		if (value == 2147483647){
			ChartTypeFlags |= ChartTypeEx.RandomFixed;
			return;
		}
		// Same order in every marker setter: ResetAttribute runs before the chart-wide value
		// changes. A per-series collection in which AllHaveAttribute is true for this code is
		// dropped, and GetSeriesAttributes then falls back to Frame.Attributes.
		ResetAttribute( AttributeCode.LineWidth );
		Frame.Line.Width = value;
		ApplyPropertyChange(SetPropFlag.InvalidateAll);
	}
}

[
Design.EldevexDescription("Chart.LineStyle"),
DefaultValue(System.Drawing.Drawing2D.DashStyle.Solid),
CategoryAttribute("Markers")
]
public System.Drawing.Drawing2D.DashStyle LineStyle {
	get{
		return Frame.Line.DashStyle;
	}
	set {
		ResetAttribute( AttributeCode.LineStyle );
		Frame.Line.DashStyle = value;
		ApplyPropertyChange(SetPropFlag.InvalidateAll);
	}
}

[
CategoryAttribute("Markers"),
DefaultValue(true),
Design.EldevexDescription("Chart.Border")
]
public bool Border {
	get {
		// The stored flag is inverted: Border is true while the NoBorders chart type is off, and
		// the setter stores !value.
		return ((Frame.HasChartType( ChartType.NoBorders )) != true);
	}
	set {
		ResetAttribute( AttributeCode.Border );
		Frame.SetChartFlag( ChartType.NoBorders, !value );
		ApplyPropertyChange(SetPropFlag.InvalidateAll);
	}
}

[
Design.EldevexDescription("Chart.BorderColor"),
CategoryAttribute("Markers")
]
public System.Drawing.Color BorderColor {
	get {
		return Palette.ResolveColor( ElementColor.MarkerBorder, Frame.Line.Color );
	}
	set {
		ResetAttribute( AttributeCode.BorderColor );
		Frame.Line.Color = value;
		ApplyPropertyChange(SetPropFlag.InvalidateAll);
	}
}

/// <summary>
/// Get or set whether to display as a stack or set of columns.  
/// </summary>
/// <seealso cref="Cluster"/><seealso cref="Stacked"/>
[
DefaultValue(Stacked.No),
Design.EldevexDescription("Chart.Stacked"),
CategoryAttribute("Markers")
]
public Stacked Stacked{
	get {
		return Frame.StackMode;
	}
	set {
		ResetAttribute( AttributeCode.Stacked );
		Frame.StackMode = value;
		// Instead of a plain repaint, RecalcScale recomputes the axis ranges from the primary data
		// and then reports a size change with Invalidate.
		RecalcScale();
	}
}

/// <summary>
/// Get or set which shape to use for markers.
/// </summary>
/// <seealso cref="MarkerShape"/><seealso cref="LineWidth"/>
[
Design.EldevexDescription("Chart.MarkerShape"),
DefaultValue(MarkerShape.Rect),
CategoryAttribute("Markers")
]
public MarkerShape MarkerShape{
	get {
		return Frame.Marker;
	}
	set {
		ResetAttribute( AttributeCode.MarkerShape );
		Frame.Marker = value;
		ApplyPropertyChange(SetPropFlag.Invalidate);
	}
}

[
DefaultValue(false),
Design.EldevexDescription("Chart.PointLabels"),
CategoryAttribute("Appearance")
]
public bool PointLabels {
	get {
		return ((Frame.HasChartType( ChartType.PointLabels )) != false);
	}
	set {
		ResetAttribute( AttributeCode.PointLabels );
		Frame.SetChartFlag( ChartType.PointLabels, value );
		ApplyPropertyChange(SetPropFlag.Invalidate);
	}
}

[
Design.EldevexDescription("Chart.Cluster"),
DefaultValue(false),
CategoryAttribute("Appearance3D")
]
public bool Cluster {
	get {
		return ((Frame.HasChartType( ChartType.Cluster )) != false);
	}
	set {
		Frame.SetChartFlag( ChartType.Cluster, value );
		ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate | SetPropFlag.ToolOther);
	}
}

[
Design.EldevexDescription("Chart.Chart3D"),
DefaultValue(false),
CategoryAttribute("Appearance3D")
]
public bool Chart3D {
	get {
		return ((Frame.ChartKind & ChartType.Show3D) != 0);
	}
	set {
		// The renderer and the Frame flag are kept in step. The getter reads only Frame.ChartKind,
		// while PaintChart decides 3D drawing by asking the renderer whether it has the Show3D
		// chart type.
		Renderer3D.Show3D = value;
		Frame.SetChartFlag( ChartType.Show3D, value );
		ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate | SetPropFlag.Tool3D);
	}
}

[
Design.EldevexDescription("Chart.LeftGap"),
DefaultValue(0),
CategoryAttribute("Appearance")
]
public int LeftGap {
	get {
		return Margins.left;
	}
	set {
		// Each gap setter writes one side of Margins and reports only that side's margin flag.
		// ApplyPropertyChange copies the flag into DisplayInfoState.PendingFlags when it is part
		// of SetPropFlag.Margins.
		Margins.left = value;
		ApplyPropertyChange(SetPropFlag.LeftMargin | SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
	}
}

[
DefaultValue(0),
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.TopGap")
]
public int TopGap {
	get {
		return Margins.top;
	}
	set {
		Margins.top = value;
		ApplyPropertyChange(SetPropFlag.TopMargin | SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
	}
}

[
DefaultValue(0),
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.RightGap")
]
public int RightGap {
	get {
		return Margins.right;
	}
	set {
		Margins.right = value;
		ApplyPropertyChange(SetPropFlag.RightMargin | SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
	}
}

[
DefaultValue(0),
CategoryAttribute("Appearance"),
Design.EldevexDescription("Chart.BottomGap")
]
public int BottomGap {
	get {
		return Margins.bottom;
	}
	set {
		Margins.bottom = value;
		ApplyPropertyChange(SetPropFlag.BottomMargin | SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
	}
}

[
CategoryAttribute("Tools"),
DefaultValue(false),
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Design.EldevexDescription("Chart.ToolBar")
]
public bool ToolBar {
	// ToolBar, LegendBox and SerLegBox share this pattern. The getter asks ChartToolbars about the
	// stored bar control, which ClearData with the Tools flag sets to null. The setter passes that
	// control and the matching chart type (Tool, Legend or SerLegend) to ToggleBar.
	get {
		return ChartToolbars.IsBarVisible( ToolBarControl );
	}
	set {
		ChartToolbars.ToggleBar( this, value, true, ToolBarControl, ChartType.Tool );
	}
}

[
CategoryAttribute("Tools"),
DefaultValue(false),
Design.EldevexDescription("Chart.LegendBox")
]
public bool LegendBox {
	get {
		return ChartToolbars.IsBarVisible( LegendBoxControl );
	}
	set {
		ChartToolbars.ToggleBar( this, value, true, LegendBoxControl, ChartType.Legend );
	}
}

[
DefaultValue(false),
CategoryAttribute("Tools"),
Design.EldevexDescription("Chart.SerLegBox")
]
public bool SerLegBox {
	get {
		return ChartToolbars.IsBarVisible( SerLegControl );
	}
	set {
		ChartToolbars.ToggleBar( this, value, true, SerLegControl, ChartType.SerLegend );
	}
}

[
DefaultValue(ChartGrid.None),
CategoryAttribute("Appearance"),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Design.EldevexDescription("Chart.Grid")
]
public ChartGrid Grid {
	// The names cross over. Horz means gridlines on the vertical (Y) axis, which run horizontally,
	// and Vert means gridlines on the horizontal (X) axis. For example, Horz|Vert turns both on
	// and None turns both off.
	get {
		ChartGrid grid = ChartGrid.None;
		if (VerticalAxis.Gridlines)
			grid |= ChartGrid.Horz;
		if (HorizontalAxis.Gridlines)
			grid |= ChartGrid.Vert;
		return grid;
	}
	set {
		VerticalAxis.Gridlines = ((value & ChartGrid.Horz) != 0);
		HorizontalAxis.Gridlines = ((value & ChartGrid.Vert) != 0);
	}
}

[
Design.EldevexDescription("Chart.SerLeg"),
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
]
public LabelList SerLeg {
	get {
		// Created on first read with the shared display info; the Labels branch of ClearData
		// clears it and drops it.
		if (SeriesLabels == null)
			SeriesLabels = new LabelList(DisplayInfoState);
		return SeriesLabels;
	}
}

[
Browsable(false),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Design.EldevexDescription("Chart.Legend")
]
public LabelList Legend {
	get {
		// Point legend text lives on the X axis and is created there on first read; ClearData's
		// Labels branch clears the labels of every axis.
		if (HorizontalAxis.Labels == null)
			HorizontalAxis.Labels = new LabelList(DisplayInfoState);
		return HorizontalAxis.Labels;
	}
}

[
Design.EldevexDescription("Chart.AxisX"),
CategoryAttribute("Axes"),
Browsable(true),
DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
TypeConverter(typeof(ExpandableObjectConverter))
]
public Axis AxisX {
	get {
		return HorizontalAxis;
	}
}

[
DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
TypeConverter(typeof(ExpandableObjectConverter)),
Design.EldevexDescription("Chart.AxisY"),
CategoryAttribute("Axes"),
Browsable(true)
]
public Axis AxisY {
	get {
		return VerticalAxis;
	}
}

[
DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
TypeConverter(typeof(ExpandableObjectConverter)),
Design.EldevexDescription("Chart.BorderObject"),
Browsable(true),
CategoryAttribute("Appearance")
]
public SysaVo.ChartFX.Lite.Base.IAdornment BorderObject {
	get {
		// The getter reads borderAdornment, while the setter writes through the Adornment property
		// of the layout frame.
		return LayoutEngineState.borderAdornment;
	}
	set {
		LayoutEngineState.Adornment = value;
	}
}

[
CategoryAttribute("Data"),
Design.EldevexDescription("Chart.NSeries"),
DefaultValue(2)
]
public int NSeries {
	get {
		return PrimaryData.SeriesCount;
	}
	set {
		// In design mode the change is scheduled and painted at once. At run time the count and
		// total are set directly, and the values held so far are kept in the new shape.
		if (DesignMode) {
			PrimaryData.ScheduleChange( value, PrimaryData.PointCount, LabelPlacement.Manual );
			Update();
		}
		else
			PrimaryData.ResizeData( value, PrimaryData.PointCount );
	}
}

[
DefaultValue(5),
CategoryAttribute("Data"),
Design.EldevexDescription("Chart.NValues")
]
public int NValues {
	get {
		return PrimaryData.PointCount;
	}
	set {
		// Same split between scheduled and direct changes as NSeries, but this one changes the
		// point count and keeps the series count.
		if (DesignMode) {
			PrimaryData.ScheduleChange( PrimaryData.SeriesCount, value, LabelPlacement.Manual );
			Update();
		}
		else
			PrimaryData.ResizeData( PrimaryData.SeriesCount, value );
	}
}

[
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Browsable(false)
]
private DataSourceSettings DataSourceConfig {
	get {
		if (DataSourceBinding != null)
			return DataSourceBinding;
		DataSourceBinding = new DataSourceSettings(this);
		return DataSourceBinding;
	}
}

[
TypeConverter("System.Windows.Forms.Design.DataSourceConverter"),
CategoryAttribute("Data"),
DefaultValue(null),
Design.EldevexDescription("Chart.DataSource")
]
public object DataSource {
	get {
		// The field is checked first so that reading DataSource never creates binding settings;
		// assigning DataSource or reading DataType does create them.
		if (DataSourceBinding == null)
			return null;
		return DataSourceConfig.DataSource;
	}
	set {
		DataSourceConfig.DataSource = value;
	}
}

[
Design.EldevexDescription("Chart.DataType"),
Browsable(false),
DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)
]
public DataTypeCollection DataType {
	get {
		return DataSourceConfig.DataType;
	}
}

#region Missing Properties
[
Design.EldevexDescription("Chart.PointLabelColor"),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
Browsable(false)
]
public System.Drawing.Color PointLabelColor {
	get {
		// The point label color is stored in Frame.BorderColor, not in Frame.Line.Color (which
		// BorderColor uses). It is resolved through display info under ElementColor.PointLabels.
		return DisplayInfoState.GetElementColor( ElementColor.PointLabels, Frame.BorderColor );
	}
	set {
		ResetAttribute( AttributeCode.PointLabelColor );
		Frame.BorderColor = value;
		ApplyPropertyChange(SetPropFlag.Invalidate );
	}
}
#endregion
[
Browsable(false),
Design.EldevexDescription("Chart.Titles"),
DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
]
public TitleCollection Titles {
	get {
		// Created on first read, and SetDisplayInfoRecursive attaches DisplayInfoState to the new
		// collection. ClearData's Titles branch drops it, and PaintAxesAndTitles skips titles
		// while it is null.
		if (ChartTitles == null)
		{
			ChartTitles = new TitleCollection();
			RenderUtils.SetDisplayInfoRecursive( ChartTitles, DisplayInfoState );
		}
		return ChartTitles;
	}
}

[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public TitleCollection Title {
	get { return Titles; }
}
#endregion

[EditorBrowsableAttribute( EditorBrowsableState.Never ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
public override Color ForeColor
 {
	get { return base.ForeColor;}
	set { base.ForeColor = value;}
 }

[EditorBrowsableAttribute( EditorBrowsableState.Never ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable( false ) ]
public override Image BackgroundImage
 {
	get { return base.BackgroundImage;}
	set { base.BackgroundImage = value;}
 }

internal System.Globalization.CultureInfo CurrentCulture
 {
	get { return CultureInfo.CurrentCulture; }
 }

#region Missing Methods

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeBorderColor(){
	// An empty color means not set. These ShouldSerialize methods let the designer save a color
	// only after one was assigned, and the Reset methods put Empty back.
	return Frame.Line.Color != System.Drawing.Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeBackColor(){
	return BackgroundColor != System.Drawing.Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public void ResetBackColor(){
	// The reset goes through the property setter, so it also repaints.
	BackColor = Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeInsideColor(){
	return InsideBackgroundColor != System.Drawing.Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public void ResetInsideColor(){
	InsideColor = System.Drawing.Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializePointLabelColor(){
	return Frame.BorderColor != System.Drawing.Color.Empty;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeBorderObject(){
	// With no adornment there is nothing to save, and any adornment other than DefaultBorder is
	// always saved. A DefaultBorder is saved only when its type is not Color or its own color
	// needs saving. That matches the border ResetBorderObject installs, as long as its color does
	// not need saving.
	if (LayoutEngineState.borderAdornment == null)
		return false;
	DefaultBorder def = LayoutEngineState.borderAdornment as DefaultBorder;
	if (def == null)
		return true; // custom
	return (def.Type != BorderType.Color || def.ShouldSerializeColor() );
}

[EditorBrowsable(EditorBrowsableState.Never)]
public void ResetBorderObject(){
	BorderObject = new DefaultBorder(BorderType.Color);
}

[EditorBrowsable(EditorBrowsableState.Never)]
public bool ShouldSerializeFont(){
	// True only after a non-null font was assigned through Font.
	return (StateFlags & PaintFlags2.Redraw) != 0;
}

[EditorBrowsable(EditorBrowsableState.Never)]
public override void ResetFont(){}

public void OpenData( DataChangeFlags cod, int n1, int n2 ){
	// Only the low four bits (DataFlagMask) pick the target. A call whose target is not Values
	// returns without effect. A call that passes goes to PrimaryData with the full flags, higher
	// bits included.
	DataChangeFlags data = cod & (DataChangeFlags)DataFlagMask;
	if (data != DataChangeFlags.Values) return;
	PrimaryData.OpenData( cod, n1, n2);
}

public void CloseData( DataChangeFlags cod ){
	DataChangeFlags data = cod & (DataChangeFlags)DataFlagMask;
	// Uses the same filter as OpenData, so a CloseData with the same flags as a forwarded OpenData
	// is forwarded too.
	if (data != DataChangeFlags.Values) return;
	PrimaryData.CloseData( cod );
}

public void ClearData(ClearDataFlag clearDataMask)
{
	// Read once at the start: on a disposing control, axis scales are left alone and
	// ClientPanelControl is not added back.
	bool disposed = (this.StateFlags & PaintFlags2.Disposed) != 0;

	// Normalize flag so everything is there
	if ((clearDataMask & ClearDataFlag.AllData) != 0)
		clearDataMask |= (ClearDataFlag)int.MaxValue;

	// Lock out invalidation until we're done
	if (LayoutEngineState != null)
		LayoutEngineState.IgnoreLayout += 1;

	// The data branch clears SecondaryData with the full mask and resets the scale of every axis
	// in Axes.
	if ((clearDataMask & ClearDataFlag.Data) != 0)
	{
		if (SecondaryData != null)
			SecondaryData.ClearData(clearDataMask);

		if (!disposed)
		{
			// Clear axis scales
			foreach (Axis axis in Axes)
			{
				if (axis != null)
					axis.ResetScale();
			}
		}
	}

	if ((clearDataMask & ClearDataFlag.PerSeriesAttributes) != 0)
	{
		// The collection is disposed and emptied before the field is dropped. Frame.MultiFlags is
		// zeroed, so HasMultiFlag reports no per-series color or gallery on the Frame path.
		if (SeriesSettings != null)
		{	
			((IDisposable)SeriesSettings).Dispose();
			SeriesSettings.Clear();
			SeriesSettings = null;
		}
		PointSettings = null;

		if (Frame != null)
			Frame.MultiFlags = 0;
	}

	if ((clearDataMask & ClearDataFlag.Titles) != 0)
	{	ChartTitles = null;	}

	if ((clearDataMask & ClearDataFlag.Labels) != 0)
	{
		// Series legend text, the label UI element and the labels of every axis are cleared. Each
		// axis is also disposed but stays in Axes.
		if (SeriesLabels != null)
		{
			SeriesLabels.Clear();
			SeriesLabels = null;
		}
		if (LabelElement != null)
		{
			LabelElement.Reset();
			LabelElement = null;
		}
		if (Axes != null)
		{
			foreach (Axis axis in Axes)
			{
				if (axis != null)
				{
					axis.ClearLabels();
					((IDisposable)axis).Dispose();
				}
			}
		}
	}

	if ((clearDataMask & ClearDataFlag.Tools) != 0)
	{
		// Clear references to the tools where they live in the form so we don't
		//  keep the old ones around
		ToolBarControl = null;		// TOOLBAR
		PropertyElement = null;
		EditorElement = null;
		SerLegControl = null;		// SERIES LEGEND BOX
		LegendBoxControl = null;	// LEGEND BOX
		ToolCommands = null;

		// ClearControls receives whether the control is disposing, together with the plot panel;
		// the panel is added back below only when the control is not disposing.
		if (LayoutEngineState != null) {
			LayoutEngineState.ClearControls(disposed, ClientPanelControl);
		}

		if (ToolHost != null) {
			ToolHost.Reset();
			ToolHost = null;
		}

		if (!disposed)
			// Add the private control back in
			this.Controls.Add(ClientPanelControl);
	}

	// Resume invalidation
	if (LayoutEngineState != null)
	{
		// The counter is lowered before the closing ApplyPropertyChange, so the size change and
		// repaints requested there are not held back. Since it is a counter, a ClearData inside an
		// outer hold returns to the outer level rather than to zero.
		LayoutEngineState.IgnoreLayout -= 1;
		ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate | SetPropFlag.Editor | SetPropFlag.LegendSeries | SetPropFlag.LegendValues | SetPropFlag.LegendUser | SetPropFlag.ApplyToAll);
	}
}

/// <summary>
/// Installs the border adornment and, when it is not null, makes this chart its host.
/// </summary>
internal void SetAdornment( SysaVo.ChartFX.Lite.Base.IAdornment oBorder, bool bDefault )
{
	LayoutEngineState.Adornment = oBorder;
	if (oBorder != null)
		oBorder.Host = this;
}

/// <summary>
/// Copies the current chart image to the Clipboard.
/// </summary>
/// <param name="fileFormat">The format in which you want to place the image into the Clipboard. 
/// <para>The support <see cref="FileFormat"/>s are: Bitmap.</para></param>
internal void CopyImage( FileFormat fileFormat ) {
	// Only Bitmap is handled; any other format does nothing. Passing copy=true to SetDataObject
	// keeps the image on the Clipboard after the application exits. The trailing SizeChanged has
	// no Invalidate, so MarkDirty only sets DisplayInfoState.ShowGrid.
	switch( fileFormat ) {
	case FileFormat.Bitmap:
		System.Drawing.Bitmap bmap;
		bmap = GetBitmap( System.Drawing.Imaging.ImageFormat.Bmp, null );
		System.Windows.Forms.Clipboard.SetDataObject(bmap, true);
		ApplyPropertyChange( SetPropFlag.SizeChanged );
		break;
	}
}

private System.Drawing.Bitmap GetBitmap( System.Drawing.Imaging.ImageFormat format, System.IO.Stream stream )
{
	// The bitmap is rendered at the control's current Size. With a stream, it is saved in the
	// given format, disposed, and null is returned. Without a stream, the caller gets the bitmap
	// and owns its disposal.
	System.Drawing.Bitmap bmap = LayoutEngineState.CreateBitmap( Size );
	if (stream != null)
	{
		bmap.Save( stream, format );
		bmap.Dispose();
		bmap = null;
	}
	return bmap;
}

internal bool UseLegacyLayout {
	get {
		return false;
	}
}

internal bool Show3DView {
	get {
		return Renderer3D.Show3DView;
	}
	set {
		Renderer3D.Show3DView = value;
		ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate | SetPropFlag.Tool3D);
	}
}

internal static string ResolveResourceName(string name)
{
	// Boxing a default DisplayFlags value yields its runtime type, whose namespace prefixes the
	// name. CreateResourceManager then looks the name up in the executing assembly.
	object o = default(DisplayFlags);
	Type tp = o.GetType();
	return tp.Namespace + "." + name;
}

internal static System.Resources.ResourceManager CreateResourceManager(string name)
{
	string nameSpace = ResolveResourceName(name);
	return new System.Resources.ResourceManager(nameSpace, System.Reflection.Assembly.GetExecutingAssembly() );
}

internal Axis GetAxis(SysaVo.ChartFX.Lite.Base.ChartElement barClient, int index)
{
	return ((Axis)(object)Frame.Legend);
}

internal SeriesAttributes GetSeriesAttributes(SysaVo.ChartFX.Lite.Base.ChartElement barClient, int index, MultiFlag kindFlag)
{
	// Per-series attributes are used only when the collection exists, the index is not -1, and
	// either kindFlag is 0 or that kind is marked per-series; otherwise Frame.Attributes applies.
	// For example, index 2 with kindFlag Color but no Color multi-flag returns Frame.Attributes.
	if (SeriesSettings != null && (kindFlag == 0 || HasMultiFlag(barClient, kindFlag)) && index != -1)
		return SeriesSettings.GetOrDefault(index);
	else
		return Frame.Attributes;
}

internal SeriesAttributes GetSeriesAttributesForBar( int series, MultiFlag kindFlag )
{
	// Uses the renderer of the paint in progress. When ActivePaint is null, HasMultiFlag falls
	// back to Frame.MultiFlags.
	return GetSeriesAttributes( ActivePaint, series, kindFlag );
}
#endregion

#region Frame Activation
internal bool IsDesignMode {
	get{
		return DesignMode;
	}
}

internal bool SupportsStyle(SysaVo.ChartFX.Lite.Base.ChartStyle chartStyle)
{
	return true;
}

internal bool HasMultiFlag( SysaVo.ChartFX.Lite.Base.ChartElement barClient, MultiFlag kindFlag )
{
	// Only the Color and Gallery bits count; other bits are masked off before asking the renderer
	// or, without one, Frame.MultiFlags, where any overlap returns true.
	kindFlag &= MultiFlag.Color | MultiFlag.Gallery;
	if (barClient != null)
		return barClient.HasMultiFlag( kindFlag );
	else
		return ((Frame.MultiFlags & kindFlag) != 0);
}

internal void RefreshSeries(DisplayFlags flags)
{
	// Acts only with Overwrite and a non-empty per-series collection, which is sized from
	// SecondaryData. For example, 4 secondary series pass 3 to EnsureCount.
	if ((flags & DisplayFlags.Overwrite) != 0 && SeriesSettings != null && SeriesSettings.Count != 0)
		SeriesSettings.EnsureCount(SecondaryData.SeriesCount - 1);
}

internal void ResetAttribute( AttributeCode code )
{
	// Drops the whole per-series collection when AllHaveAttribute is true for the code; otherwise
	// the collection and its per-series values stay.
	if (SeriesSettings != null && SeriesSettings.AllHaveAttribute( code ))
		SeriesSettings = null;
}

internal void SetGallery( int nSeries, int mainType )
{
	SysaVo.ChartFX.Lite.Base.IGalleryHandler pAxis = null;

	Gallery newType;
	// Codes up to 5 are cast straight to Gallery. Codes 29484 through 29503 map onto 1 through 20:
	// 29484 gives 1 and 29490 gives 7. Anything else becomes Bar.
	if (mainType <= 5)
		newType = (Gallery)mainType;
	else if (mainType >= 29484 && mainType <= 29503)
		newType = (Gallery)( mainType - 29484 + 1);
	else
		// Not handled in this control, return default gallery.
		newType = Gallery.Bar;

	// A specific series also records the gallery in its own attributes, which creates Series if it
	// does not exist yet.
	if (nSeries != -1)
		this.Series[nSeries].SetAttribute( AttributeCode.Gallery, newType );

	// When ApplySeriesSettings returns false, the tool host re-evaluates the gallery command
	// states, provided it exists.
	if (!Frame.ApplySeriesSettings( nSeries, newType, pAxis, true, false ))
		// If not successful, remove bogus toolbar menu item.
		if (ToolHost != null) {
			ToolHost.UpdateCommandStates( SetPropFlag.ToolGallery );
		}
}
#endregion

#region Painting
internal void PaintClientArea(SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, bool fInteractive, ref Rectangle rect)
{
	DisplayInfoState.PaintLayout(graphicsObj, fInteractive, ref rect, 0);
}

internal void PaintWithClientRect( SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, bool fInteractive )
{
	Rectangle rect = ClientPanelControl.ClientRectangle;
	DisplayInfoState.PaintLayout( graphicsObj, fInteractive, ref rect, 0 );
}

internal void MarkDirty( bool invalidate )
{
	// ShowGrid is the only display-info flag raised here. Invalidate(true) repaints the control
	// and its children only when asked.
	if (DisplayInfoState != null)
		DisplayInfoState.ShowGrid = true;
	if (invalidate)
		Invalidate(true);
}

/// <summary>
/// Any margin bit is copied into DisplayInfoState.PendingFlags and forces SizeChanged. A size
/// change marks display info dirty, repainting only with Invalidate, and recalculates the legend
/// bars, measuring them again when margins changed. Without a size change, Invalidate repaints the
/// panel and whichever legends, toolbar, property and editor elements the flags name. Recalc and
/// tool flags are handled afterwards in both cases.
/// </summary>
internal void ApplyPropertyChange(SetPropFlag action ){
	bool fInvalidate = ((action & SetPropFlag.Invalidate) != 0);

	if( (action & SetPropFlag.Margins) != 0){
        this.DisplayInfoState.PendingFlags |= (action & (SetPropFlag.Margins));
		action |= SetPropFlag.SizeChanged;
	}
	if ((action & SetPropFlag.SizeChanged) != 0){
		// BarEvent receives 1 when Invalidate is set and 0 otherwise.
		int fForceRedraw = (fInvalidate) ? 1 : 0;
		MarkDirty(fInvalidate);
		// The legend box is recalculated only when InvalidateAll is also present, while the series
		// legend needs LegendSeries.
		if ((action & SetPropFlag.InvalidateAll) != 0 && LegendBoxControl != null) {
			((IBarClient)(LegendBoxControl)).BarEvent(BarEvent.Recalc, fForceRedraw);
			// A label whose size changed asks for margins: the bar is measured again to fit it.
			if ((action & SetPropFlag.Margins) != 0)
				LegendBoxControl.BarImpl.RecalcFrameLayout(true);
		}
		if ((action & SetPropFlag.LegendSeries) != 0 && SerLegControl != null) {
			((IBarClient)(SerLegControl)).BarEvent(BarEvent.Recalc, fForceRedraw);
			if ((action & SetPropFlag.Margins) != 0)
				SerLegControl.BarImpl.RecalcFrameLayout(true);
		}
	}
	else if (fInvalidate) {
		if (ClientPanelControl != null)
			ClientPanelControl.Invalidate();
		if ((action & SetPropFlag.LegendValues) != 0 && LegendBoxControl != null)  // Horz Legend
			LegendBoxControl.Invalidate();
		if ((action & SetPropFlag.LegendSeries) != 0 && SerLegControl != null)  // Horz Legend
			SerLegControl.Invalidate();
		if ((action & SetPropFlag.InvalidateAll) != 0 && ToolBarControl != null)
			ToolBarControl.Invalidate();
		if ((action & SetPropFlag.InvalidateAll) != 0 && PropertyElement != null)
			PropertyElement.Refresh();
		if ((action & SetPropFlag.Editor) != 0 && EditorElement != null)
			EditorElement.Refresh();
		if ((action & SetPropFlag.InvalidateFrame) != 0)
			this.Invalidate();
	}
	if ((action & SetPropFlag.Recalc) != 0)
		RecalcLayout2( false );
	if ((action & SetPropFlag.ToolAll) != 0 && ToolCommands != null)
		ToolHost.UpdateCommandStates(action);
}

public void RecalcScale()
{
	// Axis ranges come from the primary data; SizeChanged with Invalidate then marks display info
	// dirty and repaints the control.
	PrimaryData.UpdateAxisRanges();
	ApplyPropertyChange(SetPropFlag.SizeChanged | SetPropFlag.Invalidate);
}
#endregion

#region Frame Dispatch
/// <summary>
/// Returns fontInput if not null, else the chart font
/// </summary>
internal Font GetFontOrDefault(Font fontInput)
{
	return ((fontInput != null) ? fontInput : Font);
}

/// <summary>
/// Returns false for every ChartStyleEx bit, whereas SupportsStyle accepts every ChartStyle.
/// </summary>
internal bool IsStyleSupported( SysaVo.ChartFX.Lite.Base.ChartStyleEx bit )
 {
	return false;
 }

internal bool HasChartTypeFlag(SysaVo.ChartFX.Lite.Base.ChartTypeEx bit)
{
	if ((ChartTypeFlags & bit) == 0)
		return false;
	else
		return true;
}

internal void RecalcLayout2( bool compute )
{
	// The Compute layout flag is passed only when asked; the control and its children are
	// invalidated either way.
	LayoutEngineState.RecalcLayout( null, compute ? LayoutFlag.Compute : LayoutFlag.None );
	Invalidate(true);
}

internal System.Resources.ResourceSet LoadResourceSet( string baseName, System.Type refAssembly )
{
	System.Resources.ResourceManager rm = CreateResourceManager(baseName);
	// The set is loaded from the executing assembly for the invariant culture, created if needed
	// and with parent cultures tried.
	return rm.GetResourceSet( CultureInfo.InvariantCulture, true, true );
}

internal void EnsureStringResources() 
{
	// Static cache: the first call from any instance loads it, and every later call and instance
	// reuses it.
	if ( StringResources == null )
		StringResources = LoadResourceSet("CfxStrings", null);
}

internal string GetString(string strStringName)
{
	if (StringResources == null)
	{
		EnsureStringResources();
	}
	// ResourceSet.GetString returns null when the name is missing from the set.
	return(StringResources.GetString(strStringName));
}

internal System.Drawing.Color ResolvedBackColor {
	get {
		return Palette.ResolveColor( ElementColor.Background, BackgroundColor );
	}
}

internal void PaintFrame(SysaVo.ChartFX.Lite.Base.PaintBar paintBar, SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, ref Rectangle rect)
{
	// Each paint gets a fresh GalleryRenderer, published as ActivePaint so per-series lookups
	// during the paint see it. The background is drawn from the origin before PaintChart, and
	// FinishPaint runs afterwards.
	DisplayInfoState.BarPainter = paintBar;
	GalleryRenderer renderer = new GalleryRenderer(this, false, true);
	renderer.graphicsContext = graphicsObj;
	ActivePaint = renderer;
	renderer.DrawBackground(graphicsObj, null, true, new System.Drawing.Point(0, 0));
	PaintChart(renderer, graphicsObj, ref rect);
	renderer.FinishPaint();
}

/// <summary>
/// Draws the plot area only when PlotRect has positive width and height. Depending on
/// GetChartState, it draws either a centered status message or the axes, titles, series and
/// gridlines. It then adds the bottom caption, the watermark and the layout reset.
/// </summary>
internal void PaintChart(GalleryRenderer barClient, SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, ref Rectangle rect)
{
	bool fInteractive;
	bool fAxesY;
	bool fDisable;
	SysaVo.ChartFX.Lite.Base.ChartLayoutFlags itemType;
	bool fClient;
	SeriesFlags ea = 0;

	// Starts as the license key. On the normal path it lasts until the bottom caption. Otherwise
	// it is replaced by a status message, which is drawn centered and then set to null so the
	// caption is skipped.
	string strDisplayText = LicenseInfoState.effectiveKey;
		
	// The 3D renderer brackets the whole paint: BeginPaint here and EndPaint at the end, even when
	// the plot area is empty.
	fInteractive = barClient.IsChartType(ChartType.Show3D);

	if (fInteractive)
		barClient.renderer3D.BeginPaint(graphicsObj);

	RenderUtils.ApplySmoothing(graphicsObj, Frame.Smoothing);

	// Do not paint the chart if there is no data or client area too small.
	if (DisplayInfoState.PlotRect.right > DisplayInfoState.PlotRect.left && DisplayInfoState.PlotRect.bottom > DisplayInfoState.PlotRect.top )
	{
		// Nonzero means a message is shown instead of the chart; see GetChartState.
		itemType = GetChartState();

		fAxesY = ((DisplayInfoState.GalleryProperties & SysaVo.ChartFX.Lite.Base.GalleryProp.Axis) != 0);

		fClient = false;

		// SetEnabled is called only on the drawable path, and its result decides whether
		// ResetLayout runs after painting.
		if (((int)itemType == 0))
			fDisable = barClient.SetEnabled( fAxesY );
		else
			fDisable = false;
		if (((int)itemType != 0))
		{
			string data;
			string msg = DisplayInfoState.GetLicenseStatus( itemType, out data );
			// An expired license uses a fixed registration text. Any other status is looked up in
			// the string resources and, when data comes back, formatted with data as argument 0
			// under the current culture.
			if (msg == "LicExpired")
			{
				strDisplayText = "ChartFX Lite needs to be registered\nMore info at www.chart-vendor.example/CfxLite/Register";
			}
			else
			{
				strDisplayText = GetString(msg);
				if (data != null)
				{
					System.Globalization.CultureInfo bce = CultureInfo.CurrentCulture;
					string s = strDisplayText;
					object[] argv = {data};
					strDisplayText = string.Format( bce, s, argv);
				}
			}

			// The status message uses its own 10 point Arial font, which is disposed right after
			// drawing.
			System.Drawing.Font fontRTitle = new Font("Arial", 10);
			barClient.DrawCenteredText( graphicsObj, fontRTitle, strDisplayText );
			fontRTitle.Dispose();
			strDisplayText = null;
		}
		else
		{
			// Axes and titles come first and return flags for a later axis pass. Galleries without
			// the Axis property draw series labels instead of the normal series paint.
			ea = PaintAxesAndTitles(barClient, graphicsObj, fInteractive, fAxesY);
			fClient = true;
			if (!fAxesY)
				barClient.DrawLabels(graphicsObj, this.SeriesLabels);
			else
				barClient.Paint(graphicsObj);
		}

		// Gridlines, the deferred axis pass and the 2D axes frame are drawn only when the chart
		// itself was drawn.
		if (fClient)
			PaintAfterChart(barClient, graphicsObj, fInteractive, fAxesY, ea);

		// Unregistered
		if (strDisplayText != null)
		{
			// The caption strip runs along the bottom of the outer rectangle and is one font
			// height tall. With an outer bottom of 300 and a height of 14, it spans 286 to 300.
			// CurrentObject is cleared for the DrawString and restored afterwards.
			Font fontCaption = new Font("Arial", 8);
			SolidBrush psb = new SolidBrush(System.Drawing.Color.Black);
			Rectangle rcMsg = (Rectangle)DisplayInfoState.OuterRect;

			int h = fontCaption.Height;
			rcMsg.Y = rcMsg.Bottom - h;
			rcMsg.Height = h;
			StringFormat sFormat = new StringFormat();
			sFormat.Alignment = StringAlignment.Center;
			object retVal = graphicsObj.CurrentObject;
			graphicsObj.CurrentObject = null;
			graphicsObj.DrawString(strDisplayText, fontCaption, psb, rcMsg, sFormat);
			graphicsObj.CurrentObject = retVal;
			psb.Dispose();
			fontCaption.Dispose();
		}

		// The watermark is drawn last, over the chart and the caption, whenever loadedFlags
		// includes Watermark.
		if ((this.LicenseInfoState.loadedFlags & SysaVo.ChartFX.Lite.Base.ChartLayoutFlags.Watermark) != 0)
			this.DisplayInfoState.DrawWatermark(graphicsObj, 0);
	
		if (fDisable)
			barClient.ResetLayout();

		// ActivePaint is cleared only here, so after a paint with an empty plot rectangle it still
		// refers to that paint's renderer.
		ActivePaint = null;
	}
		

	if (fInteractive)
		barClient.renderer3D.EndPaint(graphicsObj);
}

private SeriesFlags PaintAxesAndTitles(GalleryRenderer barClient, SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, bool fInteractive, bool fAxesY)
{
	SeriesFlags ea;
	// Axes are drawn only for galleries that have axes and lack OnlyChart. 3D charts call
	// Draw3DAxes with the depth offset; 2D charts call DrawAxesFrame with true here and with false
	// in PaintAfterChart. MeasureAxes with PaintAll returns the flags that PaintAfterChart checks
	// for AfterPaint.
	Rectangle[] aRcAxes = DisplayInfoState.GetMarginRects();

	// Sometimes, some charts don't like Axes then turn off those plots.
	if (fAxesY && !barClient.HasChartTypeEx(ChartTypeEx.OnlyChart))
	{
		if (fInteractive)
			barClient.Draw3DAxes( graphicsObj, AxesAppearance, DepthOffset );
		else
			barClient.DrawAxesFrame( graphicsObj, AxesAppearance, true, null );
		ea = Axes.MeasureAxes(barClient, graphicsObj, aRcAxes, SeriesFlags.PaintAll);
	}
	else
		ea = 0;

	if (ChartTitles != null)
		ChartTitles.DrawTitles(barClient, graphicsObj, aRcAxes);
	return ea;
}

private void PaintAfterChart(GalleryRenderer barClient, SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, bool fInteractive, bool fAxesY, SeriesFlags ea)
{
	// The margin rectangles are fetched again rather than passed in. Gridlines are drawn after the
	// series, axes are measured again with the returned flags when AfterPaint is set, and a 2D
	// chart with axes then gets DrawAxesFrame(false).
	Rectangle[] aRcAxes = DisplayInfoState.GetMarginRects();

	barClient.DrawGridlines(graphicsObj, fInteractive, false);

	if ((ea & SeriesFlags.AfterPaint) != 0)
		Axes.MeasureAxes(barClient, graphicsObj, aRcAxes, ea);

	if (!fInteractive)
	{
		if (fAxesY)
			barClient.DrawAxesFrame( graphicsObj, AxesAppearance, false, null);
	}
}

internal SysaVo.ChartFX.Lite.Base.ChartLayoutFlags GetChartState()
{
	// A chart with no points or no series reports NoData in every mode. License errors are
	// reported only in design mode, so at run time a chart with data returns 0.
	if (PrimaryData.PointCount == 0 || PrimaryData.SeriesCount == 0)  // We better have some data
		return SysaVo.ChartFX.Lite.Base.ChartLayoutFlags.NoData;

	if (DesignMode)
		return LicenseInfoState.errorFlags;
	else
		return 0;
}


System.Drawing.Color SysaVo.ChartFX.Lite.Base.IFrameAmbient.GetElementColor(SysaVo.ChartFX.Lite.Base.ElementColor elementColor, System.Drawing.Color clrDefault){
	// Background goes through ResolvedBackColor, so clrDefault is not used for it; other elements
	// resolve against the palette with the caller's default.
	switch( elementColor ){
	case ElementColor.Background:
		return ResolvedBackColor;
	default:
		return Palette.ResolveColor( elementColor, clrDefault );
	}
}

void SysaVo.ChartFX.Lite.Base.IFrameClient.LayoutClient(SysaVo.ChartFX.Lite.Base.BarLayoutEventArgs pBarState, SysaVo.ChartFX.Lite.Base.LayoutClientState action)
{
	// PreLayout raises the four margin flags with SizeChanged but no Invalidate, so it causes no
	// repaint itself. Layout moves the plot panel to the rectangle in pBarState. PreLayoutPaint
	// paints the plot area straight into the supplied graphics. Every case but PreLayout calls
	// RequestRedraw(false) on the panel.
	switch( action ){
	case LayoutClientState.PreLayout:
		ApplyPropertyChange(SetPropFlag.LeftMargin | SetPropFlag.TopMargin | SetPropFlag.RightMargin | SetPropFlag.BottomMargin | SetPropFlag.SizeChanged);
		break;
	case LayoutClientState.Layout:
		ClientPanelControl.SetBounds( pBarState.m_rect.X, pBarState.m_rect.Y, pBarState.m_rect.Width, pBarState.m_rect.Height );
		ClientPanelControl.RequestRedraw( false );
		break;
	case LayoutClientState.PreLayoutPaint:
		ClientPanelControl.RequestRedraw( false );
		PaintClientArea(pBarState.m_gx, false, ref pBarState.m_rect);
		break;
	case LayoutClientState.LayoutPaint:
		ClientPanelControl.RequestRedraw( false );
		break;
	}
}

SysaVo.ChartFX.Lite.Base.IBar SysaVo.ChartFX.Lite.Base.IFrameClient.CreateKnownBar(int type)
{
	SysaVo.ChartFX.Lite.Base.IBar bar = ChartToolbars.CreateBar( this, (SysaVo.ChartFX.Lite.Base.ChartType)type );
	return bar;
}

void SysaVo.ChartFX.Lite.Base.IFrameClient.GetAdornmentInfo(ref SysaVo.ChartFX.Lite.Base.AdornmentInfo adorn){
	// Fills the adornment info with the resolved back color, the background adornment of the
	// layout frame, white as the external color and this chart as host.
	adorn.clrBack = this.BackColor;
	adorn.adornmentBack = LayoutEngineState.backAdornment;
	adorn.clrExternal = Color.White;
	adorn.host = this;
}

SysaVo.ChartFX.Lite.Base.IDisplayInfo SysaVo.ChartFX.Lite.Base.IFrameClient.DisplayInfo
 {
	get { return DisplayInfoState; }
 }
void SysaVo.ChartFX.Lite.Base.IFrameClient.PaintClient(SysaVo.ChartFX.Lite.Base.PaintBar pBarState, SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, ref Rectangle rect)
{
	PaintFrame(pBarState, graphicsObj, ref rect);
}

void SysaVo.ChartFX.Lite.Base.IFrameClient.Invalidate()
{
	base.Invalidate();
}
#endregion

#region Frame Provide
SysaVo.ChartFX.Lite.Base.IDisplayInfo SysaVo.ChartFX.Lite.Base.IProvidesDisplayInfo.GetDisplayInfo(object o) {
	// Attaches this chart's display info to the given object and returns the same shared instance.
	RenderUtils.SetDisplayInfoRecursive(o, this.DisplayInfoState);
	return DisplayInfoState;
}
#endregion

#region Adornment Host
bool SysaVo.ChartFX.Lite.Base.IAdornmentHost.GetElementInfo(SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, SysaVo.ChartFX.Lite.Base.AdornmentElement kind, ref System.Drawing.Size size){
	// The chart supplies no adornment elements: GetElementInfo reports false and DrawElement draws
	// nothing.
	return false;
}

void SysaVo.ChartFX.Lite.Base.IAdornmentHost.DrawElement(SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj, SysaVo.ChartFX.Lite.Base.AdornmentElement kind, ref System.Drawing.Rectangle rect){
}

void SysaVo.ChartFX.Lite.Base.IAdornmentHost.PaintBackground(ref SysaVo.ChartFX.Lite.Base.PaintInfo pi, ref System.Drawing.Rectangle rect, ToolBorder toolBorder){
	// The adorned background is filled with the resolved BackColor.
	RenderUtils.FillAdornedBackground(ref pi, ref rect, null, this.BackColor);
}

void SysaVo.ChartFX.Lite.Base.IAdornmentHost.RecalcLayout( bool recalcChart ){
	RecalcLayout2( recalcChart );
}

SysaVo.ChartFX.Lite.Base.IFrameAmbient SysaVo.ChartFX.Lite.Base.IAdornmentHost.FrameAmbient
{
	get { return this; }
}

void SysaVo.ChartFX.Lite.Base.IAdornmentHost.OnAdornmentDirty(bool recalcLayout, bool compute){
	// A layout-affecting change redoes layout, passing compute through; any other change only
	// refreshes the control.
	if (recalcLayout)
		RecalcLayout2(compute);
	else
		Refresh();
}

#endregion

/// <summary>
/// Call this method to print or paint an area of the chart to the specified
/// <see cref="System.Drawing.Graphics"/>.
/// </summary>
/// <param name="g">The target Graphics to paint into</param>
/// <param name="r">The viewport within the graphics to paint into</param>
/// <param name="paintFlags">Flags that control static aspects of painting (such as active state)</param>
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
public void Paint( System.Drawing.Graphics g, System.Drawing.Rectangle r, SysaVo.ChartFX.Lite.Base.PaintFlags paintFlags ) {
	// Wraps the Graphics and always adds PrintLike to the caller's flags; Print is added below
	// when the device reports a DPI.
	SysaVo.ChartFX.Lite.Base.IGraphicsEx graphicsObj = new SysaVo.ChartFX.Lite.Base.GraphicsWrapper(g);
	SysaVo.ChartFX.Lite.Base.PaintBar flags = (SysaVo.ChartFX.Lite.Base.PaintBar)paintFlags;

	flags |= SysaVo.ChartFX.Lite.Base.PaintBar.PrintLike;

	System.Drawing.Point[] oldPts = new System.Drawing.Point[]{
		new System.Drawing.Point(r.X, r.Y),
		new System.Drawing.Point(r.Right, r.Bottom) };
	// r arrives in page units. Converting its corners to device coordinates and then switching
	// PageUnit to Pixel keeps the same area. For example, with PageUnit Inch at 96 DPI, r =
	// (1,1,2,2) has corners (1,1) and (3,3), which become (96,96) and (288,288), so r =
	// (96,96,192,192). The caller's Graphics stays in Pixel units after the call.
	g.TransformPoints( System.Drawing.Drawing2D.CoordinateSpace.Device, System.Drawing.Drawing2D.CoordinateSpace.Page, oldPts );

	// Recompute the bounds based on the new Transform
	r.X = oldPts[0].X;
	r.Y = oldPts[0].Y;
	r.Width = oldPts[1].X - oldPts[0].X;
	r.Height = oldPts[1].Y - oldPts[0].Y;

	g.PageUnit = System.Drawing.GraphicsUnit.Pixel;

	int dpiX = (int)g.DpiX;
	int dpiY = (int)g.DpiY;

	// The horizontal and vertical DPI are held in HitRadius and HitCount during the layout paint
	// and zeroed afterwards, so they are nonzero only inside this call.
	DisplayInfoState.HitRadius = dpiX;
	DisplayInfoState.HitCount = dpiY;

	if (dpiX != 0 || dpiY != 0)
		flags |= SysaVo.ChartFX.Lite.Base.PaintBar.Print;

	LayoutEngineState.PaintWithLayout(graphicsObj, ref r, flags);

	DisplayInfoState.HitRadius = DisplayInfoState.HitCount = 0;
	return;
}

#region Events
/// <summary>
/// These hide the base events with MouseEventHandlerX versions. Subscribing through a Control
/// reference reaches the base events, which RaiseDoubleClick and RaiseMouseDown do not fire.
/// </summary>
public new event MouseEventHandlerX DoubleClick;

public new event MouseEventHandlerX MouseDown;

internal void RaiseDoubleClick(MouseEventArgsX e)
{
	if (DoubleClick != null)
		DoubleClick(this, e);
}

internal void RaiseMouseDown(MouseEventArgsX e)
{
	if (MouseDown != null)
		MouseDown(this, e);
}
#endregion
}
}
