using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;

namespace SysaVo.ChartFX.Lite
{
	//
	//========================================================================
	#region MouseEventArgsX class
	/// <summary>
	/// Provides data for the MouseMove, MouseDown, MouseUp and MouseDblClk events. This class cannot be instantiated. You should get a reference to this object from event arguments.
	/// 
	/// </summary>
	/// <loc_desc_class_ignore>
	/// <loc id="MouseEventArgsX_desc_class" desc="Provides data for the MouseMove, MouseDown, MouseUp and MouseDblClk events. This class cannot be instantiated, please get a reference to this object from event arguments." />
	/// </loc_desc_class_ignore>
	/// <remarks>
	/// Use the HitType and Object properties to determine where the mouse is clicked. The <see cref="MouseEventArgsX.Series"/> property gives you access to index of the hit series if available. The <see cref="MouseEventArgsX.Point"/> is the index of the point in the hit series if available. Set the <b>Handled</b> property to True to avoid standard processing of the mouse event.
	/// </remarks>
	public sealed class MouseEventArgsX : MouseEventArgs
	{
		internal bool handledFlag;
		int SeriesIndex;
		int PointIndex;
		HitType HitT;
		object HitO;
		double HitV;

		internal MouseEventArgsX(MouseEventArgs args, global::SysaVo.ChartFX.Lite.Base.IUIObject obj, object objExtra) :
			base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
		{
			HitO = obj;
			if (obj != null)
			{
				HitT = obj.HitType;
			}
			else
				HitT = HitType.Background;
			ParseExtra(objExtra);
			handledFlag = false;
		}

		internal MouseEventArgsX(MouseEventArgs args, object obj, object objExtra, HitType hitType) :
			base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
		{
			HitT = hitType;
			HitO = obj;
			handledFlag = false;
			ParseExtra(objExtra);
		}

		private void ParseExtra(object objExtra)
		{
			if (objExtra is System.Drawing.Point)
			{
				System.Drawing.Point pt = (System.Drawing.Point)objExtra;
				SeriesIndex = pt.X;
				PointIndex = pt.Y;
				// A hit on a point says that point's value.
				ChartHitObject hit = HitO as ChartHitObject;
				HitV = hit != null ? hit.chart.Value[SeriesIndex, PointIndex] : 1e+108;
				return;
			}
			SeriesIndex = PointIndex = -1;
			if (objExtra is double)
				HitV = (double)objExtra;
			else
				HitV = 1e+108;
		}

		/// <summary>
		/// Indicates if event has been handled and standard processing is to not take place.
		/// </summary>
		public bool Handled
		{
			get
			{
				return handledFlag;
			}
			set
			{
				handledFlag = value;
			}
		}

		/// <summary>
		/// Returns the series index associated with the object that was hit, or -1 if no series is associated with the hit object. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>MouseEventArgsX.Series.class</locID>
		/// <localized desc="Returns the index of the object that was hit, or -1 if not applicable to the hit object. " />
		/// </loc_desc_ignore>
		public int Series
		{
			get
			{
				return SeriesIndex;
			}
		}

		/// <summary>
		/// Returns the point index associated with the object that was hit, or -1 if no point is associated with the hit object. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>MouseEventArgsX.Point.class</locID>
		/// <localized desc="Returns the index of the object that was hit, or -1 if not applicable to the hit object. " />
		/// </loc_desc_ignore>
		public int Point
		{
			get
			{
				return PointIndex;
			}
		}

		/// <summary>
		/// Returns the <see cref="HitType"/> structure representing the the type object that was hit. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>MouseEventArgsX.HitType.class</locID>
		/// <localized desc="Returns the type of object that was hit. " />
		/// </loc_desc_ignore>
		public HitType HitType
		{
			get
			{
				return HitT;
			}
		}

		/// <summary>
		/// Returns an object that represents the clicked item. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>MouseEventArgsX.Object.class</locID>
		/// <localized desc="Returns an object that represents the clicked item. " />
		/// </loc_desc_ignore>
		/// <value>
		///		This property contains <i>Nothing</i> if the click was made over the chart's background.
		/// </value>
		public object Object
		{
			get
			{
				return HitO;
			}
		}

		/// <summary>
		/// Returns the value for the point that was hit, or 1E+108 if no value is associated with the hit object. 
		/// </summary>
		public double Value
		{
			get
			{
				return HitV;
			}
		}
	} 
	#endregion


