/*
 * Holds per-chart display state on top of AxisBase2 and answers IDisplayInfo queries for the
 * owning chart. It sets the horizontal axis range, lays out margins, orders 3D views, draws the
 * watermark and version text, and resolves colors through the owner's palette. Margins are
 * computed lazily: PendingFlags marks the stale sides, GetMargins recalculates only when flags are
 * set, and CalculateMargins clears them. Screen DPI is measured once and shared by all instances
 * through static fields.
 */
using System;
using System.Drawing;
using System.Reflection;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  internal sealed partial class ChartDisplayInfo : AxisBase2, IDisplayInfo
  {
    /// <summary>
    /// 0 means not yet measured; the first constructed instance fills both DPI values.
    /// </summary>
    internal static int ScreenDpiX = 0;
    internal static int ScreenDpiY;
    /// <summary>
    /// Cached across all charts after the first DrawWatermark loads it.
    /// </summary>
    internal static Image WatermarkImage;

    internal Chart Owner;
    internal SetPropFlag PendingFlags;
    private RECT marginRect;
    
    internal ChartDisplayInfo( Chart chart )
    {
      Owner = chart;

      ShowGrid = true;
      TickCount = 0;

      HitRadius = HitCount = 0;
      LineSpacing = 0;
      ZeroLevel = 0;

      LabelDepth = DefaultDepth = 0;
      Baseline = 0;

      BarPainter = PaintBar.Normal;
      ScaleMode = ScaleFlag.LEFTMARGIN | ScaleFlag.BOTTOMMARGIN;

      // Starting with margins pending makes the first GetMargins compute them.
      PendingFlags = SetPropFlag.Margins;

      if ( ScreenDpiX == 0 )
      {
        // A temporary Label supplies a Graphics only so the screen DPI can be read from it.
        System.Windows.Forms.Label label = new System.Windows.Forms.Label();

        System.Drawing.Graphics graphics = label.CreateGraphics();
        if (graphics != null)
        {
          ScreenDpiX = (int)graphics.DpiX;
          ScreenDpiY = (int)graphics.DpiY;
        }
        graphics.Dispose();
        label.Dispose();
      }
    }

    internal void PaintLayout( IGraphicsEx graphics, bool update, ref Rectangle bounds, int flags )
    {
      if ( ShowGrid )
        CalculateLayout( graphics, ref bounds, update );

      if ( ShowGrid )
        CalculateLayout( graphics, ref bounds, update );

      ShowGrid = false;
    }
    internal void UpdateAxisRange()
    {
      Axis axis = Owner.HorizontalAxis;
      // Only XY charts with X values use the user's numeric range; every other chart gets a
      // category range sized by point count.
      bool b = Owner.SecondaryData.XValueArray.HasData &&  ( Owner.Frame.GalleryOptions & GalleryProp.XY ) != 0;

      if ( !b )
      {
        if ( ( axis.StyleFlags & AxisStyle.AutoScale ) != 0 )
          axis.ScaleMin = 1;
        else
          axis.ScaleMin = axis.UserMin;

        // Categories are centered on whole numbers. Autoscale with 5 points gives a range from 0.5
        // to 5.5.
        axis.ScaleMin -= 0.5;
        // Span equals the point count, so 5 points starting at 0.5 end at 5.5; Inverted then swaps
        // the two ends.
        axis.ScaleMax = axis.ScaleMin + Owner.SecondaryData.PointCount;

        if ((axis.StyleFlags & AxisStyle.Inverted) != 0)
        {
					double tempDouble = axis.ScaleMin;

          axis.ScaleMin = axis.ScaleMax;
          axis.ScaleMax = tempDouble;
        }
      }
      else
      {
        axis.ScaleMin = axis.UserMin;
        axis.ScaleMax = axis.UserMax;
      }
    }
    internal void UpdateHorizontalFlag()
    {
      // && binds tighter than ||, so a Horz chart type alone sets IsInverted; AlwaysHorz counts
      // only when the gallery multi-flag is not set.
      IsInverted = Owner.Frame.HasChartType(ChartType.Horz) || ( Owner.Frame.GalleryOptions & GalleryProp.AlwaysHorz ) != 0
        && !Owner.HasMultiFlag( null, MultiFlag.Gallery );
    }

    /// <summary>
    /// Returns null for an assembly without a file location, so the caller falls back to the
    /// assembly-name version.
    /// </summary>
    private string GetFileVersionText( Assembly assembly )
    {
      System.Diagnostics.FileVersionInfo l;

      if ( assembly.Location == null || assembly.Location.Length == 0 )
      {
        return null;
      }

      l = System.Diagnostics.FileVersionInfo.GetVersionInfo( assembly.Location );
      return string.Format( Owner.Culture, "Version {0}.{1}.{2}.{3}",
        l.FileMajorPart, l.FileMinorPart, l.FileBuildPart, l.FilePrivatePart );
    }
    /// <summary>
    /// Draws the watermark image over PlotRect, then centers the version text over OuterRect in
    /// black whose alpha follows opacity, so 0.5 gives (int)(127.5) = 127.
    /// </summary>
    internal void DrawWatermark( IGraphicsEx graphics, float opacity )
    {
      if ( WatermarkImage == null )
        WatermarkImage = ( Image )RenderUtils.GetChartResource( "Watermark.png", true );

      Image image = WatermarkImage;
      if ( image != null )
      {
        Rectangle g;

        g = PlotRect;
        RenderUtils.DrawImageMode( graphics, ref g, image, ImageMode.Watermark, Owner.InsideColor, opacity );

        string s;

        Assembly a;

        a = Assembly.GetAssembly( GetType() );
        try
        {
          s = GetFileVersionText( a );
        }
        catch ( System.Security.SecurityException )
        {
          s = null;
        }

        // Used when there is no file location or reading file version info raised
        // SecurityException.
        if ( s == null )
        {
          AssemblyName aName;

          aName = a.GetName( false );
          s = string.Format( Owner.Culture, "Version {0}.{1}.{2}.{3}",
            aName.Version.Major,
            aName.Version.Minor,
            aName.Version.Build,
            aName.Version.Revision );
        }

        g = OuterRect;

        TextPainter painter;

        painter = new TextPainter( Color.FromArgb( ( int )( opacity * 255 ), 0, 0, 0 ), StringAlignment.Center,
          StringAlignment.Center );
        painter.DrawText( graphics, Owner.Font,
          s, ref g );
        painter.Dispose();
      }
    }
    /// <summary>
    /// Checks run in order NoData, Expired, Invalid, then anything else; the last two also return
    /// the flags in hex as detail.
    /// </summary>
    internal string GetLicenseStatus( ChartLayoutFlags flags, out string detail )
    {
      detail = null;
      if ( ( flags & ChartLayoutFlags.NoData ) != 0 )
        return "NoData";
      if ( ( flags & ChartLayoutFlags.Expired ) != 0 )
        return "LicExpired";
      if ( ( flags & ChartLayoutFlags.Invalid ) != 0 )
      {
        detail = string.Format( Owner.Culture, "{0:X}", flags );
        return "LicInvalid";
      }
      detail = string.Format( Owner.Culture, "{0:X}", flags );
      return "LicError";
    }
    internal Rectangle[] GetMarginRects()
    {
      // The 15-pixel strip when a license key is set matches the 15 pixels CalculateMargins adds
      // to the bottom extent.
      int d = Owner.LicenseKey != null ? 15 : 0;
      return RenderUtils.SplitRect( ref OuterRect, ref PlotRect, d );
    }
    /// <summary>
    /// For each pending side, an explicit Owner margin wins; if it is 0, the dock margin plus the
    /// measured extent is used, and if that is also 0 the minimum is used. The result is never less
    /// than the extent. With left 0, dock 10 and extent 25, left is 35; with dock 0 and axes, it is
    /// max(50, 25) = 50.
    /// </summary>
    private void CalculateMargins( IGraphicsEx graphics )
    {
      bool ownsGraphics = false;

      // A null graphics or ShowTicks makes the method create its own graphics, which it disposes
      // at the end.
      if ( graphics == null || ShowTicks )
      {
        graphics = RenderUtils.CreateGraphicsFor( Owner );
        ownsGraphics = true;
      }

      Rectangle extra = new Rectangle( 0, 0, 0, 0 );

      int iPixels;
      bool axes3d = !( ( Owner.Frame.GalleryOptions & GalleryProp.Axis ) == 0 );
      if ( axes3d )
      {
        Owner.Axes.ExpandBounds( PendingFlags, ref extra, graphics );
        if ( Owner.Chart3D )
        {
          // Depth is widened on left and bottom; without a 3D view it is also scaled by 0.7071 for
          // top and right, so a 20-pixel depth adds 14 there.
          iPixels = XScrToPrn( Owner.DepthOffset );
          extra.X += iPixels;
          extra.Height += iPixels;

          if ( !Owner.Show3DView )
          {
            iPixels = ( int ) ( iPixels * 0.7071 );
            extra.Y += iPixels;
            extra.Width += iPixels;
          }
        }
      }

      if ( Owner.ChartTitles != null )
        Owner.ChartTitles.ApplyTitleLayout( PendingFlags, ref extra, graphics );

      RECT margins = Owner.LayoutEngineState.DockMargins;
      RECT minimumMargins;

      if ( axes3d )
        minimumMargins = new RECT( 50, 30, 30, 30 );
      else
        minimumMargins = new RECT( 30, 30, 30, 30 );

      if ( ( PendingFlags & SetPropFlag.LeftMargin ) != 0 )
      {
        iPixels = Owner.Margins.left;
        if ( iPixels == 0 )
        {
          iPixels = margins.left;
          if ( iPixels == 0 )
            iPixels = minimumMargins.left;
          else
            iPixels += extra.X;
        }
        marginRect.left = Math.Max( iPixels, extra.X );
      }
      if ( ( PendingFlags & SetPropFlag.TopMargin ) != 0 )
      {
        iPixels = Owner.Margins.top;
        if ( iPixels == 0 )
        {
          iPixels = margins.top;
          if ( iPixels == 0 )
            iPixels = minimumMargins.top;
          else
            iPixels += extra.Y;
        }
        marginRect.top = Math.Max( iPixels, extra.Y );
      }
      if ( ( PendingFlags & SetPropFlag.RightMargin ) != 0 )
      {
        iPixels = Owner.Margins.right;
        if ( iPixels == 0 )
        {
          iPixels = margins.right;
          if ( iPixels == 0 )
            iPixels = minimumMargins.right;
          else
            iPixels += extra.Width;
        }
        marginRect.right = Math.Max( iPixels, extra.Width );
      }
      if ( ( PendingFlags & SetPropFlag.BottomMargin ) != 0 )
      {
        if ( Owner.LicenseKey != null )
          extra.Height += 15;
        iPixels = Owner.Margins.bottom;
        if ( iPixels == 0 )
        {
          iPixels = margins.bottom;
          if ( iPixels == 0 )
            iPixels = minimumMargins.bottom;
          else
            iPixels += extra.Height;
        }
        marginRect.bottom = Math.Max( iPixels, extra.Height );
      }

      if ( ownsGraphics )
        graphics.Dispose();

      // Clearing the flags lets later GetMargins calls reuse marginRect until a change sets flags
      // again.
      PendingFlags = 0;
    }

    internal bool IsChartType( ChartType type )
    {
      return Owner.Frame.HasChartType( type );
    }
    internal void RequestUpdate( SetPropFlag flags )
    {
      Owner.ApplyPropertyChange( flags );
    }

    /// <summary>
    /// Sets ViewCount to -1 when the renderer reports the point at -100 on the category axis (y if
    /// inverted, else x) as visible. ViewStart becomes -1 when TickLength is above 1 and the point
    /// at z = 100 is hidden, or the renderer is not ready. A negative ViewStart swaps first and
    /// second, an inverted horizontal axis flips ViewCount, and a negative ViewCount makes
    /// StartIndex..EndIndex run from Margin - 1 down to 0.
    /// </summary>
    private void SetupViewOrder( GalleryRenderer renderer, int first, int second )
    {
      ViewCount = ViewStart = 1;
      if ( renderer.isReady )
      {
        Point3D point;

        if ( IsInverted )
        {
          if ( renderer.renderer3D.IsVisible( 0, -100, 0, out point ) )
            ViewCount = -1;
        }
        else
        {
          if ( renderer.renderer3D.IsVisible( -100, 0, 0, out point ) )
            ViewCount = -1;
        }

        if ( TickLength > 1 )
        {
          if ( !renderer.renderer3D.IsVisible( 0, 0, 100, out point ) )
            ViewStart = -1;
        }
        else if ( TickLength == 1 && TickOffset > 1 )
          ViewStart = ViewCount;
      }
      else if ( TickLength > 1 )
        ViewStart = -1;

      if ( ViewStart < 0 )
      {
        ScrollOffset = second;
        ScrollCount = first;
      }
      else
      {
        ScrollOffset = first;
        ScrollCount = second;
      }

      if ( ( Owner.HorizontalAxis.StyleFlags & AxisStyle.Inverted ) != 0 )
        ViewCount = -ViewCount;

      if ( ViewCount < 0 )
      {
        StartIndex = Margin - 1;
        EndIndex = 0;
      }
      else
      {
        StartIndex = 0;
        EndIndex = Margin - 1;
      }
    }
    
    System.Drawing.Font IDisplayInfo.Font
    {
      get
      {
        return Owner.ChartFont;
      }
    }
    void IDisplayInfo.Repaint()
    {
      RequestUpdate( SetPropFlag.Invalidate );
    }
    void IDisplayInfo.UpdateMargin( SetPropFlag flags )
    {
      RequestUpdate( flags | SetPropFlag.SizeChanged | SetPropFlag.Invalidate );
    }
    /// <summary>
    /// Recomputes the axis range and margins only when sides are pending, then copies marginRect
    /// out as left/top and right/bottom sizes.
    /// </summary>
    void IDisplayInfo.GetMargins( ref Size topLeft, ref Size bottomRight )
    {
      if ( ( int ) PendingFlags != 0 )
      {
        UpdateAxisRange();
        CalculateMargins( null );
      }

      topLeft.Width = marginRect.left;
      topLeft.Height = marginRect.top;
      bottomRight.Width = marginRect.right;
      bottomRight.Height = marginRect.bottom;
    }
    Color IDisplayInfo.GetElementColor( ElementColor elem, Color color )
    {
      return GetElementColor( elem, color );
    }

    /// <summary>
    /// Monochrome charts collapse every resolved color to white when its brightness exceeds 0.75,
    /// and to black otherwise.
    /// </summary>
    public override Color GetElementColor( ElementColor elem, Color color )
    {
			Color newcolor = Owner.Palette.ResolveColor( elem, color );

			if ( Owner.HasChartTypeFlag( ChartTypeEx.Monochrome ) )
        if ( newcolor.GetBrightness() > 0.75 )
          return Color.White;
        else
          return Color.Black;

			return newcolor;
    }

    public override string GetInfoString( ChartElement element, string obj, HitType type,
      int seriesNdx, int odinateIndex, GetInfoStringFlag flags, object cookie )
    {
      return string.Empty;
    }

    public override Color GetSeriesColor( int seriesNdx )
    {
      return Owner.Palette.GetSeriesColor( seriesNdx );
    }

    /// <summary>
    /// Pixel counts are rescaled through RenderUtils.MultiplyDivide with HitRadius and ScreenDpiX
    /// only when ShowTicks is set and HitRadius is nonzero; otherwise n is returned unchanged.
    /// </summary>
    public int XScrToPrn( int n )
    {
      if ( ShowTicks && HitRadius != 0 )
        return RenderUtils.MultiplyDivide( n, HitRadius, ScreenDpiX );

      return n;
    }
    /// <summary>
    /// An unchanged offset returns early. IsReversed stores 0, and the offset's absolute value
    /// selects the visible editor's index before the legend is invalidated.
    /// </summary>
    public void SetLineOffset( int offset )
    {
      if ( offset == LineSpacing )
        return;
      LineSpacing = IsReversed ? 0 : offset;
      if ( offset < 0 )
        offset = -offset;
      if ( Owner.EditorElement != null && !Owner.EditorElement.IsHidden )
        Owner.EditorElement.SelectedIndex = offset;

      if ( Owner.LegendBoxControl != null )
        Owner.LegendBoxControl.Invalidate();
    }

    public override string ResolveText( string text )
    {
      return null;
    }
  }
}
