namespace SysaVo.ChartFX.Base
{
	#region IMarker

	#endregion IMarker

	#region IMarkerList

	#endregion IMarkerList
}
