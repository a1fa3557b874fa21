namespace SysaVo.ChartFX
{		
	/// <summary>
	/// Open/High/Low/Close bar values enumeration.
	/// </summary>
	public enum OHLC
	{
		/// <summary>
		/// Bottom - minimum price of the trading period.
		/// </summary>
		LOW,
		/// <summary>
		///  Opening price.
		/// </summary>
		OPEN,
		/// <summary>
		/// Closing price.
		/// </summary>
		CLOSE,
		/// <summary>
		/// Highest price.
		/// </summary>
		HIGH
	}

	/// <summary>
	/// High/Low/Close bar values enumeration.
	/// </summary>
	public enum HLC
	{
		/// <summary>
		/// Bottom - low point.
		/// </summary>
		LOW,
		/// <summary>
		/// Closing point.
		/// </summary>
		CLOSE,
		/// <summary>
		/// Highest point.
		/// </summary>
		HIGH
	}
}
