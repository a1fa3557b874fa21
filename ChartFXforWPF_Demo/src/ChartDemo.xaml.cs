/*
 * Builds a 3D broadband chart from an XML file and lets the window's controls restyle it. The
 * constructor loads XMLdata.xml from beside the assembly, projects each Year element into an
 * anonymous row, sets up four series in InitializeChart, then binds the rows. The gallery handlers
 * and Toggle3D read each other's state, because stacking, clustering and the Animate box depend on
 * both the gallery type and the 3D box.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Xml.Linq;

namespace ChartFXforWPF_Demo
{
    /// <summary>
    /// Interaction logic for ChartDemo.xaml
    /// </summary>
    public partial class ChartDemo : Window
    {
        public ChartDemo()
        {
            InitializeComponent();
     
            this.chart1.View3D.Cluster = ChartFX.WPF.TriState.True;

            // Retrieve XML

            string xm1 = Assembly.GetExecutingAssembly().Location;
            // The data file is looked up in the directory of the running assembly, not the working
            // directory; XDocument.Load throws if it is absent there.
            xm1 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(xm1), "XMLdata.xml");
            var BroadbandData = XDocument.Load(xm1);

            // The query is deferred, so it runs only when the chart enumerates ItemsSource; a Year
            // element lacking the name attribute or any of the four child elements then throws a
            // NullReferenceException at that point.
            var chartData =
                from yearlyData in BroadbandData.Descendants("Year")
                select new
                {
                    // Values stay strings: a Year named X with a USA child holding 12.5 yields
                    // myYear "X" and USA "12.5"; these property names must match the BindingPath
                    // strings set in InitializeChart.
                    myYear = yearlyData.Attribute("name").Value,
                    USA = yearlyData.Element("USA").Value,
                    CHINA = yearlyData.Element("CHINA").Value,
                    JAPAN = yearlyData.Element("JAPAN").Value,
                    GERMANY = yearlyData.Element("GERMANY").Value
                };

            InitializeChart(this.chart1);
            // Series and label paths are configured before this assignment, so the rows are bound
            // against them.
            chart1.ItemsSource = chartData;        //Call the 'ItemsSource' attribute for data binding.   
        }

        /// <summary>
        /// Replaces any series declared in XAML with one per country, in the order USA, CHINA,
        /// JAPAN, GERMANY, each reading the same-named property of a row.
        /// </summary>
        private void InitializeChart(ChartFX.WPF.Chart chart)
        {
            // Series Setting
            chart.Series.Clear();
            ChartFX.WPF.SeriesAttributes series = new ChartFX.WPF.SeriesAttributes();
            series.BindingPath = "USA";
            chart.Series.Add(series);

            ChartFX.WPF.SeriesAttributes series1 = new ChartFX.WPF.SeriesAttributes();
            series1.BindingPath = "CHINA";
            chart.Series.Add(series1);

            ChartFX.WPF.SeriesAttributes series2 = new ChartFX.WPF.SeriesAttributes();
            series2.BindingPath = "JAPAN";
            chart.Series.Add(series2);

            ChartFX.WPF.SeriesAttributes series3 = new ChartFX.WPF.SeriesAttributes();
            series3.BindingPath = "GERMANY";
            chart.Series.Add(series3);

            chart.AxisX.Labels.BindingPath = "myYear";
            chart.Titles.Add(new ChartFX.WPF.Title("Number of Broadband Subscribers"));
            chart.Titles.Add(new ChartFX.WPF.Title("Per One Hundred People"));

            chart.LegendBox.Visibility = Visibility.Visible;
            // Stacked is only the starting layout; the bar, pie and area handlers and Toggle3D
            // later overwrite it.
            chart.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.Stacked;
            chart.View3D.AngleX = 20;
            chart.View3D.AngleY = 30;

            // Six lights are looked up by key; FindResource throws if any key is missing from the
            // window's or application's resources, which would abort the constructor.
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)this.FindResource("Light1")); 
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)FindResource("Light2"));
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)FindResource("Light3"));
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)FindResource("Light4"));
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)FindResource("Light5"));
            chart.View3D.Lights.Add((System.Windows.Media.Media3D.Light)FindResource("Light6"));

            chart.Zoom.MagnifierTemplate = (System.Windows.DataTemplate)FindResource("MagnifyingGlass");
        }

        /// <summary>
        /// Unlike the other style handlers, sets GalleryTemplates to null instead of a resource
        /// dictionary.
        /// </summary>
        private void rbStyle_None_Checked(object sender, RoutedEventArgs e)
        {
            this.chart1.Template = (System.Windows.Controls.ControlTemplate)this.FindResource("Default_Template");
            this.chart1.BorderTemplate = (ControlTemplate)this.FindResource("Default_Border");
            this.chart1.GalleryTemplates = null;
        }

        private void rbStyle_Glass_Checked(object sender, RoutedEventArgs e)
        {
            // Any exception from the lookups is discarded; templates assigned before the failing
            // line stay applied.
            try
            {
                this.chart1.Template = (System.Windows.Controls.ControlTemplate)this.FindResource("Glass_Template");
                this.chart1.BorderTemplate = (ControlTemplate)this.FindResource("Glass_Border");
                this.chart1.GalleryTemplates = (ResourceDictionary)this.FindResource("GalleryGlass");
            }
            catch { }
        }

        private void rbStyle_Spotlight_Checked(object sender, RoutedEventArgs e)
        {
            this.chart1.BorderTemplate = (ControlTemplate)this.FindResource("Spotlight_Border");
            this.chart1.Template = (System.Windows.Controls.ControlTemplate)this.FindResource("Spotlight_Template");
            this.chart1.GalleryTemplates = (ResourceDictionary)this.FindResource("GallerySpotlight");
        }   

        private void rbStyle_Edge_Checked(object sender, RoutedEventArgs e)
        {            
            this.chart1.Template = (System.Windows.Controls.ControlTemplate)this.FindResource("Edge_Template");
            this.chart1.BorderTemplate = (ControlTemplate)this.FindResource("Edge_Border");
            this.chart1.GalleryTemplates = (ResourceDictionary)this.FindResource("GalleryEdge");
        }

        private void rbPalette0_Checked(object sender, RoutedEventArgs e)
        {
            chart1.Palette = ((ChartFX.WPF.Palette)FindResource("Basic_Palette"));
        }

        private void rbPalette1_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chart1.Palette = ((ChartFX.WPF.Palette)FindResource("Dark_Palette"));
            }
            catch { }
        }

        private void rbPalette2_Checked(object sender, RoutedEventArgs e)
        {
            chart1.Palette = ((ChartFX.WPF.Palette)FindResource("Frost_Palette"));
        }

        private void BarRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                chart1.Gallery = ChartFX.WPF.Gallery.Bar;
                chkAnimate.IsEnabled = true;
                chkAnimate.Opacity = 1;
                chart1.View3D.AngleX = 20;
                chart1.View3D.AngleY = 30;
                // IsChecked is a nullable bool; Value assumes the 3D box is never indeterminate,
                // otherwise it throws, the catch swallows it and the later lines do not run.
                if (!chkEnable3D.IsChecked.Value)
                    chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.Stacked;        // this 'stacked' Gallery bar effect when 3D is unchecked
                else
                    chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.None;           // None when it's checked
                chart1.View3D.Cluster = ChartFX.WPF.TriState.True;                           // a 'Triple state' enum object. Available Values >> True, False, Default (default for controlling the cluster value)
            }
            catch { }
        }

        /// <summary>
        /// Pie turns animation off and disables the Animate box; Toggle3D re-enables the box
        /// whenever 3D is checked, even under this gallery.
        /// </summary>
        private void PieRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            chart1.Gallery = ChartFX.WPF.Gallery.Pie;
            chkAnimate.IsChecked = false;
            chkAnimate.IsEnabled = false;
            chkAnimate.Opacity = 0.3;
            chart1.View3D.AngleX = -10;
            chart1.View3D.AngleY = 40;
            chart1.AllSeries.Animation = null;
            chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.None;
            chart1.View3D.Cluster = ChartFX.WPF.TriState.False;
        }

        /// <summary>
        /// Area stays stacked whatever the 3D box says, since Toggle3D only changes stacking while
        /// the bar gallery is active.
        /// </summary>
        private void AreaRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            chart1.Gallery = ChartFX.WPF.Gallery.Area;
            chkAnimate.IsChecked = false;
            chkAnimate.IsEnabled = false;
            chkAnimate.Opacity = 0.3;
            chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.Stacked;
            chart1.View3D.AngleX = 20;
            chart1.View3D.AngleY = 30;
            chart1.AllSeries.Animation = null;
            chart1.View3D.Cluster = ChartFX.WPF.TriState.Default;
        }

        /// <summary>
        /// Keeps bar stacking tied to the 3D box, stacked with 3D off and unstacked with it on,
        /// matching BarRadioButton_Checked; stacking of other galleries is left unchanged.
        /// </summary>
        private void Toggle3D(object sender, RoutedEventArgs e)
        {
            if (chkEnable3D.IsChecked.Value)
            {
                Message3D.Visibility = Visibility.Visible;
                chkAnimate.IsEnabled = true;
                chkAnimate.Opacity = 1;
                if (chart1.Gallery == ChartFX.WPF.Gallery.Bar)
                    chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.None;
            }
            else
            {
                if (chart1.Gallery == ChartFX.WPF.Gallery.Bar)
                    chart1.AllSeries.StackedStyle = ChartFX.WPF.StackedStyle.Stacked;
            }
            // This runs after both branches, so the Animate box is usable whenever 3D is on or
            // the bar gallery is selected, and is dimmed otherwise.
            chkAnimate.IsEnabled = chkEnable3D.IsChecked.Value || chart1.Gallery == ChartFX.WPF.Gallery.Bar;
            chkAnimate.Opacity = chkAnimate.IsEnabled ? 1 : 0.3;
            chart1.View3D.IsEnabled = chkEnable3D.IsChecked.Value;
        }

        /// <summary>
        /// IsChecked is passed through as a nullable bool, so an indeterminate box would set
        /// Animation to null, the same value the pie and area handlers assign.
        /// </summary>
        private void ToggleAnimation(object sender, RoutedEventArgs e)
        {
            chart1.AllSeries.Animation = chkAnimate.IsChecked;
        }

        /// <summary>
        /// Zoom follows the box: Default when checked, Disabled otherwise; an indeterminate box
        /// throws at Value.
        /// </summary>
        private void ToggleZoom(object sender, RoutedEventArgs e)
        {
            if (chkZoom.IsChecked.Value)
                chart1.Zoom.Mode = ChartFX.WPF.ZoomMode.Default;
            else
                chart1.Zoom.Mode = ChartFX.WPF.ZoomMode.Disabled;
        }
    }
}
