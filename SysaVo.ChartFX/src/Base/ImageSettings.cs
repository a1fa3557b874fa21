/*
 * Read-only image output settings, including quality, size, tag attributes, interactivity and
 * whether and how tooltips appear.
 */
namespace SysaVo.ChartFX.Base
{
	public enum ImageToolTipStyle
	{
		None = 0,
		AsTitle = 1,
		WithMouse = 2
	}
	public interface IImageSettings
	{
		int Quality 
		{
			get;
		}
		bool Sizeable
		{
			get;
		}
		int Width
		{
			get;
		}
		int Height 
		{
			get;
		}
		string TagAttributes 
		{
			get;
		}
		bool Interactive
		{
			get;
		}
		ImageToolTipStyle ToolTips
		{
			get;
		}
	}

}
