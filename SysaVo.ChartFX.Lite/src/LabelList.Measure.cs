using System;
using System.Drawing;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  public sealed partial class LabelList
  {
    /// <summary>
    /// An empty list whose sizes are measured on first use.
    /// </summary>
    public LabelList()
    {
      NeedsRemeasure = true;
    }

    /// <summary>
    /// Scans every label for the widest and tallest one and counts the non-empty labels. Without
    /// a graphics a screen graphics is used and released.
    /// </summary>
    private void MeasureLabels(IGraphicsEx gx, Font font)
    {
      bool ownsGraphics = gx == null;
      if (ownsGraphics)
        gx = new GraphicsWrapper(Graphics.FromHwnd(IntPtr.Zero));
      MaxTextSize = Size.Empty;
      WidestIndex = TallestIndex = 0;
      nonEmptyCount = 0;
      for (int i = 0; i < InnerList.Count; i++)
      {
        string label = (string)InnerList[i];
        if (label == null || label.Length == 0)
          continue;
        nonEmptyCount++;
        Size size = gx.MeasureString(label, font).ToSize();
        if (size.Width > MaxTextSize.Width)
        {
          MaxTextSize.Width = size.Width;
          WidestIndex = i;
        }
        if (size.Height > MaxTextSize.Height)
        {
          MaxTextSize.Height = size.Height;
          TallestIndex = i;
        }
      }
      if (ownsGraphics)
        gx.Dispose();
    }
  }
}
