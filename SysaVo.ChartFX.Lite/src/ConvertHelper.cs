/*
 * Small static conversions: OLE automation dates to and from DateTime, color strings to Color, a
 * near-square grid size for a number of items, owner-draw event arguments rewrapped as command
 * event arguments, and an assembly's full name optionally cut down to its simple name.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal sealed class ConvertHelper
	{
		internal static Docked DefaultDock = Docked.Top;
		internal static Docked FloatDock = Docked.Document;
		internal static Docked ExcludedDock = Docked.Float;
		internal static Docked HiddenDock = Docked.Hidden;

		internal static DateTime ToDateTime(double oleDate)
		{
			return DateTime.FromOADate(oleDate);
		}

		internal static double ToOleDate(ref DateTime date)
		{
			return date.ToOADate();
		}

		/// <summary>
		/// Reads up to count digits starting at position, moves position past each digit consumed
		/// and stops early at the first non-digit. For example, "1f" at 0 with count 2 and hex
		/// gives 31 and leaves position at 2. The caller must keep position in range, because text
		/// is indexed without a bounds check.
		/// </summary>
		internal static int ParseHexDigits(string text, ref int position, int count, bool hex)
		{
			int value = 0;
			int radix = hex ? 16 : 10;
			for (int i = 0; i < count; i++)
			{
				char c = text[position];
				int digit;
				if (c >= '0' && c <= '9')
				{
					digit = c - '0';
				}
				else if (!hex)
				{
					break;
				}
				else if (c >= 'A' && c <= 'F')
				{
					digit = c - 'A' + 10;
				}
				else if (c >= 'a' && c <= 'f')
				{
					digit = c - 'a' + 10;
				}
				else
				{
					break;
				}

				value = value * radix + digit;
				position++;
			}
			return value;
		}

		internal static Color ParseColor(string text)
		{
			string trimmed = text.Trim();
			// Text without a leading '#' is treated as a color name.
			if (trimmed.Length == 0 || trimmed[0] != '#')
			{
				return Color.FromName(text);
			}

			// Only #AARRGGBB (8 digits) and #RRGGBB (6 digits, opaque) are accepted. For example,
			// "#80FF0000" gives alpha 128, red 255, green 0 and blue 0; any other length yields
			// black.
			int digits = trimmed.Length - 1;
			int position = 1;
			int alpha;
			if (digits == 8)
			{
				alpha = ParseHexDigits(trimmed, ref position, 2, true);
			}
			else if (digits == 6)
			{
				alpha = 255;
			}
			else
			{
				return Color.Black;
			}

			int red = ParseHexDigits(trimmed, ref position, 2, true);
			int green = ParseHexDigits(trimmed, ref position, 2, true);
			int blue = ParseHexDigits(trimmed, ref position, 2, true);
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static void ComputeGridDimensions(int count, out int rows, out int columns)
		{
			int side = 0;
			int covered = 0;
			int step = 1;
			// Sums of consecutive odd numbers are squares, so side ends as the smallest integer
			// whose square reaches count, which is the ceiling of its square root.
			while (covered < count)
			{
				covered += step;
				step += 2;
				side++;
			}

			columns = side;
			// One row is dropped when side-1 rows still hold every item. Count 5 gives side 3, and
			// since 3*2=6 is not below 5 the grid is 2 rows by 3 columns; count 7 keeps 3 rows.
			rows = side * (side - 1) < count ? side : side - 1;
		}

		internal static DrawItemCmdEventArgs CreateDrawItemArgs(DrawItemEventArgs e, Font font, int command)
		{
			return new DrawItemCmdEventArgs(e.Graphics, font, e.Bounds, e.Index, (DrawItemCmdState)e.State, command, 0);
		}

		internal static MeasureItemCmdEventArgs CreateMeasureItemArgs(MeasureItemEventArgs e, Font font, int width, int height)
		{
			return new MeasureItemCmdEventArgs(e.Graphics, font, width, height);
		}

		internal static string GetAssemblyName(Assembly assembly, bool fullName)
		{
			string name = assembly.FullName;
			if (!fullName)
			{
				// An assembly full name starts with the simple name followed by a comma, so
				// cutting at the first comma keeps only that name.
				int comma = name.IndexOf(',');
				if (comma != -1)
				{
					name = name.Substring(0, comma);
				}
			}
			return name;
		}
	}
}
