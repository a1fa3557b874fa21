namespace SysaVo.ChartFX.Lite.Base
{
	using System;

/// <summary>
/// Integer 3D point; ToString gives "x,y,z", e.g. "1,2,3".
/// </summary>
public struct Point3D
{
	public int x;
	public int y;
	public int z;

	public override string ToString() {
		return String.Format("{0},{1},{2}", x, y, z);
	}
}

}
