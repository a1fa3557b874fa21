/*
 * Holds per-series SeriesAttributes for a chart, with the global SeriesSettings supplying defaults
 * for series that have no entry. The indexer grows the list on demand through EnsureCount, up to
 * the larger of the requested index and the chart's series count. Items added through Add or
 * AddRange get their series index and the chart's display info via AttachItem. After a load,
 * entries are renumbered by position.
 */
using System;
using System.ComponentModel;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  public sealed class SeriesAttributesCollection : DisplayBaseCollection, IPersistable, IListPersist, ICollectionEditable, IRequiresDisplayInfo
  {
    /// <summary>
    /// Set by the internal constructor or by SetDisplayInfo; while it is null, EnsureCount grows
    /// the list only to the requested index.
    /// </summary>
    internal SeriesSettings globalAttributes;

    public SeriesAttributesCollection() {} 

    internal SeriesAttributesCollection(SeriesSettings globalAttributes) 
    {
      this.globalAttributes = globalAttributes;
      displayInfo = globalAttributes.OwnerChart.DisplayInfoState;
    }
    
    protected override IRequiresDisplayInfo NewItem() 
    {
      return new SeriesAttributes();  
    }
    
    void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo dn) 
    {
      displayInfo = dn;  
      globalAttributes = ((ChartDisplayInfo)dn).Owner.Frame;
    }

    internal bool ApplyStyleAt(int b, ChartStyleBase d) 
    {
      if (b >= Count) return false;
      Gallery e = d.ChartGallery;
      SeriesAttributes f = (SeriesAttributes)List[b];
      // The style's fields are refilled from the entry only when CopyAttributes reports true and
      // the style's gallery differs from the one before the copy.
      bool g = f.CopyAttributes(d);
      if (g && (e != d.ChartGallery)) 
      {
        d.Fill = f.SeriesProperties;
        d.Axis = f.Galleries;
        d.GalleryOptions = f.GalleryProperties;
        d.Dimensions = f.SeriesIndex;
      }
      return g;
    }
    
    internal SeriesAttributes GetAttributesAt(int b) 
    {
      if (b >= Count) return null;
      return (SeriesAttributes)List[b];  
    }
    
    internal void EnsureCount(int b) 
    {
      int n;
      // With 5 series in the chart, EnsureCount(2) grows an empty list to 5 entries, and
      // EnsureCount(7) grows it to 8.
      if (globalAttributes != null) 
        n = Math.Max(globalAttributes.OwnerChart.SecondaryData.SeriesCount, (b+1));
      else 
        n = b + 1;
      for (int m = Count; m < n; m++)
        List.Add(new SeriesAttributes(globalAttributes, m));
    }
    
    internal SeriesAttributes GetOrDefault(int b) 
    {
      // Unlike the indexer, this never grows the list; missing entries read as the global
      // defaults.
      if (b >= Count) 
        return globalAttributes.Attributes;
      else 
        return (SeriesAttributes)List[b];  
    }
    
    public SeriesAttributes this[int n] 
    {
      get 
      {
        EnsureCount(n);
        return (SeriesAttributes)List[n];  
      }
    }
    
    internal bool AllHaveAttribute(AttributeCode b) 
    {
      int dht = 0;
      SeriesAttributes sa;
      foreach (object oj in List) 
      {
        sa = (SeriesAttributes)oj;
        // Counts entries whose SetAttribute(b, null) returns true. The attribute's multi-flag is
        // then cleared on the global settings, and the result is true only when every entry
        // reported true, so an empty list yields true.
        if (sa.SetAttribute(b, null)) dht++;
      }
      SeriesSettings t;
      (t = globalAttributes).MultiFlags = (MultiFlag)((int)t.MultiFlags & ~(int)SeriesSettings.GetMultiFlag(b));
      return dht == List.Count;
    }
    
    void IPersistable.Serialize(bool b, IPersistBase d) 
    {
      if (!b) 
      {
        int n = 0;
        foreach (SeriesAttributes sa in List) 
          sa.currentSeries = n++;
      }
    }
        
    int IListPersist.GetIndexes(out string[] d) 
    {
      d = new string[] { "index" };
      return 1;
    }

    void IListPersist.AddNewItem(int[] i, object data) 
    {
      throw new Exception("Can't create a series object thru IListPersist");
    }

    object IListPersist.AddNewItem(int[] i) 
    {
      // Returns the entry at the first index, growing the list through the indexer if needed.
      return this[i[0]];
    }

    void IListPersist.EnumaratedItemToIndex(object data, 
      out int[] indexArray, out object indexObject) 
    {
      indexArray = null;
      indexObject = data;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void AddRange(SeriesAttributes[] seriesArray)
    {
      // Existing entries are overwritten from index 0 and the rest of the array is appended;
      // entries past the array's length stay in place.
      int m = List.Count;
      int i = 0;
      Chart cht = globalAttributes.OwnerChart;
      foreach (SeriesAttributes sa in seriesArray) 
      {
        AttachItem(sa, i);
        if (i < m) 
          List[i] = sa;
        else 
          List.Add(sa);
        i++;
      }
    }
    
    void AttachItem(SeriesAttributes dri, int i) 
    {
      // Index -1 means append, so the series index becomes the current Count before the item is
      // added.
      dri.currentSeries = (i != -1 ? i : Count);
      if (globalAttributes != null) 
        RenderUtils.SetDisplayInfoRecursive(dri, globalAttributes.OwnerChart.DisplayInfoState);
    }
      
    public void Add(SeriesAttributes series) 
    {
      AttachItem(series, -1);
      List.Add(series);
    }
      
    void ICollectionEditable.EndEdit() 
    {
      Chart cht = globalAttributes.OwnerChart;
      // NSeries is synced to the collection size only in design mode.
      if (cht.IsDesignMode) cht.NSeries = Count;
    }
    
    public void CopyTo(SeriesAttributes[] items, int index)
    {
      List.CopyTo(items, index);
    }
  }
}
