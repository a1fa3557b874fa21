/*
 * Defines the adornment contract: which part is drawn, the flags returned from drawing, and the
 * AdornmentInfo bundle passed by ref between host and adornment.
 */
using System;
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public enum AdornmentItem
	{
		Border,
		InternalBorder,
		InternalRectBorder,
		Background
	}

	[Flags]
	public enum AdornmentFlags
	{
		Paint = 0x01,
		AdvancedDIB = 0x02,
		FullBorder = 0x04,
		InternalLine = 0x08,

		DoubleBuffer = 0x10,
		Printable = 0x20
	}

	/// <summary>
	/// A mutable struct; Draw takes it by ref, so changes an implementation makes reach the caller
	/// instead of a copy.
	/// </summary>
	public struct AdornmentInfo
	{
		public IAdornmentHost host;
		public IAdornment adornmentOutside, adornmentBack;
		public int nParam;
		public Color clrBack, clrExternal;
		public Rectangle rBack;
		public bool bNoBack, bNoAdornment;

		public Point ptOffset;
		public ToolBorder toolBorder;
	}

	/// <summary>
	/// Extends IDisposable, so every implementation must supply Dispose.
	/// </summary>
	public interface IAdornment : IDisposable
	{
		AdornmentFlags Draw(AdornmentItem adornment, IGraphicsEx gx,
			ref Rectangle r, ref AdornmentInfo info, ref PaintInfo paintInfo);

		void RecalcLayout(AdornmentItem adornment, ref Rectangle r, ref Rectangle rBack, int nParam);

		void GetInternalOffset(IAdornment adornment, InternalBorder intBorder, out int nFrom, out int nTo);

		AdornmentFlags Flags
		{
			get;
		}

		Color Color
		{
			get;
			set;
		}

		IAdornmentHost Host
		{
			get;
			set;
		}

		/// <summary>
		/// This overload paints straight onto a System.Drawing.Graphics with an outer color,
		/// without the AdornmentInfo and PaintInfo arguments.
		/// </summary>
		void Draw(System.Drawing.Graphics g, Rectangle r, Color clrExternal);
	}
}
