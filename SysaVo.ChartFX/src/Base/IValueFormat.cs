using System;
using System.Globalization;

namespace SysaVo.ChartFX.Base
{

	/// <summary>
	/// Number and date formatting for axes and labels.
	/// </summary>
	public interface IValueFormat
	{
		//	number formatting ( main formatting object = tickmarks )
		//
		string CustomFormat
		{
			get;
			set;
		}

		/// <summary>
		/// Format selects the formatting mode; CustomFormat and Decimals tune it.
		/// </summary>
		AxisFormat Format
		{
			get;
			set;
		}

		int Decimals
		{
			get;
			set;
		}

		// number formatting
		string FormatNumber( double d);
		//	Date & Time formatting
		string FormatDateTime( DateTime dt);
		/// <summary>
		/// Culture is read-only and applies to both number and date formatting.
		/// </summary>
		CultureInfo Culture {get;}
	};

}
