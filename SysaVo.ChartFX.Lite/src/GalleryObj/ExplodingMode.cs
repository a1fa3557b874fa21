using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite.GalleryObj {
#region ExplodingMode
	//	-----------
///	<summary>
/// <para>The ExplodingMode enumeration describes the exploding mode for a pie or donut</para>
/// </summary>
	//	-------
	public enum ExplodingMode : int {
		/// <summary>
		/// None is 0, so a zero value turns slice separation off.
		/// </summary>
		None  = 0x00,
		All   = 1,
		First = 2,
		Last  = 3
	}
#endregion ExplodingMode

} // SysaVo.ChartFX.Lite.GalleryObj
