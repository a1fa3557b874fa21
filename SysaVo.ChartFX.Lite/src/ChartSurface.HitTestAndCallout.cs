using System;
using System.Drawing;

using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal sealed partial class ChartSurface
	{
		/// <summary>
		/// Hit test for galleries with axes. The axes and titles are tested first; then every
		/// point is drawn in black into the renderer's one-pixel bitmap, which sits at (x, y), and
		/// the first point that marks the pixel is the hit. A miss inside the plot is a hit on the
		/// surface.
		/// </summary>
		private IUIObject HitTestAxisGallery(GalleryRenderer rd, bool bAxis, int x, int y, ref Point pt, ref object oHTInfo)
		{
			IUIObject uio = HitTestElements(rd, rd.graphicsContext, bAxis, x, y, true, ref oHTInfo);
			if (uio != null)
				return uio;
			if (!bAxis)
				return this;

			int inInter, inExtra;
			while (rd.categoryCount != 0)
			{
				rd.RecalculateScale();
				rd.ClearCache();
				rd.UpdateSeries();
				rd.PaintCurrentMarker(out inInter, out inExtra);
				if (rd.HasData())
				{
					ChartHitObject hit = new ChartHitObject(OwnerChart, rd.leftMargin, rd.rightMargin);
					oHTInfo = new Point(hit.seriesIndex, hit.pointIndex);
					return hit;
				}
				rd.OffsetBy(inInter, inExtra);
			}
			return this;
		}
	}

	internal partial class AnimatedCallout
	{
		/// <summary>
		/// Starts a callout that crosses the host from one edge: each new callout takes the next
		/// name, palette colour and direction. Generation counts the followers still to come.
		/// </summary>
		internal AnimatedCallout(System.Windows.Forms.Control host, ColorPalette palette, int generation)
		{
			this.host = host;
			this.palette = palette;
			this.generation = generation;

			text = names[nameIndex];
			nameIndex = (nameIndex + 1) % names.Length;
			fillColor = palette.GetSeriesColor(colorIndex);
			colorIndex++;
			textColor = fillColor.GetBrightness() > 0.5 ? Color.Black : Color.White;
			direction = directionIndex;
			directionIndex = (directionIndex + 1) % 4;
			fontSize = 10;

			// The callout starts one step inside the edge it enters from.
			int width = DefaultSize, height = DefaultSize / 2;
			Rectangle client = host.ClientRectangle;
			switch (direction)
			{
				case 0:
					bounds = new Rectangle(StepSize - width, (client.Height - height) / 2, width, height);
					break;
				case 1:
					bounds = new Rectangle((client.Width - width) / 2, StepSize - height, width, height);
					break;
				case 2:
					bounds = new Rectangle(client.Width - StepSize, (client.Height - height) / 2, width, height);
					break;
				default:
					bounds = new Rectangle((client.Width - width) / 2, client.Height - StepSize, width, height);
					break;
			}

			timer = new System.Windows.Forms.Timer();
			timer.Interval = StepInterval;
			timer.Tick += new EventHandler(OnTimerTick);
			timer.Start();
		}

		/// <summary>
		/// Stops this callout once it has left the host; its followers go on.
		/// </summary>
		private void Stop()
		{
			timer.Stop();
		}
	}
}
