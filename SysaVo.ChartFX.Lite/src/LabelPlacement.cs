/*
 * Single-bit values, so several options can be combined with OR.
 */
namespace SysaVo.ChartFX.Lite
{
	internal enum LabelPlacement
	{
		ResetScale = 1,
		KeepExisting = 2,
		Invalidate = 4,
		NoRestoreScale = 8,
		Auto = 0x10,
		Manual = 0x20
	}
}
