namespace SysaVo.ChartFX.Lite
{
	internal enum LabelPlacement
	{
		/// <summary>
		/// Values are powers of two though the enum is not marked Flags.
		/// </summary>
		Start = 1,
		End = 2,
		Middle = 4,
		Outside = 8
	}
}
