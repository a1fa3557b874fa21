/*
 * Starts the WPF application manually: Main builds the App on an STA thread, sets ChartDemo.xaml
 * as the startup window, then runs the message loop until exit.
 */
using System;
using System.Windows;

namespace ChartFXforWPF_Demo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("ChartDemo.xaml", System.UriKind.Relative);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            ChartFXforWPF_Demo.App app = new ChartFXforWPF_Demo.App();
            app.InitializeComponent();
            app.Run();
        }
    }

}
