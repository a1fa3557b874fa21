using System.ComponentModel.Design;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	#region CommandsApplication

	#endregion CommandsApplication
}
