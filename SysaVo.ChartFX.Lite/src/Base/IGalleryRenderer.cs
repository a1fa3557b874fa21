using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IGalleryRenderer
	internal interface IGalleryRenderer : IGalleryHandler
	{
		/// <summary>
		/// The rectangle is passed by ref, so painting may shrink or move the area for the caller.
		/// </summary>
		bool PaintGallery(int nGallery, IGraphicsEx gx, ref Rectangle r, bool bOption);
		bool CanShowItem(int nGallery, int nItem);
		/// <summary>
		/// bReset asks for the gallery's data state to be rebuilt from the given IChartData.
		/// </summary>
		void SetDataSource(int nGallery, bool bReset, int nSeries, IChartData data);
		bool HandleCommand(int nCommand, DataChangeFlags flags);
		void SelectItem(int nItem);
		/// <summary>
		/// Called once the chart's command bar is built, so the gallery can add its commands.
		/// </summary>
		void OnCommandBarCreated(int nGallery);
	}
	#endregion
}
