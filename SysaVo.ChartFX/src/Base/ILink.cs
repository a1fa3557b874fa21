/*
 * A link with a settable Target and a read-only FinalUrl and Reload.
 */
namespace SysaVo.ChartFX.Base
{
	public interface ILink
	{
		string Target 
		{
			get;
			set;
		}
		string FinalUrl
		{
			get;
		}
		bool Reload
		{
			get;
		}

	} // ILink

}
