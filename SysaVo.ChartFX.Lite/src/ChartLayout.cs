/*
 * A mutable value-type record of edges, spacing, visibility, level, padding and extent; assignment
 * copies it.
 */
using System.Drawing;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal struct ChartLayout
	{
		public int Left;

		public int Top;

		public int Right;

		public int Bottom;

		public int Gap;

		public int Offset;

		public bool IsVisible;

		public int Level;

		public Size Padding;

		public int Extent;
	}
}
