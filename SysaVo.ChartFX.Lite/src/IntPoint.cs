namespace SysaVo.ChartFX.Lite {
  using System;
  using System.Globalization;
  
  /// <summary>
  /// Describes the location of the Chart screen coordinates.
  /// This structure is used for both horizontal and vertical coordinates.
  /// </summary>
  internal struct IntPoint {
    /// <summary>
    /// Value for the X coordinate.
    /// </summary>
    public int X;
    /// <summary>
    /// Value for the Y coordinate.
    /// </summary>
    public int Y;

    /// <summary>
    /// Initializes a new instance of the structure.
    /// </summary>
    /// <param name="xValue">The horizontal value. Corresponds to the X member.
    /// </param>
    /// <param name="yValue">The vertical value. Corresponds to the Y member.
    /// </param>
    public IntPoint(int xValue, int yValue) {
      X = xValue;
      Y = yValue;
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent String
    /// representation (for example, "{X,Y}").
    /// </summary>
    /// <returns>A String that contains the two values of the structure.
    /// </returns>
    public override string ToString() {
      // The output uses the current culture, so the formatting of the numbers can differ between
      // machines.
      return String.Format(CultureInfo.CurrentCulture, "{0},{1}", X, Y);
    }
  }

}
