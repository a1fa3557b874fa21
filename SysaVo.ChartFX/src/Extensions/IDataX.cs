using System.Windows.Forms;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Values match the members of IDataX, so each one identifies a callback by position.
	/// </summary>
	public enum IDataXMethod
	{
		DataChanged=0
	}

	/// <summary>
	/// Defines methods to provide Data services to the component. 
	/// </summary>
	public interface IDataX
	{
		/// <summary>
		/// Notifies the Data element that the channel was changed.
		/// </summary>
		/// <param name="channel">Channel coordinate.</param>
		/// <returns>true if processed, false otherwize.</returns>
		bool DataChanged(COD channel);
	}
}