	#region GetTipEventArgs class
	/// <summary>
	/// Provides data for the GetTooltip event. This class cannot be instantiated. You should get a reference to this object from event arguments.
	/// 
	/// </summary>
	/// <loc_desc_class_ignore>
	/// <loc id="GetTipEventArgs_desc_class" desc="Provides data for the GetTooltip event. This class cannot be instantiated, you should get a reference to this object from event arguments. " />
	/// </loc_desc_class_ignore>
	public sealed class GetTipEventArgs : EventArgs
	{
		private int SeriesIndex, PointIndex;
		private HitType HitT;
		private object HitO;
		internal string tipText;
		internal bool textChanged;

		internal GetTipEventArgs(IUIObject obj, string sText)
		{
			if (obj != null)
			{
				HitT = obj.HitType;
				if (obj is ChartHitObject)
				{
					ChartHitObject b = (ChartHitObject) obj;
					SeriesIndex = b.seriesIndex;
					PointIndex = b.pointIndex;
				}
				else
					SeriesIndex = PointIndex = -1;
			}
			else
				HitT = HitType.Background;
			HitO = obj;
			tipText = sText;
			textChanged = false;
		}
		
		/// <summary>
		/// Returns the index of the series that was hit, or -1 if the 
		/// hit object does not have association with a series.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>GetTipEventArgs.Series.class</locID>
		/// <localized desc="Returns the index of the Series that was hit, or -1 if not applicable to the hit object." />
		/// </loc_desc_ignore>
		public int Series
		{
			get
			{
				return SeriesIndex;
			}
		}

		/// <summary>
		/// Returns the index of the point that was hit, or -1 if the 
		/// hit object does not have association with a point.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>GetTipEventArgs.Point.class</locID>
		/// <localized desc="Returns the index of the Point that was hit, or -1 if not applicable to the hit object." />
		/// </loc_desc_ignore>
		public int Point
		{
			get
			{
				return PointIndex;
			}
		}

		/// <summary>
		/// Returns the <see cref="HitType"/> structure representing the the type object that was hit. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>GetTipEventArgs.HitType.class</locID>
		/// <localized desc="Returns the HitType structure representing the the type object that was hit." />
		/// </loc_desc_ignore>
		public HitType HitType
		{
			get
			{
				return HitT;
			}
		}
		
		/// <summary>
		/// Returns a reference to the object that was hit.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>GetTipEventArgs.Object.class</locID>
		/// <localized desc="Returns a reference to the object that was hit." />
		/// </loc_desc_ignore>
		public object Object
		{
			get
			{
				return HitO;
			}
		}
		
