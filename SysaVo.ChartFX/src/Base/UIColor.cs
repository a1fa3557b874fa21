namespace SysaVo.ChartFX.Base
{
	/// Specifies an element of the color scheme.
	public enum UIColor { 
		/// Represents the default color of an element. 
		Default,
		/// Represents the color of the text, including text in dialog boxes, glyphs above
		/// tickmarks, and other text on gauges, and numbers in spin boxes.
		Text }
}
