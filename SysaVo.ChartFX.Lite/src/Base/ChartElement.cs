/*
 * Holds the drawing state shared by chart-rendering code as public fields, such as margins, scale
 * values, 3D geometry, pens, fonts, axes and the data source, and declares the abstract drawing
 * and layout operations that derived classes provide. The flag helpers test a field against a
 * mask: HasMultiFlag uses multiFlags, HasChartTypeEx uses chartKind, and IsChartType reads
 * chartArea, so chartArea must be assigned before IsChartType is called. IsSentinel lets callers
 * recognise the MaxSentinel marker value. Nothing here sets most fields; callers and subclasses
 * fill them in before drawing.
 */
using System.Drawing;
using System.Globalization;

namespace SysaVo.ChartFX.Lite.Base
{
    /// <summary>
    /// Shared state and operations of chart drawing.
    /// </summary>
    internal abstract class ChartElement
    {
        /// <summary>
        /// IsSentinel compares against this constant by exact equality, so a value that is only
        /// close to it does not count as the marker.
        /// </summary>
        public const double MaxSentinel = 1.0E+108;

        public int pointCount;
        public bool hasLabels;
        public bool isVisible;
        public int leftMargin;
        public int rightMargin;
        public int topMargin;
        public int bottomMargin;
        public double minValue;
        public double maxValue;
        public double rangeValue;
        public double scaleFactor;
        public double offsetValue;
        public bool isReversed;
        public int columnWidth;
        public int gapWidth;
        public int barIndex;
        public int seriesCount;
        public int categoryCount;
        public int rowCount;
        public int labelCount;
        public Outside outsideStart;
        public Outside outsideEnd;
        public int stackLevel;
        public bool isPercent;
        public Point3D origin3D;
        public double depth;
        public double height3D;
        public int startX;
        public int startY;
        public int endX;
        public int endY;
        public int dataIndex;
        public int pieSliceIndex;
        public TextPainter titlePainter;
        public TextPainter labelPainter;
        public TextFormatFlags textAlignFlags;
        public int markerSize;
        public int markerOffsetX;
        public int markerOffsetY;
        public int shadowOffsetX;
        public int shadowOffsetY;
        public MarkerShape markerShape;
        public double explodeOffset;
        public double explodeRadius;
        public double startAngle;
        public GalleryProp galleryProperty;
        public bool isExploded;
        public IAxis primaryAxis;
        public IAxis secondaryAxis;
        public System.Drawing.Font titleFont;
        public System.Drawing.Font labelFont;
        public System.Drawing.Pen borderPen;
        public System.Drawing.Pen gridPen;
        public System.Drawing.Pen axisPen;
        public System.Drawing.Brush fillBrush;
        public System.Drawing.Region hitRegion;
        public System.Drawing.Region legendRegion;
        public Rectangle bounds;
        public IGraphicsEx graphicsContext;
        public Bitmap bitmap;
        public int legendColumns;
        public int legendRows;
        public bool isLegendVisible;
        public bool isTitleVisible;
        public System.Drawing.Brush backgroundBrush;
        public int paddingLeft;
        public int paddingTop;
        public int paddingRight;
        public int paddingBottom;
        public int gridLines;
        public int tickCount;
        public double minorStep;
        public double majorStep;
        public double zoomFactor;
        public int rotationSteps;
        public int labelRotation;
        public PaintMarkFlags paintFlags;
        public CultureInfo culture;
        public Stacked stackingMode;
        public ChartTypeEx chartKind;
        public I3DRenderer renderer3D;
        public int viewWidth;
        public int viewHeight;
        public bool isReady;
        public MultiFlag multiFlags;
        public ACCUMFLAG accumulationFlags;
        public ChartStyleBase chartArea;
        public AxisBase2 seriesData;
        public IData dataSource;

        /// <summary>
        /// Fields not assigned here start at their type defaults (zero, false or null) until a
        /// caller or subclass sets them.
        /// </summary>
        public ChartElement()
        {
            bitmap = null;
            titleFont = null;
            // The chained assignment sets both legend counts to zero.
            legendColumns = legendRows = 0;
            isTitleVisible = false;
        }

        public bool HasMultiFlag(MultiFlag b)
        {
            // Bits of b outside Color and Gallery are cleared before the test, so they never
            // affect the result; for example, passing Color together with another flag returns
            // true only if multiFlags contains Color.
            b &= (MultiFlag.Color | MultiFlag.Gallery);
            return ((this.multiFlags & b) != 0);
        }

        public bool HasChartTypeEx(ChartTypeEx b)
        {
            // True when chartKind shares at least one bit with b, so passing several flags asks
            // whether any of them is set, not all; passing no bits returns false.
            return (((this.chartKind) & b) != 0);
        }

        public bool IsChartType(ChartType b)
        {
            // Uses the same any-bit rule but on chartArea.ChartKind, so a null chartArea makes
            // this call throw.
            return (((this.chartArea.ChartKind) & b) != 0);
        }

        /// <summary>
        /// Returns the marker shape to use; currently the passed shape unchanged.
        /// </summary>
        /// <param name="y"></param>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static MarkerShape SelectMarkerShape(int y, MarkerShape shape)
        {
                return shape;
        }

        /// <summary>
        /// Checks whether the passed value is the sentinel value.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static bool IsSentinel(double d)
        {
            // The test is exact equality: a value produced by arithmetic that lands near
            // MaxSentinel returns false.
            return (d == MaxSentinel);
        }

        /// <summary>
        /// Derived classes implement everything below; this class gives no default behaviour for
        /// any of these members.
        /// </summary>
        public abstract bool SetEnabled(bool enabled);
        public abstract void ResetLayout();
        public abstract void SetSeriesIndex(int nSerie);
        public abstract bool IsInRange(int nEntry, int nSerie);
        public abstract bool HasData();
        public abstract void RecalculateScale();
        public abstract void ClearCache();
        public abstract void OffsetBy(int nPRx, int nPRy);
        public abstract int ComputeBarPosition(int nSerie, int x, int y, out double dData);
        public abstract void AdjustLabelPoint(ref System.Drawing.Point pPR, bool bUse3D);
        public abstract void RestoreAxisStyle();
        public abstract void FinishDrawing();
        public abstract void FinishPaint();
        public abstract void DrawElementBounds(int x, int y, int width, int height);
        public abstract void DrawMarkerAt(int nSerie, int x, int y);
        public abstract void DrawLegendMarker(int x, int y, int width, int height, bool border);
        public abstract void UpdateSeries();
        public abstract IAxis GetAxis(ChartElement element, int index);
        public abstract void GetPercentLabel(out PercLabelInfo info);
        public abstract string FormatPercentLabel(PercLabelInfo info, double d);
        public abstract System.Drawing.Color BackColor
        {
            get;
        }
        public abstract System.Drawing.Color AreaColor
        {
            get;
        }
        public abstract int XScrToPrn(int n);
        public abstract int GetSeriesGalleryIndex(int series);
        public abstract System.Drawing.Pen CreateLinePen(ref LineInfo la, ElementColor element);
        public abstract System.Drawing.Color GetBorderColor(BorderEffect eff, Color border);
        public abstract System.Drawing.Pen CreateBorderPen(System.Drawing.Color clr, BorderEffect eff, out bool dataWasNull);
    }
}
