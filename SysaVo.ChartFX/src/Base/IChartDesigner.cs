/*
 * Lists design-time properties and the verbs a chart designer can offer.
 */
using System.ComponentModel.Design;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	public enum DesignProperty
	{
		/// <summary>
		/// Palette is zero, the enum default.
		/// </summary>
		Palette = 0,
	}

	public enum DesignVerb
	{
		Wizard,
		SampleCenter,
		UpgradeTo7
	}
}
