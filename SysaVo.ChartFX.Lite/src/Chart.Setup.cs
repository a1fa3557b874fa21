namespace SysaVo.ChartFX.Lite
{
using System.Drawing;
using System.Globalization;

using SysaVo.ChartFX.Lite.Base;

partial class Chart : IMouseTarget
{

	/// <summary>
	/// Depth of the 3D view, in percent of the plot width, and thickness of its walls, in pixels.
	/// </summary>
	internal const int DefaultDepthPercent = 50;
	internal const int DefaultWallThickness = 4;

	/// <summary>
	/// Creates the parts that nothing else assigns, in the order their constructors need: the
	/// axes before the axis collection and the series settings (which take the Y axis as their
	/// scale), the data store, the 3D renderer, and the client panel that paints the chart. The
	/// chart starts with the default border; sample data is made on the first layout until data
	/// is set.
	/// </summary>
	private void InitializeChart() {
		ChartFont = new Font("Arial", 8);
		Culture = CultureInfo.CurrentCulture;
		Palette = DefaultPalette;

		HorizontalAxis = new Axis(false);
		VerticalAxis = new Axis(true);
		Axes = new AxisCollection(DisplayInfoState, HorizontalAxis, VerticalAxis);
		PrimaryData = SecondaryData = new ChartDataStore(this);
		Frame = new SeriesSettings(this);

		Renderer3D = new Renderer3D();
		Revision = DefaultDepthPercent;
		DepthOffset = DefaultWallThickness;
		AxesAppearance = AxesStyle.FlatFrame;

		ClientPanelControl = new ChartSurface(this);
		Controls.Add(ClientPanelControl);
		SetAdornment(new DefaultBorder(BorderType.Color), true);
	}

	/// <summary>
	/// Lays the chart out in rect, as a print pass does, before a bar reads its display values.
	/// </summary>
	internal void PrepareLayout(IGraphicsEx graphicsObj, bool print, ref Rectangle rect) {
		MarkDirty(false);
		PaintClientArea(graphicsObj, print, ref rect);
	}

	/// <summary>
	/// Once the chart has its binding context, its data source is read: a source that delays its
	/// read until binding is read now, and one that was read when it was set is not read twice.
	/// </summary>
	protected override void OnBindingContextChanged(System.EventArgs e) {
		base.OnBindingContextChanged(e);
		if (DataSourceBinding != null)
			DataSourceBinding.RequestRefresh(false);
	}

	/// <summary>
	/// A press on one of the chart's bars (a legend box) reaches the chart's events as a press on
	/// the surface does; a handler that sets Handled keeps the bar from acting on it.
	/// </summary>
	void IMouseTarget.OnMouseDown(MouseEventArgsX e) {
		if (e.Button == System.Windows.Forms.MouseButtons.Left && e.Clicks > 1)
			RaiseDoubleClick(e);
		else if (e.Button == System.Windows.Forms.MouseButtons.Right && e.Clicks == 1)
			RaiseMouseDown(e);
	}

	// The chart declares no move or release events.
	void IMouseTarget.OnMouseMove(MouseEventArgsX e) {
	}

	void IMouseTarget.OnMouseUp(MouseEventArgsX e) {
	}
}
}
