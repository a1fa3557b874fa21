namespace SysaVo.ChartFX.Lite
{
	#region enum MarkerShape - Shapes of Point Markers
	/// <summary>
	/// Shapes of point markers.
	/// </summary>
	public enum MarkerShape
	{
		/// <summary>
		/// None is 0, the default shape.
		/// </summary>
		None,
		Rect
	}
	#endregion
	#region delegate MouseEventHandlerX
	/// <summary>
	/// Handles extended mouse events.
	/// </summary>
	public delegate void MouseEventHandlerX(object sender, MouseEventArgsX e);
	#endregion
}
