/*
 * Toolbar item management: Init from an int array, a Dirty flag, and steps that recalculate and
 * reassign items.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IToolBar
	{
		void Init( int[] nItems);
		bool Dirty { get; set;}
		void RecalculateItems();
		void ReassignItems();
	}

}
