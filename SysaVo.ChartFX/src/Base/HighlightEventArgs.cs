using System;

namespace SysaVo.ChartFX.Base {
	///<summary>
	/// Defines HighlightEventArgs class.
	///</summary>
	public class HighlightEventArgs : EventArgs {
		/// <summary>
		/// Highlight state travels with the event; every field can be changed after construction
		/// through its setter.
		/// </summary>
		HighlightModes	mode;
		int				series,point;
		/// <summary>
		/// Filled only when a whole set of attributes changes; stays null for the point-based
		/// constructor.
		/// </summary>
		object			attributes;

		///<summary>Default constructor.
		///</summary>
		public HighlightEventArgs () {}

		///<summary>
		/// Constructor.
		///</summary>
		public HighlightEventArgs (HighlightModes mode,int series,int point) {
			// Attributes is left null by this constructor.
			this.mode = mode;
			this.series = series;
			this.point = point;
		}

		///<summary>
		/// Mode.
		///</summary>
		public HighlightModes Mode {
			get {return mode;}
			set {mode = value;}
		}

		///<summary>
		/// Series associated with the event.
		///</summary>
		public int Series {
			get {return series;}
			set {series = value;}
		}

		///<summary>
		/// Point associated with the event.
		///</summary>
		public int Point {
			get {return point;}
			set {point = value;}
		}

		///<summary>
		/// Attributes associated with the event (HighlightAllEventArgs).
		///</summary>
		public object Attributes {
			get {return attributes;}
			set {attributes = value;}
		}
	}
}
