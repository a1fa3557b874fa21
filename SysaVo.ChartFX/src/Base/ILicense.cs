/*
 * Read-only license status: trial and expired flags plus an extra string.
 */
namespace SysaVo.ChartFX.Base
{
	public interface ILicense
	{
		bool Trial { get; }
		bool Expired { get; }
		string Extra {get; }
	};
}
