/*
 * Derives opaque darker and lighter versions of a color, channel by channel. Shadow colors scale
 * each channel to three quarters and to one half. Highlight colors add a third and a seventh,
 * capped at 255. GetBevelColors returns both pairs, and its mid is the half-strength shadow.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
    internal struct ColorShading
    {
        internal static void GetShadowColors(Color backColor, out Color shadow, out Color darkShadow)
        {
            int     r, b, g;

            r = backColor.R + 1;
		    g = backColor.G + 1;
            b = backColor.B + 1;

            // Example: a channel of 255 becomes 192 and 128, and a channel of 0 stays 0.
            shadow = Color.FromArgb((r * 3) / 4, (g * 3) / 4, (b * 3) / 4);
            darkShadow =  Color.FromArgb(r/2, g/2, b/2);
        }
        internal static void GetHighlightColors(Color color, out Color mid, out Color highlight)
        {
            int     r = (int)color.R, b = (int)color.B, g = (int)color.G;

            mid = Color.FromArgb(System.Math.Min(255, (r + r / 3)), System.Math.Min(255, (g + g / 3)), System.Math.Min(255, (b + b / 3)));
            highlight = Color.FromArgb(System.Math.Min(255, (r + r / 7)), System.Math.Min(255, (g + g / 7)), System.Math.Min(255, (b + b / 7)));
        }

        public static void GetBevelColors(Color backColor, out Color shadow, out Color mid, out Color highlight,
                        out Color glyphHighlight)
        {
            ColorShading.GetShadowColors(backColor, out shadow, out mid);
            ColorShading.GetHighlightColors(backColor, out highlight, out glyphHighlight);
        }
    }
}
