/*
 * Lets the chart query a gallery by integer index for its property flags, attribute values and
 * series range, and reset it.
 */
namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IGalleryHandler
	internal interface IGalleryHandler
	{
		int GetPropertyIndex(int nGallery);
		GalleryProp GetGalleryProp(int nGallery);
		object GetAttributeValue(int nGallery, GalleryAttribute attribute, int nParam, ChartElement element);
		/// <summary>
		/// nFirst and nLast are out parameters, so every implementation must assign both before
		/// returning.
		/// </summary>
		void GetSeriesRange(int nGallery, ChartElement element, out int nFirst, out int nLast);
		void ResetGallery();
	}
	#endregion
}
