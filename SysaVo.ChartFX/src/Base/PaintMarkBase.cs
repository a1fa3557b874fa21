using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	///<summary>
	/// Defines a PaintMarkBase class. Inherit from this class to inherit
	/// development that's common to all chart types.
	///</summary>
	public abstract class PaintMarkBase
	{
		///<summary>Invisible data value.</summary>
		public const double Hidden = 1e+108;

		// --- ALL VARIABLES BELOW ARE PROVIDED TO ALLOW FULL ACCESS
		// --- FROM DLL's
		public	int					m_nIndex;
		/// <summary>
		/// Every field below is public so that chart type implementations in other assemblies can
		/// read and write the paint state directly; nothing here guards their consistency.
		/// </summary>
		public	bool				m_bFirst;
		public	bool				m_bAxis;
		public	int					m_nCurSer,m_nCurVal;
		public	int					m_nOldSer,m_nOldVal;
		public	double				m_dValue;
		public	double				m_dMarkerValue;
		public	double				m_dXValue;
		public	double				m_dAcumMin,
									m_dAcumMax;
		public	bool				m_bPaint;
		public	int					m_xyValue;
		public	int					m_xyIndex;
		public	int					m_xyLastValue,
									m_xyLastIndex;
		public	int					m_nValues;
		public	int					m_nHidden;
		public	int					m_nOldHidden;
		public	Outside				m_nClipped;
		public	Outside				m_nOldClipped;
		public	int					m_xyZero;
		public	bool				m_bConnected;
		public	Point3D				m_p3DMarker;
		public	double				m_dTotalValue,
									m_dTotalSeries;
		public	int					m_nSide,
									m_nCluster;
		public	int					m_nSideBySide;
		public	int					m_nDepth;
		public	int					m_nThisCluster;
		public	int					m_xyWidth;
		public	int					m_xyDist;
		public	int					m_zDist;
		public	int					m_zWidth;
        public  DrawText            m_udtLabels;
        public  DrawText            m_udtLabelsInvert;
		public	DT					m_wLabelAlign;
		public	int					m_xLabelOffset,
									m_yLabelOffset;
		public	int					m_xLabelUserOffset,
									m_yLabelUserOffset;
		public	int					m_cyLabel;
		public	MarkerShape			m_nOriginalMarkerShape;
		public	double				m_dMin;
		public	double				m_dMax;
		public	double				m_dFactor;
		public	GalleryProp			m_dwTypeProp;
		public	bool				m_bBorders;
		public	IAxisBase			m_axis;
		public	IAxisBase			m_axisX;
		public	Font				m_fontPoint;
		public	Font				m_fontLabels;
		public	Pen					m_penBorder;
		public	Pen					m_penMarker;
		public	Pen					m_penMarkerLeft;
		public	Brush				m_brushFill;
		public	Region				m_regionClip;
		public	Region				m_regionFull;
		public	HighlightModes		m_modeHighlight;
		/// <summary>
		/// Used together with m_nHighlightSeries to pick out the one point that DimNonHighlighted
		/// and IsHighlighted treat as highlighted.
		/// </summary>
		public	int					m_nHighlightPoint;	// current snapped point
		public	int					m_nHighlightSeries;	// current snapped series
		public	int					m_xyMin;
		public	int					m_xyMax;
		public	int					m_xyXMin;
		public	int					m_xyXMax;
		public	Rectangle			m_rcChart;		// chart rectangle including all extra elements
		public	IGraphicsEx			m_gx;
		public	IGraphicsEx			m_gxUtil;
		public	Bitmap				m_bitmapDetect;
		public	int					m_xDetect,
									m_yDetect;
		/// <summary>
		/// While true, drawing is done into m_bitmapDetect at m_xDetect, m_yDetect so a hit can be
		/// found by color (m_clrDetect).
		/// </summary>
		public	bool				m_bDetecting;	// true when we are in dectection mode
		public	bool				m_bHitMarker;
		public	System.Drawing.Color m_clrDetect;
		public	Brush				m_brushClipped;
		public	int					m_xyIncre;
		public	int					m_zIncre;
		public	int					m_nFirstSer,m_nLastSer;
		public	int					m_nFirstVal,m_nLastVal;
		public	double				m_fZero;
		public	double 				m_dxMin;
		public	double 				m_dxMax;
		public	int					m_nSerie;
		public	int					m_nPoint;
		public	PaintMarkFlags		m_flags;
		public	System.Globalization.CultureInfo m_cultureInfo;
		public	Stacked				m_nStackedVal;
		public	ChartTypeEx			m_dwTypeExVal;
		public	I3DX				m_px3D;
		public	int					m_nDepthVal;
		public	int					m_nValidated;
		public	bool				m_b3DViewVal;
		public	MultiFlag			m_dwMultiMask;
		public	ACCUMFLAG			m_nAccumulate;
		public	AttributesBase		m_attributesThis;
		public	ScaleInfoBase		m_scaleInfo;
		public	IData				m_data;
		public	IHighlightManager	m_highlightManager;

		///<summary>Begin paint.</summary>
		public abstract bool BeginPaint (bool bAxis);									

		///<summary>End paint</summary>
		public abstract void EndPaint ();

		///<summary>Select the attributes of the next series to process)</summary>
		public abstract void SelectSeries (int nSeries);								// select series attribs

		///<summary>bFakeLast = Series has a bonus endpoint.</summary>
		public abstract bool SelectPoint (int nSeries,int nPoint,bool bFakeLast);		// select point attribs

		///<summary>Entered into an object detection loop.</summary>
		public abstract bool DetectCheck ();											// run pms in detect mode

		///<summary>Exiting the detect mode.</summary>
		public abstract void ResetDetect ();											// run pms in detect mode

		///<summary>Beginning outer loop.</summary>
		public abstract void BeginLoop ();												// called at the beginning of every outer loop iteration

		///<summary>Ending inner loop.</summary>
		public abstract void EndLoop (int nChangeSeries,int nChangePoint);				// called at the end of every inner loop iteration

		///<summary>Return where to draw the marker/datalabel information
		///</summary>
		public abstract int GetMarkerPos (int dataIndex,int series,int point,out double dataValue);

		///<summary>Show the point label.
		///</summary>
		public abstract void ShowPointLabel (ref System.Drawing.Point p2D,bool bDelayedLabel);
    
		///<summary>Restore the marker</summary>
		public abstract void Restore ();												// restore marker

		///<summary>Calculate the flags for the point.
		///</summary>
		public abstract void GetPointPos ();											// called after EndLoop (=public features & marker decision flags)

		///<summary>Draw a sphere marker.</summary>
		public abstract void DrawMarker (int x,int y,int z,int nRadius);				// draw 3d sphere marker

		///<summary>Draw a fixed sized 3D sphere marker.</summary>
		public abstract void DrawMarker (int x,int y,int z);							// draw a fixed sized 3D sphere marker

		///<summary>Draw a marker for the legend.</summary>
		public abstract void DrawMarkerAsLegend (int xMarker,int yMarker,int nMarkerSize,int nMarkerHeight,bool bLine);

		///<summary>Apply the objects that need updating when series attributes change.
		///</summary>
		public abstract void SelectObjects (bool attrChange);							// called when object changed

		///<summary>Determine the axis assigned to the series.
		///</summary>
		public abstract IAxisBase MultiAxis (PaintMarkBase pms,int i);					// get axis for 2-axis charts

		///<summary>Perform preprocessing in preparation for a percentage label display.
		///</summary>
		public abstract void InitPercentageLabel (out PercLabelInfo percLabel);

		///<summary>Determine the percentage string to use based on the user selection.
		///</summary>
		public abstract string GetPercentageLabel (PercLabelInfo percLabel,double dRel);

		///<summary>Determine if the non-highlighted color should be used.
		///</summary>
		public abstract bool DimNonHighlighted (int nSeries,int nPoint,bool bNext);				// used to dim non-highlighted
		/// <summary>
		/// Returns whether the given point should be outlined as highlighted; bNext has the same
		/// meaning as in DimNonHighlighted.
		/// </summary>
		public abstract bool IsHighlighted (int nSeries,int nPoint,bool bNext);					// used for outlining

		///<summary>Dim a color.</summary>
		public abstract System.Drawing.Color DimmedColor (System.Drawing.Color clr);			// dim a color

		///<summary>Identify the back color to use for this chart type.</summary>
		public abstract System.Drawing.Color BackColor { get; }										// return background color					

		///<summary>Identify the area color to use for this chart type.</summary>
		public abstract System.Drawing.Color AreaColor { get; }										// return area color						

		///<summary>
		/// Obtain the user interface element.
		///</summary>
		public abstract IUIObject GetDefaultUIObject ();

		/// <summary>
		/// Converts an x value from screen to printer units so sizes stay in proportion when
		/// printing.
		/// </summary>
		public abstract int XScrToPrn (int n);

		///<summary>
		/// Get the series to process
		///</summary>
		public abstract int GetReqSeries (int nSeries);

		///<summary>
		/// Create a gdi+ pen.
		///</summary>
		public abstract Pen CreatePen (ref LineInfo line,ElementColor elemColor);

		///<summary>
		/// Find the border color that matches the user selection.
		///</summary>
		public abstract System.Drawing.Color GetBorderColor (BorderEffect borderEffect,System.Drawing.Color clr);

		///<summary>
		/// Create a border pen.
		///</summary>
		public abstract Pen CreateBorderPen (System.Drawing.Color clr,BorderEffect borderEffect,out bool bDisposePen);

		///<summary>Series using a mutli feature (see ChartType).
		///</summary>
		public bool IsMulti (MultiFlag dwMultiMask)
		{
			// True when any bit of the given mask is set in the series multi mask, so a mask with
			// several flags matches if just one of them is on.
			return ((m_dwMultiMask & (dwMultiMask))!=0);
		}

		///<summary>The chart type is a specific extended type (see ChartType).
		///
		///</summary>
		public bool IsTypeEx (ChartTypeEx cte)
		{		
			// True when any bit of the given mask is set in the extended type value; a zero mask
			// always returns false.
			return ((m_dwTypeExVal & (cte))!=0);			
		}

		///<summary>The chart type is a specific type (see ChartType).
		///
		///</summary>
		public bool IsType (ChartType dwTypeMask)
		{
			// Reads the type mask from the current attributes, so m_attributesThis must be set
			// before calling or this throws a NullReferenceException.
			return ((m_attributesThis.m_dwTypeMask & dwTypeMask)!=0);
		}

		///<summary>
		/// Identify an actual marker shape given a series and marker shape 
		/// identifier.
		///</summary>
		public static MarkerShape GetMarkerShape (int nSerie,MarkerShape nMarkerShape)
		{
			// Many cycles through shapes 1 to 11 by series index, e.g. series 0 gets shape 1,
			// series 10 gets shape 11 and series 11 wraps back to shape 1. A negative series index
			// gives a value below 1.
			if (nMarkerShape==MarkerShape.Many)
				return (MarkerShape)(1 + nSerie%11);
			// Any shape other than Many is returned unchanged, whatever the series.
			return nMarkerShape;
		}

		///<summary>
		/// Is the value a hidden value?
		///</summary>
		public static bool IsHiddenValue (double d)
		{
			// Exact equality is intended here: Hidden is a sentinel value stored as is, not the
			// result of arithmetic, so no tolerance is applied.
			return d==PaintMarkBase.Hidden;
		}
	}
}
