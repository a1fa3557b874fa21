/*
 * Hit-tests one gallery, element, category and series; the matched object comes back through the
 * ref pElem.
 */
namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IHitTestHandler
	internal interface IHitTestHandler
	{
		bool TryHitTest(int idxGallery, ChartElement idxAttrib, int iCat, int iSer, ref IUIObject pElem);
	}
	#endregion
}
