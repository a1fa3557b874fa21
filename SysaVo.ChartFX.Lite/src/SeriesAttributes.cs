/*
 * Holds one series' overrides of chart-wide settings, with a MultiFlag bit per attribute marking
 * which overrides are set. Getters return the override when its bit is on and otherwise fall back
 * to the shared SeriesSettings, such as its gallery or the palette color for currentSeries. The
 * gallery handler, renderer and property objects likewise fall back to settings until ApplyGallery
 * supplies them. Setting a value also raises the matching bit on settings.MultiFlags.
 */
namespace SysaVo.ChartFX.Lite
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	using SysaVo.ChartFX.Lite.Base;

	public sealed class SeriesAttributes : MarshalByRefObject, IRequiresDisplayInfo, IPersistable, IDisposable
	{
		private SeriesSettings settings;

		private GalleryProp galleryProp;
		private IGalleryHandler galleryHandler;
		private IGalleryRenderer galleryRenderer;

		private int seriesIndex;
		internal int currentSeries;
		private int galleryIndex;
		
		private Gallery gallery;
		private Color color;

		private MultiFlag flags;

		internal SeriesAttributes() : base()
		{
			galleryHandler = null;
			galleryRenderer = null;
		}

		internal SeriesAttributes(SeriesSettings globalAttributes, int nCurr) : this()
		{ settings = globalAttributes; currentSeries = nCurr; }

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info)
		{ settings = ((ChartDisplayInfo) info).Owner.Frame; }

		//
		//	IPersistable members
		//

		void IPersistable.Serialize(bool bSaving, IPersistBase ar)
		{
			// On load, values that differ from the defaults (Bar and Color.Empty) turn their bits
			// on, so a loaded series behaves as if those values had been set.
			gallery = (Gallery) ar.Serialize("Gallery", (System.Enum) gallery, (System.Enum) Gallery.Bar);
			ar.Serialize("Color", ref color, Color.Empty);
			if (!bSaving)
			{
				if (gallery != Gallery.Bar) flags |= MultiFlag.Gallery;
				if (color != Color.Empty) flags |= MultiFlag.Color;
			}
		}

		//
		//	IDisposable members
		//

		void IDisposable.Dispose()
		{}
		
		//
		//	internal properties
		//

		internal GalleryProp GalleryProperties
		{
			get { return (galleryHandler != null) ? galleryProp : settings.GalleryOptions; }
		}

		internal IGalleryHandler Galleries
		{
			get { return (galleryHandler != null) ? galleryHandler : settings.Axis; }
		}

		internal IGalleryRenderer SeriesProperties
		{
			get { return (galleryRenderer != null) ? galleryRenderer : settings.Fill; }
		}

		internal int SeriesIndex
		{
			get { return seriesIndex; }
		}

		internal int GetGalleryIndex()
		{
			return (galleryHandler != null) ? galleryIndex : settings.GetSeriesIndex();
		}

		internal void ApplyGallery(Gallery newGallery, int index, IGalleryHandler handler, IGalleryRenderer renderer, SeriesAttributes template)
		{
			// A null handler is replaced by the settings' gallery objects for newGallery, which
			// also supply the renderer.
			if (handler == null) settings.GetGalleryObj(newGallery, out handler, out renderer);

			gallery = newGallery;
			seriesIndex = index;
			galleryRenderer = renderer;
			galleryHandler = handler;
			galleryProp = galleryHandler.GetGalleryProp((int) newGallery);
			galleryIndex = galleryHandler.GetPropertyIndex((int) newGallery);
			
			flags |= MultiFlag.Gallery;
			settings.MultiFlags	|= MultiFlag.Gallery;
		}

		internal object GetAttribute(AttributeCode code)
		{
			MultiFlag nCode = SeriesSettings.GetMultiFlag(code);
			// Null means the attribute is not overridden, and callers use that to pick the
			// fallback.
			if ((flags & nCode) == 0) return null;

			switch (code)
			{
				case AttributeCode.Color:
					return color;

				case AttributeCode.Gallery:
					return gallery;
			}
			return null;
		}

		//
		//	Copy
		//
		internal bool CopyAttributes(Base.ChartStyleBase target)
		{
			// Returns false without touching target when nothing is overridden; otherwise only the
			// flagged attributes are copied.
			if (((int) flags) == 0) return false;

			if ((flags & MultiFlag.Gallery) != 0) target.ChartGallery = gallery;
			if ((flags & MultiFlag.Color) != 0) target.PrimaryColor = color;
			return true;
		}

		//
		//	Set
		//
		internal bool SetAttribute(AttributeCode code, object value)
		{
			MultiFlag nCode = SeriesSettings.GetMultiFlag(code);

			// A null value removes the override and returns true once no bit remains. The bit on
			// settings.MultiFlags is left set.
			if (value == null)
			{
				flags &= (~nCode);
				return (flags == 0);
			}
	
			flags |= nCode;
			settings.MultiFlags |= nCode;

			switch (code)
			{
				case AttributeCode.Color:
					color = (Color) value;
					break;
					
				case AttributeCode.Gallery:
					gallery = (Gallery) value;
					break;
			}
			return false;
		}

		internal bool IsSupported
		{
			get { return true; }
		}

		internal bool IsStacked
		{
			get { return settings.StackMode != Stacked.No; }
		}

		//
		//	public declarations
		//
		[DefaultValue(Gallery.Bar)]
		public Gallery Gallery
		{
			get 
			{
				object oRet = GetAttribute(AttributeCode.Gallery);
				return (oRet == null) ? settings.ChartGallery : (Gallery) oRet;
			}
			// Gallery changes go through settings.ApplySeriesSettings rather than SetAttribute.
			set {settings.ApplySeriesSettings(currentSeries, value, null, false, false);}
		}
	
		public Color Color
		{
			get 
			{	
				object oRet = GetAttribute(AttributeCode.Color);
				return (oRet == null) ? settings.OwnerChart.Palette.GetSeriesColor(currentSeries) : (Color) oRet;
			}
			set
			{
				// Color.Empty clears the override so the palette color shows again, and the whole
				// chart is invalidated either way.
				SetAttribute(AttributeCode.Color, (value != Color.Empty) ? (object) value : null);
				settings.OwnerChart.ApplyPropertyChange(SetPropFlag.InvalidateAll);
			}
		}				
	}
}
