namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// Locates the control and rectangle an object was painted in.
	/// </summary>
	public interface IUIObjPaint
	{
		void GetPaintLocation( out object objControl, out System.Drawing.Rectangle r);
	};

	/// <summary>
	/// Explicit values, since they are passed as selectors.
	/// </summary>
	public enum UIString
	{
		Title=0,
		ID=1
	}

	public enum UIValue
	{
		Point=0,
		Series=1,
		Link=2,
		DefaultColor=3,
		TextColor=4
	}


	public enum UITrackDirection
	{
		None=0,
		Horizontal=1,
		Vertical=2,
		Both=3
	}


	/// <summary>
	/// Interactive chart element exposed for strings, values, menus and tracking.
	/// </summary>
	public interface IUIObject
	{
		 string GetString(UIString nString);

		object GetValue( UIValue nValue);

		/// <summary>
		/// Returns a command menu for the control at x, y.
		/// </summary>
		int GetCommandMenu(object objControl, int x, int y);
		void OnCommandEvent(object objSender, CommandsEventArgs command); 
		HitType HitType {get;}
		/// <summary>
		/// Tells whether the object wants tracking at this point.
		/// </summary>
		bool MouseTrack(int x, int y);

		// simple "track" abstraction - hit type indicates required mouse cursor
		// hit type could be  "scroller" or other draggable object
	} // IUIObject

	/// <summary>
	/// Drag sequence: Begin gives the allowed direction, then Tracking per move, then End.
	/// </summary>
	public interface IUIObjectTrack:IUIObject
	{
		UITrackDirection BeginMouseTrack(int x, int y);
		void MouseTracking(int x, int y);
		void EndMouseTrack(int x, int y);
	}

}
