/*
 * Holds a chart's numeric data (Y values, X values and a third value array) with its series and
 * point counts, and keeps the owning chart's axes and layout in step with it. Callers change data
 * inside an OpenData/CloseData pair: OpenData sizes storage and may clamp the point count to a
 * real-time buffer, and CloseData turns the dirty flags raised meanwhile into a property-change
 * request to the chart. The flat arrays are indexed series-major through GetDataIndex, which wraps
 * around a circular buffer when BufferSize is nonzero. ScheduleChange and ApplyPendingChanges
 * defer the generation of random sample data until the chart asks for it.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite.Base;
using System.ComponentModel;
using System.ComponentModel.Design;
using SysaVo.ChartFX.Lite;
using System.Drawing.Printing;

namespace SysaVo.ChartFX.Lite
{
    internal sealed class ChartDataStore : IPersistable, IData
    {
        /// <summary>
        /// Sentinel stored in a slot to mark a value as hidden; IsHiddenValue and NoHiddenValue
        /// compare against it exactly, and NoHiddenValue reads such slots as 0.
        /// </summary>
        internal const double HiddenValueMarker = 1e+108;
        /// <summary>
        /// Low four bits of a DataChangeFlags word, which select the data channel; OpenData and
        /// CloseData apply the same mask inline.
        /// </summary>
        internal const DataChangeFlags ChannelMask = (DataChangeFlags)0x0F;

        /// <summary>
        /// Shared state bits: allocation flags, dirty bits (Ndirty for the series count, Hdirty for
        /// the point count) and the Tmp bits passed between OpenData, AdjustSize, CloseData and
        /// ApplyPendingChanges.
        /// </summary>
        internal DisplayFlags DataFlags;
        internal int PointCount, SeriesCount;
        internal Chart OwnerChart;
        /// <summary>
        /// Block size used when the point count is not known in advance; see GetRequiredPointCount.
        /// </summary>
        internal int GrowStep;
        internal ChartDisplayInfo ChartSettings;

        /// <summary>
        /// Every array holds SeriesCount blocks of PointStride slots, addressed through
        /// GetDataIndex.
        /// </summary>
        internal IDataArrayEx ValueArray, IniValueArray, XValueArray;
        /// <summary>
        /// Wrappers around the matching arrays; the property setters and deserialization keep each
        /// wrapper pointing at its current array.
        /// </summary>
        internal ChartDataObj ValueDataObj, IniValueDataObj, XValueDataObj;
        /// <summary>
        /// Start as null in the constructor and are not assigned anywhere else in this class.
        /// </summary>
        internal LabelList SeriesLabels, PointLabels, ValueLabels,
            XLabels;
        /// <summary>
        /// A nonzero BufferSize switches indexing to a circular buffer whose logical point 0 sits
        /// at HeadIndex; PointStride is the distance between the starts of consecutive series.
        /// </summary>
        internal int BufferSize, HeadIndex, PointStride,
            SeriesTotal;
        internal RealTimeStyle RealTimeMode;
        /// <summary>
        /// MaxPointIndex records one past the highest point written while the point count is
        /// open-ended, and CloseData trims storage to it.
        /// </summary>
        internal int AddedPointCount, DataStartOffset, LabelStartOffset,
            MaxPointIndex;

        /// <summary>
        /// Sizes and options saved by ScheduleChange and used by ApplyPendingChanges; a zero count
        /// means "use the current or default size".
        /// </summary>
        internal int PendingSeries;
        internal int PendingPoints;
        private LabelPlacement pendingPlacement;

        internal string DataName = null;

        /// <summary>
        /// Creates three empty arrays, each with a wrapper, so the properties never return null;
        /// the label lists start unset.
        /// </summary>
        internal ChartDataStore(Chart c)
        {
            OwnerChart = c;
            ChartSettings = c.DisplayInfoState;
            GrowStep = 10;

            ValueArray = new DataArray(this, true, null);
            ValueDataObj = new ChartDataObj(ValueArray);
            XValueArray = new DataArray(this, false, null);
            XValueDataObj = new ChartDataObj(XValueArray);
            IniValueArray = new DataArray(this, true, null);
            IniValueDataObj = new ChartDataObj(IniValueArray);

            SeriesLabels = null;
            PointLabels = null;
            ValueLabels = null;
            XLabels = null;
        }

        #region IPersistable Members

        /// <summary>
        /// Reads or writes the same keys in one fixed order whatever the direction, so saving and
        /// loading stay symmetric; the flags and counts come first, then the arrays, then the
        /// real-time buffer fields.
        /// </summary>
        void IPersistable.Serialize(bool bSaving, IPersistBase p)
        {
            DataFlags = (DisplayFlags)p.Serialize("Flags", (System.Enum)DataFlags, (System.Enum)(DisplayFlags)0);
            p.Serialize("Point", ref PointCount, 0);
            p.Serialize("Series", ref SeriesCount, 0);

            // From FileVersion 11 onward the arrays are saved as whole objects; older files hold
            // plain double arrays, which are wrapped in new DataArray instances.
            if (p.FileVersion >= 11)
            {
                ValueArray = (IDataArrayEx)p.Serialize("Data", ValueArray, null, ObjFlags.None);
                XValueArray = (IDataArrayEx)p.Serialize("XData", XValueArray, null, ObjFlags.None);
                IniValueArray = (IDataArrayEx)p.Serialize("IniData", IniValueArray, null, ObjFlags.None);

                // A loaded array is a new object, so it must be linked back to this store and
                // given a new wrapper, or the wrapper would keep pointing at the old array.
                if (!bSaving)
                {
                    ValueArray.DataObj = this;
                    ValueDataObj = new ChartDataObj(ValueArray);
                    XValueArray.DataObj = this;
                    XValueDataObj = new ChartDataObj(XValueArray);
                    IniValueArray.DataObj = this;
                    IniValueDataObj = new ChartDataObj(IniValueArray);
                }
            }
            else
            {
                double[] faData;

                faData = (double[])p.Serialize("Data", null, null, ObjFlags.Array);
                ValueArray = new DataArray(this, true, faData);
                ValueDataObj = new ChartDataObj(ValueArray);

                faData = (double[])p.Serialize("XData", null, null, ObjFlags.Array);
                XValueArray = new DataArray(this, false, faData);
                XValueDataObj = new ChartDataObj(XValueArray);

                faData = (double[])p.Serialize("IniData", null, null, ObjFlags.Array);
                IniValueArray = new DataArray(this, false, faData);
                IniValueDataObj = new ChartDataObj(IniValueArray);
            }

            p.Serialize("MaxValues", ref BufferSize, 0);
            p.Serialize("HeadValues", ref HeadIndex, 0);
            p.Serialize("NumPoint", ref PointStride, 0);
            p.Serialize("NumSeries", ref SeriesTotal, 0);
            RealTimeMode = (RealTimeStyle)p.Serialize("RealTime", (System.Enum)RealTimeMode, (System.Enum)RealTimeStyle.Default);

            p.Serialize("AddedPoints", ref AddedPointCount, 0);
            p.Serialize("DataOffset", ref DataStartOffset, 0);
            p.Serialize("LabelOffset", ref LabelStartOffset, 0);
            p.Serialize("MaxPoint", ref MaxPointIndex, 0);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a new store bound to the same chart with both allocation flags set; counts,
        /// arrays and buffer settings are not copied, so the clone starts empty.
        /// </summary>
        public ChartDataStore Clone()
        {
            ChartDataStore ndo = new ChartDataStore(OwnerChart);

            ndo.DataFlags = DisplayFlags.AllocExplicit | DisplayFlags.AllocImplicit;
            return ndo;
        }
        #endregion

        #region Public Properties
        public IDataArrayEx Values
        {
            get
            {
                return ValueArray;
            }
            set
            {
                // Points both the field and its wrapper at the new array, and marks the data as
                // allocated, so OpenData will not reallocate it or reset the vertical axis scale.
                ValueDataObj.dataArray = ValueArray = value;
                DataFlags |= DisplayFlags.AllocExplicit | DisplayFlags.AllocImplicit;
            }
        }

        public IDataArrayEx XValues
        {
            get
            {
                return XValueArray;
            }
            set
            {
                XValueDataObj.dataArray = XValueArray = value;
            }
        }

        public IDataArrayEx IniValues
        {
            get
            {
                return IniValueArray;
            }
            set
            {
                IniValueDataObj.dataArray = IniValueArray = value;
            }
        }

        public int Series
        {
            get
            {
                return SeriesCount;
            }
            set
            {
                SeriesCount = value;
            }
        }

        public int Points
        {
            get
            {
                return PointCount;
            }
            set
            {
                // PointStride follows the point count here as well, so data indexing keeps
                // matching the new count.
                PointStride = PointCount = value;
            }
        }
        #endregion

        #region Public Methods
        // Data
        public void OpenData(DataChangeFlags wChannel, int n1, int n2)
        {
            // Opens a channel for writing. n1 and n2 are either real counts or the
            // Unchange/Unknown markers. A point count of Unknown sets Tmp4 and starts at
            // max(GrowStep, PointCount) slots; AdjustSize then grows storage in GrowStep blocks
            // and CloseData trims it to MaxPointIndex.
            int nSeries = 0;
            int nPoints = 0;
            int nMaxPoint = 0;
            IDataArrayEx da;
            DataChangeFlags dwUsage;
            bool bRemove;


            // Tmp2 records a hidden allocation; ResizeData and ReOrder read it, and CloseData
            // clears it again.
            if ((wChannel & DataChangeFlags.AllocHidden) != 0)
            {
                DataFlags |= DisplayFlags.Tmp2;
            }

            dwUsage = wChannel;
            // Removal is requested by the caller, but it only takes effect (below) when the series
            // or point count actually changes.
            bRemove = !((wChannel & DataChangeFlags.Remove) == 0);
            wChannel &= (DataChangeFlags)0x0F;


            // Unchange keeps the current series count unless data is being removed; an
            // undetermined series count is rejected.
            switch ((DataChangeFlags)n1)
            {
                case DataChangeFlags.Unchange:
                    if (!bRemove)
                    {
                        nSeries = SeriesCount;
                    }
                    break;

                case DataChangeFlags.Unknown:
                    throw new ArgumentOutOfRangeException("n1", "Series number cannot be undetermined");
            }

            switch ((DataChangeFlags)n2)
            {
                case DataChangeFlags.Unchange:
                    if (!bRemove)
                    {
                        nPoints = PointCount;
                    }
                    break;

                case DataChangeFlags.Unknown:
                    MaxPointIndex = 0;
                    nPoints = Math.Max(GrowStep, PointCount);
                    DataFlags |= DisplayFlags.Tmp4;
                    break;
            }

            // Counts not fixed by the markers above fall back to the values passed in.
            if (nSeries == 0) nSeries = n1;
            if (nPoints == 0) nPoints = n2;
            bRemove = bRemove && ((nSeries != SeriesCount) || (nPoints != PointCount));

            switch (wChannel)
            {
                case DataChangeFlags.Values:
                    da = ValueArray;
                    if (bRemove)
                    {
                        da.ClearData();
                    }

                    // The vertical axis is rescaled only when the data has not been cleared (Tmp1)
                    // and not already allocated (AllocImplicit), and only if the axis auto-scales.
                    if (((DataFlags & (DisplayFlags.Tmp1 | DisplayFlags.AllocImplicit)) == 0) && OwnerChart.VerticalAxis.HasAutoScaleStyle)
                    {
                        OwnerChart.VerticalAxis.ResetScale();
                    }

                    if ((dwUsage & DataChangeFlags.NoAlloc) == 0)
                    {
                        bool bHidden = !((DataFlags & DisplayFlags.Tmp2) == 0);

                        // ResizeData resizes only arrays that already hold data and always updates
                        // the counts; the ReOrder call that follows then creates storage for an
                        // array that is still empty.
                        if (!da.HasData || BufferSize == 0)
                        {
                            if ((nSeries != SeriesCount) || (nPoints != PointCount))
                            {
                                ResizeData(nSeries, nPoints);
                            }
                        }

                        if (!da.HasData)
                        {
                            da.ReOrder(nSeries, nPoints, bHidden);
                        }

                        DataFlags |= DisplayFlags.AllocExplicit | DisplayFlags.AllocImplicit;
                    }

                    // For example, with a 50-slot buffer and 80 requested points, PointCount
                    // becomes 50.
                    if (BufferSize != 0)
                    {
                        // With a buffer set, PointCount is limited to the buffer size and Hdirty
                        // is raised whenever it changes.
                        nMaxPoint = Math.Min(nPoints, BufferSize);
                        if (nMaxPoint != PointCount)
                        {
                            PointCount = nMaxPoint;
                            DataFlags |= DisplayFlags.Hdirty;
                        }
                    }

                    OwnerChart.RefreshSeries(DataFlags);
                    break;
            }
        }

        /// <summary>
        /// Finishes an OpenData pair: it clears the hidden-allocation bit and the per-session dirty
        /// bits, then tells the chart what changed. With NoAlloc it returns after clearing Tmp2 and
        /// does not refresh.
        /// </summary>
        public void CloseData(DataChangeFlags wChannel)
        {
            DataFlags &= (~DisplayFlags.Tmp2) | DisplayFlags.AllocExplicit | DisplayFlags.AllocImplicit;
            if ((wChannel & DataChangeFlags.NoAlloc) != 0) return;

            bool bInvalidate = (wChannel & DataChangeFlags.NoInvalidate) == 0;
            DisplayFlags dwFlags;
            ScaleFlag wRescale;
            bool bProcessMargins;

            wChannel &= (DataChangeFlags)0x0F;
            wRescale = ChartSettings.ScaleMode;
            // Keeps a copy of the flags from before the dirty bits are cleared, since the refresh
            // and legend decisions below depend on them.
            DisplayFlags fTmp = dwFlags = DataFlags;
            DataFlags &= ~(DisplayFlags.Tmp4 | DisplayFlags.Ndirty | DisplayFlags.Hdirty | DisplayFlags.Tmp7 | DisplayFlags.Tmp8);
            ChartSettings.ScaleMode &= ~ScaleFlag.RESCALE;

            // A margin pass runs when the series or point count changed, except for a buffered
            // chart that is appending points.
            bProcessMargins = (BufferSize != 0) && (dwFlags & DisplayFlags.Appended) != 0;
            bProcessMargins = ((dwFlags & (DisplayFlags.Ndirty | DisplayFlags.Hdirty)) != 0) && !bProcessMargins;

            switch (wChannel)
            {
                case DataChangeFlags.Values:
                    // For a fill with an open-ended point count, shrinks storage to the highest
                    // point actually written.
                    if ((dwFlags & DisplayFlags.Tmp4) != 0)
                    {
                        ResizeData(SeriesCount, MaxPointIndex);
                    }
                    OwnerChart.RefreshSeries(dwFlags);
                    ProcessDirtyFlags(wChannel);

                    // The rescale request is read from the mode saved before RESCALE was
                    // cleared; it recomputes the axes and forces both a redraw and a margin pass.
                    if ((wRescale & ScaleFlag.RESCALE) != 0)
                    {
                        OwnerChart.Axes.UpdateScales(true, true);
                        bInvalidate = bProcessMargins = true;
                    }

                    {
                        SetPropFlag wFlags = SetPropFlag.Editor;
                        if (bInvalidate) wFlags |= SetPropFlag.Invalidate;
                        if (bProcessMargins)
                        {
                            wFlags |= SetPropFlag.Margins;
                            // A change in series count refreshes the series legend; a change in
                            // point count refreshes the values legend; both force a recalculation.
                            if ((fTmp & DisplayFlags.Ndirty) != 0)
                            {
                                wFlags |= SetPropFlag.LegendSeries | SetPropFlag.Recalc;
                                OwnerChart.StateFlags |= PaintFlags2.Custom1;
                            }
                            if ((fTmp & DisplayFlags.Hdirty) != 0)
                            {
                                wFlags |= SetPropFlag.LegendValues | SetPropFlag.Recalc;
                            }
                        }
                        OwnerChart.ApplyPropertyChange(wFlags);
                    }
                    break;
            }
        }

        /// <summary>
        /// Tmp1 is set even when the Values bit is not in the mask; it stops OpenData from
        /// resetting the scale and ApplyPendingChanges from generating data unless an update was
        /// scheduled.
        /// </summary>
        public void ClearData(ClearDataFlag dwMask)
        {
            DataFlags |= DisplayFlags.Tmp1;

            if ((dwMask & ClearDataFlag.Values) != 0)
            {
                ValueArray.ClearData();
                // Resets the counts, the buffer and every offset, and drops the allocation and
                // append flags, so the next OpenData allocates from scratch.
                SeriesCount = PointCount = PointStride = BufferSize = 0;
                HeadIndex = DataStartOffset = LabelStartOffset = 0;
                DataFlags &= ~(DisplayFlags.AllocExplicit |
                    DisplayFlags.AllocImplicit | DisplayFlags.Appended);
            }
        }

        /// <summary>
        /// Maps a series and point to a slot in the flat arrays. With a buffer, and unless LoopPos
        /// is set, the point is rotated by HeadIndex: with PointStride 5, BufferSize 5 and
        /// HeadIndex 3, series 2 point 4 maps to 10 + (7 % 5) = 12. Without a buffer it maps to 14.
        /// </summary>
        public int GetDataIndex(int nSeries, int nValue)
        {
            if ((BufferSize != 0) && (RealTimeMode & RealTimeStyle.LoopPos) == 0)
            {
                return PointStride * nSeries + (nValue + HeadIndex) % BufferSize;
            }

            return PointStride * nSeries + nValue;
        }

        /// <summary>
        /// Converts a point position according to the Tmp7/Tmp8 modes. Tmp7 shifts by
        /// MaxPointIndex, except for a buffered chart in append mode; Tmp8 mirrors the position
        /// within the buffer, so with BufferSize 10, position 3 becomes 6.
        /// </summary>
        public int GetPointFromIndex(int nPointNow)
        {
            if (BufferSize != 0)
            {
                bool bAppend = ((DataFlags & DisplayFlags.Appended) != 0);

                if ((DataFlags & DisplayFlags.Tmp7) != 0)
                {
                    nPointNow = bAppend ? nPointNow : nPointNow + MaxPointIndex;
                }
                else if (((DataFlags & DisplayFlags.Tmp8) != 0))
                {
                    if (bAppend)
                    {
                        nPointNow = BufferSize - nPointNow - 1;
                    }
                    else
                    {
                        nPointNow = BufferSize - nPointNow - 1;
                        // Brings a mirrored position back into range when the input lay past the
                        // end of the buffer.
                        if (nPointNow < 0) nPointNow += BufferSize;
                    }
                }
                return nPointNow;
            }
            if ((DataFlags & DisplayFlags.Tmp7) != 0)
            {
                nPointNow += MaxPointIndex;
            }
            return nPointNow;
        }
        #endregion
        #region Set(?) and Get(?) prdwccedwres Implementation
        // Data
        public int GetDataIndexFromOffset(int nSeries, int nValue)
        {
            if (BufferSize != 0)
            {
                return PointStride * nSeries + (nValue + HeadIndex) % BufferSize;
            }

            return PointStride * nSeries + nValue;
        }
        /// <summary>
        /// Sums the magnitudes of all series at one point, with hidden values counting as zero.
        /// </summary>
        public double SumAbsoluteValues(int nValue)
        {
            double dSum = 0;

            for (int s = 0; s < SeriesCount; s++)
            {
                double Value = NoHiddenValue(this.GetDataIndex(s, nValue));
                dSum += Math.Abs(Value);
            }

            return dSum;
        }

        /// <summary>
        /// Passing -1 covers all series, and any other value covers that one series. For each
        /// series it adds the magnitudes of its visible values across all points and returns the
        /// largest total: series values {3, -2} and {1, 1} give max(5, 2) = 5.
        /// </summary>
        public double MaxStackedAbsSum(int nS)
        {
            int nPoint, nSeries, nLastSeries;
            double dSum, v, dMaxSum;

            if (nS == -1)
            {
                nSeries = 0;
                nLastSeries = SeriesCount - 1;
            }
            else
            {
                nSeries = nLastSeries = nS;
            }

            dMaxSum = 0;
            for (nS = nSeries; nS <= nLastSeries; nS++)
            {
                dSum = 0;
                for (nPoint = 0; nPoint < PointCount; nPoint++)
                {
                    v = ValueArray[GetDataIndex(nS, nPoint)];
                    if (!IsHiddenValue(v))
                    {
                        dSum += Math.Abs(v);
                    }
                }
                dMaxSum = Math.Max(dMaxSum, dSum);
            }
            return dMaxSum;
        }

        public double NoHiddenValue(int nIndex)
        {
            if (ValueArray[nIndex] != HiddenValueMarker)
            {
                return ValueArray[nIndex];
            }

            return 0;
        }

        public bool IsHidden(int nIndex)
        {
            return false;
        }

        /// <summary>
        /// Grows storage on demand before a write at (nSeries, nPoints), which are zero-based
        /// indices; a buffered chart never grows. With 2 series and 10 points, writing at (3, 12)
        /// with Tmp4 set resizes to 4 series and max(10, (12/10+1)*10) = 20 points.
        /// </summary>
        public void AdjustSize(int nSeries, int nPoints)
        {
            if (BufferSize == 0)
            {
                if ((nSeries >= SeriesCount) || (nPoints >= PointCount))
                {
                    int nNewSeries = Math.Max(nSeries + 1, SeriesCount);
                    int nNewPoints = GetRequiredPointCount(nPoints);

                    ResizeData(nNewSeries, nNewPoints);
                }

                // During an open-ended fill, remembers one past the highest point written, for
                // CloseData to trim to.
                if ((DataFlags & DisplayFlags.Tmp4) != 0)
                {
                    MaxPointIndex = Math.Max(MaxPointIndex, nPoints + 1);
                }
            }
        }

        /// <summary>
        /// Widens the axis that displays the value: the series' own Y axis when bYAxis is true,
        /// otherwise the horizontal axis.
        /// </summary>
        public void FitNewValue(int nSeries, int nPoint, bool bYAxis, double dValue)
        {
            Axis Axis;

            if (bYAxis)
            {
                Axis = OwnerChart.GetAxis(null, nSeries);
            }
            else
            {
                Axis = OwnerChart.HorizontalAxis;
            }

            Axis.IncludeValue(dValue);
        }

        public int RealTimeBufferSize
        {
            get
            {
                return BufferSize;
            }
            // The new size is stored after the clear, so a clear that resets BufferSize cannot
            // undo it; a full chart refresh follows.
            set
            {
                ClearData(ClearDataFlag.Data);
                BufferSize = value;
                OwnerChart.ApplyPropertyChange(SetPropFlag.Invalidate | SetPropFlag.Editor |
                    SetPropFlag.LegendSeries | SetPropFlag.LegendValues |
                    SetPropFlag.LegendUser | SetPropFlag.Recalc | SetPropFlag.ApplyToAll);
            }
        }

        #endregion
        #region Protected Methods

        /// <summary>
        /// Generates the deferred sample data when no data has been supplied or cleared, or when
        /// ScheduleChange has set Tmp3. It then updates the axis range and drops the pending
        /// request, so further calls do nothing until a new one is scheduled.
        /// </summary>
        public void ApplyPendingChanges(LabelPlacement options)
        {

            if ((DataFlags & (DisplayFlags.Tmp1 | DisplayFlags.AllocExplicit)) == 0 || ((DataFlags & DisplayFlags.Tmp3) != 0))
            {
                DataFlags &= ~DisplayFlags.Tmp3;
                GenerateRandomData(PendingSeries, PendingPoints, options | pendingPlacement);
                if ((options & LabelPlacement.ResetScale) != 0)
                {
                    // ResetScale drops AllocImplicit, so the next OpenData may reset the vertical
                    // axis scale again.
                    DataFlags &= ~DisplayFlags.AllocImplicit;
                }
                OwnerChart.DisplayInfoState.UpdateAxisRange();
                PendingSeries = PendingPoints = 0;
                pendingPlacement = 0;
            }
        }

        /// <summary>
        /// Schedules generation without changing the pending sizes, since counts of zero are
        /// ignored.
        /// </summary>
        public void RequestUpdate(LabelPlacement options)
        {
            ScheduleChange(0, 0, options);
        }

        /// <summary>
        /// Sets Tmp3 so that ApplyPendingChanges will run, and requests a full chart refresh. Only
        /// positive counts replace the pending ones, and options build up across calls until they
        /// are applied.
        /// </summary>
        internal void ScheduleChange(int nS, int nP, LabelPlacement options)
        {
            DataFlags |= DisplayFlags.Tmp3;

            OwnerChart.ApplyPropertyChange(SetPropFlag.Invalidate | SetPropFlag.Editor |
                SetPropFlag.LegendSeries | SetPropFlag.LegendValues |
                SetPropFlag.LegendUser | SetPropFlag.Recalc | SetPropFlag.ApplyToAll);

            if (nS > 0) PendingSeries = nS;
            if (nP > 0) PendingPoints = nP;
            pendingPlacement |= options;
        }
        #endregion
        #region Private and Internal Methods

        private bool ProcessDirtyFlags(DataChangeFlags wChannel)
        {
            bool bResult = false;
            return bResult;
        }

        internal static bool IsHiddenValue(double dValue)
        {
            return dValue == HiddenValueMarker;
        }

        /// <summary>
        /// With an open-ended count (Tmp4) the size rounds up to the next GrowStep block: nPoints
        /// 23, GrowStep 10 and PointCount 5 give 30. Otherwise it is max(nPoints + 1, PointCount),
        /// which gives 24.
        /// </summary>
        internal int GetRequiredPointCount(int nPoints)
        {
            if ((DataFlags & DisplayFlags.Tmp4) != 0)
            {
                return Math.Max(PointCount, (nPoints / GrowStep + 1) * GrowStep);
            }

            return Math.Max(nPoints + 1, PointCount);
        }

        /// <summary>
        /// Sets the axis user and scale limits directly from the data. An accumulated-scale gallery
        /// sets the vertical axis to 0 up to the largest per-series magnitude sum; otherwise the
        /// axes are reset and then widened point by point.
        /// </summary>
        internal void UpdateAxisRanges()
        {
            if (!ValueArray.HasData) return;

            if ((ChartSettings.GalleryProperties & GalleryProp.AcumScale) != 0)
            {
                Axis vv = OwnerChart.VerticalAxis;
                vv.ScaleMin = vv.UserMin = 0;
                vv.ScaleMax = vv.UserMax = MaxStackedAbsSum(-1);
                vv.PrevUserMin = vv.UserMin;
                vv.PrevUserMax = vv.UserMax;
                return;
            }

            OwnerChart.Axes.ResetAutoScales(XValueArray.HasData);
            Axis za = OwnerChart.HorizontalAxis;

            for (int p = 0; p < PointCount; p++)
            {
                // Limits are rebuilt for each point. Stacked series add their positive values to
                // dMax and their negative values to dMin, so stacked values 4, -3 and 5 give dMax
                // 9 and dMin -3; a series that is not stacked sets both limits to its own value.
                double dMax = 0, dMin = 0;

                for (int s = 0; s < SeriesCount; s++)
                {
                    if (OwnerChart.GetSeriesAttributesForBar(s, MultiFlag.Visible).IsSupported)
                    {
                        int nIndex = GetDataIndex(s, p);
                        Axis ax = OwnerChart.GetAxis(null, s);
                        double dY = ValueArray[nIndex];

                        if (!IsHiddenValue(dY))
                        {
                            if (OwnerChart.GetSeriesAttributesForBar(s, MultiFlag.Stacked).IsStacked)
                            {
                                if (dY >= 0)
                                {
                                    dMax += dY;
                                }
                                else
                                {
                                    dMin += dY;
                                }
                            }
                            else
                            {
                                dMin = dMax = dY;
                            }

                            // An axis is only ever widened here, never narrowed, and PrevUser* is
                            // kept equal to the new limit.
                            if (dMin < ax.UserMin)
                            {
                                ax.ScaleMin = ax.UserMin = dMin;
                                ax.PrevUserMin = dMin;
                            }

                            if (dMax > ax.UserMax)
                            {
                                ax.ScaleMax = ax.UserMax = dMax;
                                ax.PrevUserMax = dMax;
                            }

                            // X values at the same slot widen the horizontal axis in the same way.
                            if (XValueArray.HasData)
                            {
                                dY = XValueArray[nIndex];

                                if (dY < OwnerChart.HorizontalAxis.UserMin)
                                {
                                    za.ScaleMin = za.UserMin = dY;
                                    za.PrevUserMin = dY;
                                }

                                if (dY > OwnerChart.HorizontalAxis.UserMax)
                                {
                                    za.ScaleMax = za.UserMax = dY;
                                    za.PrevUserMax = dY;
                                }
                            }
                        }
                    }
                }
            }

            OwnerChart.Axes.UpdateScales(true, XValueArray.HasData);
        }

        /// <summary>
        /// Resizes every array that holds data to S series by N points and raises Ndirty or Hdirty
        /// for CloseData. SeriesTotal and PointStride are kept equal to the new counts, so indexing
        /// matches the new layout.
        /// </summary>
        internal void ResizeData(int S, int N)
        {
            bool bShowHidden = !((DataFlags & DisplayFlags.Tmp2) == 0);

            if (S != SeriesCount) DataFlags |= DisplayFlags.Ndirty;
            if (N != PointCount) DataFlags |= DisplayFlags.Hdirty;

            if (ValueArray.HasData)
            {
                ValueArray.ReOrder(S, N, bShowHidden);
            }

            if (XValueArray.HasData)
            {
                XValueArray.ReOrder(S, N, bShowHidden);
            }

            if (IniValueArray.HasData)
            {
                IniValueArray.ReOrder(S, N, bShowHidden);
            }

            SeriesTotal = SeriesCount = S;
            PointStride = PointCount = N;
        }
        #endregion
        #region Auxiliar Methods

        /// <summary>
        /// Fills the Y values with random sample data inside an OpenData/CloseData pair. Counts of
        /// zero or less fall back to the current counts, or to 2 series by 5 points when there is
        /// no data.
        /// </summary>
        private void GenerateRandomData(int nSeries, int nPoints, LabelPlacement options)
        {
            int s, p, k, nValuesPerPoint, nGroups;
            IDataArrayEx da;
            Random rnd;
            double dMin, dMax, dValue, dStep, dHalfStep, dOldMin, dOldMax;
            SolidData[] states;
            double[] pointValues = null;

            if (nSeries <= 0)
            {
                nSeries = SeriesCount <= 0 ? 2 : SeriesCount;
            }
            if (nPoints <= 0)
            {
                nPoints = PointCount <= 0 ? 5 : PointCount;
            }

            // With RandomFixed the seed is fixed at 0, so the same chart gets the same data each
            // time.
            if ((OwnerChart.ChartTypeFlags & ChartTypeEx.RandomFixed) != 0)
            {
                rnd = new Random(0);
            }
            else
            {
                rnd = new Random();
            }

            dOldMin = dMin = OwnerChart.VerticalAxis.Min;
            dOldMax = dMax = OwnerChart.VerticalAxis.Max;

            bool bFixedScale;
            // An auto-scaling axis, or one whose limits are still at the double extremes, uses 0
            // to 100 instead; the scale is then not treated as fixed.
            if ((OwnerChart.VerticalAxis.StyleFlags & AxisStyle.AutoScale) != 0 ||
                dMin == double.MaxValue || dMin == double.MinValue ||
                dMax == double.MaxValue || dMax == double.MinValue)
            {
                dMax = 100;
                dMin = 0;
                bFixedScale = false;
            }
            else
            {
                bFixedScale = true;
            }

            if (dMax < dMin)
            {
                double dTmp = dMax;
                dMax = dMin;
                dMin = dTmp;
            }

            // Keeps values inside the middle 80% of the range and walks them in steps of one fifth
            // of it. For 0 to 100: limits 10 and 90, a step of 20, and each move is within ±10.
            double dRange = dMax - dMin;
            dMax -= dRange / 10;
            dMin += dRange / 10;
            dStep = dRange / 5;
            dHalfStep = dStep / 2;

            if (OwnerChart.HasMultiFlag(null, MultiFlag.Gallery))
            {
                states = null;
            }
            else
            {
                SeriesSettings frame = OwnerChart.Frame;
                IGalleryDesign design = (IGalleryDesign)frame.Axis.GetAttributeValue(frame.Dimensions, GalleryAttribute.DesignObject, 0, null);

                // With no design object and the KeepExisting option, data that was supplied
                // explicitly is left untouched.
                if (design == null)
                {
                    states = null;
                    if ((options & LabelPlacement.KeepExisting) != 0 && (DataFlags & DisplayFlags.AllocExplicit) != 0)
                    {
                        return;
                    }
                }
                else
                {
                    nValuesPerPoint = frame.Axis.GetPropertyIndex(frame.Dimensions);
                    dStep = design.SetRange(dMin, dMax);
                    // The series are split into groups of nValuesPerPoint by integer division: 6
                    // series with 3 values per point make 2 groups, and each group uses the range
                    // returned by design.SetRange.
                    nGroups = nSeries / nValuesPerPoint;
                    states = new SolidData[nGroups];
                    for (k = 0; k < nGroups; k++)
                    {
                        states[k] = new SolidData();
                        states[k].gd = design;
                        states[k].points = nValuesPerPoint;
                        states[k].range = dStep;
                    }
                    pointValues = new double[nValuesPerPoint];
                }
            }

            DisplayFlags oldFlags = DataFlags;
            // With a fixed scale, AllocImplicit is set for the duration of the fill so that
            // OpenData does not reset the vertical axis; the flag and the axis limits are restored
            // afterwards.
            if (bFixedScale)
            {
                DataFlags |= DisplayFlags.AllocImplicit;
            }

            OpenData(DataChangeFlags.Values, nSeries, nPoints);
            da = ValueArray;

            if (states == null)
            {
                for (s = 0; s < nSeries; s++)
                {
                    // Each series starts at a random level and moves randomly from point to point;
                    // a step that leaves the limits is pushed back by one full step.
                    dValue = rnd.NextDouble() * dRange + dMin;
                    for (p = 0; p < nPoints; p++)
                    {
                        dValue += rnd.NextDouble() * dStep - dHalfStep;
                        if (dValue < dMin)
                        {
                            dValue += dStep;
                        }
                        else if (dValue > dMax)
                        {
                            dValue -= dStep;
                        }
                        ((IDataArray)da)[s, p] = dValue;
                    }
                }
            }
            else
            {
                foreach (SolidData state in states)
                {
                    // Each group is given a random center, around which its first value varies at
                    // every point.
                    state.center = rnd.NextDouble() * dRange + dMin;
                    state.halfRange = state.range / 2;
                }

                for (p = 0; p < nPoints; p++)
                {
                    s = 0;
                    foreach (SolidData state in states)
                    {
                        dValue = state.center + rnd.NextDouble() * state.range - state.halfRange;
                        if (dValue < dMin)
                        {
                            dValue += state.range;
                        }
                        else if (dValue > dMax)
                        {
                            dValue -= state.range;
                        }

                        // The design fills the remaining values of the point from the first one;
                        // they are then written to consecutive series.
                        pointValues[0] = dValue;
                        if (state.gd != null)
                        {
                            state.gd.GetRandomData(pointValues, rnd);
                        }

                        for (k = 0; k < state.points; k++, s++)
                        {
                            ((IDataArray)da)[s, p] = pointValues[k];
                        }
                    }
                }
            }

            DataChangeFlags wChannel = DataChangeFlags.Values;
            // Without the Invalidate option, CloseData does not request a redraw unless a rescale
            // forces one.
            if ((options & LabelPlacement.Invalidate) == 0)
            {
                wChannel |= DataChangeFlags.NoInvalidate;
            }
            CloseData(wChannel);

            if (bFixedScale)
            {
                if ((oldFlags & DisplayFlags.AllocImplicit) == 0)
                {
                    DataFlags &= ~DisplayFlags.AllocImplicit;
                }
                if ((options & LabelPlacement.NoRestoreScale) == 0)
                {
                    OwnerChart.VerticalAxis.Min = dOldMin;
                    OwnerChart.VerticalAxis.Max = dOldMax;
                }
            }
            else if (OwnerChart.Frame.StackMode != 0 || OwnerChart.HasMultiFlag(null, MultiFlag.Stacked))
            {
                UpdateAxisRanges();
            }
        }

        #endregion

        #region helper class

        /// <summary>
        /// Per-group state for gallery-driven sample data: the group's center, its range and
        /// half-range, the design object and the number of series it fills at each point.
        /// </summary>
        private class SolidData
        {
            public double center;
            public double range;
            public double halfRange;
            public IGalleryDesign gd;
            public int points;

            public SolidData()
            {
            }
        }

        #endregion
    }
}
