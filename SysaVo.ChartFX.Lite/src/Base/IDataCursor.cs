/*
 * A cursor over bound data: Position and MoveNext pick the row, Current returns it,
 * GetItemProperties describes its columns, and Flags reports provider options.
 */
using System;
using System.ComponentModel;

namespace SysaVo.ChartFX.Lite.Base
{
	#region interface IDataCursor
	internal interface IDataCursor
	{
		PropertyDescriptorCollection GetItemProperties();
		object Current { get; }
		int Position { get; set; }
		bool MoveNext();
		DataProviderFlags Flags { get; }
		int Count { get; }
	}
	#endregion
}
