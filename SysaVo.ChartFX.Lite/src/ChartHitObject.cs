/*
 * Records a hit on one data point, keeping the chart, series index and point index given to the
 * constructor. The IUIObject members give fixed answers: a null string, an empty colour, -1 for
 * the command menu, false for mouse tracking, and no action on commands. Only GetAttributeInfo
 * reads live data, looking up the series URL through the chart.
 */
namespace SysaVo.ChartFX.Lite
{
	using System.Data;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.Serialization.Formatters.Binary;
	using SysaVo.ChartFX.Lite.Base;
	using SysaVo.ChartFX.Lite.Design;

	#region Class ChartHitObject

	/// <summary>
	/// Hit result for a single data point of a series; hitType is always Point when built here.
	/// </summary>
	internal sealed class ChartHitObject : IUIObject
	{
		public ChartHitObject(Chart chart, int nSeries, int nPoint)
		{
            this.chart = chart;
            this.seriesIndex = nSeries;
			this.pointIndex = nPoint;
			this.hitType = HitType.Point;
		}
		#region Helper Methods

		/// <summary>
		/// Only URL is handled. A series without its own URL falls back to the frame-level value.
		/// </summary>
		private object GetAttributeInfo(AttributeCode info)
		{
			switch (info)
			{
				case AttributeCode.URL:
				{
					// Series attributes are fetched with a null renderer and the Url flag.
					SeriesAttributes sa = chart.GetSeriesAttributes(null,seriesIndex,MultiFlag.Url);
					string szUrl = (string)sa.GetAttribute(AttributeCode.URL);
					if (szUrl == null)
						return chart.Frame.Caption;
					else
						return szUrl;
				}
			}
			// Every attribute code other than URL yields null.
			return null;
		}

		#endregion // Helper Methods

		#region Implementation of IUIObject

		string IUIObject.GetString(UIString info)
		{
			return null;
		}

		Color IUIObject.GetColor(UIColor info)
		{
			return Color.Empty;
		}

		int IUIObject.GetCommandMenu(object parent, int x, int y)
		{
            return -1;
		}

		HitType IUIObject.HitType
		{
			get
			{
				return hitType;
			}
		}

		bool IUIObject.MouseTrack(int x ,int y)
		{
            return false;
		}

		void IUIObject.OnCommandEvent(object parent, CommandsEventArgs e)
        {
        }
        #endregion

        #region Fields

        internal Chart chart;
		internal int seriesIndex;
		internal int pointIndex;
		internal HitType hitType;
		/// <summary>
		/// The constructor leaves bounds, galleryProperties and hitValue at their defaults: an
		/// empty rectangle and zero.
		/// </summary>
		internal System.Drawing.Rectangle bounds;
        internal SysaVo.ChartFX.Lite.Base.GalleryProp galleryProperties;
        internal int hitValue;
		#endregion // Fields
	}

	#endregion // Class ChartHitObject
}
