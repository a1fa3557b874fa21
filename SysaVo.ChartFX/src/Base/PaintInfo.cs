using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SysaVo.ChartFX.Base
{
	/// <summary>
	/// Low four bits match the margin bits of SetPropFlag (0x1 to 0x8).
	/// </summary>
	[Flags]
	public enum ScaleFlags
	{
		LeftMargin			= 0x0001,
		TopMargin			= 0x0002,
		RightMargin			= 0x0004,
		BottomMargin		= 0x0008,
		Rescale				= 0x0010,
		NeedsResize			= 0x0020,
		Print				= 0x0040,
		Floor				= 0x0080,
		RecalcScale			= 0x0100
	};


	// special tool bar/menu bar invalidation flags
	//
	// paint bar signalling - apart from recalcs, we sometimes need
	// to invalidate and repaint ONLY selected bars - with very
	// insignifiant ADDITIONAL FLAGS (sps)
	//
	// ALL FLAGS before this value are used as invalidation flags
	[Flags]
	public enum SetPropFlag
	{
		
		/// <summary>
		/// Margin bits 0x1 to 0x8 combine into Margins (0xF).
		/// </summary>
		LeftMargin				= 0x0001,
		TopMargin				= 0x0002,
		RightMargin				= 0x0004,
		BottomMargin			= 0x0008,
		/// <summary>
		/// Margins equals all four side flags ORed together.
		/// </summary>
		Margins					= 0x000F,

		SizeChanged				= 0x0010,
		Invalidate				= 0x0020,
		Editor					= 0x0040,
		LegendSeries			= 0x0080,
		LegendValues			= 0x0100,

		LegendUser				= 0x0200,
		ToolBar					= 0x0400,
		MenuBar					= 0x0800,
		Recalc					= 0x1000,
		InvalidateFrame			= 0x2000,
		ToolOther				= 0x4000,
		ToolGallery				= 0x8000,
		Tool3D					= 0x10000,
		ToolAxisY				= 0x20000,
		ToolAxisX				= 0x40000,
		/// <summary>
		/// ToolAll is 0x7C000, the OR of ToolOther through ToolAxisX.
		/// </summary>
		ToolAll					= 0x7C000,

		ApplyToAll				= 0x100000,
		RecalcScale				= 0x200000,
		/// <summary>
		/// Tools 0x03C0 covers Editor, LegendSeries, LegendValues and LegendUser
		/// (0x40+0x80+0x100+0x200).
		/// </summary>
		Tools					= 0x03C0,
		/// <summary>
		/// InvalidateAll 0x1003E0 is ApplyToAll|Tools|Invalidate (0x100000+0x3C0+0x20).
		/// </summary>
		InvalidateAll			= 0x1003E0
	};

	/// <summary>
	/// Not marked Flags, though the values are bit values meant to combine.
	/// </summary>
	public enum LayoutFlag
	{
		FullLayout				= 0x01,		// first layout (after flip, for ex.)
		NoVisible				= 0x02,
		Print					= 0x04,		// printing this time
		PrintLike				= 0x08,
		ClientImage				= 0x10,
		BuiltinBorder			= 0x20,
		IgnoreBars				= 0x40,
		Resize					= 0x80
	};

	public enum LayoutClientState
	{
		/// <summary>
		/// PreLayoutPaint and LayoutPaint continue the sequence as 2 and 3.
		/// </summary>
		PreLayout		= 0,
		Layout			= 1,
		PreLayoutPaint,
		LayoutPaint
	}
	/// <summary>
	/// Bit values; 0x0010 is skipped.
	/// </summary>
	public enum PaintBar
	{
		Normal		= 0x0001,
		Print		= 0x0002,
		Background  = 0x0004,
		Dispatch	= 0x0008,
		PrintLike	= 0x0020,
		FullBackground = 0x0040,
		Border		= 0x0080,
		UseBorder	= 0x0100,
		ClientImage = 0x0200,
		FullBorder	= 0x0400,
		Metafile	 = 0x0800,
		PaintingFrame			= 0x1000,
		IgnoreBars				= 0x2000,	// layout
		Resize					= 0x4000	// resize layout
	}

	/// <summary>
	/// Mutable struct passed by ref so the painter can update the rectangles in place.
	/// </summary>
	public struct PaintInfo
	{
		public IGraphicsEx		gx;
		public Rectangle		r;
		public Rectangle		rClient;
		public Rectangle		rAll;
		public Rectangle		rMain;
		public IAdornment		adornment;
		public IAdornment		adornmentBack;
		public AdornmentInfo	adornmentInfo;
		public PaintBar			paintBar;
	}
}
