/*
 * Holds the chart's axes in a fixed array of slots and runs each layout and scaling step over the
 * slots in index order, skipping empty ones. Scale work (ResetAutoScales, UpdateScales) touches
 * only axes with nonzero ExtraFlags, and only Y axes unless bNewOnly is set. The ChartDisplayInfo
 * given to the constructor is shared with every axis and collects the flags that UpdateScales and
 * UpdateScaleFlags produce.
 */
namespace SysaVo.ChartFX.Lite {
  using System;
  using System.Collections;
  using System.Drawing;
  using System.Runtime;
  using System.Resources;
  using SysaVo.ChartFX;
  using SysaVo.ChartFX.Lite.Base;


  /// <summary>
  /// Specifies a collection of axes.
  /// </summary>
  public class AxisCollection : MarshalByRefObject, System.Collections.ICollection, 
    SysaVo.ChartFX.Lite.Base.IPersistable, System.IDisposable {
    /// <summary>
    /// Slot array; the constructor makes four slots, but Serialize can replace the array with one
    /// of any length, and every loop here uses axes.Length.
    /// </summary>
    internal Axis[] axes;
    /// <summary>
    /// Display info shared with the axes; UpdateScales writes PendingFlags and UpdateScaleFlags
    /// writes ScaleMode into it.
    /// </summary>
    internal ChartDisplayInfo scaleInfo;

    /// <summary>
    /// Slots 0 and 2 hold the Y and X axes, and slots 1 and 3 start empty. AxisIndex must match the
    /// slot. The Y axis is marked in use (ExtraFlags), so auto scaling resets and rounds it.
    /// </summary>
    internal AxisCollection(ChartDisplayInfo scaleInfo, Axis axisX, Axis axisY) {
      this.scaleInfo = scaleInfo;
      axes = new Axis[4];
      axes[0] = axisY;
      axisY.AxisIndex = 0;
      axisY.UseSecondaryScale = true;
      axisY.ExtraFlags = 1;
      // Links the Y axis to the same display info the collection holds.
      RenderUtils.SetDisplayInfoRecursive(axisY, this.scaleInfo);
      axes[2] = axisX;
      axisX.AxisIndex = 2;
      axisX.UseSecondaryScale = true;
      RenderUtils.SetDisplayInfoRecursive(axisX, this.scaleInfo);
      axes[1] = null;
      axes[3] = null;
    }

    /// <summary>
    /// Disposes each non-null axis, then drops the array, so any later member that reads axes
    /// throws a NullReferenceException.
    /// </summary>
    void IDisposable.Dispose() {
      foreach (IDisposable a in axes) {
        if (a != null)
          a.Dispose();
      }
      axes = null;
      return;
    }

    void SysaVo.ChartFX.Lite.Base.IPersistable.Serialize(bool fWrite, 
        SysaVo.ChartFX.Lite.Base.IPersistBase persist) {
      // ArrayReuse is added only when bit value 4 of the persister's FileMask is clear.
      ObjFlags flags = ObjFlags.Array;
      if ((persist.FileMask & 4) == 0)
        flags |= ObjFlags.ArrayReuse;
      axes = (Axis[])persist.Serialize("Axis", axes, "Axis", flags);

      // After a read, each AxisIndex is reset to its slot position; null slots still advance the
      // index, so [Y, null, X] gives 0 and 2.
      if (!fWrite) {
        int iIndex = 0;
        foreach (Axis axis in axes) {
          if (axis != null)
            axis.AxisIndex = iIndex;
          iIndex++;
        }
      }
      return;
    }

    /// <summary>
    /// Resets only scale-managed axes (ExtraFlags nonzero): Y axes always, others only when
    /// bNewOnly is true, and in both cases only if the AutoScale style bit is set.
    /// </summary>
    internal void ResetAutoScales(bool bNewOnly) {
      Axis axis;
      for (int i = 0; i < axes.Length; i++) {
        axis = axes[i];
        if (axis != null && axis.ExtraFlags != 0) {
          if (axis.IsYAxis || bNewOnly) {
            if ((axis.StyleFlags & AxisStyle.AutoScale) != 0)
              axis.ResetScale();
          }
        }
      }
      return;
    }

    /// <summary>
    /// Counts slots, not axes: right after construction this is 4 although only two axes exist.
    /// </summary>
    int ICollection.Count { get { return axes.Length; } }

    void ICollection.CopyTo(System.Array array, int index) {
      axes.CopyTo(array, index);
    }

    /// <summary>
    /// Copies the Axis collection to the array.
    /// </summary>
    /// <param name="items">Destination array.</param>
    /// <param name="index">Destination index.</param>
    /// <remarks>
    /// This method is here to help fix a FxCop warning.
    /// </remarks>
    public void CopyTo(Axis[] items, int index) {
      axes.CopyTo(items, index);
    }

    object ICollection.SyncRoot { get { return axes.SyncRoot; } }

    bool ICollection.IsSynchronized { get { return axes.IsSynchronized; } }


    #region INTERNAL_METHODS

    internal SeriesFlags MeasureAxes(GalleryRenderer renderer, IGraphicsEx g, 
        Rectangle[] boxes, SeriesFlags movedFlags) {
      // Shared by reference across all axes in slot order, so later axes see flags set by earlier
      // ones; its final value is not returned.
      SetPropFlag setAxesFlags = 0;
      SeriesFlags marks = 0;
      for (int i = 0; i < axes.Length; i++) {
        if (axes[i] != null) {
          marks |= axes[i].GetMeasures(renderer, g, boxes, ref setAxesFlags, movedFlags);
        }
      }
      return marks;
    } // MeasureAxes

    /// <summary>
    /// Picks the same axes as ResetAutoScales but does not check AutoScale; their SetPropFlags are
    /// pushed to PendingFlags only when fSetVal is true and at least one bit was collected.
    /// </summary>
    internal void UpdateScales(bool fSetVal, bool bNewOnly) {
      Axis axis;
      SetPropFlag setAxesFlags = 0;
      for (int i = 0; i < axes.Length; i++) {
        axis = axes[i];
        if (axis != null && axis.ExtraFlags != 0) {
          if (axis.IsYAxis || bNewOnly) {
            axis.RoundAutoScale();
            setAxesFlags |= axis.SetPropFlags;
          }
        }
      }
      if (fSetVal && setAxesFlags != 0) {
        scaleInfo.PendingFlags |= setAxesFlags;
      }
    } // UpdateScales

    internal void SetAxesOffset(int iPane) {
      for (int i = 0; i < axes.Length; i++) {
        if (axes[i] != null)
          axes[i].LayoutTicks(iPane);
      }
    } // SetAxesOffset

    internal void LayoutAxes(GalleryRenderer renderer, int iPane, int iPaneBeingMeasured) {
      for (int i = 0; i < axes.Length; i++) {
        Axis axis = axes[i];
        if (axis != null) {
          // X axes are laid out in iPane, Y axes in the pane being measured.
          int iPaneX = (!axis.IsYAxis ? iPane : iPaneBeingMeasured);

          if ((axis.StyleFlags & AxisStyle.Hide) == 0) {
            axis.UpdateStepValue(renderer, iPaneX);
            axis.LayoutTicks(iPaneX);
          }
          else {
            // A hidden axis skips step and tick layout, and its scroll range is set to the full
            // scale range.
            axis.ScrollMax = axis.ScaleMax;
            axis.ScrollMin = axis.ScaleMin;
          }
          // Runs for hidden axes too, so every axis has a pixel factor.
          axis.SetPixelFactor(iPaneX);
        }
      }
    } // LayoutAxes

    internal void ExpandBounds(SetPropFlag filter, ref Rectangle rect, 
        SysaVo.ChartFX.Lite.Base.IGraphicsEx g) {
      for (int i = 0; i < axes.Length; i++) {
        Axis axis = axes[i];
        if (axis != null) {
          // Refreshes SetPropFlags first so that the filter test and AdjustMargin use current
          // values.
          axis.UpdateSetPropFlags(false);
          if ((axis.SetPropFlags & filter) != 0) {
            RenderUtils.AdjustMargin(ref rect, axis.SetPropFlags, axis.MeasureExtent(g));
          }
        }
      }
    } // ExpandBounds

    internal void UpdateScaleFlags() {
      // Clears the lowest four ScaleMode bits so that flags from axes now hidden drop out; visible
      // axes' SetPropFlags are then ORed back in as ScaleFlag bits.
      scaleInfo.ScaleMode &= ~(ScaleFlag)0xF;
      ScaleFlag mark = 0;
      for (int i = 0; i < axes.Length; i++) {
        Axis axis = axes[i];
        if (axis != null && (axis.StyleFlags & AxisStyle.Hide) == 0) {
          mark |= (ScaleFlag)axis.SetPropFlags;
        }
      }
      scaleInfo.ScaleMode |= mark;
    } // UpdateScaleFlags

    internal void RefreshLabels() {
      for (int i = 0; i < axes.Length; i++) {
        Axis axis = axes[i];
        // Only axes that have a title get their title docking reapplied.
        if (axis != null && axis.AxisTitle != null) {
          axis.ApplyTitleDock();
        }
      }
    } // RefreshLabels

    internal IUIObject GetUIObject(GalleryRenderer renderer, SysaVo.ChartFX.Lite.Base.IGraphicsEx g, Rectangle[] boxes, int x, int y, ref object retObj) {
      return null;
    } // GetUIObject

    #endregion INTERNAL_METHODS

    #region IEnumerable Members

    /// <summary>
    /// Enumerates raw slots, so callers can receive null entries.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return axes.GetEnumerator();
    }

    #endregion
  }

}
