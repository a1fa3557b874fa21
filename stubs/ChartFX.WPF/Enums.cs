// Stand-in for the charting assembly the WPF demo was written against, which can't be had here.
// It holds only the enum values the demo names.
namespace ChartFX.WPF
{
    public enum TriState
    {
        Default,
        True,
        False
    }

    public enum StackedStyle
    {
        None,
        Stacked
    }

    public enum Gallery
    {
        Bar,
        Pie,
        Area
    }

    public enum ZoomMode
    {
        Disabled,
        Default
    }
}
