using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	#region ICADXSetting

	#endregion ICADXSetting

	#region ICADXDsnr
	#endregion ICADXDsnr
}
