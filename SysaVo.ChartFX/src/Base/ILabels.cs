namespace SysaVo.ChartFX.Base
{
	#region ILabelList

	#endregion ILabelList
}
