/*
 * A frame-side layout contract. RecalcLayout lays out using a graphics wrapper and a LayoutFlag,
 * adornment info is filled through a ref struct, and IgnoreLayout is a settable int.
 */
using SysaVo.ChartFX.Base;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Extensions;

namespace SysaVo.ChartFX.Base
{
	public interface IFrame
	{
		void RecalcLayout(IGraphicsEx gx, LayoutFlag flags);
		IAdornment GetAdornmentInfo( ref AdornmentInfo info);
		IAdornment Adornment {get; set;}
		bool FullBorder {get;}
		IFrameAmbient Ambient {get;}
		int IgnoreLayout {get; set;}
	} // IFrame
}
