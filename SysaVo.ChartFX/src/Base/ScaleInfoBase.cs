using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base {

/// <summary>
/// Abstract base for scale state. The fields are public and set from outside, so no rule tying them
/// together is kept here.
/// </summary>
public abstract class ScaleInfoBase
{
#region public variables
public short m_nValidated;
public int m_nDepth;
public int m_nVisibleSeries;//nb of visible series
public bool m_bMultiStacked;//mstack apply or not
public short m_iSig;
public short m_iXsig;
public int m_nSideBySide;
//Rectangle information
public RECT        m_rcControl;
public RECT        m_rcChart;
public int         m_zDesp;
public bool        m_bHorizontal;
public short       m_nRemainder;
public int         m_nScrollPos;
public int         m_nNumMark;
public bool        m_bUseXData;
//Range for drawing
public int         m_nFirstSer;
public int         m_nLastSer;
public int         m_nFirstVal;
public int         m_nLastVal;
//WireFrame characteristic
public short       m_xyIncre;
public short       m_zIncre;
public short       m_x3DSig;
public short       m_zSig;
//Element Sets
public short       m_nLogX;
public short       m_nLogY;
public GalleryProp m_dwTypeProp;
//Scaling
public ScaleFlags  m_dwFlags;
/// <summary>
/// The min and max pairs are stored as int here, not as doubles.
/// </summary>
public int         m_xyMin;//Min of (m_xMin hold normal doubles)
public int         m_xyMax;//Max of (m_xMax hold normal doubles)
public int         m_xyXMin;
public int         m_xyXMax;//max x value
public int         m_zMax;    //depth extent
public int         m_xyDist;
public int         m_xWall;
public int         m_zWall;
#endregion

/// <summary>
/// Each derived scale must build the info string and the colors itself. This base supplies no
/// default.
/// </summary>
public abstract String GetInfoString(PaintMarkBase pms, String sMask, HitType nHitType, int nHitSerie, int nHitPoint, GetInfoStringFlag wFlags, Object tag);

public abstract Color GetSeriesColor(int nSeries);
public abstract Color GetElementColor(ElementColor elem, Color color);

public abstract String GetPostBackURL(String sArgs);
}
}
