namespace SysaVo.ChartFX.Lite
{
	#region enum ToolBorder - Border of a Tool
	/// <summary>
	/// Border styles of a tool.
	/// </summary>
	public enum ToolBorder
	{
		/// <summary>
		/// None is 0, the default border.
		/// </summary>
		None,
		External,
		Internal
	}
	#endregion
}
