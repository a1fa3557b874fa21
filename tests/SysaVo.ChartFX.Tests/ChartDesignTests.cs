using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;
using Xunit;
using static SysaVo.ChartFX.Tests.ChartHelper;

namespace SysaVo.ChartFX.Tests
{
    public class ChartDesignTests
    {
        [Fact]
        public void PropertyDescriptionComesFromTheInstalledDocumentation()
        {
            // As an installer would: the documentation file in the install folder's bin, whose
            // path the registry names.
            string install = Path.Combine(Path.GetTempPath(), "chart-install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(install, "bin"));
            // The documentation XML is built beside the assembly; CodeBase is a URI and is turned
            // into a local path.
            string built = Path.ChangeExtension(new Uri(typeof(Chart).Assembly.CodeBase).LocalPath, ".xml");
            File.Copy(built, Path.Combine(install, "bin", "SysaVo.ChartFX.Lite.xml"));
            // Writing under LocalMachine needs rights to that hive; the finally block removes the
            // key again.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ChartInfo.RegistryPath))
                key.SetValue("PathName", install);
            try
            {
                // A designer host starts with no descriptions read yet.
                new EldevexDescriptionAttribute("Chart.Gallery").Dictionary = null;
                // TypeDescriptor caches what it found for a type; Refresh makes it build the Axis
                // properties again.
                TypeDescriptor.Refresh(typeof(Axis));
                PropertyDescriptor gridlines = TypeDescriptor.GetProperties(typeof(Axis))["Gridlines"];

                Assert.StartsWith("Gets or sets", gridlines.Description.Trim());
                // Gridlines is keyed on AxisBase, and the shown text must be the documentation,
                // not that key.
                Assert.NotEqual("AxisBase.Gridlines", gridlines.Description);
                // A property without documentation shows its key.
                Assert.Equal("Chart.TopGap", TypeDescriptor.GetProperties(typeof(Chart))["TopGap"].Description);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(ChartInfo.RegistryPath);
                // Reset again so later tests do not see the temporary documentation.
                new EldevexDescriptionAttribute("Chart.Gallery").Dictionary = null;
                Directory.Delete(install, true);
            }
        }

        [Fact]
        public void WithoutAnInstallFolderTheDescriptionIsItsKey()
        {
            // This holds only where no install folder is registered on the machine.
            new EldevexDescriptionAttribute("Chart.Gallery").Dictionary = null;
            Assert.Equal("AxisBase.Gridlines", new EldevexDescriptionAttribute("AxisBase.Gridlines").Description);
        }

        /// <summary>
        /// A bare context that gives the converter only the component it works on.
        /// </summary>
        sealed class Context : ITypeDescriptorContext
        {
            internal object Component;
            public object Instance { get { return Component; } }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void MinMaxConverterShowsAutoAndReadsItBack()
        {
            Chart chart = ChartWithData();
            TypeConverter converter = TypeDescriptor.GetProperties(chart.AxisY)["Min"].Converter;
            Assert.IsType<MinMaxConverter>(converter);
            Context context = new Context { Component = chart.AxisY };
            // With a context on an axis whose Min is unset, 0 still shows as Auto.
            Assert.Equal("Auto", converter.ConvertToString(context, 0.0));
            chart.AxisY.Min = 5;
            Assert.Equal("5", converter.ConvertToString(context, System.Globalization.CultureInfo.InvariantCulture, 5.0));
            // Without a context, double.MaxValue is what shows as Auto.
            Assert.Equal("Auto", converter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, double.MaxValue));
            Assert.Equal(double.MaxValue, converter.ConvertFromString(context, "Auto"));
            // An empty string reads as unset, the same as "Auto".
            Assert.Equal(double.MaxValue, converter.ConvertFromString(context, ""));
            Assert.Equal(7.5, converter.ConvertFromString(context, System.Globalization.CultureInfo.InvariantCulture, "7.5"));
        }

        [Fact]
        public void BorderConverterWritesTheConstructorThatRebuildsTheBorder()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(DefaultBorder));
            Assert.True(converter.CanConvertTo(typeof(InstanceDescriptor)));
            foreach (DefaultBorder border in new[] { new DefaultBorder(BorderType.None), new DefaultBorder(BorderType.Color, Color.Red) })
            {
                InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(border, typeof(InstanceDescriptor));
                // A border with no colour is rebuilt from one argument, one with a colour from
                // two.
                Assert.Equal(border.Color == Color.Empty ? 1 : 2, descriptor.Arguments.Count);
                DefaultBorder rebuilt = (DefaultBorder)descriptor.Invoke();
                Assert.Equal(border.Type, rebuilt.Type);
                Assert.Equal(border.Color, rebuilt.Color);
            }
        }

        [Fact]
        public void DesignerGivesItsVerbs()
        {
            Chart chart = ChartWithData();
            IDesigner designer = TypeDescriptor.CreateDesigner(chart, typeof(IDesigner));
            Assert.IsType<ChartDesigner>(designer);
            // The verbs come in this order, and there are only these two.
            Assert.Equal(new[] { "Why Upgrade?", "Check for Updates" }, new[] { designer.Verbs[0].Text, designer.Verbs[1].Text });
            Assert.Equal(2, designer.Verbs.Count);
        }
    }
}
