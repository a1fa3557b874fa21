/*
 * Value type describing a line's width, color, dash style and end caps; it persists these through
 * IPersistBase and can turn them into a GDI+ Pen.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SysaVo.ChartFX.Base
{
	public struct LineInfo : IPersistable
	{
		public int Width;
		public Color Color;
		public DashStyle DashStyle;
		public LineCap StartCap;
		public LineCap EndCap;

		public void Serialize(bool saving, IPersistBase pers)
		{
			// Width and Color pass by ref; the enum fields use the object-returning overload,
			// whose result is cast back and assigned. The third argument of each call is its
			// default.
			pers.Serialize("Width", ref Width, 1);
			pers.Serialize("Color", ref Color, System.Drawing.Color.Empty);
			DashStyle = (System.Drawing.Drawing2D.DashStyle)pers.Serialize("Style", DashStyle, System.Drawing.Drawing2D.DashStyle.Solid);
			StartCap = (LineCap)pers.Serialize("StartCap", StartCap, LineCap.Flat);
			EndCap = (LineCap)pers.Serialize("EndCap", EndCap, LineCap.Flat);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Pen CreatePen(Color clr)
		{
			// An empty color argument falls back to the struct's own Color; the caller owns the
			// returned Pen and must dispose it.
			if (clr.IsEmpty)
				clr = Color;
			Pen pen = new Pen(clr, Width);
			pen.DashStyle = DashStyle;
			pen.StartCap = StartCap;
			pen.EndCap = EndCap;
			return pen;
		}
	}
}
