/*
 * Defines the flag sets used when persisting chart settings, and the single-method contract that
 * objects implement to be saved or loaded. IPersistBase takes PersFlags in Start and Flags, and
 * takes ObjFlags in its image, font and object Serialize overloads. MultiFlag names individual
 * per-series attributes as separate bits, and TraceFlags selects diagnostic outputs.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Diagnostics;

using SysaVo.ChartFX;

namespace SysaVo.ChartFX.Base
{
	// file "contents",
	[Flags]
	public enum PersFlags
	{
		ReturnCurrValues	= 0x0001,
		User				= 0x0002,
		Init				= 0x0004,
		FullName			= 0x0008,
		Java				= 0x0010
	} // PersFlags...


	[Flags]
	public enum TraceFlags
	{
		None = 0x0,
		Verbose = 0x1,
		EventLog = 0x2,
		Url = 0x4,
		/// <summary>
		/// Default is Verbose|EventLog|Url, which is 0x7.
		/// </summary>
		Default = Verbose|EventLog|Url
	}

	[Flags]
	public enum MultiFlag
	{
		//	normal
		TypeMask=0x01,

		//	cyl
		CylSides=0x00000002,

		//	marker
		MarkerShape=0x00000004,
		MarkerSize=0x00000008,
		Picture=0x00000010,

		//	pole
		Volume=0x00000020,

		//	border
		BorderWidth=0x00000040,
		BorderStyle=0x00000080,
		BorderColor=0x00000100,

		//	label
		LabelAlign=0x00000200,
		LabelAngle=0x00000400,

		//	scheme
		Scheme=0x00000800,
		BorderEffect=0x00001000,

		Color=0x00002000,
		BkColor=0x00004000,

		Link=0x00008000,

		SmoothFlags=0x00010000,
		MarkerStep=0x00020000,
		Stacked=0x00040000,
		YAxis=0x00080000,
		Gallery=0x00100000,
		Pattern=0x00200000,
		Visible=0x00400000,
		Border=0x00800000,

		PointLabels=0x01000000,
		SeparateSlice=0x02000000,

		LabelColor=0x04000000,
		LabelFont=0x08000000,

		Tag=0x10000000,

		LineCap=0x40000000,

		/// <summary>
		/// All is 0x7FFFFFFF, which sets every bit below the sign bit, so it includes each named
		/// member above.
		/// </summary>
		All =  0x7FFFFFFF
	}

	//	internal object structuring flags
	[Flags]
	public enum ObjFlags
	{
		None			= 0x0000,
		PrefixName		= 0x0001,
		Reference		= 0x0002,
		Collection		= 0x0004,
		NoCode			= 0x0008,
		NoName			= 0x0010,
		Array			= 0x0020,
		External		= 0x0040,
		NoType			= 0x0080,
		Reuse			= 0x0100,
		NoChildType		= 0x0200
	}

}


namespace SysaVo.ChartFX.Base
{

	public interface IPersistable
	{
		/// <summary>
		/// One method handles both directions: bSaving chooses between writing and reading, and the
		/// same IPersistBase carries the values either way.
		/// </summary>
		void Serialize(bool bSaving, IPersistBase pers );		
	}
} // SysaVo.ChartFX.Base
