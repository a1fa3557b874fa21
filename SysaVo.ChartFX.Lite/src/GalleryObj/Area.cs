using System.Drawing;
using System.Drawing.Design;

using SysaVo.ChartFX.Lite;
using SysaVo.ChartFX.Lite.Base;
using SysaVo.ChartFX.Lite.Design;

namespace SysaVo.ChartFX.Lite.GalleryObj
{
	public sealed class Area : IGalleryHandler
	{
		int boundsLeft, boundsRight, boundsTop, boundsBottom;
		IntPoint[] points;
		double lastValue;

		void IGalleryHandler.ResetGallery()
		{
		}

		int IGalleryHandler.GetPropertyIndex(int series)
		{
			return 1;
		}

		GalleryProp IGalleryHandler.GetGalleryProp(int gallery)
		{
			return GalleryProp.Connected | GalleryProp.MustCluster |
				GalleryProp.Stacked | GalleryProp.XY | GalleryProp.Centered |
				GalleryProp.Axis | GalleryProp.UseIniValues;
		}

		object IGalleryHandler.GetAttributeValue(int gallery, GalleryAttribute attribute, int curPt, ChartElement curSeries)
		{
			return null;
		}

		/// <summary>
		/// Per-point paint: fills the segment from the series' previous point down to its base.
		/// Each series keeps its previous top and base in points (two entries a series), so the
		/// walk may go point by point across the series, as stacking needs.
		/// </summary>
		void IGalleryHandler.GetSeriesRange(int gallery, ChartElement element, out int first, out int second)
		{
			int series = element.leftMargin;
			int x = element.origin3D.x;
			int y = element.origin3D.y;
			int bottom = element.stackLevel;
			if(points == null || points.Length < 2 * (series + 1))
			{
				System.Array.Resize(ref points, 2 * (series + 1));
			}
			// The first point of a series only records where its area starts.
			if(element.rightMargin != element.gridLines && element.isReversed)
			{
				DrawSegment(element, points[2 * series].X, points[2 * series].Y, x, y,
					points[2 * series + 1].Y, bottom, Face.All);
			}
			points[2 * series] = new IntPoint(x, y);
			points[2 * series + 1] = new IntPoint(x, bottom);

			// Stacked areas are walked point by point, so each series starts on the sum below it.
			bool stacked = element.chartArea.StackMode != Stacked.No;
			first = stacked ? 1 : 0;
			second = stacked ? 0 : 1;
		}

		/// <summary>
		/// Draws one area segment from (x1,y1) to (x2,y2) over bottoms bottom1..bottom2. When
		/// BreakZero is on and the top edge crosses the zero line, it is drawn as two cubes split
		/// at the crossing.
		/// </summary>
		void DrawSegment(ChartElement element, int x1, int y1, 
			int x2, int y2, int bottom1, int bottom2, Face face)
		{
			// Points are put in left-to-right order so the slope and split below run in increasing
			// x.
			if(x1 > x2)
			{
				RenderUtils.SwapInts(ref x1, ref x2);
				RenderUtils.SwapInts(ref y1, ref y2);
				RenderUtils.SwapInts(ref bottom1, ref bottom2);
			}

			Point3D p1, p2;
			p1.z = element.origin3D.z;
			p2.z = element.origin3D.z + element.pieSliceIndex;

			int xBreak, yBreak;
			bool split = false;

			Brush font = (element.outsideStart != 0) ? element.backgroundBrush : null;

			yBreak = element.primaryAxis.ValueToPixel(element.minorStep);
			if((element.primaryAxis.Style & AxisStyle.BreakZero) != 0 && 
				element.explodeOffset <= 0 && element.explodeRadius >= 0 && ! element.dataSource.IniValues.HasData)
			{
				if(x1 != x2 && (
					(y1 > yBreak && y2 < yBreak) ||
					(y1 < yBreak && y2 > yBreak))
					)
				{
					double m, b;

					// When the bottom edge also crosses the zero line its line gives the split
					// point; otherwise the top edge is used. E.g. y from 10 to 30 over x 0 to 20
					// with yBreak 20 gives m 1, b 10, xBreak 10.
					if(
						(bottom1 > yBreak && bottom2 < yBreak) ||
						(bottom1 < yBreak && bottom2 > yBreak) 
						)
					{
						m = (double)(bottom2 - bottom1) / (double)(x2 - x1);
						b = bottom1 - m * x1;
					}
					else
					{
						m = (double)(y2 - y1) / (double)(x2 - x1);
						b = y1 - m * x1;
					}
	
					// x1 != x2 here, because the crossing test above requires it. A flat bottom
					// edge is never chosen since it cannot cross, so m is never 0.
					xBreak = (int)((yBreak - b) / m);
					p1.x = x1;						p1.y = y1;
					p2.x = xBreak;					p2.y = yBreak;
					
					if(y1 < yBreak)
					{
						element.renderer3D.Cube(element.graphicsContext, p1, p2, element.fillBrush, 
							element.borderPen, font, face, Flag3D.None, bottom1 - yBreak, yBreak - y1);
					}
					else
					{
						element.renderer3D.Cube(element.graphicsContext, p1, p2, element.fillBrush, 
							element.borderPen, font, face, Flag3D.None, bottom1 > yBreak ? bottom1 - yBreak : 0, yBreak - y1);
					}
					
					p1.x = xBreak;					p1.y = yBreak;
					p2.x = x2;						p2.y = y2;

					if(y2 > yBreak)
					{
						element.renderer3D.Cube(element.graphicsContext, p1, p2, element.fillBrush, 
							element.borderPen, font, face, Flag3D.None, yBreak - y2, bottom2 > yBreak ? bottom2 - yBreak : 0);
					}
					else
					{
						element.renderer3D.Cube(element.graphicsContext, p1, p2, element.fillBrush, 
							element.borderPen, font, face, Flag3D.None, yBreak - y2, bottom2 - yBreak);
					}
					split = true;
				}
			}
			
			// With no split the whole segment is one cube using the exact border.
			if(!split)
			{
				p1.x = x1;						p1.y = y1;
				p2.x = x2;						p2.y = bottom2;
				element.renderer3D.Cube(element.graphicsContext, p1, p2, element.fillBrush, 
					element.borderPen, font, face, Flag3D.CubeExactBorder, bottom1 - bottom2, y2 - y1);
			}

			Line.DrawMarkers(element, x1, y1, x2, y2, false);
		}
	}
}
