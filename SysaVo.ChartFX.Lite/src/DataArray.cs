namespace SysaVo.ChartFX.Lite {
  using System;
  using System.Runtime;
  using System.Security.Permissions;
  using SysaVo.ChartFX;
  using System.Security.Cryptography;
  using SysaVo.ChartFX.Lite.Base;

  /// <summary>
  /// A class that represents a Data Array.
  /// </summary>
  /// <remarks>
  /// The DataArray class was created for optimization purposes and provides an alternative
  /// way to set and retrieve Chart data values. Chart data values are available through 
  /// the IChartData interface.
  /// </remarks>
  /// <example>
  /// See the DataArray class.
  /// It shows how to set a color value in a DataArray.
  /// </example>
  public class DataArray : IDataArrayEx, IDataArray, IPersistable {
    /// <summary>
    /// Values are held flat, one series after another. mValues stays null until ReOrder or the
    /// constructor that takes values supplies an array.
    /// </summary>
    private IData mData;
    private double[] mValues;
    private bool mfYAxis;

    /// <summary>
    /// Constructs a <see cref="DataArray"/> object.
    /// </summary>
    public DataArray() {
    }

    internal DataArray(IData data, bool bYAxis, double[] dValues)
        : this(data, bYAxis) {
      mValues = dValues;
    }

    internal DataArray(IData data, bool bYAxis) {
      mData = data;
      mfYAxis = bYAxis;
      mValues = null;
    }

    void IPersistable.Serialize(bool fWrite,
        IPersistBase persist) {
      mValues = (double[])persist.Serialize("Data",
        mValues, null, ObjFlags.Array);
    }

    /// <overloads>
    /// Gets or sets a data value by index or indices.
    /// </overloads>
    /// <summary>
    /// Gets or sets a data value by series and point index.
    /// </summary>
    /// <param name="series">A zero based series index.</param>
    /// <param name="point">A zero based point index.</param>
    /// <returns>The data value.</returns>
    /// <example>
    /// This example shows how to fill a DataArray with data.
    /// <code>
    /// <c>' Assumes OptimizeMemory = True.
    /// Dim colorArray As New DataArray
    /// colorArray.ReOrder 5, 100
    /// Dim i, j As Integer
    /// For i = 0 To 4
    ///   For j = 0 To 100
    ///     colorArray(i, j) = j Mod 3
    ///   Next j
    /// Next i
    /// With <see cref="Chart"/>1
    ///   .DataSourceSettings = SysaVo.ChartFX.DataSource.Points Or SysaVo.ChartFX.DataSource.SeriesColor Or SysaVo.ChartFX.DataSource.SeriesName
    ///   .DataSource = colorArray
    /// End With
    /// </c>
    /// </code>
    /// </example> 
    public double this[int series, int point] {
      get {
        if (mValues == null)
          throw new ArgumentOutOfRangeException();
        // The flat index comes from mData, so an index of zero or more within range reads the
        // stored value. A larger index throws.
        int index = mData.GetDataIndex(series, point);
        if (index < mValues.Length) {
          return mValues[index];
        }
        throw new ArgumentOutOfRangeException();
      }
      set {
        // The setter grows the data through mData before writing, so a write outside the current
        // size extends the data instead of failing. When no array is allocated, only FitNewValue
        // sees the value.
        int real = mData.GetPointFromIndex(point);
        mData.AdjustSize(series, real);
        if (mValues != null) {
          int index = mData.GetDataIndexFromOffset(series, real);
          mValues[index] = value;
        }
        mData.FitNewValue(series, real, mfYAxis, value);
      }
    }

    private void Alloc(int series, int point, bool bDefVal) {
      // A series*point product that overflows int turns negative, so the checked cast to uint
      // throws instead of allocating.
      int nTotal = series * point;
      mValues = new double[checked((uint)nTotal)];
      if (bDefVal) {
        for (int i = 0, si = 0; si < series; si++) {
          for (int pi = 0; pi < point; pi++) {
            // When allocHidden is true, each slot starts with this large sentinel value.
            mValues[i++] = 1.0e+108;
          }
        }
      }
    } // Alloc

    /// <summary>
    /// Gets or sets a data value by index to a serialized one dimensional memory buffer.
    /// </summary>
    /// <param name="index">A zero based buffer index.</param>
    /// <returns>The data value.</returns>
    /// <example>
    /// See example under the this[int series, int point] public property.
    /// </example> 
    public double this[int index] {
      get { return mValues[index]; }
      set { mValues[index] = value; }
    }

    /// <summary>
    /// Reorders the internal data so that rows and points are contiguous.
    /// </summary>
    /// <param name="series">The number of series.</param>
    /// <param name="points">The number of points per series.</param>
    /// <param name="allocHidden">values will be initialized to 'invisible'.</param>
    public void ReOrder(int series, int points, bool allocHidden) {
      // Reallocates to series x points and copies the overlapping corner row by row. For example,
      // going from 3x10 to 2x5 keeps points 0..4 of series 0 and 1.
      double[] oldData;
      int oldSeries = mData != null ? mData.Series : 0, oldPoints = mData != null ? mData.Points : 0;
      // Nothing is done when the shape is unchanged and data already exists.
      if (mValues != null && oldSeries == series && oldPoints == points)
        return;
      oldData = mValues;
      Alloc(series, points, allocHidden);
      if (oldData == null)
        return;

      int rows = Math.Min(series, oldSeries);
      int ptLim = Math.Min(points, oldPoints);

      for (int r = 0, otot = 0, ntot = 0; r < rows; r++) {
        for (int i = 0; i < ptLim; i++)
          mValues[ntot + i] = oldData[otot + i];
        // Old and new rows have different strides, so each source and destination offset moves by
        // its own point count.
        otot += oldPoints;
        ntot += points;
      }
    }

    /// <summary>
    /// Releases the memory associated with the data values.
    /// </summary>
    /// <remarks>
    /// This method will free the memory associated with the underlying DataArray object.
    /// All data values in the DataArray will be lost.
    /// </remarks>
    public void ClearData() {
      mValues = null;
    }

    /// <summary>
    /// Returns a Boolean value that indicates if the DataArray has been initialized.
    /// </summary>
    /// <remarks>
    /// This method can be used to determine if a DataArray object has been allocated 
    /// memory.  Many of the other members of the DataArray object will throw an 
    /// <see cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</see> error 
    /// if accessed prior to allocating memory.
    /// </remarks>
    public bool HasData { get { return mValues != null; } }

    /// <summary>
    /// Gets or sets the data object that the values belong to.
    /// </summary>
    public IData DataObj {
      get { return mData; }
      set { mData = value; }
    }
  }

  /// <summary>
  /// The Chart data object depending on the data source setting.
  /// </summary>
  /// <example> 
  /// This example shows how to fill a 2D array with data.
  /// <code>
  /// <c>' Assumes OptimizeMemory = False.
  /// With <see cref="SysaVo.ChartFX.Lite.Chart"/>1
  ///   .ChartData.Series = 5
  ///   .DataSourceSettings = SysaVo.ChartFX.DataSource.Points Or SysaVo.ChartFX.DataSource.SeriesOther Or SysaVo.ChartFX.DataSource.SeriesName
  ///   Dim i, j As Integer
  ///   For i = 0 To .ChartData.Series - 1
  ///     For j = 0 To 100
  ///       .ChartData.Y(i, j) = Math.Sin(j * 3.14 / 50) * 10000 * (i + 1)
  ///     Next j
  ///   Next i
  /// End With
  /// </c>
  /// </code>
  /// <code>
  /// <c>
  /// ' Assumes OptimizeMemory = True.
  /// Dim colors As New SysaVo.ChartFX.Lite.DataArray
  /// colors.ReOrder 5, 100
  /// Dim i, j As Integer
  /// For i = 0 To 4
  ///   For j = 0 To 100
  ///     colors(i, j) = j Mod 3
  /// Next j
  /// End With
  /// With <see cref="SysaVo.ChartFX.Lite.Chart"/>1
  ///   .DataSourceSettings = SysaVo.ChartFX.DataSource.Points Or SysaVo.ChartFX.DataSource.SeriesColor Or SysaVo.ChartFX.DataSource.SeriesName
  ///   .DataSource = colors
  /// End With
  /// </c>
  /// </code>
  /// </example>
  public class ChartDataObj {
    internal IDataArray dataArray;

    internal ChartDataObj(IDataArray dataArray) {
      this.dataArray = dataArray;
    }

    /// <summary>
    /// Gets or sets the data value by zero based series (row) and point (column).
    /// </summary>
    /// <param name="series">The zero based series value.</param>
    /// <param name="point">The zero based point value.</param>
    /// <returns>The data value.</returns>
    /// <example>
    /// For an example of how to use this method see the <see cref="SysaVo.ChartFX.Lite.ChartDataObj">ChartDataObj</see> class.
    /// </example>
    public double this[int series, int point] {
      get { return dataArray[series, point]; }
      set { dataArray[series, point] = value; }
    }
  }

}
