/*
 * Abstract holder of public chart-drawing attribute fields, such as type flags, colors, markers,
 * labels, border and gallery links. Its constructor fills them with defaults, and subclasses
 * supply GetReqSeries. GetClone makes a shallow copy that remembers the instance it first came
 * from. IsType and SetTypeFlag test and change single bits of the type mask.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public abstract class AttributesBase
	{
		public const MarkerShape MarkerShapeDefault = MarkerShape.Many;
		public const BorderEffect BorderEffectDefault = BorderEffect.Dark;

		public ChartType m_dwTypeMask;
		public short m_nVolume;
		public BorderEffect m_nBorderEffect;
		public short m_nCylSides;
		public Image m_image;
		public Scheme m_nScheme;
		public short m_nMarkerSize;
		public short m_nLabelAngle;
		public MarkerShape m_nMarkerShape;
		public DT m_wLabelAlign;
		public Color m_clrFore;
		public Color m_clrBack;
		public short m_nPattern;
		public ILink m_link;
		public short m_nSeparateSlice;
		public Color m_clrLabel;
		public Font m_fontLabel;
		public LineInfo m_Border;
		public Stacked m_nStacked;
		public IAxisBase m_axis;
		public Gallery m_nGallery;
		public short m_nMarkerStep;
		public SmoothFlags m_nSmoothFlags;
		public GalleryProp m_dwTypeProp;
		public IGalleryType m_pGalleryType;
		public IGalleryTypeEx m_pGalleryTypeEx;
		public int m_nGalleryIndex;
		public int m_nSeries;
		public int m_nPoint;
		public object m_source;

		public abstract int GetReqSeries();

		public AttributesBase()
		{
			// m_Border is a struct field, so its Width is set in place; its other members keep
			// their zero defaults.
			m_Border.Width = 1;
			m_dwTypeMask = ChartType.Default;
			m_nVolume = 75;
			m_nMarkerSize = 3;
			m_wLabelAlign = DT.CENTER | DT.BOTTOM;
			m_nScheme = Scheme.Solid;
			m_clrFore = Color.Empty;
			m_clrBack = Color.Empty;
			m_nGallery = Gallery.Bar;
			m_nGalleryIndex = 2;
			m_nStacked = Stacked.No;
			m_nMarkerStep = 1;
			m_nMarkerShape = MarkerShape.Many;
			m_nBorderEffect = BorderEffect.Dark;
			m_nCylSides = 0;
			m_image = null;
			m_nLabelAngle = 0;
			m_nSeparateSlice = 0;
			m_fontLabel = null;
			m_nSmoothFlags = SmoothFlags.None;
		}

		public AttributesBase GetClone()
		{
			// MemberwiseClone is shallow, so the clone shares reference fields such as the image,
			// font, link, axis and gallery objects with this instance.
			AttributesBase attr = (AttributesBase)MemberwiseClone();
			// A clone of an original points back to it, and a clone of a clone keeps the first
			// original, because the copied m_source is already set.
			if (m_source == null)
				attr.m_source = this;
			return attr;
		}

		public bool IsType(ChartType dwTypeMask)
		{
			// True when any bit of the mask is set, not only when all are; testing two flags where
			// just one is set returns true.
			return (m_dwTypeMask & dwTypeMask) != 0;
		}

		public void SetTypeFlag(ChartType dwTypeMask, bool bSet)
		{
			// Clearing uses the complement, so bits outside the mask stay untouched.
			if (bSet)
				m_dwTypeMask |= dwTypeMask;
			else
				m_dwTypeMask &= ~dwTypeMask;
		}
	}
}
