/*
 * Integer 3D point whose ToString prints "x,y,z", e.g. "1,2,3".
 */
namespace SysaVo.ChartFX.Base
{
	public struct Point3D
	{
		public int x;
		public int y;
		public int z;

		public override string ToString()
		{
			return string.Format("{0},{1},{2}", x, y, z);
		}
	}
}
