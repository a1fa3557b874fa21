using System;
using System.Drawing;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
  internal sealed partial class ChartDisplayInfo
  {
    /// <summary>
    /// The layout pass. It places the outer and plot rectangles inside bounds, scales the axes to
    /// the plot and sets the view values the renderer reads: series and point ranges, clusters,
    /// the 3D depth and walls, and the clip edges. A pass that leaves margins pending (the axes
    /// measured wider labels than before) keeps ShowGrid set, so PaintLayout runs a second one.
    /// </summary>
    private void CalculateLayout( IGraphicsEx graphics, ref Rectangle bounds, bool update )
    {
      ChartDataStore data = Owner.SecondaryData;
      // Sample data is made here when none was set, before anything measures the data.
      data.ApplyPendingChanges( 0 );

      GalleryProperties = Owner.Frame.GalleryOptions;
      UpdateHorizontalFlag();
      HasXValues = data.XValueArray.HasData && ( GalleryProperties & GalleryProp.XY ) != 0;

      bool ownsGraphics = graphics == null;
      if ( ownsGraphics )
        graphics = RenderUtils.CreateGraphicsFor( Owner );

      Size topLeft = Size.Empty, bottomRight = Size.Empty;
      ( ( IDisplayInfo )this ).GetMargins( ref topLeft, ref bottomRight );
      OuterRect.SetRect( bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );
      PlotRect.SetRect( bounds.Left + topLeft.Width, bounds.Top + topLeft.Height,
        bounds.Right - bottomRight.Width, bounds.Bottom - bottomRight.Height );
      if ( PlotRect.right < PlotRect.left )
        PlotRect.right = PlotRect.left;
      if ( PlotRect.bottom < PlotRect.top )
        PlotRect.bottom = PlotRect.top;

      GalleryRenderer renderer = new GalleryRenderer( Owner, false, false );
      renderer.graphicsContext = graphics;
      bool stacked = renderer.chartArea.StackMode != Stacked.No;

      Margin = Math.Max( data.PointCount - LineSpacing, 0 );
      LabelGap = data.SeriesCount;
      MixedStacking = ( Owner.Frame.MultiFlags & MultiFlag.Stacked ) != 0;
      // Clustered series each take a row in depth; side by side series share a point's slot.
      TickLength = renderer.IsChartType( ChartType.Cluster ) && !stacked && LabelGap > 0 ? LabelGap : 1;
      TickOffset = 0;
      for ( int s = 0; s < LabelGap; s++ )
        if ( ( Owner.GetSeriesAttributes( renderer, s, MultiFlag.Gallery ).GalleryProperties & GalleryProp.SideBySide ) != 0 )
          TickOffset++;
      TickOffset = TickLength == 1 && !stacked && TickOffset > 0 ? TickOffset : 1;
      bool is3D = renderer.IsChartType( ChartType.Show3D );
      IsOverlapped = TickLength > 1 && !is3D;

      if ( is3D )
      {
        renderer.LayoutCell( 1, -1, 100 );
        if ( !renderer.isReady )
        {
          // The oblique view shifts depth up and to the right, so the front face leaves that
          // room inside the plot rectangle.
          int shift = ( int )( DefaultDepth * 0.7071 );
          PlotRect.top += shift;
          PlotRect.right -= shift;
        }
        Point3D normal;
        I3DRenderer view = renderer.renderer3D;
        bool wallOnRight = view.IsVisible( -100, 0, 0, out normal );
        bool backAtFront = view.IsVisible( 0, 0, 100, out normal );
        HasBottomFrame = view.IsVisible( 0, -100, 0, out normal );
        FaceOffset = wallOnRight ? PlotRect.right : PlotRect.left;
        SideIndex = wallOnRight ? 1 : -1;
        FaceDepth = backAtFront ? 0 : DefaultDepth;
        AxisDirectionZ = backAtFront ? -1 : 1;
        InvertDepthSide = HasBottomFrame;
      }
      else
      {
        DefaultDepth = 0;
        FaceOffset = PlotRect.left;
        SideIndex = -1;
        FaceDepth = 0;
        AxisDirectionZ = 1;
        HasBottomFrame = false;
        InvertDepthSide = true;
      }
      LabelDepth = DefaultDepth / TickLength;

      // Pixels grow to the right and downward: values run up a vertical plot, and categories run
      // up the side of a horizontal one.
      int categoryLength, valueLength;
      if ( IsInverted )
      {
        MajorStep = PlotRect.bottom;
        LabelSize = -1;
        LabelCount = PlotRect.left;
        LabelSpacing = 1;
        categoryLength = PlotRect.Height;
        valueLength = PlotRect.Width;
      }
      else
      {
        MajorStep = PlotRect.left;
        LabelSize = 1;
        LabelCount = PlotRect.bottom;
        LabelSpacing = -1;
        categoryLength = PlotRect.Width;
        valueLength = PlotRect.Height;
      }
      ClipLeft = MajorStep;
      ClipRight = MajorStep + LabelSize * categoryLength;
      ClipTop = LabelCount;
      ClipBottom = LabelCount + LabelSpacing * valueLength;
      BorderWidth = 1;

      Owner.Axes.LayoutAxes( renderer, categoryLength, valueLength );
      double pixelsPerPoint = Math.Abs( Owner.HorizontalAxis.PixelFactor );
      ZeroLevel = ( int )pixelsPerPoint;
      PointWidthRemainder = pixelsPerPoint != ZeroLevel ? 1 : 0;

      SetupViewOrder( renderer, 0, LabelGap - 1 );
      Owner.Axes.UpdateScaleFlags();

      renderer.ResetLayout();
      renderer.FinishPaint();
      if ( ownsGraphics )
        graphics.Dispose();

      // Measuring the axes may ask for new margins; the caller then runs the pass once more.
      ShowGrid = PendingFlags != 0;
    }
  }
}
