using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{	
	/// <summary>
	/// The HitTest method must be implemented by the embedded control to indicate
	/// which gallery this paint mark belongs to.
	/// </summary>
	public interface IGalleryTypeDetect
	{
		/// <summary>
		/// This function is called by ChartFX to determine which gallery this paint mark belongs to.
		/// </summary>
		/// <param name="nGallery">Gallery type expected</param>
		/// <param name="pms">PaintMark</param>		
		/// <param name="x">X-axis value</param>
		/// <param name="y">Y-axis value</param>
		/// <returns>Returns true if the specified paint mark is the specified gallery type.</returns>
		bool HitTest(int nGallery, PaintMarkBase pms, int x, int y);
	}

	/// <summary>
	/// Image map flags
	/// </summary>
	[FlagsAttribute]
	public enum ImgMap
	{
		/// <summary>
		/// Generate a tool tip with text equal to the paint mark's Title property.
		/// </summary>
		TitleTip=0x1,
		/// <summary>
		/// Generate a mouse tool tip.
		/// </summary>
		MouseTip=0x2,
		/// <summary>
		/// Specify this ImgMap flags when you supply a URL to the paint mark - and
		/// the ALT attribute is set for the &lt;AREA&gt; tag.
		/// </summary>
		URLTip=0x4,
		/// <summary>
		/// The control is embedded.
		/// </summary>
		Embedded=0x8,
		/// <summary>
		/// This flag is available as a return value for IHtmlGenerator.ImgMap so you can specify
		/// whether the method actually specified an URL - so server side script actions can be omitted
		/// when empty URLs are stored in the &lt;AREA&gt; tag.
		/// </summary>
		HasURLs=0x10,
		/// <summary>
		/// Specifies that event handlers will be generated for each &lt;AREA&gt; mapped in the image map.
		/// </summary>
		Event=0x20
	};	
}
