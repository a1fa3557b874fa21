/*
 * Builds an IUIObject from a painted object; IGraphicsEx.CurrentHost holds one of these hosts.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IPaintDCHost
	{
		IUIObject BuildUIObject( object obj);
	}

}
