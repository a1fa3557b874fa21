/*
 * Declares the services a chart container gives to extensions, which receive it through
 * IExtensionX.Attach: drawing and invalidation, command and toolbar bars, palettes, binary
 * persistence streams, licensing and gallery objects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Container interface for extension.
	/// </summary>
	public interface IContainerX
	{
		Graphics CreateGraphics();
		void Invalidate(Rectangle r);
		object Window{get;}
		Font DefaultFont();
		/// <summary>
		/// The coordinates and offsets are passed by reference, so the container can change them in
		/// place for the given attach operation.
		/// </summary>
		void SolveAttach(AttachOperation operation, ref int x, ref int y, ref double dx, ref double dy);
		void AddBar(IBarClient barClient, bool known);
		CommandBar Commands{get;}
		Color[] GetPaletteColors();
		ContainerFlags Flags{get;}
		IPersistBase CreateBinaryReader(Stream stream);
		IPersistBase CreateBinaryWriter(Stream stream);
		void RemoveBar(IBarClient barClient);
		void NavigateToUrl(string url, string urlTarget, bool navigate);
		ILicense License{get;}
		IFrame Frame{get;}
		IGalleryType GetGalleryObj(Gallery nGallery);
		Rectangle DrawingArea{get;}
		AttributesBase GetAttributesBase(int series, int point, object pointAttrib);
		EventHandler CreateSerializedObjectDelegate {get;set;}
		/// <summary>
		/// Returns the license type, with error text passed back through the out parameter.
		/// </summary>
		LicenseTypes CheckExtension(string name, out string error);
		string[] PaletteNames {get;set;}
		void Serialize(IPersistBase pers);
	}
}
