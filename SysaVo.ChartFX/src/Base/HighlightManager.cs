using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// An element that can report whether the mouse is over something to highlight.
	/// </summary>
	public interface IHighlightSource
	{
		/// <summary>
		/// Fills args with the item under the mouse when it returns true.
		/// </summary>
		bool IsHighlight(Point ptMouse, HighlightEventArgs args);
		void ResetMouse();
	};

	/// <summary>
	/// Tracks the highlighted series and point across sources and raises Highlighted.
	/// </summary>
	public interface IHighlightManager
	{
		void OnMouseMove(int x, int y, IHighlightSource source);
		// note the source is inactive
		void OnMouseHover(object ctrl, IHighlightSource source);
		// note the source is inactive
		void OnMouseLeave(IHighlightSource source);
		// note the source is active
		void OnMouseEnter(IHighlightSource source);

		void HighlightItem ( object sender, HighlightEventArgs args );
		/// <summary>
		/// Skips the next highlight from this source.
		/// </summary>
		void IgnoreNext(IHighlightSource source);
		// reset all highlights
		void ClearHighlight(object sender);
		int Series { get;}
		int Point  {get; }
		object Attributes { get;}
		HighlightModes Mode { get;}

		/// <summary>
		/// nAdd adjusts a lock count and the new count is returned, so calls should be balanced by
		/// a matching negative.
		/// </summary>
		int Lock(int nAdd);
		void SolveHighlight( AttributesBase result);

		// returns an actual object for the UI level
		IUIObject GetUIObject(HighlightEventArgs args);

		event HighlightEventHandler Highlighted;
		/// <summary>
		/// Raises Highlighted for the given UI object.
		/// </summary>
		void GenerateEvent(HighlightEvent highlightEvent, IUIObject uiObject);
	};
}
