/*
 * Hands out a Graphics to draw on and later the Bitmap behind it. The bitmap-backed implementation
 * makes a new Bitmap of the requested size on each CreateGraphics call and keeps both objects for
 * TakeBitmap and Dispose.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Lite.Base
{
  internal abstract class GraphicsProvider
  {
    public abstract Graphics CreateGraphics(Graphics gOld, int width, int height);
    public abstract Bitmap TakeBitmap(bool takeOwnership);
    public abstract void Dispose();
  }
  
  internal sealed class BitmapGraphicsProvider : GraphicsProvider
  {
    Bitmap bitmap;
    Graphics graphics;
    
    public override Graphics CreateGraphics(Graphics gOld, int width, int height) 
    {
      bitmap = new Bitmap(width, height);
      graphics = Graphics.FromImage(bitmap);
      return graphics;
    }

    public override Bitmap TakeBitmap(bool takeOwnership) 
    {
      Bitmap bmpNew = bitmap;
      // Taking ownership clears the field, so Dispose then frees only the Graphics and leaves the
      // returned bitmap to the caller.
      if (takeOwnership) 
        bitmap = null;
      return bmpNew;  
    }
    
    public override void Dispose() 
    {
      if (graphics != null) 
        { graphics.Dispose(); graphics = null; }
      if (bitmap != null) 
        { bitmap.Dispose(); bitmap = null; }
    }
  }
}
