using System.Drawing;
using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	//	a simple (almost) "virtual" data source for label colelctions
	public interface ILabelList
	{
		string this[int n] { get; set;}
		/// <summary>
		/// fresh reports whether the extent was just computed rather than reused.
		/// </summary>
		Size GetTextExtent( IGraphicsEx gx, Font font, bool setFont, out bool fresh);
		int Count {get;}
	};

}
