/*
 * Feeds a chart from a bound data source. The DataSource setter hooks change events on the source,
 * RequestRefresh guards against repeated reads and then runs ReadData, and ReadData walks a cursor
 * from CreateProvider, turning each column into values or labels. Column types come from
 * GetDataTypes and GetDataType, and the DataType collection can override them by index. SyncFlags
 * is the state shared by the setter, the event handlers and RequestRefresh: it stops nested reads
 * and drops the one non-forced request that follows a forced one. Events must be unhooked while
 * dataSource still names the old source, because UnhookEvents finds its targets through that
 * field.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	public sealed class DataSourceSettings
	{
		/// <summary>
		/// Refreshing guards against re-entry while ReadData runs; ForceRefresh marks that a
		/// refresh was just forced so the binding context change that follows is swallowed.
		/// </summary>
		enum SyncFlags
		{
			Refreshing		= 1,
			ForceRefresh	= 2
		};

		/// <summary>
		/// Either an IDataCursor used directly, or any object the chart's BindingContext can give a
		/// manager for; null makes ReadData return without touching the chart.
		/// </summary>
		object dataSource;
		Chart chart;
		/// <summary>
		/// Built once in the constructor, so the same handler instances are added in HookTable and
		/// HookListChanged and removed in UnhookTable and UnhookEvents.
		/// </summary>
		ListChangedEventHandler listChangedHandler;
		DataRowChangeEventHandler rowChangedHandler;
		DataColumnChangeEventHandler columnChangedHandler;

		SyncFlags syncFlags;
		/// <summary>
		/// Created on first read of DataType; while it stays null, ReadData applies no overrides.
		/// </summary>
		DataTypeCollection dataTypeCollection;
		DataStyle dataStyle;
		/// <summary>
		/// Joins label columns when a row has more than one, e.g. "North" and "East" become "North
		/// - East" with the default.
		/// </summary>
		string labelSeparator;

		internal DataSourceSettings(Chart chart)
		{
			this.chart = chart;
			this.listChangedHandler = new ListChangedEventHandler(this.OnListChanged);
			this.rowChangedHandler = new DataRowChangeEventHandler(this.OnRowChanged);
			this.columnChangedHandler = new DataColumnChangeEventHandler(this.OnColumnChanged);
			this.dataStyle = DataStyle.Default;
			this.labelSeparator = " - ";
		}

		/// <summary>
		/// The list argument is not used; a stored cursor is returned as is, otherwise the binding
		/// manager is looked up for the stored data source. Returns null when the chart's binding
		/// context yields no manager.
		/// </summary>
		internal Base.IDataCursor CreateProvider(object list)
		{
			if(this.dataSource is Base.IDataCursor)
			{
				return (Base.IDataCursor)this.dataSource;
			}

			BindingContext bindingContext = chart.BindingContext;
			// BindingContext returns one manager per data source, so this read moves the same
			// current position that controls bound through this context see, which is why ReadData
			// saves and restores Position.
			BindingManagerBase bindingManager = bindingContext[this.dataSource];
			if(bindingManager != null)
			{
				return new BindingManagerProvider(bindingManager);
			}

			return null;
		}

		[
		Browsable(false)
		]
		public DataTypeCollection DataType
		{
			get
			{
				if(this.dataTypeCollection == null)
				{
					dataTypeCollection = new DataTypeCollection();
				}

				return dataTypeCollection;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValue(DataStyle.Default)
		]
		public DataStyle DataStyle
		{
			get { return dataStyle; }
			set { dataStyle = value; }
		}

		/// <summary>
		///		Gets/sets source of chart plottable data.
		/// </summary>
		/// <remarks>
		/// <para>
		///		A source can be
		///		<see cref="System.Array"/>,
		///		<see cref="System.Collections.IList"/>, 
		///		<see cref="System.ComponentModel.IListSource"/>,
		///		<see cref="System.Data.DataTable"/> and
		///		<see cref="System.Data.DataView"/>.
		/// </para>
		/// </remarks>
		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				// Clearing ForceRefresh first keeps a stale flag from a previous source from
				// swallowing the binding context read of the new one.
				this.syncFlags &= ~SyncFlags.ForceRefresh;

				// A cursor is stored without hooking any events; it is read now unless its flags
				// ask to delay the read until binding.
				if(value is Base.IDataCursor)
				{
					dataSource = value;
					if((((Base.IDataCursor)value).Flags & Base.DataProviderFlags.DelayReadToBind) == 0)
					{
						RequestRefresh(true);
					}
					return;
				}

				// UnhookEvents must run before the field changes, because it locates the old table
				// and binding list through dataSource.
				this.UnhookEvents();
				this.dataSource = value;
				this.HookTable();
				// Sources without a binding list have no ListChanged to hook, so they are read at
				// once.
				if(!this.HookListChanged()) /* not IBindingList */
				{
					this.RequestRefresh(true);
					return;
				}

				// For a DataView the row test uses its underlying table, so a view that filters
				// out every row of a non-empty table is still read.
				if(value is DataView)
				{
					value = ((DataView)value).Table;
				}

				// An empty table is left unread here; a later read comes from the hooked events or
				// from a call to RequestRefresh.
				if(value is DataTable)
				{
					DataTable table = (DataTable)value;
					if(table.Rows.Count != 0)
					{
						this.RequestRefresh(true);
					}
				}
				// Other lists are read at once too unless they are empty.
				else if(this.BindingList.Count != 0)
				{
					this.RequestRefresh(true);
				}
			}
		}

		[
		Browsable(false),
		DefaultValue(" - ")
		]
		public string LabelSeparator
		{
			get { return labelSeparator; }
			set { labelSeparator = value; }
		}
		
		private static ChartFX.Lite.DataType GetDataType(TypeCode tc)
		{
			switch(tc)
			{
				case TypeCode.Boolean:
				case TypeCode.Byte:
				case TypeCode.Decimal:
				case TypeCode.Double:
				case TypeCode.Int16:
				case TypeCode.Int32:
				case TypeCode.Int64:
				case TypeCode.SByte:
				case TypeCode.Single:
				case TypeCode.UInt16:
				case TypeCode.UInt32:
				case TypeCode.UInt64:
					return ChartFX.Lite.DataType.Value;
					
				case TypeCode.Char:
				case TypeCode.DateTime:
				case TypeCode.String:
					return ChartFX.Lite.DataType.Label;

				default:
					return ChartFX.Lite.DataType.NotUsed;
			}
		}
		
		/// <summary>
		/// Returns one type per column. When the item has properties, their types are used.
		/// Otherwise a single column is typed from the runtime type of the cursor's Current object,
		/// and isProperties is false so ReadData treats each item as the value itself. count is 3
		/// for a table with three columns and 1 for an array of doubles.
		/// </summary>
		private DataType[] GetDataTypes(Base.IDataCursor data, PropertyDescriptorCollection properties, 
			out TypeCode[] typeCodes, out int count, out bool isProperties)
		{
			DataType[] dataTypes;
			count = properties.Count;

			if(count == 0)
			{
				count = 1;
				isProperties = false;
				dataTypes = new DataType[1];
				typeCodes = new TypeCode[1];
				TypeCode typeCode = TypeCode.Empty;

				typeCode = Type.GetTypeCode(data.Current.GetType());
				typeCodes[0] = typeCode;
				dataTypes[0] = GetDataType(typeCode);

				return dataTypes;
			}

			isProperties = true;
			dataTypes = new DataType[count];
			typeCodes = new TypeCode[count];

			for(int n = 0; n < count; n++)
			{
				DataType dataType;
				PropertyDescriptor property = properties[n];
				TypeCode typeCode = TypeCode.Empty;

				typeCode = Type.GetTypeCode(property.PropertyType);
				dataType = GetDataType(typeCode);

				typeCodes[n] = typeCode;
				dataTypes[n] = dataType;
			}

			return dataTypes;
		}

		/// <summary>
		/// Unboxes by the column's type code, so the boxed runtime type must match that code
		/// exactly; a boxed int under Int64 throws InvalidCastException. Char gives its code, e.g.
		/// 'A' is 65, and Boolean gives 1 or 0.
		/// </summary>
		private double ToDouble(TypeCode tc, object value)
		{
			switch(tc)
			{
				case TypeCode.Boolean:
					bool boolValue = (bool)value;
					return (boolValue == true) ? 1 : 0;

				case TypeCode.Byte:
					byte byteValue = (byte)value;
					return byteValue;

				case TypeCode.Char:
					char charValue = (char)value;
					return charValue;

				case TypeCode.DateTime:
					DateTime dateValue = (DateTime)value;
					return RenderUtils.DateToOle(ref dateValue);
    
				case TypeCode.Decimal:
					Decimal decValue = (Decimal)value;
					return (double)decValue;

				case TypeCode.Double:
					double doubleValue = (double)value;
					return doubleValue;

				case TypeCode.Int16:
					short s16Value = (short)value;
					return s16Value;

				case TypeCode.Int32:
					int s32Value = (int)value;
					return s32Value;

				case TypeCode.Int64:
					long s64Value = (long)value;
					return s64Value;

				case TypeCode.SByte:
					sbyte sbyteValue = (sbyte)value;
					return sbyteValue;

				case TypeCode.Single:
					float fValue = (float)value;
					return fValue;

				case TypeCode.String:
					string sValue = (string)value;
					// Text reaches here only when a DataType override marks a string column as
					// Value. It is parsed with the chart's culture, and a non-number throws
					// FormatException, which leaves ReadData through its finally.
					return double.Parse(sValue, this.chart.Culture);

				case TypeCode.UInt16:
					ushort u16Value = (ushort)value;
					return u16Value;

				case TypeCode.UInt32:
					uint u32Value = (uint)value;
					return u32Value;

				case TypeCode.UInt64:
					ulong u64Value = (ulong)value;
					return u64Value;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Strings pass through; other types use ToString, so a DateTime label follows the current
		/// thread culture rather than chart.Culture.
		/// </summary>
		private string ToLabel(TypeCode tc, object value, Axis axis)
		{
			if(tc == TypeCode.String)
			{
				return (string)value;
			}

			return value.ToString();
		}

		private IBindingList BindingList
		{
			get
			{
				// A null source yields null, so UnhookEvents and HookListChanged do nothing for
				// it.
				if(this.dataSource == null)
				{
					return null;
				}

				// A DataView or a BindingList is itself the binding list.
				IListSource lsource = (this.dataSource as IListSource);
				if(lsource == null)
				{
					return (this.dataSource as IBindingList);
				}

				// A DataTable is an IListSource whose GetList returns its default DataView, and
				// that view is the list whose ListChanged gets hooked.
				IList list = lsource.GetList();
				if(list == null)
				{
					return null;
				}

				return (list as IBindingList);
			}
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
        {
			// Only Reset starts a read here; other ListChangedType values are ignored, and so is a
			// Reset raised during a read.
			if (e.ListChangedType == ListChangedType.Reset && (this.syncFlags & SyncFlags.Refreshing) == 0)
			{
				// ForceRefresh is cleared so that this request is not taken for the binding
				// context change that follows a forced read.
				this.syncFlags &= ~SyncFlags.ForceRefresh;
				// Table events are detached around the read and attached again after it.
				this.UnhookTable();
				this.RequestRefresh(false);
				this.HookTable();
			}
		}

		private void OnRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Handles RowDeleted from a hooked DataTable, and OnColumnChanged handles
			// ColumnChanged; each clears ForceRefresh and reads the whole source again.
			this.syncFlags &= ~SyncFlags.ForceRefresh;
			this.RequestRefresh(false);
		}

		private void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			this.syncFlags &= ~SyncFlags.ForceRefresh;
			this.RequestRefresh(false);
		}

		private void HookTable()
		{
			DataTable table = (this.dataSource as DataTable);
			if(table != null)
			{
				// Only a DataTable set directly gets these handlers; a DataView source is watched
				// through ListChanged alone.
				table.RowDeleted += this.rowChangedHandler;
				table.ColumnChanged += this.columnChangedHandler;
			}
		}

		private void UnhookTable()
		{
			DataTable table = (this.dataSource as DataTable);
			if(table != null)
			{
				table.RowDeleted -= this.rowChangedHandler;
				table.ColumnChanged -= this.columnChangedHandler;
			}
		}

		private void UnhookEvents()
		{
			UnhookTable();
			IBindingList bindingList = this.BindingList;
			if(bindingList != null)
			{
				bindingList.ListChanged -= this.listChangedHandler;
			}
		}

		private bool HookListChanged()
		{
			IBindingList bindingList = this.BindingList;
			if(bindingList != null)
			{
				bindingList.ListChanged += this.listChangedHandler;
				return true;
			}

			return false;
		}

		/// <summary>
		/// create forces a read and sets ForceRefresh. A later non-forced request is dropped once
		/// and clears the flag, so the binding context change that the chart raises when it makes
		/// its binding context during that read does not read the data again; list, row and
		/// column changes clear the flag first.
		/// </summary>
		internal void RequestRefresh(bool create)
		{
			// A change that the read itself raises, such as a bound grid committing its edit when
			// the cursor moves, starts no second read.
			if((this.syncFlags & SyncFlags.Refreshing) != 0)
			{
				return;
			}

			if(create)
			{
				syncFlags |= SyncFlags.ForceRefresh;
			}
			else
			{
				if((this.syncFlags & SyncFlags.ForceRefresh) != 0)
				{
					this.syncFlags &= ~SyncFlags.ForceRefresh;
					return;
				}
			}

			// A chart state bit is held for the length of the read. Both it and Refreshing are
			// cleared in finally, so an exception in ReadData does not leave later requests
			// blocked.
			this.chart.StateFlags |= (PaintFlags2)(1 << 20);
			this.syncFlags |= SyncFlags.Refreshing;

			try
			{
				this.ReadData();
			}
			finally
			{
				this.chart.StateFlags &= ~(PaintFlags2)(1 << 20);
				this.syncFlags &= ~SyncFlags.Refreshing;
			}

			// Margins, size, legends and tool states are reapplied after every request that gets
			// past the guards, even when ReadData returned early for a null source or an empty
			// cursor.
			this.chart.ApplyPropertyChange(
				SetPropFlag.LeftMargin | SetPropFlag.TopMargin | SetPropFlag.RightMargin | SetPropFlag.BottomMargin | 
				SetPropFlag.SizeChanged | SetPropFlag.Invalidate | SetPropFlag.Editor |
				SetPropFlag.LegendSeries | SetPropFlag.LegendValues | SetPropFlag.LegendUser | 
				SetPropFlag.ToolOther | SetPropFlag.ToolGallery | SetPropFlag.Tool3D | 
				SetPropFlag.ToolAxisY | SetPropFlag.ToolAxisX | SetPropFlag.ApplyToAll
			);
		}

		private void ReadData()
		{
			if(this.dataSource == null)
			{
				return;
			}

			DataType[] dataTypes;
			Base.IDataArrayEx array;
			LabelList legend, legendX;
			StringBuilder sb;
			int xCount, ySeries, valuesCount;
			int index, series, pt;
			int position;
			object item, value;
			bool allDBNull, isTransposed, isMultiPropsItem;
			PropertyDescriptor property;
			PropertyDescriptorCollection properties = null;
            
			TypeCode typeTemp;
			TypeCode[] typeCodes;

			Axis axisX = null;
            
			Base.IDataCursor data = this.CreateProvider(this.dataSource);
			if(data == null)
			{
				return;
			}

			// Existing values are cleared only once a provider exists; from here on, an empty
			// cursor leaves the chart without data.
			this.chart.SecondaryData.ClearData(ClearDataFlag.Data);
			properties = data.GetItemProperties(); // Properties of data.

			Base.DataProviderFlags dataProviderFlags = data.Flags;

			dataTypes = this.GetDataTypes(
				data, properties,
				out typeCodes, out series,
				out isMultiPropsItem
			);

			if(this.dataTypeCollection != null && (dataProviderFlags & Base.DataProviderFlags.IgnoreDataTypes) == 0)
			{
				// Walks down from the smaller of the column count and the override count. A
				// Default entry keeps the detected type and any other entry replaces it, e.g.
				// overrides [Default, Label] on three columns change only the second.
				for(index = Math.Min(series, ((ICollection)this.dataTypeCollection).Count); --index >= 0; )
				{
					DataType type = this.dataTypeCollection[index];
					if(type != ChartFX.Lite.DataType.Default)
					{
						dataTypes[index] = type;
					}
				}
			}

			// The bound controls' current row, saved before MoveNext moves the cursor.
			position = data.Position;
			if(!data.MoveNext()) // No record in table
			{
				return;
			}

			isTransposed = !((this.dataStyle & DataStyle.Transpose) == 0);

			DataChangeFlags remove = DataChangeFlags.Remove;
			if((this.dataStyle & DataStyle.AllocHidden) != 0 || (dataProviderFlags & DataProviderFlags.AllocHidden) != 0)
			{
				remove |= DataChangeFlags.AllocHidden;
			}

			// True when the ProvidesPointSeries flag is clear; only then does each value move the
			// write index within a row.
			bool providesPointSeries = (dataProviderFlags & DataProviderFlags.ProvidesPointSeries) == 0;

			xCount = ySeries = valuesCount = 0;
			// Counts value and label columns; NotUsed columns are skipped everywhere below. For
			// example, columns Label, Value, Value give xCount 1 and valuesCount 2.
			for(index = 0; index < series; index++)
			{
				switch(dataTypes[index])
				{
					case ChartFX.Lite.DataType.Value: 
						++valuesCount; 
						break;

					case ChartFX.Lite.DataType.Label:
						++xCount; 
						break;
				}
			}

			if((this.dataStyle & DataStyle.NoMinMax) == 0)
			{
				this.chart.Axes.ResetAutoScales(false);
			}

			array = this.chart.SecondaryData.ValueArray;

			legend = null;

			if(xCount > 0)
			{
				axisX = this.chart.HorizontalAxis;
				// Labels name points, so they go to Legend normally and to SerLeg when transposed;
				// column names go to the other list, legendX.
				legend = (isTransposed) ? this.chart.SerLeg : this.chart.Legend;
			}
			
			legendX = (isTransposed) ? this.chart.Legend : this.chart.SerLeg;

			// Not transposed, each row is a point and each value column a series, so the example
			// above with 4 rows opens 2 series of 4 points. Transposed, each row becomes a series:
			// count and valuesCount swap to give 4 series of 2 points, and a cursor count of -1
			// opens a single series.
			int count = data.Count;
			if(isTransposed)
			{
				int xx = (count == -1) ? 1 : count;
				count = valuesCount;
				valuesCount = xx;
			}
			this.chart.OpenData(DataChangeFlags.Values | remove, valuesCount, count);

			pt = ySeries = 0;
			// Compared against each value's type code so that DBNull is treated like null.
			typeTemp = Type.GetTypeCode(typeof(System.DBNull));
			sb = new StringBuilder(128);

			try
			{
				do
				{
					item = data.Current;
					for(index = 0; index < series; index++)
					{
						if(isMultiPropsItem)
						{
							property = properties[index];
							value = property.GetValue(item);
						}
						else
						{
							value = item;
						}

						// Null and DBNull store 0 for a value and leave a label unset.
						allDBNull = (value == null || Type.GetTypeCode(value.GetType()) == typeTemp);

						switch(dataTypes[index])
						{
							case ChartFX.Lite.DataType.Value:
								((Base.IDataArray)array)[ySeries, pt] = 
									(allDBNull) ? 0 : this.ToDouble(typeCodes[index], value);
								if(providesPointSeries)
								{
									if(isTransposed)
									{
										pt++;
									}
									else
									{
										ySeries++;
									}
								}
								break;

							case ChartFX.Lite.DataType.Label:
								if(!allDBNull)
								{
									string tmpObj = this.ToLabel(typeCodes[index], value, axisX);
									
									// With one label column the text goes straight into the legend
									// at the current point, or at the current series when
									// transposed; with several, the texts are joined and written
									// after the row.
									if(xCount == 1)
									{
										legend[(isTransposed) ? ySeries : pt] = tmpObj;
									}
									else
									{
										if(sb.Length != 0)
										{
											sb.Append(this.labelSeparator);
										}
										sb.Append(tmpObj);
									}
								}
								break;
						}
					}

					// Written even when every label column was null, which gives an empty label;
					// resetting sb starts the next row clean.
					if(xCount > 1)
					{
						legend[(isTransposed) ? ySeries : pt] = sb.ToString();
						sb.Length = 0;
					}

					// Moves to the next row's slot: a new series when transposed, otherwise the
					// next point with the series index back at 0.
					if(isTransposed)
					{
						ySeries++;
						pt = 0;
					}
					else
					{
						pt++;
						ySeries = 0;
					}
				}
				while(data.MoveNext());
			}
			finally
			{
				// The cursor's position from before the read is restored, also when a value can't be
				// read, so the read does not move a bound control's current row.
				if(position != -1)
				{
					data.Position = position;
				}
			}

			// Column names become series names unless KeepSerLeg is set or the provider lacks the
			// ColumnNames flag. Normally only Value columns are named, so the example names its
			// two value columns; with PostColumnInfo the properties are fetched again and every
			// one is named.
			if((this.dataStyle & DataStyle.KeepSerLeg) == 0 && (dataProviderFlags & DataProviderFlags.ColumnNames) != 0)
			{
				xCount = 0;
				legendX.Clear();

				bool isMultiProps = false;
				if((dataProviderFlags & DataProviderFlags.PostColumnInfo) != 0)
				{
					properties = data.GetItemProperties(); // updated information
					isMultiProps = true;
				}

				for(index = 0; index < properties.Count; index++)
				{
					if(isMultiProps || dataTypes[index] == ChartFX.Lite.DataType.Value)
					{
						legendX[xCount] = properties[index].DisplayName;
						xCount++;
					}
				}
			}

			// Pairs with OpenData above using the same flags; the early returns before OpenData
			// skip both calls.
			this.chart.CloseData(DataChangeFlags.Values | remove);
		}
	}

	/// <summary>
	/// Per-column type overrides, indexed like the data source's columns.
	/// </summary>
	public sealed class DataTypeCollection : ICollection
	{
		ArrayList items; // DataType[]

		public DataTypeCollection()
		{
			this.items = new ArrayList();
		}

		/// <summary>
		/// Reading past the end gives NotUsed. Writing past the end pads with Default, e.g. setting
		/// [3] on an empty collection adds Default at 0 to 2 before storing at 3.
		/// </summary>
		public DataType this[int n]
		{
			get 
			{
				if(n < items.Count)
				{
					return (DataType)items[n];
				}
				else
				{
					return DataType.NotUsed;
				}
			}

			set
			{
				if(n >= items.Count)
				{
					for(int n1 = items.Count; n1 <= n; n1++)
						items.Add(DataType.Default);
				}

				items[n] = value;
			}
		}

		/// <summary>
		/// Implemented explicitly, so ReadData casts to ICollection to get the number of stored
		/// overrides.
		/// </summary>
		int ICollection.Count
		{
			get { return this.items.Count; }
		}

		void ICollection.CopyTo(Array array, int index)
        {
			items.CopyTo(array, index);
        }

		object ICollection.SyncRoot
        {
			get { return this.items.SyncRoot; }
        }
  
		bool ICollection.IsSynchronized
        {
			get { return this.items.IsSynchronized; }
        }

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public void CopyTo(DataType[] items, int index)
		{
			this.items.CopyTo(items, index);
		}
	}
}
