namespace SysaVo.ChartFX.Lite.Base
{
	using System.Drawing;

/// <summary>
/// Base set of chart style fields; the constructor fixes the creation defaults and subclasses
/// supply the series index.
/// </summary>
internal abstract class ChartStyleBase
{
	// simple constants
	internal const MarkerShape 
		DefaultMarkerShape = MarkerShape.Rect;

	public ChartType ChartKind;			// the chart type
	public short BarWidth;
	public BorderEffect BorderMode;
	public short Offset;
	public Image Background;					// background image
	public Scheme ColorScheme;
	public short Spacing;
	public short ExtraSpacing;
	public MarkerShape Marker;		// marker shape
	public TextFormatFlags TextAlign;
	public Color PrimaryColor;
	public Color SecondaryColor;
	public short Margin;
	public string Caption;
	public short Padding;
	public Color BorderColor;
	public Font LabelFont;
	public bool ShowLabels;
	public LineInfo Line;			// line attributes
	public Stacked StackMode;			// data stacking direction
	public IAxis Legend;
	public Gallery ChartGallery;				// gallery
	public short Layers;
	public SmoothFlags Smoothing;		// smoothing control flags
	public GalleryProp GalleryOptions;		// gallery properties
	public IGalleryHandler Axis;
	public IGalleryRenderer Fill;

	public int Dimensions;

	internal abstract int GetSeriesIndex();

	public ChartStyleBase()
	{   // creation defaults
		// Line is a struct field, so its width is set in place here; a zero width would draw
		// hair-thin pens.
		this.Line.Width = 1;

		this.ChartKind = ChartType.Default;
		this.BarWidth = 75;
		this.Spacing = 3;
		this.TextAlign = TextFormatFlags.CENTER | TextFormatFlags.BOTTOM;
		this.ColorScheme = Scheme.Solid;
		this.PrimaryColor = Color.Empty;
		this.SecondaryColor = Color.Empty;
		this.ChartGallery = Gallery.Bar;
		this.Dimensions = 2;
		this.StackMode = Stacked.No;
		this.Layers = 1;
		this.Marker = ChartStyleBase.DefaultMarkerShape;
        this.BorderMode = BorderEffect.None;
		this.Offset = 0;
		this.Background = null;
		this.ExtraSpacing = 0;
		this.Caption = null;
		this.Padding = 0;
		this.LabelFont = null;
		this.Smoothing = 0;
		this.ShowLabels = false;
	}

	/// <summary>
	/// Shallow copy: reference members such as Background, LabelFont, Legend, Axis and Fill stay
	/// shared with the source.
	/// </summary>
	public ChartStyleBase Clone()
	{
		return (ChartStyleBase)MemberwiseClone();
	}

	/// <summary>
	/// True when any bit of b is set in ChartKind, not only when all of them are.
	/// </summary>
	public bool HasChartType(ChartType b)
	{
		if ((ChartKind & b) == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sets or clears the bits of b without touching other chart type bits.
	/// </summary>
	public void SetChartFlag(ChartType b, bool d)
	{
		if (d)
		{
			ChartKind |= b;
			return;
		}
		ChartKind = ChartKind & ~b;
	}
}

}
