/*
 * Draws pie charts, finds which slice lies under a pointer, and supplies a minimal scatter gallery
 * handler. Pie keeps four option bits, a minimum percentage, a slice separation and an exploding
 * mode; the serializer and the public properties both read and write these, and property setters
 * ask the display info to repaint. Drawing runs through GetSeriesRange: GetPieRect trims the chart
 * bounds for labels and normalizes them, InitPieRect shrinks the rectangle for exploded slices and
 * flattens it for 3D, then each point becomes a slice with an optional label. TryHitTest rebuilds
 * the same geometry and walks the slice angles to find the point under the pointer.
 */
namespace SysaVo.ChartFX.Lite.GalleryObj
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using SysaVo.ChartFX.Lite.Base;
	using SysaVo.ChartFX.Lite;
	using SysaVo.ChartFX.Lite.Design;

	#region Class Pie

	/// <include file='Doc/GalleryObjPie.doc' path='//Member[@name="T:Pie"]/*' />
	[DesignerSerializer("SysaVo.ChartFX.Designer.GalleryObjSerializer,ChartFX.Designer, Version=6.0.839.0", typeof(CodeDomSerializer))]
	public sealed class Pie : IGalleryHandler, IHitTestHandler, IRequiresDisplayInfo, IPersistable
	{
		#region Definitions
			
		/// <summary>
		/// Bit values stored together in the flags field; Default turns on every option except
		/// Shadows2.
		/// </summary>
		private enum PieOptions
		{
			Square2 = 0x00000001,	
			Shadows2 = 0x00000002,
			LabelsInside2 = 0x00000004,
			ShowLines2 = 0x00000008,
			Default = Square2 | LabelsInside2 | ShowLines2
		}
		#endregion //Definitions

		#region Load & Save

		private const int CurrentVersion = 0;


		void IPersistable.Serialize(bool bSaving, IPersistBase pv)
		{
			// With the User persistence flag each option is saved or loaded as its own named
			// boolean whose default matches that property's DefaultValue; otherwise the whole bit
			// set travels as one Flags enum value defaulting to PieOptions.Default.
			if ((pv.Flags & PersFlags.User) != 0)
			{
				// dwFlags is passed through each SerializeFlag call in turn and written back to
				// flags once, after the last one.
				uint dwFlags = (uint)this.flags;
				dwFlags = RenderUtils.SerializeFlag(pv,"Square",dwFlags, (uint)PieOptions.Square2, true, true);
				dwFlags = RenderUtils.SerializeFlag(pv,"Shadows",dwFlags, (uint)PieOptions.Shadows2, false, true);
				dwFlags = RenderUtils.SerializeFlag(pv,"LabelsInside",dwFlags, (uint)PieOptions.LabelsInside2, true, true);
				dwFlags = RenderUtils.SerializeFlag(pv,"ShowLines",dwFlags, (uint)PieOptions.ShowLines2, true, true);
				this.flags = (PieOptions)dwFlags;
			}
			else
				this.flags = (PieOptions)pv.Serialize("Flags", (Enum)this.flags, (Enum)PieOptions.Default);
			// These defaults match OnReset and the property attributes: 30 percent, separation 20
			// and no exploding.
			pv.Serialize("MinPercentage", ref this.minPercentage, 30);
			pv.Serialize("SliceSeparation", ref this.sliceSeparation, (short)20);
			this.explodingMode = (ExplodingMode)
				pv.Serialize("ExplodingMode", (Enum)this.explodingMode, (Enum)ExplodingMode.None);
		}
		#endregion // Load & Save

		#region Initialize

		/// <include file='Doc/GalleryObjPie.doc' path='//Member[@name="M:.ctor"]/*' />
		public Pie()
		{
			OnReset();
		}

		/// <summary>
		/// Restores the defaults the serializer and property attributes assume; also run when
		/// GetAttributeValue receives the Reset attribute.
		/// </summary>
		private void OnReset()
		{
			this.minPercentage = 30;
			this.flags = PieOptions.Default;
			this.explodingMode = ExplodingMode.None;
			this.sliceSeparation = 20;
		}
		#endregion // Initialize

		#region IGalleryHandler Members

		/// <summary>
		/// Nothing is cleared here; option defaults come back through GetAttributeValue with Reset
		/// instead.
		/// </summary>
		void IGalleryHandler.ResetGallery()
		{
		}

		int IGalleryHandler.GetPropertyIndex(int nGallery)
		{
			return 1;
		}

		GalleryProp IGalleryHandler.GetGalleryProp(int nGallery)
		{
			return GalleryProp.OneSeries 	| GalleryProp.MustCluster | 
				GalleryProp.Percentage		| GalleryProp.NoScale | GalleryProp.AcumSeries;
		}

		object IGalleryHandler.GetAttributeValue(int nGallery, GalleryAttribute ga, int dwParam, ChartElement chChart)
		{
			// Reset is the only attribute acted on, and null is returned for every attribute.
			if (ga == GalleryAttribute.Reset)
			{
				this.OnReset();
			}
			return null;
		}

		/// <summary>
		/// Shrinks r to leave room for exploded slices and, in 3D, for the pie's depth, then takes
		/// the centre and radii from the result. r3 is the 3D rim thickness and iExplode the
		/// largest separation percentage in use; both stay zero when unused.
		/// </summary>
		private void InitPieRect(ChartElement chChart, ref System.Drawing.Rectangle r, out int r3, ref int cx, ref int cy, ref int rx, ref int ry, out int iExplode)
		{
			iExplode = 0;
			if (chChart.chartArea.Padding != 0
				 || chChart.HasMultiFlag(MultiFlag.SeparateSlice) || this.explodingMode != 0)
			{
                // The chart area's Padding takes priority; sliceSeparation is only used when it is zero and
                // an exploding mode is set.
                iExplode = chChart.chartArea.Padding;
				if (iExplode == 0 && this.explodingMode != 0)
				{
					iExplode = this.sliceSeparation;
				}
				if (chChart.HasMultiFlag(MultiFlag.SeparateSlice))
				{
                    // With SeparateSlice each pass clears the cache, reads Padding and calls
                    // OffsetBy(0, 1) before the next pass, keeping the largest value seen in
                    // iExplode.
                    int count = chChart.dataSource.Points;
                    for (int i = 0; i < count; i++)
					{
						chChart.ClearCache();
                        int pointExplode = chChart.chartArea.Padding;
                        if (pointExplode > iExplode)
						{
							iExplode = pointExplode;
						}
						chChart.OffsetBy(0, 1);
					}
					chChart.topMargin = chChart.bottomMargin = -1;
				}

				int x, y;
				if (iExplode == 0)
				{
					x = y = 0;
				}
				else
				{
					int width = r.Width/2;
					int height = r.Height/2;
					// Each half-extent shrinks so a slice pushed out by iExplode percent of the
					// new radius still fits: width 200 (half 100) with iExplode 25 gives x =
					// 25*100/125 = 20, a new radius of 80, and 25% of 80 is exactly the 20 pixels
					// given up.
					x = iExplode*width/(100+iExplode);
					y = iExplode*height/(100+iExplode);
					r.Inflate(-x, -y);
				}
			}
			r3 = 0;
			if (chChart.IsChartType(ChartType.Show3D))
			{
				// The tilt defaults to 40 when no 3D view is shown, then is folded into 0..90 and
				// capped: 300 becomes 60, 120 becomes 60, and exactly 90 becomes 85.
				int angleX = chChart.renderer3D.Show3DView ? chChart.renderer3D.AngleX : 40;
				if (angleX > 180)
				{
					angleX = 360 - angleX;
				}
				if (angleX >= 90)
				{
					angleX = 180 - angleX;
				}
				if (angleX >= 90)
				{
					angleX = 85;
				}

				// Height is flattened in proportion to angleX/90 and r3 is a third of the height
				// scaled the same way; height 180 at angle 45 gives dy 90 and r3 30, leaving
				// height 90 and moving Y down by (90-30)/2 = 30.
				int dy = RenderUtils.MultiplyDivide(r.Height, angleX, 90);
				r3 = RenderUtils.MultiplyDivide(r.Height/3, angleX, 90);
				r.Height -= dy;
				r.Y += (dy-r3)/2;
			}
			rx = r.Width/2;
			ry = r.Height/2;
			cx = (r.Left + r.Right) / 2;
			cy = (r.Top + r.Bottom) / 2;
		}

		/// <summary>
		/// Starts from the chart bounds, reserves label room on each side, normalizes the rectangle
		/// (square when Square is set) and passes it to InitPieRect. clipRect is the original
		/// bounds grown by one pixel; bRepaint reports that label room had to be cut so the pie
		/// keeps MinPercentage of the bounds.
		/// </summary>
		private System.Drawing.Rectangle GetPieRect(ChartElement chChart, out PercLabelInfo pli, out int cx, out int cy, out int rx, out int ry, out System.Drawing.Rectangle clipRect, out bool bRepaint, out int r3, out int iExplode)
		{
			System.Drawing.Rectangle r = chChart.bounds;
			chChart.GetPercentLabel(out pli);
			bRepaint = false;
			clipRect = r;
			clipRect.Width += 1;
			clipRect.Height += 1;
			if (chChart.IsChartType(ChartType.PointLabels))
			{
				int labelWidth = pli.m_szSizeLabel.Width;
				int labelHeight = pli.m_szSizeLabel.Height;
				// Example: width 400 at 30 percent gives minWidth 120; a 160-wide label would
				// leave only 80, so the label width becomes (400-120)/2 = 140 and the pie keeps
				// 120.
				int minWidth = r.Width * minPercentage / 100;
				if (r.Width - labelWidth * 2 < minWidth)
				{
					labelWidth = (r.Width - minWidth) / 2;
					bRepaint = true;
				}
				r.Width -= labelWidth * 2;
				r.X += labelWidth;
				int minHeight = r.Height * minPercentage / 100;
				if (r.Height - labelHeight * 2 < minHeight)
				{
					labelHeight = (r.Height - minHeight) / 2;
					bRepaint = true;
				}
				r.Height -= labelHeight * 2;
				r.Y += labelHeight;
			}
			RenderUtils.NormalizeRectangle(ref r, chChart.IsChartType(ChartType.Show3D), out cx, out cy, out rx, out ry, (flags & PieOptions.Square2) != 0);
			InitPieRect(chChart, ref r, out r3, ref cx, ref cy, ref rx, ref ry, out iExplode);
			return r;
		}

		/// <summary>
		/// A non-zero per-point separation is returned as is; only when it is zero does the
		/// exploding mode give sliceSeparation to all slices, the first point or the last point,
		/// otherwise zero.
		/// </summary>
		private int GetSliceExplode(int nExplode, int nPoint, int nPoints)
		{
			if (nExplode == 0)
			{
				switch (explodingMode)
				{
					case ExplodingMode.All:
						return sliceSeparation;
					case ExplodingMode.First:
						if (nPoint == 0)
						{
							return sliceSeparation;
						}
						break;
					case ExplodingMode.Last:
						if (nPoint == nPoints - 1)
						{
							return sliceSeparation;
						}
						break;
				}
			}
			return nExplode;
		}

		/// <summary>
		/// Draws every slice and label itself; iFirst and iStep are set to 1 and 0 before any early
		/// return.
		/// </summary>
		void IGalleryHandler.GetSeriesRange(int nGallery, ChartElement chChart, out int iFirst, out int iStep)
		{
			//r - final rectangle
			int cx, cy, rx, ry, nWidth, nExplode, r3, iExplode, offsetX, offsetY;
			int nPoints;
			double nSegParsDist, nAcc, sAngle, eAngle, s, ax, sa, ea;
            Rectangle r, normRect, rLastLabel, rInside, rectPie, rectLabel, clipRect;
            Flag3D wFlags = Flag3D.None;
			bool bCancelExplode;
            PercLabelInfo pli;
            bool bShow3D, _bRepaint;
            iFirst = 1;
			iStep = 0;
            _bRepaint = false;
            clipRect = new Rectangle(0, 0, 0, 0);

            bShow3D = chChart.IsChartType(ChartType.Show3D);
            // True whenever any separation source is active; it forces internal borders on every
            // slice and, in 3D, drops the AngleY rotation.
            bCancelExplode = (chChart.chartArea.Padding != 0 ||
                               chChart.HasMultiFlag(MultiFlag.SeparateSlice) ||
                               this.explodingMode != ExplodingMode.None);

            r = GetPieRect(chChart, out pli, out cx, out cy, out rx, out ry, out clipRect, out _bRepaint, out r3, out iExplode);
            
            // A zero radius leaves nothing to draw.
            if (rx == 0 || ry == 0)
					return;
            // Without rim thickness the pie is treated as flat, so labels are not shifted for a
            // rim.
            if (r3 <= 0)
				bShow3D = false;

            Region curClip = null, clip;
			IData dsr = chChart.dataSource;
			nPoints = dsr.Points;
			int nStep = 1;
			sAngle = -90;
            int initPoint = 0;
            // AngleY rotates the pie: values are summed from an offset of angleY*height3D/360
            // until they pass height3D. With total 100, angleY 90 and values 30, 40, 30 the sums
            // are 55, 95, 125, so initPoint is 2 and sAngle is -90 + 95/100*360 = 252.
            int angleY = (bCancelExplode && bShow3D == true) ? 0 : chChart.renderer3D.AngleY;
			if (angleY != 0)
			{
				chChart.rightMargin = 0;
				chChart.ClearCache();
				double amount, nAngle = angleY*chChart.height3D/360;

				for (int i = 0; i < nPoints; i++)
				{
					amount = Math.Abs(dsr.NoHiddenValue(dsr.GetDataIndex(chChart.leftMargin, i)));
					nAngle += amount;
					if (nAngle > chChart.height3D)
					{
						sAngle = (-90 + (nAngle-amount)/chChart.height3D*360);
						initPoint = i;
						break;
					}
				}
			}

			// Saved so the reverse pass can restart from the same start angle.
			double sAngle2 = sAngle;
            rLastLabel = normRect = rInside = Rectangle.Empty;
            // When label room was cut, drawing is clipped to the bounds plus one pixel; the
            // previous clip is restored after the loop.
            if (_bRepaint)
            {
                clip = new Region(clipRect);
                curClip = chChart.graphicsContext.Clip;
                chChart.graphicsContext.Clip = clip;
            }
            else
            {
                curClip = null;
                clip = null;
            }

            int p = initPoint;
            // Adding nPoints before the modulo keeps p in range once nStep turns negative: with 5
            // points, p 0 and nStep -1 gives 4.
            for (int i = 0; i < nPoints; i++, p += nPoints + nStep)
			{
                p %= nPoints;
				chChart.rightMargin = p;
				chChart.ClearCache();
				// A zero total would make the division below meaningless, so drawing stops.
				if (chChart.height3D == 0)
					break;
				if (chChart.offsetValue > chChart.height3D)
					chChart.offsetValue -= chChart.height3D;
				// The point's share of the total gives its sweep in degrees: 25 of 100 gives 90.
				nSegParsDist = chChart.maxValue/chChart.height3D;
				if (!(nSegParsDist <= 0))
				{
					s = nSegParsDist*360;
					nAcc = nStep*s;
					eAngle = sAngle + nAcc;
					ax = sAngle + nAcc/2;
					RenderUtils.NormalizeAngle(ref eAngle);
					RenderUtils.NormalizeAngle(ref ax);
					// Slices go forward from initPoint until one would end between 90 and 270; the
					// pass then reverses, restarting from the saved angle with negative sweeps
					// and, through the loop increment, the point before initPoint. i is stepped
					// back so the skipped slice is not counted.
					if (nStep > 0 && eAngle > 90 && eAngle < 270)
					{
						nStep = -1;
						p = initPoint;
						sAngle = sAngle2;
						chChart.offsetValue = 0;
						i--;
						continue;
					}
					// Per-point Padding or the exploding mode decides how far this slice is pushed
					// out.
					nExplode = GetSliceExplode(chChart.chartArea.Padding, p, nPoints);
                    chChart.UpdateSeries();
					rectPie = r;
					rectLabel = rInside;
					offsetY = 0;
					offsetX = 0;
					nWidth = 0;
					if (nExplode != 0)
					{
						// The push is a percentage of rx along the slice's middle angle, scaled by
						// ry/rx vertically: rx 80, ry 40 and 25 percent give radii 20 and 10.
						nWidth = nExplode*rx/100;
                        RenderUtils.PolarToPoint(ax, nWidth, nWidth * ry / rx, 0, 0, out offsetX, out offsetY);
						rectPie.Offset(offsetX, offsetY);
						rectLabel.Offset(offsetX, offsetY);
					}
					if (chChart.IsChartType(ChartType.InternalBorder) || bCancelExplode)
						wFlags |= Flag3D.InternalBorder;
					else
						wFlags &= ~Flag3D.InternalBorder;
					chChart.renderer3D.SelectMarker(chChart.graphicsContext, chChart.leftMargin, p);
                    // For an ellipse the angles go through GetAngle; a full 360 sweep is kept
                    // whole, and the sweep's sign is forced to match the pass direction.
                    if (rx != ry)
					{
						sa = RenderUtils.GetAngle(sAngle, rx, ry);
						if (nAcc == 360)
						{
							ea = 360;
						}
						else
						{
							ea = RenderUtils.GetAngle(sAngle + nAcc, rx, ry) - sa;
						}
						if (nStep < 0 && ea > 0)
							ea -= 360;
						if (nStep > 0 && ea < 0)
							ea += 360;
						RenderUtils.GetAngle(ax, rx, ry);
					}
					else
					{
						ea = nAcc;
						sa = sAngle;
					}

                    bool fillRadial = false;

                    chChart.renderer3D.PieSlice(chChart.graphicsContext, ref rectPie, sa, ea, chChart.fillBrush, chChart.borderPen, wFlags, r3, ref rectLabel, bCancelExplode, fillRadial);
                    string strLabel = null;
                    if (chChart.IsChartType(ChartType.PointLabels))
                    {
                        // strLabel stays null without PointLabels, which skips the whole label
                        // block.
                        strLabel = chChart.FormatPercentLabel(pli, nSegParsDist);
                        strLabel = chChart.chartArea.Legend.ExtractLabelPart(strLabel, chChart.leftMargin, chChart.rightMargin);
                    }
                    if (strLabel != null)
                    {
                        Size sLabel;

                        StringAlignment alignX = StringAlignment.Near, alignY = StringAlignment.Near;
                        int sx = 0, sy = 0;

                        sLabel = chChart.graphicsContext.MeasureString(strLabel, chChart.labelFont).ToSize();

                        Pen penLine = new Pen(chChart.chartArea.BorderColor);
                            
                        // The label anchor is the ellipse edge at the slice's middle angle, moved
                        // with the slice when it is exploded.
                        RenderUtils.PolarToPoint(ax, rx, ry, cx + offsetX, cy + offsetY, out sx, out sy);

                        normRect.Size = sLabel;

                        // normRect mirrors the chosen alignment so it covers where the text will
                        // actually be drawn.
                        if (ax > 90 && ax < 270) /* alignment, based on quadrant */
                        {
                            alignX = StringAlignment.Far;
                            normRect.X = sx - sLabel.Width;
                        }
                        else
                        {
                            alignX = StringAlignment.Near;
                            normRect.X = sx;
                        }

                        if (ax > 180)
                        {
                            alignY = StringAlignment.Far;
                            normRect.Y = sy - sLabel.Height;
                        }
                        else
                        {
                            alignY = StringAlignment.Near;
                            normRect.Y = sy;
                        }

                        // In 3D, labels with ax under 180 move down by r3+1 to clear the rim.
                        if(bShow3D && ax < 180)
                        {
                            normRect.Y += r3+1;
                            sy += r3+1;
                        }

                        // Only the previous label is checked; on overlap the new one moves past it
                        // by the overlap plus one pixel, in a direction chosen by the quadrant of
                        // ax. If rLastLabel.Bottom is 50 and normRect.Top 45, q is 6 and the top
                        // becomes 51.
                        Rectangle intersect = Rectangle.Intersect(rLastLabel, normRect);

                        if(!intersect.IsEmpty)
                        {
                            int q;
                            if(ax >= 45 && ax < 135) /* down */
                            {
                                q = Math.Abs(rLastLabel.Bottom - normRect.Top)+1;
                                sy += q;
                                normRect.Y += q;
                            }
                            else if(ax >= 135 && ax < 225) /* left */
                            {
                                q = Math.Abs(rLastLabel.Left - normRect.Right)+1;
                                sx -= q;
                                normRect.X -= q;
                            }
                            else if(ax >= 225 && ax < 315) /* up */
                            {
                                q = Math.Abs(rLastLabel.Top - normRect.Bottom)+1;
                                sy -= q;
                                normRect.Y -= q;
                            }
                            else /* right */
                            {
                                q = Math.Abs(rLastLabel.Right - normRect.Left)+1;
                                sx += q;
                                normRect.X += q;
                            }
                                
                        }
                        // The moved rectangle becomes the reference for the next slice's overlap
                        // test.
                        rLastLabel = normRect;

                        penLine.Dispose();
                        TextPainter painter = new TextPainter(chChart.chartArea.BorderColor, alignX, alignY);
                        painter.DrawTextAt(chChart.graphicsContext, chChart.labelFont, strLabel, new Point(sx, sy));

                    }
                    // Adds the signed sweep, so on the reverse pass the start angle moves the
                    // other way.
                    sAngle += nAcc;

                    chChart.OffsetBy(0, 0);
                }

            }
            if(clip != null)
            {
                chChart.graphicsContext.Clip = curClip;
                clip.Dispose();
            }

            chChart.categoryCount -= nPoints-1;
			chChart.rightMargin = chChart.tickCount;
		}

		/// <summary>
		/// Rebuilds the pie geometry as drawing does, measures the pointer's angle on the ellipse
		/// scaled to a circle, walks the slices until the cumulative angle passes it, and accepts
		/// the hit only within the ellipse radius at that angle; the found point goes to
		/// rightMargin.
		/// </summary>
		bool IHitTestHandler.TryHitTest(int nGallery, ChartElement chChart, int x, int y, ref IUIObject uio)
        {
			if (chChart.height3D == 0)
				return false;

			bool show3D = chChart.IsChartType(ChartType.Show3D);
			int dx, dy, h, rx, ry, cx, cy, r3, iExplode;
			bool bCancelExplode, bRepaint;
            System.Drawing.Rectangle r;
            PercLabelInfo pli;

            // Only the centre, radii and clip come back here; the returned pie rectangle is not
            // kept.
            GetPieRect(chChart, out pli, out cx, out cy, out rx, out ry, out r, out bRepaint, out r3, out iExplode);

            if (rx == 0 || ry == 0)
				return false;
			bCancelExplode = chChart.chartArea.Padding != 0 ||
				chChart.HasMultiFlag(MultiFlag.SeparateSlice) ||
				explodingMode != ExplodingMode.None;

			// dy is flipped so angles grow upward, and dividing by ry and rx scales the ellipse to
			// a circle: rx 100, ry 50 and a pointer 50 right and 25 up give atan2(0.5, 0.5), a
			// quarter of pi.
			dy = cy - y;
			dx = x - cx;
			h = (int)Math.Sqrt((double)(dx*dx) + (double)(dy*dy));

			double angle = Math.Atan2((double)dy/ry, (double)dx/rx);
			RenderUtils.ToDegrees(angle);
			// Atan2 returns -pi..pi; this shifts it into 0..2pi.
			if (angle < 0)
			{
				angle += 2*Math.PI;
			}
			int i;

			IData dsr = chChart.dataSource;
			// Slices start at the top, 90 degrees in this y-up frame, minus AngleY, matching the
			// rotation used when drawing.
			double startAngle = 90 - (bCancelExplode && show3D != false ? 0 : chChart.renderer3D.AngleY);
			RenderUtils.NormalizeAngle(ref startAngle);
			startAngle = RenderUtils.ToRadians(startAngle);
			// When the pointer lies beyond the start angle, whole slices are subtracted until the
			// start goes negative, the last one is added back, and the remainder is wrapped by 2pi
			// so the scan below begins at the slice crossing zero.
			if(angle > startAngle)
			{
				for(i = 0; startAngle >= 0 ; i++)
					startAngle -= Math.Abs(dsr.NoHiddenValue(dsr.GetDataIndex(chChart.leftMargin,i))/chChart.height3D*2*Math.PI);
				i--;
				startAngle += Math.Abs(dsr.NoHiddenValue(dsr.GetDataIndex(chChart.leftMargin,i))/chChart.height3D*2*Math.PI);
				startAngle += 2*Math.PI;
			}
			else
			{
				i = 0;
			}

			RenderUtils.ToDegrees(startAngle);
			RenderUtils.ToDegrees(angle);
			for (; i < dsr.Points; i++)
			{
				double number = dsr.NoHiddenValue(dsr.GetDataIndex(chChart.leftMargin,i));
				// Each slice subtracts its share of 2pi; the first whose end falls below the
				// pointer angle contains it.
				startAngle -= Math.Abs(number/chChart.height3D*2*Math.PI);
				RenderUtils.ToDegrees(startAngle);
				if (startAngle < angle)
				{
					// The pointer must lie inside the pie: its radius at this angle bounds the hit.
					int maxRadius = (int)Math.Sqrt(Math.Pow(rx * Math.Cos(angle), 2) + Math.Pow(ry * Math.Sin(angle), 2));
					int minRadius = 0;

                    if (h > maxRadius || h < minRadius)
						break;

					chChart.rightMargin = i;
					return true;
				}
			}
			return false;
		}


        /// <summary>
        /// Kept so setters can request a repaint; until it is supplied, changes do not repaint.
        /// </summary>
        void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo di)
        {
            displayInfo = di;
        }
        #endregion // IGalleryHandler Members

		#region Helper Methods

		/// <summary>
		/// Sets or clears the given bits, then repaints only when a display info has been supplied.
		/// </summary>
		private void SetFlag(PieOptions wFlags, bool bValue)
		{
			if (bValue)
			{
				flags |= wFlags;
			}
			else
			{
				flags = (PieOptions)((int)flags & ~(int)wFlags);
			}
			if (displayInfo != null)
			{
				displayInfo.Repaint();
			}
		}
		#endregion // Helper Methods

		#region Properties

        [EldevexDescription("Pie.MinPercentage")]
        [DefaultValue(30), NotifyParentProperty(true)]
		public int MinPercentage
		{
			get
			{
				return minPercentage;
			}
			set
			{
				// Clamped to 0..100, so 150 becomes 100 and -5 becomes 0.
				minPercentage = Math.Max(0, Math.Min(value, 100));
			}
		}

		#region Square
        [NotifyParentProperty(true)]
        [DefaultValue(true), EldevexDescription("Pie.Square")]
		public bool Square
		{
			get
			{
				return ((flags & PieOptions.Square2) != 0);
			}
			set
			{
				SetFlag(PieOptions.Square2, value);
			}
		}
		#endregion // Square

        [NotifyParentProperty(true)]
        [EldevexDescription("Pie.Shadows")]
        [DefaultValue(false)]
		public bool Shadows
		{
			get
			{
				return ((flags & PieOptions.Shadows2) != 0);
			}
			set
			{
				SetFlag(PieOptions.Shadows2, value);
			}
		}

        [NotifyParentProperty(true)]
        [DefaultValue(true), EldevexDescription("Pie.LabelsInside")]
        public bool LabelsInside
		{
			get
			{
				return ((flags & PieOptions.LabelsInside2) != 0);
			}
			set
			{
				SetFlag(PieOptions.LabelsInside2, value);
			}
		}

        [NotifyParentProperty(true)]
        [DefaultValue(true), EldevexDescription("Pie.ShowLines")]
        public bool ShowLines
		{
			get
			{
				return ((flags & PieOptions.ShowLines2) != 0);
			}
			set
			{
				SetFlag(PieOptions.ShowLines2, value);
			}
		}

        [NotifyParentProperty(true)]
        [DefaultValue(ExplodingMode.None), EldevexDescription("Pie.ExplodingMode")]
        public ExplodingMode ExplodingMode
        {
            get
            {
                return this.explodingMode;
            }
            set
            {
                this.explodingMode = value;
                if (displayInfo != null)		displayInfo.Repaint();
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue((short)20), EldevexDescription("Pie.SliceSeparation")]
        public short SliceSeparation
        {
            get
            {
                return this.sliceSeparation;
            }
            set
            {
                this.sliceSeparation = value;
                if (displayInfo != null)		displayInfo.Repaint();
            }
        }
        #endregion // Properties

        #region Fields

        /// <summary>
        /// Percent of the bounds, per axis, that the pie keeps when point labels take room.
        /// </summary>
        private int minPercentage;
        private PieOptions flags;
        private ExplodingMode explodingMode;
        /// <summary>
        /// Separation, as a percent of the radius, used by the exploding modes.
        /// </summary>
        private short sliceSeparation;
        private IDisplayInfo displayInfo;

        #endregion // Fields
    }
    #endregion // Class Pie

    #region Class Scatter
    /// <include file='Doc/GalleryObjScat.doc' path='//Member[@name="T:Scatter"]/*' />
	public sealed class Scatter : IGalleryHandler
	{
		#region Implementation of IGalleryHandler

		void IGalleryHandler.ResetGallery()
		{
		}

		int IGalleryHandler.GetPropertyIndex(int nGallery)
		{
			return 1;
		}

		GalleryProp IGalleryHandler.GetGalleryProp(int nGallery)
		{
			return 	GalleryProp.Horz | GalleryProp.Marker |
				GalleryProp.XY | GalleryProp.Centered | GalleryProp.Axis;
		}

		object IGalleryHandler.GetAttributeValue(int nGallery, GalleryAttribute ga, int dwParam, ChartElement chChart)
		{
			return null;
		}

		/// <summary>
		/// Unlike Pie, the range starts at 0 and steps by 1; a marker at the 3D origin is drawn
		/// first only for reversed charts whose outsideStart is zero.
		/// </summary>
		void IGalleryHandler.GetSeriesRange(int nGallery, ChartElement chChart, out int iFirst, out int iStep)
		{
			if(chChart.isReversed && chChart.outsideStart == 0)
				chChart.DrawMarkerAt(chChart.origin3D.x, chChart.origin3D.y, chChart.origin3D.z);
			iFirst = 0;
			iStep = 1;
		}
		#endregion

	}
    #endregion // Class Scatter
}
