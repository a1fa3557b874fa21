using System.Drawing.Imaging;
using System.Resources;

namespace SysaVo.ChartFX.Base
{
	#region ChartAppIniFile

	#endregion ChartAppIniFile

	#region CommandCollection

	#endregion CommandCollection
}
