extern alias BaseLibrary;
using System.Drawing;
using Xunit;
using GraphicsEx = BaseLibrary::SysaVo.ChartFX.Base.GraphicsEx;

namespace SysaVo.ChartFX.Tests
{
    public class BaseLibraryTests
    {
        [Fact]
        public void ImageDrawnThroughTheWrapperStaysTheCallers()
        {
            Bitmap bmp = new Bitmap(20, 10);
            GraphicsEx gx = GraphicsEx.FromImage(bmp);
            gx.Graphics.Clear(Color.Red);
            gx.Dispose();
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            bmp.Save(new System.IO.MemoryStream(), System.Drawing.Imaging.ImageFormat.Png);
        }
    }
}
