/*
 * A cursor-style data source: Position, Current and MoveNext walk the records, and
 * GetItemProperties describes their fields. IDataProviderEx adds GetObjectEx.
 */
using System;
using System.ComponentModel;

namespace SysaVo.ChartFX.Base
{
	public interface IDataProvider
	{
		PropertyDescriptorCollection GetItemProperties();
		object Current {get;}
		int Position {get; set;}
		bool MoveNext();
		DataProviderFlags Flags {get;}
		int Count {get;}
	}

	public interface IDataProviderEx: IDataProvider
	{
		object GetObjectEx(DataProviderEx objdpEx);
	}

}
