namespace SysaVo.ChartFX.Lite.Base {
    using System.Collections;

/// <summary>
/// Enumerates the integers 0 to count-1 without storing them; count 0 or less yields none.
/// </summary>
public sealed class CommandVirtualList : IEnumerator {

	private int count;
	private int current;

	internal CommandVirtualList(int nCount) {
		count = nCount;
		current = -1;
	}

	object IEnumerator.Current {
		get { return current; }
	}

	bool IEnumerator.MoveNext() {
		if (current < count - 1) {
			current++;
			return true;
		}
		else {
			return false;
		}
	}

	void IEnumerator.Reset() {
		current = -1;
	}
}

}
