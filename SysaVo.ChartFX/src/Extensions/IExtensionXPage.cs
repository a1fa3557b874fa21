/*
 * Declares a contract with a read-only string Title and a boolean ShowChart method.
 */
namespace SysaVo.ChartFX.Extensions
{
    public interface IExtensionXPage
    {
        string Title { get; }

        bool ShowChart() ;
    }
}
