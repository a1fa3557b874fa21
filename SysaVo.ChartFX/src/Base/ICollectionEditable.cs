/*
 * Lets a collection be told when an editing session has ended.
 */
namespace SysaVo.ChartFX.Base
{
	public interface ICollectionEditable
	{
		void EndEdit();
	}
}
