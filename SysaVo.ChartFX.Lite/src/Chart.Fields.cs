/*
 * Holds the per-instance state of the chart control that every part of the partial class reads and
 * writes: style flags, margins, colors, the two data stores, axes, tool controls, UI element
 * factories and static resource caches. Several members (SeriesSettings, PointSettings,
 * SeriesLabels, ChartTitles, DataSourceBinding) stay null until their public property is first
 * read. ClearData sets many of them back to null.
 */
namespace SysaVo.ChartFX.Lite
{
	using SysaVo.ChartFX.Lite.Base;

	partial class Chart
	{
		// Fields
		//
		internal int Revision;

		internal SysaVo.ChartFX.Lite.Base.ChartTypeEx ChartTypeFlags;
		internal SysaVo.ChartFX.Lite.Base.ChartStyleEx ChartStyleFlags;
		internal SysaVo.ChartFX.Lite.Base.ChartStyle StyleSettings;
		internal SysaVo.ChartFX.Lite.Base.AxesStyle AxesAppearance;
		internal I3DRenderer Renderer3D;
		internal SeriesSettings Frame;
		internal DataStyle DataAppearance;
		internal int DepthOffset;

		/// <summary>
		/// Edge gaps read and written by LeftGap, TopGap, RightGap and BottomGap; each setter
		/// reports only its own side's margin flag.
		/// </summary>
		internal RECT Margins;

		internal System.Drawing.Font ChartFont;

		internal System.Drawing.Color BackgroundColor;
		internal System.Drawing.Color InsideBackgroundColor;
		/// <summary>
		/// Disposed is set at the start of Dispose so ClearData skips work on a closing control;
		/// Redraw is set only after a non-null Font is assigned, and ShouldSerializeFont reads it.
		/// </summary>
		internal PaintFlags2 StateFlags;
		internal int LayoutPass;
		internal int RefreshCount;

		internal  System.Globalization.CultureInfo Culture;
		internal SysaVo.ChartFX.Lite.Base.FileMask ExportFileMask;

		internal ChartDisplayInfo DisplayInfoState;
		internal  ColorPalette Palette;

		internal LabelList SeriesLabels;

		/// <summary>
		/// Renderer of the paint in progress: PaintFrame sets it, PaintChart clears it after a
		/// non-empty plot area, and GetSeriesAttributesForBar reads it.
		/// </summary>
		internal GalleryRenderer ActivePaint;

		internal ChartDataStore SecondaryData;

		internal ChartDataStore PrimaryData;

		internal DataSourceSettings DataSourceBinding;

		// From the object model
		internal Axis HorizontalAxis;
		internal Axis VerticalAxis;
		internal AxisCollection Axes;
		internal SeriesAttributesCollection SeriesSettings;
		internal SysaVo.ChartFX.Lite.Base.IGalleryHandler[] ExtraObjects;

		internal LegendBoxSeries LegendBoxControl;
		internal LegendBoxSeries SerLegControl;
		internal CommandBar ToolCommands;
		internal SysaVo.ChartFX.Lite.Base.ToolBar ToolBarControl;
		internal ContainerFrame LayoutEngineState;
		internal ChartSurface ClientPanelControl;
		internal ChartCommandHandler ToolHost;
		internal TitleCollection ChartTitles;
		internal UIObjectFactory HeaderElement;
		internal UIObjectFactory FooterElement;
		
		// Per-point attribute arrays (all optional)
		internal PointAttributesCollection PointSettings;

		internal UIObjectFactory LegendElement;
		internal UIObjectFactory LabelElement;
		internal UIObjectFactory PropertyElement;
		internal UIObjectFactory EditorElement;
		internal UIObjectFactory MiscElement;

		internal string ResourceName;
		internal bool IsLoaded;

		// Resources
		static internal System.Resources.ResourceManager Resources;
		/// <summary>
		/// Static caches shared by every Chart instance; the type initializer fills Resources and
		/// ResourceSetCache.
		/// </summary>
		internal static System.Resources.ResourceSet ResourceSetCache;
		static internal ColorPalette DefaultPalette;
		/// <summary>
		/// Loaded on the first GetString call from any instance and reused after that.
		/// </summary>
		internal static System.Resources.ResourceSet StringResources;
	}
}
