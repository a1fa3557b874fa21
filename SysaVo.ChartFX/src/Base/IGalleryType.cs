using System.Drawing;
using Microsoft.Win32;
using System.Resources;

namespace SysaVo.ChartFX.Base
{
	// generic data iterators declarations (all series, all points...)
	public interface IGalleryType
	{
		int GetNumSeries( int nGallery);
		GalleryProp GetProperties( int nGallery);
	
		object GetAttr(int nGallery, GalleryAttribute nAttr, int nParam, PaintMarkBase pms);
		/// <summary>
		/// Reports back through out parameters the series and point where painting changed.
		/// </summary>
		void Paint( int nGallery, PaintMarkBase pms, out int pnChangeSeries, out int pnChangePoint);
		void Reset();
	}

	public interface IGalleryTypeEx: IGalleryType
	{
		// various helper methods
		//	
		bool ScaleResize( int nGallery, IGraphicsEx gx, ref Rectangle pRect, bool bPrint);


		// declares if a gallery can be selected in the current context
		bool CanActivate( int nGallery, int nSeries);
		/// <summary>
		/// Check CanActivate first; this switches the gallery for nSeries using chartData.
		/// </summary>
		void Activate ( int nGallery, bool bActivate, int nSeries, IChartData chartData);
		bool ConvertData( int nGallery, COD wChannel);
	};

	public interface IGalleryTypeHitTest
	{
		/// <summary>
		/// Returns true on a hit and sets objHit.
		/// </summary>
		bool HitTest( int nGallery,	PaintMarkBase pms, int xMouse, int yMouse, ref IUIObject objHit);
	};




}
