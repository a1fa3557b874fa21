namespace SysaVo.ChartFX.Lite.Base
{
}
