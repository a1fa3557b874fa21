/*
 * Holds label strings, counts the non-empty ones and caches the size of the widest and tallest
 * label so layout need not remeasure every label. The indexer setter maps the index, optionally
 * through the owner's secondary data, and passes it to UpdateItem. UpdateItem adjusts the count
 * and either raises the cached maxima or marks them stale; the setter then asks the owner chart to
 * redo the affected layout. GetTextExtent answers from that cache, measures just the two recorded
 * extreme labels for another font, or calls MeasureLabels when a full remeasure is pending.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  public sealed partial class LabelList : CollectionBase, IPersistable, IRequiresDisplayInfo, ILabelList
  {
    /// <summary>
    /// When true, MaxTextSize, WidestIndex and TallestIndex are stale: UpdateItem stops tracking
    /// sizes and GetTextExtent remeasures every label.
    /// </summary>
    internal bool NeedsRemeasure;
    internal int WidestIndex, TallestIndex;
    internal Size MaxTextSize;
    internal int nonEmptyCount;
    internal Font MeasureFont;	
    /// <summary>
    /// Created lazily by GetDefault with no display info and shared afterwards.
    /// </summary>
    internal static LabelList DefaultInstance = null;
    internal bool UseDataIndices;
    internal ChartDisplayInfo ScaleInfo; 
    
    internal static LabelList GetDefault() 
    {
      if (DefaultInstance == null)
        DefaultInstance = new LabelList(null);
      return DefaultInstance;
    }
    
    internal LabelList(ChartDisplayInfo scaleInfo) : this() 
    {
      ScaleInfo = scaleInfo;
    }
    
    internal LabelList(ChartDisplayInfo scaleInfo, bool bValues) : this(scaleInfo) 
    {
      UseDataIndices = bValues;
    }

    void IPersistable.Serialize(bool bSaving, IPersistBase pb) 
    {
      if (!bSaving) 
      {
        // After a load, the cached sizes are discarded and the non-empty count is rebuilt from the
        // stored strings.
        NeedsRemeasure = true;
        nonEmptyCount = 0;
        foreach (string sLabel in this) 
          if (sLabel != null && sLabel.Length != 0)
            nonEmptyCount++;
      }
    }
    
    void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo dn) 
    {
      ScaleInfo = (ChartDisplayInfo)dn;
    }
         
    internal int NonEmptyCount 
    {
      get 
      {
        return nonEmptyCount;
      }
    }

    internal bool UpdateItem(int n, string label, Graphics g) 
    {
      ArrayList list = InnerList;
      bool bChanging = false;
      int ordCur = list.Count;
      // An index past the end reads as an empty current label, so writing there counts as a change
      // from empty.
      string labelCur = (n < ordCur ? (string)list[n] : string.Empty);
      int lenCur = (labelCur == null ? 0 : labelCur.Length);
      bool isLabelCurEmpty = (lenCur == 0);
      bool isLabelParameterEmpty = (label == null || label.Length == 0);
      // The count moves only when emptiness flips: replacing "a" with "b" leaves it alone,
      // replacing "a" with null lowers it by one.
      if (isLabelCurEmpty && !isLabelParameterEmpty) 
      {
        bChanging = true;
        nonEmptyCount++;
      }
      else if (!isLabelCurEmpty && isLabelParameterEmpty) 
      {
        bChanging = true;
        nonEmptyCount--;
      }

      if (n < ordCur) list[n] = label;
      else 
      {
        // Gaps are padded with empty strings: setting index 5 on a 3-item list adds two empty
        // entries, then the label at 5.
        for (int i = ordCur; i < n; i++) 
          list.Add(String.Empty);
        list.Add(label);
      }
      if (!NeedsRemeasure && g != null && label != null)
      {
        Size sizeCur = g.MeasureString(labelCur, MeasureFont).ToSize();
        Size sizeNew = g.MeasureString(label, MeasureFont).ToSize();
        // A wider new label, or a replaced label that was not the widest, can only raise the
        // maxima. Otherwise the widest label may have shrunk (maximum 80, old 80, new 50), so the
        // cache is marked stale.
        if (sizeNew.Width > sizeCur.Width || sizeCur.Width != MaxTextSize.Width) {
          if (sizeNew.Width > MaxTextSize.Width) 
          {
            MaxTextSize.Width = sizeNew.Width;
            WidestIndex = n;
            bChanging = true;
          }
          if (sizeNew.Height > MaxTextSize.Height)
          {
            MaxTextSize.Height = sizeNew.Height;
            TallestIndex = n;
            bChanging = true;
          }
        } 
        else 
        {
          NeedsRemeasure = true;
          bChanging = true;
        }
      }
      else bChanging = true;
      return bChanging;
    }
    
    public string this[int i] 
    {
      get 
      {
        if (UseDataIndices) 
        {
          ChartDataStore data = ScaleInfo.Owner.SecondaryData;
          i = data.GetDataIndex(0, i);
        }
        if (i >= Count) return string.Empty;
        return (string)List[i];
      }
      set 
      {
        bool firstTime = (InnerList.Count == 0);
        if (i < 0) 
        {
          // Negative indices are one-based from the other end of the encoding: -1 becomes 0 and -2
          // becomes 1.
          i = -(i+1);
          if (UseDataIndices) 
          {
            ChartDataStore data = ScaleInfo.Owner.SecondaryData;
            i = data.GetDataIndex(0, i);
          }
        }
        else if (UseDataIndices) 
        {
          ChartDataStore data = ScaleInfo.Owner.SecondaryData;
          i = data.GetDataIndexFromOffset(0, data.GetPointFromIndex(i));
        }
        bool bLabelSizeDiff;
        // When the owner supports FastLegends, sizes are not tracked per item, and a screen
        // Graphics is created only when the cache is current.
        bool bGetFromCaches = !ScaleInfo.Owner.IsStyleSupported(ChartStyleEx.FastLegends);
        if (bGetFromCaches && !NeedsRemeasure) 
        {
          Graphics g = Graphics.FromHwnd(IntPtr.Zero);
          bLabelSizeDiff = UpdateItem(i, value, g);
          g.Dispose();
        }
        else bLabelSizeDiff = UpdateItem(i, value, null);
        if (!ScaleInfo.Owner.HasChartTypeFlag(ChartTypeEx.NoLegInvalidate)) 
        {
          SetPropFlag spf = SetPropFlag.InvalidateAll;
          // A size change also invalidates all four margins and the size; the very first label
          // written additionally flags ToolOther.
          if (bLabelSizeDiff) 
          {
            spf |= SetPropFlag.LeftMargin | SetPropFlag.TopMargin | 
              SetPropFlag.RightMargin | SetPropFlag.BottomMargin | 
              SetPropFlag.SizeChanged;
            if (firstTime) 
              spf |= SetPropFlag.ToolOther;
          }
          ScaleInfo.Owner.ApplyPropertyChange(spf);
        }
      }
    }
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public Size GetTextExtent(IGraphicsEx gx, Font font, bool setFont, out bool fresh) 
    {
      if (!NeedsRemeasure) 
      {
        // For a font other than the cached one, or a nonzero HitRadius, only the recorded widest
        // and tallest labels are measured with that font; the cache itself is left unchanged.
        if (font != MeasureFont || ScaleInfo.HitRadius != 0) 
        {
          if (gx != null) 
          {
            string s = this[WidestIndex];
            int width = (int)gx.MeasureString(s, font).Width;
            s = this[TallestIndex];
            int height = (int)gx.MeasureString(s, font).Height;
            fresh = true;
            return new Size(width, height);
          }
        }
      }
      fresh = false;
      if (NeedsRemeasure)
      {
        MeasureLabels(gx, font);
        fresh = true;
        // Only with setFont is the cache marked current and tied to this font; otherwise the next
        // call measures everything again.
        if (setFont)
        {
          NeedsRemeasure = false;
          MeasureFont = font;
        }
      }
      return MaxTextSize;
    }

    public void CopyTo(string[] items, int index)
    {
      List.CopyTo(items, index);
    }

    public void Add(string item)
    {
      List.Add(item);
    }

    public void Insert(int index, string item)
    {
      List.Insert(index, item);
    }

    public int IndexOf(string item)
    {
      return List.IndexOf(item);
    }

    public bool Contains(string item)
    {
      return List.Contains(item);
    }

    public void Remove(string item)
    {
      List.Remove(item);
    }
  }
}
