/*
 * HitTest returns the object at x,y and reports extra data and the hit type through ref
 * parameters.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IHitTest
	{
		object HitTest(int x, int y, ref object objExtra, ref HitType hitType);
	}
}
