using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum ElementColor - Changeable Elements of a Chart.
	/// <summary>
	/// Elements of a Chart where colors can be customized
	/// </summary>
	public enum ElementColor
	{
		/// <summary>
		/// Chart background.
		/// </summary>
		Background = 0,
		/// <summary>
		/// Chart alternate color background.
		/// </summary>
		AlternateBackground,
		/// <summary>
		/// Backgroup of area within chart border.
		/// </summary>
		InsideBackground,
		/// <summary>
		/// Color of all chart's borders.
		/// </summary>
		Border,
		/// <summary>
		/// Color of the axes and gridlines.
		/// </summary>
		AxesAndGridlines,
		/// <summary>
		/// Alternate axes color.
		/// </summary>
		AxesAlternate,
		/// <summary>
		/// Color of the constant lines
		/// </summary>
		ConstantLines,
		/// <summary>
		/// Background color of the chart's stripes
		/// </summary>
		Stripes,
		/// <summary>
		/// Color of the chart's labels
		/// </summary>
		AxisLabels,
		/// <summary>
		/// Color of point's labels
		/// </summary>
		PointLabels,
		/// <summary>
		/// Color of marker border.
		/// </summary>
		MarkerBorder,
		/// <summary>
		/// Sets the color of the chart title.
		/// </summary>
		TitlesFore,
		/// <summary>		
		/// Sets the legend's text color.
		/// </summary>
		LegendText,
		/// <summary>
		/// Sets the legend's background color.
		/// </summary>
		LegendBackground,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataBack,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataFore,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataBackAlternate,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataForeAlternate,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataTitlesBack,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataTitlesFore,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataGridlines,
		/// <summary>
		/// Reserved for future use.
		/// </summary>
		DataBackground,
		/// <summary>
		/// A value indicating the number of ElementColor enum members.  There are no
		/// associated results to this member.
		/// </summary>
		NumElements
	};
	#endregion
	#region enum Face - Flags for Faces of 3D Chart
	[Flags]
	public enum Face
	{
		/// <summary>
		/// The faces use bits 0x10000 to 0x200000. All (0xff0000) also sets 0x400000 and 0x800000
		/// but not the three border bits.
		/// </summary>
		None = 0, Front = 0x10000, Back = 0x20000, Right = 0x40000, Left = 0x80000,
		Top = 0x100000, Bottom = 0x200000, NoSideBorders = 0x1000000, LeftBorder = 0x2000000,
		RightBorder = 0x4000000, All = 0xff0000
	}
	#endregion
	#region enum FileMask - Flags Determine What does Export/Import Data Actually Does
	[Flags]
	public enum FileMask
	{
		/// <summary>
		/// Data sections to include are chosen by OR-ing these bits together.
		/// </summary>
		General = 0x1,
		Fonts = 0x2,
		Scale = 0x4,
		Titles = 0x8,
		Multi = 0x10,
		Colors = 0x20,
		Labels = 0x40,
		SizeData = 0x80,
		Data = 0x100,
		Elements = 0x200,
		Tools = 0x400,
		Extensions = 0x800,
		PrinterInfo = 0x1000,
		Pictures = 0x2000,
		/// <summary>
		/// Template = 0x1 | 0x2 | 0x20 = 0x23.
		/// </summary>
		Template = General | Fonts | Colors,
		License = 0x4000,
		Internet = 0x8000,
		/// <summary>
		/// All (0xFFFF) does not include DataBind (0x10000), so that bit must be added explicitly.
		/// </summary>
		All = 0xFFFF,
		DataBind = 0x10000
	}
	#endregion
	#region enum Flag3D - Flags for 3D
	[Flags]
	public enum Flag3D
	{
		/// <summary>
		/// None is 0, and the other options are single bits up to 16.
		/// </summary>
		None = 0,
        InternalBorder = 1,
        PaintSides = 2,
        PieHole = 4,
        Horizontal = 8,
        CubeExactBorder = 16
	}
	#endregion
	#region GalleryProp - Flags for Gallery constraints
	/// <summary>
	/// Flags for Gallery constraints.
	/// </summary>
	[Flags]
	public enum GalleryProp
	{
		/// <summary>
		/// Only this number of series allowed for this type.
		/// </summary>
		OneSeries = 0x1,
		/// <summary>
		/// Pen, Empty, or Null Brush will cause panic.
		/// </summary>
		NeedPen = 0x2,
		/// <summary>
		/// All elements are connected (values cannot be hidden).
		/// </summary>
		Connected = 0x4,
		/// <summary>
		/// All series need to be clustered together
		/// </summary>
		MustCluster = 0x8,
		/// <summary>
		/// All series need to be stacked together.
		/// </summary>
		Stacked = 0x10,
		/// <summary>
		/// The drawing is horizontal
		/// </summary>
		Horz = 0x20,
		/// <summary>
		/// The drawing of this type are markers, not lines.
		/// </summary>
		Marker = 0x40,
		/// <summary>
		/// Each marker or line is side by side to its category.
		/// </summary>
		SideBySide = 0x80,
		/// <summary>
		/// The drawing is not image dependent.
		/// </summary>
		NoDetect = 0x100,
		/// <summary>
		/// Marker moves restricted to X-Y moves.
		/// </summary>
		XY = 0x200,
		/// <summary>
		/// Markers/lines are centered against their current.
		/// </summary>
		Centered = 0x400,
		/// <summary>
		/// Entire drawing is a cylinder or derivative.
		/// </summary>
		Cylinder = 0x800,
		/// <summary>
		/// Flips if Chart is horizontal.
		/// </summary>
		Axis = 0x1000,
		/// <summary>
		/// No 3D allowed.
		/// </summary>
		No3D = 0x2000,
		/// <summary>
		/// No 3D View angles.
		/// </summary>
		No3DView = 0x4000,
		/// <summary>
		/// Not controlled by steps.
		/// </summary>
		DynamicSeries = 0x8000,
		/// <summary>
		/// Only this type of gallery is allowed in a multi-typed chart and there can only be two types at any one time.
		/// </summary>
		NoMulti = 0x10000,
		/// <summary>
		/// Like pie, the data must be calculated to percentages on a per series basis first.
		/// </summary>
		Percentage = 0x20000,
		/// <summary>
		/// The series and categories are read from the Data Provider, but the data to the Gallery are retrieved from .ini files.
		/// </summary>
		UseIniValues = 0x40000,
		/// <summary>
		/// Used to determine if a GetInfoString is supported by a Gallery.
		/// Not used otherwise.
		/// </summary>
		InfoString = 0x80000,
		/// <summary>
		/// Used internally.
		/// </summary>
		NoClip = 0x100000,
		/// <summary>
		/// Used internally to specify if accumulation is necessary.
		/// </summary>
		AcumScale = 0x200000,
		/// <summary>
		/// Used internally to specifiy that the gallery has no scale.
		/// </summary>
		NoScale = 0x400000,
		/// <summary>
		/// Used internally to specifiy that the gallery has no cluster options.
		/// </summary>
		NoCluster = 0x800000,
		/// <summary>
		/// Used internally to specifiy that the clipping for the gallery should be
		/// entirely straight.
		/// </summary>
		ClipStraight = 0x1000000,
		/// <summary>
		/// Bit 0x2000000 sits between ClipStraight and ForcePointLabel.
		/// </summary>
		Zoom = 0x2000000,
		/// <summary>
		/// Used internally to specifiy point labels even if the point is not hidden.
		/// </summary>
		ForcePointLabel = 0x4000000,
		/// <summary>
		/// Gallery is supposed to accumulate per series.
		/// </summary>
		AcumSeries = 0x8000000,
		/// <summary>
		/// Gallery doesn't respect styles, flags(e.g. RightAngleAxes)
		/// </summary>
		AlwaysHorz = 0x10000000,
		NoBorderCap = 0x20000000,
		PseudoXY = 0x40000000,
		/// <summary>
		/// No gallery properties.
		/// </summary>
		Bits0000 = 0
	}
	#endregion
	#region enum GalleryAttrFlag - Gallery Attribute Options
	/// <summary>
	/// Flags for gallery attributes.
	/// </summary>
	[Flags]
	public enum GalleryAttrFlag
	{
		/// <summary>
		/// Unused masks the low byte (0xFF). XData and IniData sit above it.
		/// </summary>
		Unused = 0xFF,
		XData = 0x100,
		IniData = 0x200
	}
	#endregion
	#region enum GalleryAttribute - Gallery Attributes
	/// <summary>
	/// Attributes that can be queried from a gallery.
	/// </summary>
	public enum GalleryAttribute
	{
		/// <summary>
		/// Members are numbered implicitly from 0, and GetAttributeValue receives them as the
		/// attribute key.
		/// </summary>
		DynamicSeries,
		DesignObject,
		Reset,
		GalleryBitmap,
		NumTypes,
		InfoString,
		GalleryStrings
	}
	#endregion
	#region enum GetInfoStringFlag - Info String Options
	/// <summary>
	/// Flags for retrieving info strings.
	/// </summary>
	[Flags]
	public enum GetInfoStringFlag
	{
		/// <summary>
		/// Title and Url are 0x1 and 0x2. The encoding options occupy 0x10 to 0x80.
		/// </summary>
		Title = 0x1,
		Url = 0x2,
		EncodeNewLine = 0x10,
		EncodeWhite = 0x20,
		EncodeChar = 0x40,
		EncodeTag = 0x80
	}
	#endregion
}

namespace SysaVo.ChartFX.Lite
{
	#region enum FileFormat - Import/Export Formats
	/// <summary>
	/// Formats for importing and exporting a chart.
	/// </summary>
	public enum FileFormat
	{
		/// <summary>
		/// Binary is 0, so it is the default format.
		/// </summary>
		Binary,
		BinaryTemplate,
		XML,
		Text,
		Bitmap,
		Metafile
	}
	#endregion
	#region enum Gallery - Chart Types
	/// <summary>
	/// The available chart types.
	/// </summary>
	public enum Gallery
	{
		/// <summary>
		/// Numbering starts at 1, so 0 is not a valid gallery.
		/// </summary>
		Lines = 1,
		Bar,
		Area,
		Scatter,
		Pie
	}
	#endregion
	#region delegate GetTipEventHandler
	/// <summary>
	/// Handles the retrieval of a tooltip.
	/// </summary>
	public delegate void GetTipEventHandler(object sender, GetTipEventArgs e);
	#endregion
}
