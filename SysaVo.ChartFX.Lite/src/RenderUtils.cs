/*
 * Stateless drawing helpers shared across the chart: overflow-safe integer math, integer HLS color
 * conversion with bevel shades, polar and ellipse geometry, rectangle alignment and rotation,
 * image placement modes, Win32 clipboard calls, and persistence of flags and culture. Some helpers
 * build on others: GetBorderColor uses GetBevelColors, HlsToColor uses HueToRgb, MoveToEllipseEdge
 * uses EllipseGap, and GetAngle and PolarToPoint use PolarToCartesian. The degree-based helpers
 * convert with ToRadians, while MoveToEllipseEdge takes its angle already in radians. Apart from
 * constants, no state is shared, so the calls can come in any order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.XPath;

namespace SysaVo.ChartFX.Lite
{
	internal partial class RenderUtils
	{
		/// <summary>
		/// Both values are rounded to four decimals, because sine and cosine are equal at 45
		/// degrees.
		/// </summary>
		internal const double Sin45Degrees = 0.7071;

		internal const double Cos45Degrees = 0.7071;

		/// <summary>
		/// The value equals double.MaxValue.
		/// </summary>
		internal const double MaxDouble = 1.7976931348623157E+308;

		/// <summary>
		/// The dock side codes run 0 to 5; SetDockSide maps only 0 to 3 onto Docked values.
		/// </summary>
		internal const short DockLeft = 0;

		internal const short DockTop = 1;

		internal const short DockRight = 2;

		internal const short DockBottom = 3;

		internal const short DockCenter = 4;

		internal const short DockFill = 5;

		/// <summary>
		/// In RgbToHls and HlsToColor, hue, luminance and saturation run from 0 to 240 and channels
		/// from 0 to 255.
		/// </summary>
		private const int HlsMax = 240;

		private const int RgbMax = 255;

		/// <summary>
		/// This hue is reported for grays, where hue is undefined.
		/// </summary>
		private const int UndefinedHue = 160;

		internal const int DefaultPenWidth = 8;

		internal const string DefaultFontName = "Arial";

		/// <summary>
		/// Win32 clipboard entry points; CopyToClipboard calls them in the order open, empty, set,
		/// close, and a nonzero return means success.
		/// </summary>
		[DllImport("user32", EntryPoint = "SetClipboardData")]
		public extern static int SetClipboardData(int format, [In] IntPtr data);

		[DllImport("user32", EntryPoint = "OpenClipboard")]
		public extern static int OpenClipboard([In] IntPtr owner);

		[DllImport("user32", EntryPoint = "CloseClipboard")]
		public extern static int CloseClipboard();

		[DllImport("user32", EntryPoint = "EmptyClipboard")]
		public extern static int EmptyClipboard();

		internal static void CopyRectangle(out Rectangle target, ref Rectangle source)
		{
			target = source;
		}

		/// <summary>
		/// The product is formed in 64 bits so large operands do not overflow before the division.
		/// For example, 100000 * 50000 / 1000 gives 5000000, and the division truncates toward
		/// zero.
		/// </summary>
		internal static int MultiplyDivide(int value, int multiplier, int divisor)
		{
			long product = (long)value * (long)multiplier;
			return (int)(product / (long)divisor);
		}

		internal static void SwapInts(ref int first, ref int second)
		{
			int temp = first;
			first = second;
			second = temp;
		}

		internal static void SwapDoubles(ref double first, ref double second)
		{
			double temp = first;
			first = second;
			second = temp;
		}

		internal static Base.SetPropFlag DockAreaToFlag(Base.DockArea dockArea)
		{
			// Each dock area becomes one bit; a DockArea with value 2 maps to flag 4.
			return (Base.SetPropFlag)(1 << (int)dockArea);
		}

		/// <summary>
		/// The font is disposed only when dispose is true, and the caller's reference is then set
		/// to null through ref.
		/// </summary>
		internal static void DisposeFont(ref Font font, bool dispose)
		{
			if (dispose && font != null)
			{
				font.Dispose();
				font = null;
			}
		}

		internal static void Discard(object value)
		{
		}

		internal static Font CreateDefaultFont()
		{
			return new Font("Arial", 8f);
		}

		internal static void ApplySmoothing(Base.IGraphicsEx graphics, SmoothFlags smooth)
		{
			if (SystemInformation.HighContrast)
			{
				// In high-contrast mode the Advanced smoothing bit is cleared before the mode is
				// applied.
				smooth &= ~SmoothFlags.Advanced;
			}
			graphics.Smooth = smooth;
		}

		/// <summary>
		/// The walk is depth-first: the object itself receives the display info first, then every
		/// enumerated item recursively. A null target is ignored.
		/// </summary>
		internal static void SetDisplayInfoRecursive(object target, Base.IDisplayInfo displayInfo)
		{
			if (target != null)
			{
				Base.IRequiresDisplayInfo requiresDisplayInfo = target as Base.IRequiresDisplayInfo;
				if (requiresDisplayInfo != null)
				{
					requiresDisplayInfo.SetDisplayInfo(displayInfo);
				}
				IEnumerable enumerable = target as IEnumerable;
				if (enumerable != null)
				{
					foreach (object item in enumerable)
					{
						SetDisplayInfoRecursive(item, displayInfo);
					}
				}
			}
		}

		/// <summary>
		/// The target takes position itself, and its enumerated items get position, position+1 and
		/// onward in enumeration order. Each item numbers its own children from its own position,
		/// so a three-item list at 0 gives its items 0, 1 and 2.
		/// </summary>
		internal static void SetPositionRecursive(object target, int position)
		{
			IPositioned positioned = target as IPositioned;
			if (positioned != null)
			{
				positioned.Position = position;
			}
			IEnumerable enumerable = target as IEnumerable;
			if (enumerable != null)
			{
				foreach (object item in enumerable)
				{
					SetPositionRecursive(item, position++);
				}
			}
		}

		/// <summary>
		/// With positive false the stored bool is the inverse of the bit. After loading, the bit is
		/// set only when the loaded value equals the original positive. Example: positive false,
		/// bit clear, so true is stored; loading true keeps positive false, and the bit is cleared.
		/// </summary>
		internal static uint SerializeFlag(Base.IPersistBase persist, string name, uint flags, uint mask, bool defaultValue, bool positive)
		{
			bool value = (flags & mask) != 0u;
			if (!positive)
			{
				value = !value;
			}
			persist.Serialize(name, ref value, defaultValue);
			if (!value)
			{
				positive = !positive;
			}
			if (positive)
			{
				return flags | mask;
			}
			return flags & ~mask;
		}

		internal static double ToRadians(double degrees)
		{
			return degrees * 3.1415926535897931 / 180.0;
		}

		internal static double ToDegrees(double radians)
		{
			return radians * 180.0 / 3.1415926535897931;
		}

		/// <summary>
		/// The min bound is applied last, so when min exceeds max the result is min: Clamp(5, 10,
		/// 3) returns 10.
		/// </summary>
		internal static int Clamp(int value, int min, int max)
		{
			value = Math.Min(value, max);
			value = Math.Max(value, min);
			return value;
		}

		/// <summary>
		/// The adornment draws first; only when its result lacks the Paint flag is the rectangle
		/// filled with the solid color, and the brush is disposed right after.
		/// </summary>
		public static void FillBackground(Base.IGraphicsEx gx, ref Rectangle rect, Base.IAdornment rendeco, Color color, Base.IAdornmentHost host)
		{
			if (rendeco != null)
			{
				Base.PaintInfo paintInfo = default(Base.PaintInfo);
				paintInfo.gx = gx;
				paintInfo.adornmentInfo.host = host;
				if ((rendeco.Draw(Base.AdornmentItem.Background, gx, ref rect, ref paintInfo.adornmentInfo, ref paintInfo) & Base.AdornmentFlags.Paint) != Base.AdornmentFlags.None)
				{
					return;
				}
			}
			Brush brush = new SolidBrush(color);
			gx.FillRectangle(brush, rect);
			brush.Dispose();
		}

		/// <summary>
		/// Same fallback as FillBackground, but it reuses the caller's PaintInfo, so the adornment
		/// sees the caller's graphics and adornment state.
		/// </summary>
		internal static void FillAdornedBackground(ref Base.PaintInfo paintInfo, ref Rectangle rect, Base.IAdornment adornment, Color color)
		{
			if (adornment == null || (adornment.Draw(Base.AdornmentItem.Background, paintInfo.gx, ref rect, ref paintInfo.adornmentInfo, ref paintInfo) & Base.AdornmentFlags.Paint) == Base.AdornmentFlags.None)
			{
				Brush brush = new SolidBrush(color);
				paintInfo.gx.FillRectangle(brush, rect);
				brush.Dispose();
			}
		}

		internal static bool IsRightToLeftCulture(CultureInfo culture)
		{
			// The culture's language code is compared against ar, he, fa, ur and syr.
			if (!("ar" == culture.TwoLetterISOLanguageName) && !("he" == culture.TwoLetterISOLanguageName) && !("fa" == culture.TwoLetterISOLanguageName) && !("ur" == culture.TwoLetterISOLanguageName))
			{
				return "syr" == culture.TwoLetterISOLanguageName;
			}
			return true;
		}

		/// <summary>
		/// Light returns the 9/8 highlight and Raised or Dark the 6/8 dark shadow. Opposite picks
		/// the dark shadow for colors with brightness of at least 0.5 and the highlight for darker
		/// colors, and any other effect gives Transparent.
		/// </summary>
		internal static Color GetBorderColor(Base.BorderEffect effect, Color color)
		{
			GetBevelColors(color, out Color shadow, out Color darkShadow, out Color highlight, out Color brightHighlight);
			switch (effect)
			{
			case Base.BorderEffect.Light:
				return highlight;
			default:
				return Color.Transparent;
			case Base.BorderEffect.Raised:
			case Base.BorderEffect.Dark:
				return darkShadow;
			case Base.BorderEffect.Opposite:
				if (!(color.GetBrightness() >= 0.5))
				{
					return highlight;
				}
				return darkShadow;
			}
		}

		/// <summary>
		/// The new pen takes its width from pen, and its dash style is copied only when it is not
		/// solid, since a new Pen starts solid; the caller disposes the result.
		/// </summary>
		internal static Pen CreateBorderPen(Pen pen, Color color, Base.BorderEffect effect)
		{
			color = GetBorderColor(effect, color);
			Pen borderPen = new Pen(color, pen.Width);
			if (pen.DashStyle != DashStyle.Solid)
			{
				borderPen.DashStyle = pen.DashStyle;
			}
			return borderPen;
		}

		internal static void DrawImageMode(Base.IGraphicsEx graphics, ref Rectangle rect, Image image, Base.ImageMode mode, Color backColor, float opacity)
		{
			switch (mode)
			{
			case Base.ImageMode.Stretch:
				graphics.DrawImage(image, rect);
				break;
			case Base.ImageMode.Clipped:
				graphics.DrawImage(image, rect.Left, rect.Top);
				break;
			// Tiling steps by the image size from the top-left corner, so the last row and column
			// can extend past the rectangle's right and bottom edges.
			case Base.ImageMode.Tile:
			{
				Size size = image.Size;
				for (int y = rect.Top; y < rect.Bottom; y += size.Height)
				{
					for (int x = rect.Left; x < rect.Right; x += size.Width)
					{
						graphics.DrawImage(image, x, y);
					}
				}
				break;
			}
			case Base.ImageMode.Center:
			{
				Size size = image.Size;
				// Centering is offset by rect.X and rect.Y, so the image is placed inside the
				// rectangle.
				graphics.DrawImage(image, rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2);
				break;
			}
			case Base.ImageMode.Watermark:
			{
				ImageAttributes imageAttributes = new ImageAttributes();
				ColorMatrix colorMatrix = new ColorMatrix();
				// An opacity of 0 selects an automatic alpha: 0.1 on backgrounds with brightness
				// of at least 0.5 and 0.075 on darker ones. Matrix33 scales the image's alpha.
				if (opacity == 0f)
				{
					colorMatrix.Matrix33 = ((backColor.GetBrightness() >= 0.5) ? 0.1f : 0.075f);
				}
				else
				{
					colorMatrix.Matrix33 = opacity;
				}
				imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				int width = image.Width;
				int height = image.Height;
				int areaWidth = rect.Width;
				int areaHeight = rect.Height;
				Rectangle destRect = new Rectangle(0, 0, 0, 0);
				// The test compares aspect ratios without division. When the area is
				// proportionally narrower than the image, the image spans 80% of the width with a
				// 10% inset; otherwise it spans 80% of the height. Example: area 200x100 and image
				// 100x100 give 20000 > 10000, so the else branch sets Y+10, height 80, width 80
				// and X+60.
				if (areaWidth * height <= areaHeight * width)
				{
					destRect.X = rect.X + areaWidth / 10;
					destRect.Width = areaWidth - areaWidth / 5;
					destRect.Height = destRect.Width * height / width;
					destRect.Y = rect.Y + (areaHeight - destRect.Height) / 2;
				}
				else
				{
					destRect.Y = rect.Y + areaHeight / 10;
					destRect.Height = areaHeight - areaHeight / 5;
					destRect.Width = destRect.Height * width / height;
					destRect.X = rect.X + (areaWidth - destRect.Width) / 2;
				}
				// This overload with ImageAttributes is reached through the underlying Graphics
				// object.
				graphics.Graphics.DrawImage(image, destRect, 0, 0, width, height, GraphicsUnit.Pixel, imageAttributes);
				break;
			}
			}
		}

		/// <summary>
		/// Converts between DateTime and OLE Automation date numbers, whose integer part counts
		/// days.
		/// </summary>
		internal static DateTime DateFromOle(double value)
		{
			return DateTime.FromOADate(value);
		}

		internal static double DateToOle(ref DateTime date)
		{
			return date.ToOADate();
		}

		internal static object GetChartResource(string name, bool required)
		{
			return LookupResource(Chart.ResourceSetCache, name, required);
		}

		internal static object LookupResource(ResourceSet resources, string name, bool required)
		{
			// GetObject with true ignores case, so the resource name is matched
			// case-insensitively; a missing name yields null.
			object resource = resources.GetObject(name, true);
			if (resource == null)
			{
				return null;
			}
			return resource;
		}

		/// <summary>
		/// Integer conversion to HLS on a 0 to 240 scale; each division adds half the divisor first
		/// so it rounds. Pure red (255,0,0) gives luminance 61455/510 = 120, saturation 61327/255 =
		/// 240, and green and blue deltas of 40 each, so hue = 40 - 40 = 0.
		/// </summary>
		internal static void RgbToHls(Color color, out int hue, out int luminance, out int saturation)
		{
			byte red = color.R;
			byte green = color.G;
			byte blue = color.B;
			byte max = Math.Max(Math.Max(red, green), blue);
			byte min = Math.Min(Math.Min(red, green), blue);
			luminance = ((max + min) * 240 + 255) / 510;
			// Grays have no hue, so they get saturation 0 and hue 160.
			if (max == min)
			{
				saturation = 0;
				hue = 160;
				return;
			}
			if (luminance <= 120)
			{
				saturation = ((max - min) * 240 + (max + min) / 2) / (max + min);
			}
			else
			{
				saturation = ((max - min) * 240 + (510 - max - min) / 2) / (510 - max - min);
			}
			// Each delta scales the channel's distance from max into 0 to 40, one sixth of the 240
			// hue circle.
			int redDelta = ((max - red) * 40 + (max - min) / 2) / (max - min);
			int greenDelta = ((max - green) * 40 + (max - min) / 2) / (max - min);
			int blueDelta = ((max - blue) * 40 + (max - min) / 2) / (max - min);
			// Hue starts at 0 when red is the largest channel, 80 when green is, and 160 when blue
			// is.
			if (red == max)
			{
				hue = blueDelta - greenDelta;
			}
			else if (green == max)
			{
				hue = 80 + redDelta - blueDelta;
			}
			else
			{
				hue = 160 + greenDelta - redDelta;
			}
			// A single wrap brings the hue back into 0 to 240.
			if (hue < 0)
			{
				hue += 240;
			}
			if (hue > 240)
			{
				hue -= 240;
			}
		}

		/// <summary>
		/// The channel ramps from low to high over hue 0 to 40, holds high until 120, falls back to
		/// low by 160 and stays low after that; the hue is wrapped only once.
		/// </summary>
		private static int HueToRgb(int low, int high, int hue)
		{
			if (hue < 0)
			{
				hue += 240;
			}
			if (hue > 240)
			{
				hue -= 240;
			}
			if (hue < 40)
			{
				return low + ((high - low) * hue + 20) / 40;
			}
			if (hue < 120)
			{
				return high;
			}
			if (hue < 160)
			{
				return low + ((high - low) * (160 - hue) + 20) / 40;
			}
			return low;
		}

		/// <summary>
		/// The reverse of RgbToHls: the channels sample HueToRgb at hue+80, hue and hue-80, then
		/// rescale from 240 to 255. For (0,120,240), high is 240 and low is 0, which gives red 255,
		/// green 0 and blue 0 (hue -80 wraps to 160, which returns low).
		/// </summary>
		internal static Color HlsToColor(int alpha, int hue, int luminance, int saturation)
		{
			int red;
			int green;
			int blue;
			if (saturation == 0)
			{
				// Grays scale luminance straight to 0 to 255, truncating: 120 becomes 127.
				int gray = luminance * 255 / 240;
				green = gray;
				red = gray;
				blue = gray;
			}
			else
			{
				int high;
				if (luminance <= 120)
				{
					high = (luminance * (240 + saturation) + 120) / 240;
				}
				else
				{
					high = luminance + saturation - (luminance * saturation + 120) / 240;
				}
				int low = 2 * luminance - high;
				red = (HueToRgb(low, high, hue + 80) * 255 + 120) / 240;
				green = (HueToRgb(low, high, hue) * 255 + 120) / 240;
				blue = (HueToRgb(low, high, hue - 80) * 255 + 120) / 240;
			}
			return Color.FromArgb(alpha, red, green, blue);
		}

		internal static void GetShadowColors(Color color, out Color shadow, out Color darkShadow)
		{
			// One is added before scaling, so 255 becomes 224 for the shadow and 192 for the dark
			// shadow, and 0 stays 0; the alpha is kept.
			int red = color.R + 1;
			int green = color.G + 1;
			int blue = color.B + 1;
			shadow = Color.FromArgb(color.A, red * 7 / 8, green * 7 / 8, blue * 7 / 8);
			darkShadow = Color.FromArgb(color.A, red * 6 / 8, green * 6 / 8, blue * 6 / 8);
		}

		internal static void GetHighlightColors(Color color, out Color highlight, out Color brightHighlight)
		{
			int r = color.R;
			int g = color.G;
			int b = color.B;
			// Channels brighten by 9/8 and 10/8 and are capped at 255; 200 becomes 225 and 250,
			// while black stays black.
			highlight = Color.FromArgb(color.A, Math.Min(255, 9 * r / 8), Math.Min(255, 9 * g / 8), Math.Min(255, 9 * b / 8));
			brightHighlight = Color.FromArgb(color.A, Math.Min(255, 10 * r / 8), Math.Min(255, 10 * g / 8), Math.Min(255, 10 * b / 8));
		}

		internal static void GetBevelColors(Color color, out Color shadow, out Color darkShadow, out Color highlight, out Color brightHighlight)
		{
			GetShadowColors(color, out shadow, out darkShadow);
			GetHighlightColors(color, out highlight, out brightHighlight);
		}

		public static void CopyToClipboard(Control control, int format, IntPtr data)
		{
			// The clipboard is touched only when it can be opened for the control's window; after
			// a successful SetClipboardData, Win32 makes the system owner of data.
			if (OpenClipboard(control.Handle) != 0)
			{
				EmptyClipboard();
				SetClipboardData(format, data);
				CloseClipboard();
			}
		}

		internal static Base.IGraphicsEx CreateGraphicsFor(object target)
		{
			// A Control uses its own window; any other target gets graphics for the desktop
			// window, handle zero.
			Graphics graphics = target is Control control ? control.CreateGraphics() : Graphics.FromHwnd(IntPtr.Zero);
			return new Base.GraphicsWrapper(graphics);
		}

		/// <summary>
		/// Left and top move the origin without resizing, while right and bottom change width and
		/// height. Other flags leave the rectangle unchanged, so TopMargin with delta 5 turns Y 10
		/// into 15.
		/// </summary>
		internal static void AdjustMargin(ref Rectangle rect, Base.SetPropFlag margin, int delta)
		{
			switch (margin)
			{
			case Base.SetPropFlag.LeftMargin:
				rect.X += delta;
				break;
			case Base.SetPropFlag.TopMargin:
				rect.Y += delta;
				break;
			case Base.SetPropFlag.RightMargin:
				rect.Width += delta;
				break;
			case Base.SetPropFlag.BottomMargin:
				rect.Height += delta;
				break;
			}
		}

		/// <summary>
		/// Both rectangles are converted to edge form, with right = left + width, before SplitRect
		/// is called.
		/// </summary>
		internal static Rectangle[] SplitRectangle(ref Rectangle inner, ref Rectangle outer, int flags)
		{
			Base.RECT r = default(Base.RECT);
			r.left = inner.X;
			r.top = inner.Y;
			r.right = r.left + inner.Width;
			r.bottom = r.top + inner.Height;
			Base.RECT outerR = default(Base.RECT);
			outerR.left = outer.X;
			outerR.top = outer.Y;
			outerR.right = outerR.left + outer.Width;
			outerR.bottom = outerR.top + outer.Height;
			return SplitRect(ref r, ref outerR, flags);
		}

		/// <summary>
		/// The result lies in 0 to 360 inclusive: 360 stays 360, 720 becomes 360, and -30 becomes
		/// 330.
		/// </summary>
		internal static void NormalizeAngle(ref double angle)
		{
			while (angle > 360.0)
			{
				angle -= 360.0;
			}
			while (angle < 0.0)
			{
				angle += 360.0;
			}
		}

		/// <summary>
		/// Returns the direction from the center to the point at angle on an ellipse with the given
		/// radii. Math.Atan covers only -90 to 90, so 180 is added on the left half, and x of 0
		/// gives ±90. For angle 45, rx 200 and ry 100, the point is (141.4, 70.7), so the result is
		/// atan(0.5) = 26.57.
		/// </summary>
		internal static double GetAngle(double angle, int radiusX, int radiusY)
		{
			double result;
			PolarToCartesian(angle, radiusX, radiusY, 0, 0, out double x, out double y);
			if (x != 0.0)
			{
				result = ToDegrees(Math.Atan(y / x));
				if (x < 0.0)
				{
					result += 180.0;
				}
			}
			else
			{
				// Negative results become 0 to 360 only when the input angle was positive.
				result = ((!(y < 0.0)) ? 90 : (-90));
			}
			if (result < 0.0 && angle > 0.0)
			{
				result += 360.0;
			}
			return result;
		}

		internal static void PolarToCartesian(double angle, int radiusX, int radiusY, int centerX, int centerY, out double x, out double y)
		{
			double radians = ToRadians(angle);
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			if (sin == 0.0 && cos == 0.0)
			{
				sin = 0.0;
				cos = 1.0;
			}
			// The angle is in degrees; since screen y grows downward, positive angles turn
			// clockwise.
			y = (double)centerY + (double)radiusY * sin;
			x = (double)centerX + (double)radiusX * cos;
		}

		internal static void PolarToPoint(double angle, int radiusX, int radiusY, int centerX, int centerY, out int x, out int y)
		{
			PolarToCartesian(angle, radiusX, radiusY, centerX, centerY, out double exactX, out double exactY);
			// Floor(v + 0.5) rounds halves upward: 2.5 becomes 3 and -2.5 becomes -2.
			y = (int)Math.Floor(exactY + 0.5);
			x = (int)Math.Floor(exactX + 0.5);
		}

		/// <summary>
		/// Returns the distance from the point to the ellipse edge along the ray from the center:
		/// positive inside, negative outside. A point on either axis returns the larger radius
		/// whatever its distance. For rx 100, ry 50 and offset (30,40), the edge is at
		/// sqrt(25000000/7300) ≈ 58.52, so the gap is ≈ 8.52.
		/// </summary>
		private static double EllipseGap(int x, int y, int centerX, int centerY, int radiusX, int radiusY)
		{
			double angle = 0.0;
			x -= centerX;
			y -= centerY;
			if (x == 0 || y == 0)
			{
				return Math.Max(radiusX, radiusY);
			}
			double slope = (double)y / (double)x;
			angle = Math.Atan(slope);
			double sin = Math.Sin(angle);
			double cos = Math.Cos(angle);
			double radiusXSquared = (double)radiusX * (double)radiusX;
			double radiusYSquared = (double)radiusY * (double)radiusY;
			double edge = Math.Sqrt(radiusXSquared * radiusYSquared / (radiusXSquared * sin * sin + radiusYSquared * cos * cos));
			double distance = Math.Sqrt((double)(x * x + y * y));
			return edge - distance;
		}

		/// <summary>
		/// If any corner (top-right, bottom-right, bottom-left, top-left) lies outside the ellipse,
		/// it returns false with rect unchanged. Otherwise it moves rect half the smallest corner
		/// gap along angle, which is used as radians here, truncating to whole pixels.
		/// </summary>
		internal static bool MoveToEllipseEdge(ref Rectangle rect, ref Rectangle ellipse, double angle)
		{
			int radiusX = ellipse.Width / 2;
			int radiusY = ellipse.Height / 2;
			int centerX = (ellipse.X + ellipse.Right) / 2;
			int centerY = (ellipse.Y + ellipse.Bottom) / 2;
			double gap = EllipseGap(rect.Right, rect.Y, centerX, centerY, radiusX, radiusY);
			if (gap < 0.0)
			{
				return false;
			}
			double minGap = gap;
			gap = EllipseGap(rect.Right, rect.Bottom, centerX, centerY, radiusX, radiusY);
			if (gap < 0.0)
			{
				return false;
			}
			if (gap < minGap)
			{
				minGap = gap;
			}
			gap = EllipseGap(rect.X, rect.Bottom, centerX, centerY, radiusX, radiusY);
			if (gap < 0.0)
			{
				return false;
			}
			if (gap < minGap)
			{
				minGap = gap;
			}
			gap = EllipseGap(rect.X, rect.Y, centerX, centerY, radiusX, radiusY);
			if (gap < 0.0)
			{
				return false;
			}
			if (gap < minGap)
			{
				minGap = gap;
			}
			rect.X += (int)(minGap * Math.Cos(angle) / 2.0);
			rect.Y += (int)(minGap * Math.Sin(angle) / 2.0);
			return true;
		}

		internal static void NormalizeRectangle(ref Rectangle rect, bool option, out int centerX, out int centerY, out int radiusX, out int radiusY, bool square)
		{
			// When squaring, the longer side shrinks to the shorter and is centered, so a 103x50
			// rectangle becomes 50x50 with X moved by 26.
			if (square)
			{
				if (rect.Width < rect.Height)
				{
					int offset = (rect.Height - rect.Width) / 2;
					rect.Height = rect.Width;
					rect.Y += offset;
				}
				else
				{
					int offset = (rect.Width - rect.Height) / 2;
					rect.Width = rect.Height;
					rect.X += offset;
				}
			}
			// Sizes are trimmed down to multiples of 4 at the right and bottom so the radii come
			// out even; 50 becomes 48 and radius 24.
			rect.Width -= rect.Width % 4;
			rect.Height -= rect.Height % 4;
			radiusX = rect.Width / 2;
			radiusY = rect.Height / 2;
			centerX = (rect.Right + rect.Left) / 2;
			centerY = (rect.Top + rect.Bottom) / 2;
		}

		internal static void SwapSize(ref Size size)
		{
			int width = size.Width;
			size.Width = size.Height;
			size.Height = width;
		}

		/// <summary>
		/// Replaces size with the bounding box of the size rotated by angle degrees, truncated.
		/// 100x20 at 45 degrees gives 70.71 + 14.14, so 84x84; at 90 degrees it gives 20x100.
		/// </summary>
		internal static void RotateSize(ref Size size, int angle)
		{
			double radians = ToRadians(angle);
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			int height = (int)(Math.Abs((double)size.Width * sin) + Math.Abs((double)size.Height * cos));
			int width = (int)(Math.Abs((double)size.Width * cos) + Math.Abs((double)size.Height * sin));
			size.Width = width;
			size.Height = height;
		}

		/// <summary>
		/// Swaps width and height around the same center using integer halves: (0,0,100,20) becomes
		/// (40,-40,20,100).
		/// </summary>
		internal static void RotateRectangle(ref Rectangle rect)
		{
			rect.X += rect.Width / 2 - rect.Height / 2;
			rect.Y += rect.Height / 2 - rect.Width / 2;
			int width = rect.Width;
			rect.Width = rect.Height;
			rect.Height = width;
		}

		/// <summary>
		/// Places a box of the given size inside rect; each flip swaps Near and Far on its axis.
		/// Far uses Right - width + 1, so in rect (0,0,100,50) a 20-wide box gets X 81, while
		/// Center uses integer halves and gives X 40.
		/// </summary>
		internal static Rectangle AlignRectangle(ref Rectangle rect, ref Size size, StringAlignment horizontal, StringAlignment vertical, bool flipVertical, bool flipHorizontal)
		{
			Rectangle result = default(Rectangle);
			result.Width = size.Width;
			result.Height = size.Height;
			switch (horizontal)
			{
			case StringAlignment.Near:
				if (flipHorizontal)
				{
					result.X = rect.Right - size.Width + 1;
				}
				else
				{
					result.X = rect.X;
				}
				break;
			case StringAlignment.Far:
				if (flipHorizontal)
				{
					result.X = rect.X;
				}
				else
				{
					result.X = rect.Right - size.Width + 1;
				}
				break;
			case StringAlignment.Center:
				result.X = (rect.Left + rect.Right) / 2 - size.Width / 2;
				break;
			}
			switch (vertical)
			{
			case StringAlignment.Near:
				if (flipVertical)
				{
					result.Y = rect.Bottom - size.Height + 1;
				}
				else
				{
					result.Y = rect.Y;
				}
				break;
			case StringAlignment.Far:
				if (flipVertical)
				{
					result.Y = rect.Y;
				}
				else
				{
					result.Y = rect.Bottom - size.Height + 1;
				}
				break;
			case StringAlignment.Center:
				result.Y = (rect.Top + rect.Bottom) / 2 - size.Height / 2;
				break;
			}
			return result;
		}

		internal static Font ChooseFont(Font font)
		{
			// The dialog is modal; on cancel the original font comes back unchanged.
			FontDialog fontDialog = new FontDialog();
			fontDialog.Font = font;
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				font = fontDialog.Font;
			}
			return font;
		}

		/// <summary>
		/// Sides 0 to 3 follow the DockLeft to DockBottom constants; any other value leaves the
		/// bar's docking untouched.
		/// </summary>
		internal static void SetDockSide(Base.IBarImpl bar, int side)
		{
			switch (side)
			{
			case 0:
				bar.Docked = Docked.Left;
				break;
			case 1:
				bar.Docked = Docked.Top;
				break;
			case 2:
				bar.Docked = Docked.Right;
				break;
			case 3:
				bar.Docked = Docked.Bottom;
				break;
			}
		}

		/// <summary>
		/// Items are appended, without clearing, in Enum.GetValues order, and the drop-down shows
		/// at most 12 rows.
		/// </summary>
		internal static void FillComboWithEnum(ComboBox combo, Type enumType)
		{
			Array values = Enum.GetValues(enumType);
			int count = 0;
			foreach (object item in values)
			{
				combo.Items.Add(item);
				count++;
			}
			combo.MaxDropDownItems = Math.Min(count, 12);
		}

		/// <summary>
		/// The range is inclusive, so 1 to 5 adds five items and shows five rows.
		/// </summary>
		internal static void FillComboWithRange(ComboBox combo, int min, int max)
		{
			for (int i = min; i <= max; i++)
			{
				combo.Items.Add(i);
			}
			combo.MaxDropDownItems = max - min + 1;
		}

		/// <summary>
		/// Each index 0 to count-1 is formatted with the chart's culture into a key, and
		/// chart.GetString turns that key into the displayed text.
		/// </summary>
		internal static void FillComboWithFormat(ComboBox combo, Chart chart, string format, int count)
		{
			CultureInfo cultureInfo = chart.Culture;
			for (int i = 0; i < count; i++)
			{
				combo.Items.Add(chart.GetString(string.Format(cultureInfo, format, i)));
			}
			combo.MaxDropDownItems = count;
		}

		/// <summary>
		/// Saving writes the culture's name, or null when there is none, under "Culture". Loading
		/// rebuilds a CultureInfo from the read name, and a null name gives a null culture.
		/// </summary>
		internal static void SerializeCulture(Base.IPersistBase persist, bool saving, ref CultureInfo culture)
		{
			string cultureName = ((culture != null) ? culture.Name : null);
			persist.Serialize("Culture", ref cultureName, null);
			if (!saving)
			{
				culture = ((cultureName == null) ? null : new CultureInfo(cultureName));
			}
		}

		/// <summary>
		/// The 1e-13 tolerance absorbs rounding error near integers: Floor(2.9999999999999996)
		/// returns 3.
		/// </summary>
		internal static double FloorWithTolerance(double value)
		{
			return Math.Floor(value + 1E-13);
		}

		/// <summary>
		/// The same tolerance applies in the other direction: Ceiling(3.0000000000000004) returns
		/// 3.
		/// </summary>
		internal static double CeilingWithTolerance(double value)
		{
			return Math.Ceiling(value - 1E-13);
		}
	}
}
