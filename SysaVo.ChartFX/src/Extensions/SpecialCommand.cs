/*
 * Lists special command identifiers; Toolbars, valued zero, is the only member.
 */
namespace SysaVo.ChartFX.Extensions
{
	public enum SpecialCommand
	{
		Toolbars=0
	}
}
