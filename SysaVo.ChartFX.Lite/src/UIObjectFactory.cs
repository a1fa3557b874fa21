/*
 * Exposes a set of UI-object members, each of which does nothing or returns a fixed default: null
 * objects, 0 for index and depth, and false for hidden and locked.
 */
namespace SysaVo.ChartFX.Lite
{
	using System.Drawing;

	internal class UIObjectFactory
	{
		public UIObjectFactory()
		{}

		internal void UpdateLayout(Base.SetPropFlag flags, ref Rectangle bounds, Base.IGraphicsEx graphics)
		{}

		internal void PaintObjects(object target, Base.IGraphicsEx graphics, Rectangle[] rects)
		{}

		/// <summary>
		/// Callers receive null from every Create method.
		/// </summary>
		internal Base.IUIObject CreateUIObject(GalleryRenderer renderer, Base.IGraphicsEx graphics)
		{ return null; }

		internal Base.IUIObject CreateUIObjectFlagged(GalleryRenderer renderer, Base.IGraphicsEx graphics, bool flag)
		{ return null; }

		internal Base.IUIObject CreateUIObjectForRects(GalleryRenderer renderer, Base.IGraphicsEx graphics, Rectangle[] rects)
		{ return null; }

		internal Base.IUIObject CreateRectObject(Base.IGraphicsEx graphics, ref Base.RECT rect, bool flag)
		{ return null; }

		internal Base.IUIObject CreateRectObjectOwned(Base.IGraphicsEx graphics, ref Base.RECT rect, bool flag)
		{ return null; }

		internal void Reset()
		{}

		internal void Refresh()
		{}

		internal int SelectedIndex
		{
			get { return 0; }
			// Assigned values are discarded, so SelectedIndex always reads 0.
			set {}
		}

		internal bool IsHidden
		{ get { return false; } }

		internal bool IsLocked
		{ get { return false; } }

		internal int Depth
		{ get { return 0; } }

		internal object this[int index]
		{ get { return null; } }
	}
}
