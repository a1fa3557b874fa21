namespace SysaVo.ChartFX.Lite.Base
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

    /// <summary>
    /// Line attributes that persist themselves; Width defaults to 1 and the rest to empty or zero.
    /// </summary>
    public struct LineInfo : IPersistable
	{
		public int Width;
		public DashStyle DashStyle;
		public Color Color;
		public LineCap StartCap;
		public LineCap EndCap;

        public void Serialize(bool saving, IPersistBase pers) {
			pers.Serialize("Width", ref Width, 1);
			pers.Serialize("Color", ref Color, Color.Empty);
			DashStyle = (DashStyle)pers.Serialize("Style", DashStyle, (DashStyle)0);
			StartCap = (LineCap)pers.Serialize("StartCap", StartCap, (LineCap)0);
			EndCap = (LineCap)pers.Serialize("EndCap", EndCap, (LineCap)0);
		}

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Pen CreatePen( Color clr) {
			Pen pen = new Pen(clr == Color.Empty ? Color : clr, Width);
			pen.DashStyle = DashStyle;
			pen.StartCap = StartCap;
			pen.EndCap = EndCap;
			return pen;
		}
	}
}
