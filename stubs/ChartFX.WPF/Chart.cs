// Stand-in for the charting assembly the WPF demo was written against, which can't be had here.
// It holds only the members the demo calls; properties keep their values and nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace ChartFX.WPF
{
    public class Chart : Control
    {
        public View3D View3D { get; } = new View3D();
        public List<SeriesAttributes> Series { get; } = new List<SeriesAttributes>();
        public Axis AxisX { get; } = new Axis();
        public List<Title> Titles { get; } = new List<Title>();
        public LegendBox LegendBox { get; } = new LegendBox();
        public AllSeriesAttributes AllSeries { get; } = new AllSeriesAttributes();
        public Zoom Zoom { get; } = new Zoom();
        public Palette Palette { get; set; }
        public Gallery Gallery { get; set; }
        public ResourceDictionary GalleryTemplates { get; set; }
        public ControlTemplate BorderTemplate { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    public class View3D
    {
        public TriState Cluster { get; set; }
        public double AngleX { get; set; }
        public double AngleY { get; set; }
        public List<Light> Lights { get; } = new List<Light>();
        public bool IsEnabled { get; set; }
    }

    public class Axis
    {
        public AxisLabels Labels { get; } = new AxisLabels();
    }

    public class AxisLabels
    {
        public string BindingPath { get; set; }
    }

    public class LegendBox
    {
        public Visibility Visibility { get; set; }
    }

    public class AllSeriesAttributes
    {
        public StackedStyle StackedStyle { get; set; }
        // null clears it, as the demo's Pie and Area handlers do.
        public bool? Animation { get; set; }
    }

    public class Zoom
    {
        public DataTemplate MagnifierTemplate { get; set; }
        public ZoomMode Mode { get; set; }
    }

    public class SeriesAttributes
    {
        public string BindingPath { get; set; }
    }

    public class Title
    {
        public Title(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    // Declared in the demo's XAML resources, so it needs a public parameterless constructor.
    public class Palette
    {
    }
}
