/*
 * Indexed-list persistence. GetIndexes returns a count and index names through an out array, and
 * items are added or mapped to their int[] index paths.
 */
using System;

namespace SysaVo.ChartFX.Base
{
	public interface IListPersist
	{
		int GetIndexes(out string[] sIndexNames);
		Object AddNewItem(int[] nIndex);
		void AddNewItem(int[] nIndex, object obj);
		void EnumaratedItemToIndex(object objItem, out int[] nIndex, out Object obj);
		void Clear();
	};

}