		/// <summary>
		/// Gets or sets the text of the tip. 
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>GetTipEventArgs.Text.class</locID>
		/// <localized desc="Gets or sets the text of the tip." />
		/// </loc_desc_ignore>
		public string Text
		{
			get
			{
				return tipText;
			}
			set
			{
				tipText = value;
				textChanged = true;
			}
		}
	} 
	#endregion
	//
	//-------------------------------------------------------------------------------------
	#region CommandUIEventArgs class
	/// <summary>
	/// Provides data for the QueryCommandState event. This class cannot be instantiated. You should get a reference to this object from event arguments.
	/// 
	/// </summary>
	/// <loc_desc_class_ignore>
	/// <loc id="CommandUIEventArgs_desc_class" desc="Provides data for the QueryCommandState event. This class cannot be instantiated, you should get a reference to this object from event arguments." />
	/// </loc_desc_class_ignore>
	public sealed class CommandUIEventArgs : EventArgs
	{
		private int ItemID;
		internal bool handledFlag;
		private object HitO;
		private HitType HitT;
		internal CommandUIEventArgs(int nID, HitType hitType, object objHit)
		{
			ItemID = nID;
			handledFlag = false;
			this.HitT = hitType;
			this.HitO = objHit;
		}
		/// <summary>
		/// Indicates if event has been handled.
		/// </summary>
		public bool Handled
		{
			get
			{
				return handledFlag;
			}
			set
			{
				handledFlag = value;
			}
		}
		/// <summary>
		/// Gets the identifier of the command.
		/// </summary>
		public int ID
		{
			get
			{
				return ItemID;
			}
		}
		/// <summary>
		/// Returns the <see cref="HitType"/> structure representing the the type of the chart element for which the ToolBar button or menu items are requested. 
		/// </summary>
		public HitType HitType
		{
			get
			{
				return HitT;
			}
		}
		/// <summary>
		/// Returns a reference to the object which represents the chart element for which the ToolBar button or menu items are requested.
		/// </summary>
		public object Object
		{
			get
			{
				return HitO;
			}
		}
	}
	#endregion
	//
	//-------------------------------------------------------------------------------------
	#region ChangedByUserEventArgs class
	/// <summary>
	/// Useful for receiving notifications of user interaction where the designer needs to know about the changes made by the user. 
	/// </summary>
	public sealed class ChangedByUserEventArgs : EventArgs
	{
	}
	#endregion
	//
	//========================================================================
	#region ValueFormat class
	/// <summary>
	/// This class handles how the axis formats its labels and datapoints. ie. whether they are numbers, currency, date/time or custom.
	/// </summary>
	/// <loc_desc_class_ignore>
	/// <loc id="ValueFormat_desc_class" desc="This class handles how the axis formats its labels and datapoints. ie. whether they are numbers, currency, date/time or custom." />
	/// </loc_desc_class_ignore>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ValueFormat: IValueFormat, IPersistable
	{
		internal ToolFlags flags;
		internal AxisFormat formatValue;
		internal string customFormatText;
		internal int decimalPlaces;
		internal AxisBase owningAxis;

 		internal ValueFormat()
		{
			decimalPlaces = 2;
			UpdateFormatString(false);
		}
		internal ValueFormat(AxisBase axis) : this()
		{
			owningAxis = axis;
		}
 		//
		void IPersistable.Serialize(bool bStore, IPersistBase pb)
		{
			formatValue = (AxisFormat)pb.Serialize("Format", formatValue, AxisFormat.None);

			int nDecimalsDefault = owningAxis == null || !owningAxis.IsSecondaryAxis() ? 2 : 0;
			pb.Serialize("Decimals", ref decimalPlaces, nDecimalsDefault);
			if (bStore == false || (flags & ToolFlags.CustomFormat) != 0)
			{
				if (!bStore)
					customFormatText = null;
				pb.Serialize("CustomFormat", ref customFormatText, (string)null);
				if (!bStore && customFormatText != null && customFormatText.Length > 0)
					flags |= ToolFlags.CustomFormat;
			}
			else
			{
				string temp = null;
				pb.Serialize("CustomFormat", ref temp, (string)null);
			}
			if (!bStore)
				UpdateFormatString(false);
		}
  		//
		/// <summary>
		/// Gets or sets the custom axis labels format.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>ValueFormat.CustomFormat.class</locID>
		/// <localized desc="Gets or sets the custom axis labels format." />
		/// </loc_desc_ignore>
		/// <value>
		/// The request format. For further information, see <see langword="DateTime.ToString(string)"/> method in
		/// the MSDN library.
		/// </value>
		[DefaultValue(""), NotifyParentProperty(true),
		EldevexDescription("ValueFormat.CustomFormat")]
		public string CustomFormat
		{
			get
			{
				return (flags & ToolFlags.CustomFormat) != 0 ? customFormatText : "";
			}
			set
			{
				customFormatText = value;
				if (customFormatText != null && customFormatText.Length > 0)
					flags |= ToolFlags.CustomFormat;
				else
					flags &= ~ToolFlags.CustomFormat;
				UpdateFormatString(true);
			}
		}
		/// <summary>
		/// Gets or sets the axis values format.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>ValueFormat.Format.class</locID>
		/// <localized desc="Gets or sets the axis values format." />
		/// </loc_desc_ignore>
		[DefaultValue(AxisFormat.None), EldevexDescription("ValueFormat.Format")]
		[NotifyParentProperty(true)]
		public AxisFormat Format
		{
			get
			{
				return formatValue;
			}
			set
			{
				formatValue = value;
				UpdateFormatString(true);
			}
		}
		/// <summary>
		/// Specifies the number of digits to show after the decimal point.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>ValueFormat.Decimals.class</locID>
		/// <localized desc="Specifies the number of digits to show after the decimal point." />
		/// </loc_desc_ignore>
		[NotifyParentProperty(true), EldevexDescription("ValueFormat.Decimals")]
		public int Decimals
		{
			get
			{
				return decimalPlaces;
			}
			set
			{
				decimalPlaces = value;
				UpdateFormatString(true);
			}
		}
 		//
		internal System.Globalization.CultureInfo Culture
		{
			get
			{
				return null;
			}
		}
		//
		/// <summary>
		/// Formats the value of the specified <see cref="T:System.Double"></see> object as a series of characters using current format.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>ValueFormat.FormatNumber.class</locID>
		/// <localized desc="Formats the specified number using the current format." />
		/// </loc_desc_ignore>
		/// <param name="d">A <see cref="T:System.Double"></see> object to format.</param>
		/// <returns>A <see cref="T:System.String"></see> object showing the formatted object.</returns>
		public string FormatNumber(double d)
		{
			switch (formatValue)
			{
				case AxisFormat.Number:
				case AxisFormat.Currency:
				default:
					return d.ToString(customFormatText, Culture);
			}
		}

		/// <summary>
		/// Converts the specified <see cref="DateTime"/> object to represent this <see cref="ValueFormat"/> object. 
		/// Allows the user to have control over the format used in the user label.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>ValueFormat.FormatDateTime.class</locID>
		/// <localized desc="Converts the specified DateTime object to represent this ValueFormat object. Allows the user to have control over the format used in the user label." />
		/// </loc_desc_ignore>
		/// <param name="dt">A <see cref="DateTime"/> object to format.</param>
		/// <returns>A <see cref="String"/> object showing the formatted object.</returns>
		public string FormatDateTime(DateTime dt)
		{
			return dt.ToString(customFormatText, Culture);
		}
		
		internal bool IsEnabled
		{
			get
			{
				return true;
			}
		}
		internal string FormatNumberPlain(double v)
		{
			string sFormat = customFormatText;
			customFormatText = null;
			string str = FormatNumber(v);
			customFormatText = sFormat;
			return str;
		}
		internal double ParseNumber(string s)
		{
			switch (formatValue)
			{
				case AxisFormat.Number:
				case AxisFormat.Currency:
				default:
					return double.Parse(s, Culture);
			}
		}
		internal void UpdateFormatString(bool bRepaint)
		{
			if ((flags & ToolFlags.CustomFormat) == 0)
			{		// set the format string depending on the value format
				switch (formatValue)
				{
					case AxisFormat.Number:
						customFormatText = "N" + decimalPlaces;
						break;
					case AxisFormat.Currency:
						customFormatText = "C" + decimalPlaces;
						break;
					default:
						customFormatText = "f" + decimalPlaces;
						break;
				}
			}
			if (owningAxis != null)
				owningAxis.NotifyChanged(bRepaint);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeDecimals()
		{
			int nDecimalsDefault = owningAxis.IsSecondaryAxis() ? 0 : 2;
			return !(decimalPlaces == nDecimalsDefault);
		}
	} 
	#endregion
	//
	//========================================================================
	#region SeriesSettings class
	sealed internal class SeriesSettings : ChartStyleBase, IPersistable, IDisposable
	{
		public MultiFlag MultiFlags;
		public SeriesAttributes Attributes;
		public Chart OwnerChart;

		public static MultiFlag GetMultiFlag(AttributeCode code)
		{
			return MultiAttrsFromAttrEnum[(int)code];
		}

		internal SeriesSettings(Chart chart)
		{
			OwnerChart = chart;
			SetGallery(Gallery.Bar, 2, null, null);
			Attributes = new SeriesAttributes(this, -1);
			Legend = chart.VerticalAxis;
		}
		void IDisposable.Dispose()
		{
			RenderUtils.DisposeFont(ref LabelFont, false);
			if (Axis != null)
			{
				IDisposable idisp = Axis as IDisposable;
				if (idisp != null)
					idisp.Dispose();
				Axis = null;
				Fill = null;
			}
		}
		internal void SetGallery(Gallery gallery, int nGalleryIndex, IGalleryHandler objGall, IGalleryRenderer igall)
		{
			if (Fill != null)
				Fill.SetDataSource(
					nGalleryIndex, false, -1,
					OwnerChart as IChartData);
			if (objGall == null)
				GetGalleryObj(gallery, out objGall, out igall);
			ChartGallery = gallery;
			Dimensions = nGalleryIndex;
			Fill = igall;
			Axis = objGall;
			GalleryOptions = Axis.GetGalleryProp(nGalleryIndex);
			if (Fill != null)
				Fill.SetDataSource(
					nGalleryIndex, true, -1,
					OwnerChart as IChartData);
		}
		internal override int GetSeriesIndex()
		{
			return Axis.GetPropertyIndex(Dimensions);
		}
		
		void IPersistable.Serialize(bool bStoring, IPersistBase p)
		{
			if ((p.Flags & PersFlags.User) != 0)
			{
				ChartType masterDefault = ChartType.Default;
				ChartType master = ChartKind;
				if (bStoring)
				{
					ChartType userFlags = ChartType.NoBorders | ChartType.PointLabels | ChartType.Show3D |
						ChartType.Tool | ChartType.SerLegend | ChartType.Legend |
						ChartType.UserLegend | ChartType.Editor | ChartType.EachBar |
						ChartType.Cluster;
					masterDefault &= ~userFlags;
					master &= ~userFlags;
				}
				master = (ChartType)p.Serialize("TypeMask", master, masterDefault);
				if (!bStoring)
					ChartKind = master;
				uint grownUp = (uint)ChartKind;
				grownUp = RenderUtils.SerializeFlag(p, "Border", grownUp, 0x4000000, true, false);
				grownUp = RenderUtils.SerializeFlag(p, "PointLabels", grownUp, 0x200000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "Chart3D", grownUp, 0x100, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "ToolBar", grownUp, 0x400, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "MenuBar", grownUp, 0x400000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "SerLegBox", grownUp, 0x40000000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "LegendBox", grownUp, 0x1000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "UserLegendBox", grownUp, 0x4000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "DataEditor", grownUp, 0x40000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "MultipleColors", grownUp, 0x10000, false, true);
				grownUp = RenderUtils.SerializeFlag(p, "Cluster", grownUp, 0x20000, false, true);
				ChartKind = (ChartType)(int)grownUp;
			}
			else
			{
				ChartKind = (ChartType)p.Serialize("TypeMask", ChartKind, ChartType.Default);
				if ((p.FileMask & 16) != 0)
					MultiFlags = (MultiFlag)p.Serialize("MultiMask", MultiFlags, default(MultiFlag));
			}
			p.Serialize("Volume", ref BarWidth, (short)75);
			p.Serialize("MarkerSize", ref Spacing, (short)3);
			Line = (LineInfo)p.Serialize("Line", Line, (string)null, ObjFlags.PrefixName);
			BorderMode = (BorderEffect)p.Serialize("BorderEffect", BorderMode, BorderEffect.Dark);
			p.Serialize("LabelAngle", ref ExtraSpacing, (short)0);
			Marker = (MarkerShape)p.Serialize("MarkerShape", Marker, MarkerShape.Rect);
			TextAlign = (SysaVo.ChartFX.Lite.Base.TextFormatFlags)p.Serialize("LabelAlign", TextAlign,
				SysaVo.ChartFX.Lite.Base.TextFormatFlags.CENTER | SysaVo.ChartFX.Lite.Base.TextFormatFlags.BOTTOM);
			p.Serialize("CylSides", ref Offset, (short)0);
			p.Serialize("Picture", ref Background, ObjFlags.None);
			ColorScheme = (Scheme)p.Serialize("Scheme", ColorScheme, Scheme.Solid);
			p.Serialize("URL", ref Caption, (string)null);
			StackMode = (Stacked)p.Serialize("Stacked", StackMode, Stacked.No);
			Gallery gallery = (Gallery)p.Serialize("Gallery", ChartGallery, Gallery.Bar);
			if ((int)gallery > 5)
			{
				p.Serialize("GalleryIndex", ref Dimensions, 0);
				Axis = (IGalleryHandler)p.Serialize("GalleryObj", Axis, (string)null, ObjFlags.External);
			}
			else
				Dimensions = (int)gallery;
			if (!bStoring)
			{
				if ((int)gallery > 5)
					Fill = Axis as IGalleryRenderer;
				else
				{
					Axis = null;
					Fill = null;
				}
								
				SetGallery(gallery, Dimensions, Axis, Fill);
			}
			p.Serialize("MarkerStep", ref Layers, (short)1);
			Smoothing = (SmoothFlags)p.Serialize("SmoothFlags", Smoothing,
					(SmoothFlags.Fill | SmoothFlags.Border | SmoothFlags.Text));
			LabelFont = (Font)p.SerializeAsFont("PointLabelFont", LabelFont, ObjFlags.None);
			p.Serialize("PointLabelColor", ref BorderColor, Color.Empty);
		}
		
		internal void StoreGalleryObj(Gallery gallery, IGalleryHandler gall, bool bNow)
		{
			if (OwnerChart.ExtraObjects == null)
				OwnerChart.ExtraObjects = new IGalleryHandler[5];
			RenderUtils.SetDisplayInfoRecursive(gall, OwnerChart.DisplayInfoState);
			OwnerChart.ExtraObjects[(int)gallery - 1] = gall;
			if (bNow)
			{
				Axis = gall;
				Fill = gall as IGalleryRenderer;
			}
		}
		internal void GetGalleryObj(Gallery gallery, out IGalleryHandler objGall, out IGalleryRenderer igall)
		{
			igall = null;
			if (gallery == ChartGallery && Axis != null)
			{
				objGall = Axis;
				igall = Fill;
				return;
			}
			if (OwnerChart.ExtraObjects != null)
			{
				objGall = OwnerChart.ExtraObjects[(int)gallery - 1];
				if (objGall != null)
				{
					igall = objGall as IGalleryRenderer;
					return;
				}
			}
			switch (gallery)
			{
				case Gallery.Lines:
					objGall = new GalleryObj.Line();
					break;
				case Gallery.Area:
					objGall = new GalleryObj.Area();
					break;
				case Gallery.Scatter:
					objGall = new GalleryObj.Scatter();
					break;
				case Gallery.Pie:
					objGall = new GalleryObj.Pie();
					break;
				default:
					objGall = new GalleryObj.Bar();
					break;
			}
			StoreGalleryObj(gallery, objGall, false);
			igall = objGall as IGalleryRenderer;
		}				
		
		internal bool ApplySeriesSettings(int nSeriesIndex, Gallery gallArg, IGalleryHandler objGall, bool gallArgSet, bool bNotify)
		{
			int subSeries, nCollSeries;
			IGalleryRenderer igallArg;
			GalleryProp obProps;
			SeriesAttributes attrCur;
			int nNewGallIndex;
			bool recalc = false;

			nNewGallIndex = (int)gallArg > 5 ? 0 : (int)gallArg;
			nCollSeries = 1;
			attrCur = OwnerChart.GetSeriesAttributesForBar(nSeriesIndex, 0);
			if (objGall == null)
				GetGalleryObj(gallArg, out objGall, out igallArg);
			else
				igallArg = objGall as IGalleryRenderer;
			subSeries = objGall.GetPropertyIndex((int)gallArg);
			obProps = objGall.GetGalleryProp((int)gallArg);
			if (gallArgSet)
			{
				if (attrCur.SeriesProperties != null &&
					!attrCur.SeriesProperties.CanShowItem((int)attrCur.Gallery, nSeriesIndex))
					return false;
				nCollSeries = OwnerChart.PrimaryData.Series;
				if (subSeries > nCollSeries ||
					(nSeriesIndex == -1 && (nCollSeries % subSeries) != 0))
					return false;
				if ((obProps & GalleryProp.NoMulti) != 0 ||
					(subSeries == nCollSeries && Fill == null ||
					(obProps & GalleryProp.NoBorderCap) !=
					(GalleryOptions & GalleryProp.NoBorderCap)))
					nSeriesIndex = -1;
			}
			Gallery orig = attrCur.Gallery;
			IGalleryHandler igallOld = attrCur.Galleries;

			GalleryProp obOldProps = igallOld.GetGalleryProp((int)orig);
			SetPropFlag objChanges = SetPropFlag.SizeChanged | SetPropFlag.Invalidate |
					SetPropFlag.Editor |
					SetPropFlag.LegendSeries | SetPropFlag.LegendValues | SetPropFlag.LegendUser |
					SetPropFlag.ToolOther | SetPropFlag.ToolGallery | SetPropFlag.Tool3D |
					SetPropFlag.ToolAxisY | SetPropFlag.ToolAxisX |
					SetPropFlag.ApplyToAll;
			if (nSeriesIndex == -1)
			{
				gallArgSet = false;
				if ((obOldProps & (GalleryProp.XY |
					GalleryProp.PseudoXY)) !=
					(obProps & (GalleryProp.XY |
					GalleryProp.PseudoXY)))
				{
					objChanges |= SetPropFlag.Margins;
					recalc = true;
				}
			}
			if (gallArgSet)
			{
				int subSeriesOld = igallOld.GetPropertyIndex((int)orig);
				int nSeriesTmp = nSeriesIndex;
				int i = 1;
				for (; i < subSeriesOld; ++i)
				{
					if (i > nSeriesIndex || OwnerChart.GetSeriesAttributesForBar(nSeriesIndex - i,
						MultiFlag.Gallery).Gallery != orig)
						break;
					nSeriesTmp--;
				}
				if ((nSeriesTmp + subSeries) > nCollSeries)
					return false;
				if (subSeries > subSeriesOld)
				{
					int nSeriesCheck = nSeriesTmp;
					i = 0;
					while (i < subSeries)
					{
						if (OwnerChart.SeriesSettings.GetOrDefault(nSeriesCheck).Gallery != orig)
							return false;
						++i;
						++nSeriesCheck;
					}
				}
				else
					subSeries = subSeriesOld - subSeriesOld % subSeries;
				for (i = 0; i < subSeries; ++i)
				{
					OwnerChart.GetSeriesAttributesForBar(nSeriesTmp, MultiFlag.Gallery).ApplyGallery(
						gallArg, nNewGallIndex, objGall, igallArg, null);
					++nSeriesTmp;
				}
				for (; i < subSeriesOld; ++i)
				{
					OwnerChart.GetSeriesAttributesForBar(nSeriesTmp, MultiFlag.Gallery).ApplyGallery(
						Gallery.Bar, 2, null, null, null);
					++nSeriesTmp;
				}
			}
			else if (nSeriesIndex == -1)
				SetGallery(gallArg, nNewGallIndex, objGall, igallArg);
			else
				attrCur.ApplyGallery(gallArg, nNewGallIndex, objGall, igallArg, null);
			if (gallArgSet && OwnerChart.SecondaryData.XValueArray.HasData && (obProps &
				GalleryProp.XY) == 0 && (GalleryOptions &
				GalleryProp.XY) != 0)
				SetGallery(gallArg, nNewGallIndex, objGall, igallArg);
			bool bOldStagger = OwnerChart.DisplayInfoState.IsInverted;
			OwnerChart.DisplayInfoState.UpdateHorizontalFlag();
			if (bOldStagger != OwnerChart.DisplayInfoState.IsInverted && OwnerChart.ToolHost != null)
				OwnerChart.ToolHost.UpdateCommandStates(SetPropFlag.ToolAxisY | SetPropFlag.ToolAxisX);
			if (nSeriesIndex == -1)
			{
				MultiFlags &= ~MultiFlag.Gallery;
				if (OwnerChart.SeriesSettings != null)
					OwnerChart.SeriesSettings.AllHaveAttribute(AttributeCode.Gallery);
			}
			if (bNotify && OwnerChart.IsDesignMode)
				objChanges &= ~(SetPropFlag.Editor | SetPropFlag.LegendSeries |
					SetPropFlag.LegendValues | SetPropFlag.LegendUser |
					SetPropFlag.ToolOther | SetPropFlag.ToolAxisY |
					SetPropFlag.ToolAxisX);
			if (recalc)
				OwnerChart.Axes.RefreshLabels();
			OwnerChart.ApplyPropertyChange(objChanges);
			return true;
		}
		internal bool IsOneSeries()
		{
			if ((GalleryOptions & GalleryProp.OneSeries) == 0)
				return false;
			return true;
		}
		internal Color GetSeriesColor(int nPointIndex, int nSeriesIndex)
		{
			return OwnerChart.Palette.GetSeriesColor(IsOneSeries() ? nPointIndex : nSeriesIndex);
		}
		readonly static MultiFlag[] MultiAttrsFromAttrEnum =
		{
			MultiFlag.TypeMask, MultiFlag.CylSides,
			MultiFlag.MarkerShape, MultiFlag.MarkerSize,
			MultiFlag.Picture, MultiFlag.Volume,
			MultiFlag.BorderWidth, MultiFlag.BorderStyle,
			MultiFlag.BorderColor, MultiFlag.LabelAlign,
			MultiFlag.LabelAngle, MultiFlag.Scheme,
			MultiFlag.BorderEffect, MultiFlag.Color,
			MultiFlag.BkColor, MultiFlag.Url,
			MultiFlag.SmoothFlags, MultiFlag.MarkerStep,
			MultiFlag.Stacked, MultiFlag.YAxis,
			MultiFlag.Gallery, MultiFlag.Pattern,
			MultiFlag.Visible, MultiFlag.Border,
			MultiFlag.PointLabels, MultiFlag.SeparateSlice,
			MultiFlag.LabelColor, MultiFlag.LabelFont,
			MultiFlag.Tag, MultiFlag.HandlePostbackEvent,
			MultiFlag.LineCap, MultiFlag.LineCap, 0, 0
		};
	} 
	#endregion
	//
	//========================================================================
	#region DisplayBaseCollection class
	/// <summary>
	/// Serves as a base class for collections of chart items that notify the chart display when they change. 
	/// </summary>
	public abstract class DisplayBaseCollection : MarshalByRefObject, ICollection, IRequiresDisplayInfo, IDisposable
	{
		internal IDisplayInfo displayInfo;
		internal ArrayList items;
		
		//
		/// <summary>
		/// Deriving classes need to override this method to provide an instance of a new item for this collection.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>DisplayBaseCollection.NewItem.method</locID>
		/// <localized desc="Deriving classes need to override this method to provide an instance of a new item for this collection." />
		/// </loc_desc_ignore>
		/// <returns>Returns an instance to the newly created object.</returns>
		protected abstract IRequiresDisplayInfo NewItem();
		//
		/// <summary>
		/// Default class constructor.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>DisplayBaseCollection.DisplayBaseCollection.class</locID>
		/// <localized desc="Default class constructor." />
		/// </loc_desc_ignore>
		protected DisplayBaseCollection()
		{
			items = new ArrayList();
		}
		//
		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo di)
		{
			displayInfo = di;
		}
		//
		void ICollection.CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}
		//
		/// <summary>
		/// Returns the total count of items in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return items.Count;
			}
		}
		//
		bool ICollection.IsSynchronized
		{
			get
			{
				return items.IsSynchronized;
			}
		}
		//
		object ICollection.SyncRoot
		{
			get
			{
				return items.SyncRoot;
			}
		}
		//
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
		
		void IDisposable.Dispose()
		{
			foreach (IDisposable disp in List)
				disp.Dispose();
		}
		
		internal void InitializeItem(object b, int nIndex)
		{
			if (displayInfo != null)
				RenderUtils.SetDisplayInfoRecursive(b, displayInfo);
			RenderUtils.SetPositionRecursive(b, nIndex);
		}
		//
		internal void ExtendTo(int nIndexLast)
		{
			for (int nIndex = nIndexLast + 1, n = Count; n < nIndex; ++n)
			{
				IRequiresDisplayInfo b = NewItem();
				InitializeItem(b, n);
				this.List.Add(b);
			}
		}
		//
		/// <summary>
		/// Gives access to the underlying list for deriving classes.
		/// </summary>
		protected ArrayList List
		{
			get
			{
				return items;
			}
		}
		//
		/// <summary>
		/// Should be called by deriving classes to notify <see cref="DisplayBaseCollection"/>
		/// that the data has been changed.
		/// </summary>
		protected void UpdateDisplay()
		{
			if (displayInfo != null)
			{
				this.displayInfo.Repaint();
			}
		}
		//
		/// <summary>
		/// Returns the index of the specified object in the collection.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>DisplayBaseCollection.IndexOf.method</locID>
		/// <localized desc="Returns the index of the specified object in the collection." />
		/// </loc_desc_ignore>
		/// <param name="obj">The object to locate.</param>
		/// <returns>The index of the object, or -1 if it is not found.</returns>
		public int IndexOf(object obj)
		{
			return items.IndexOf(obj);
		}
		//
		/// <summary>
		/// Removes all objects from the collection.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>DisplayBaseCollection.Clear.method</locID>
		/// <localized desc="Removes all objects from the collection." />
		/// </loc_desc_ignore>
		public void Clear()
		{
			items.Clear();
			UpdateDisplay();
		}
		//
		/// <summary>
		/// Removes a specific object from the collection based on its index from the beginning
		/// of the collection.
		/// </summary>
		/// <loc_desc_ignore>
		/// <locID>DisplayBaseCollection.RemoveAt.method</locID>
		/// <localized desc="Removes a specific object from the collection based on its index from the beginning of the collection." />
		/// </loc_desc_ignore>
		/// <param name="index">The index of the object to remove.</param>
		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
			for (int i = index; i < items.Count; ++i)
				RenderUtils.SetPositionRecursive(items[i], i);
			UpdateDisplay();
		}

		protected void AddItems(ICollection collection)
		{
			int nIndex = Count;
			foreach (object o in collection)
				InitializeItem(o, nIndex++);
			List.AddRange(collection);
			UpdateDisplay();
		}
	} 
	#endregion
}
