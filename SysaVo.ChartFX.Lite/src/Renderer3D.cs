/*
 * Turns chart geometry given in 3D coordinates into 2D screen points and draws shaded shapes
 * through an IGraphicsEx: flat planes, polygons, boxes, cylinders and cones, spheres and pie
 * slices. SelectView measures the eight corners of the scene box and stores a scale, an offset and
 * a depth range. Transform applies these to each point, together with the rotation angles and the
 * perspective. SelectColor creates the outline pen and the face brushes for one color. Plane,
 * Cube, Cylinder and Sphere read those brushes, and EndPaint or Dispose releases them. When the
 * rotated view is off, a fixed oblique projection shifts each point by its depth.
 */
namespace SysaVo.ChartFX.Lite
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using SysaVo.ChartFX.Lite.Base;

	#region Class "Renderer3D"

	/// <summary>
	/// Drawing state lives in fields shared between calls. The view fields set by SelectView are
	/// read by Transform. The pens and brushes made by SelectColor stay in use until the next
	/// SelectColor, EndPaint or Dispose.
	/// </summary>
	internal sealed class Renderer3D : I3DRenderer, IPersistable, IDisposable
	{
	
		#region Constants
		/// <summary>
		/// Upper limit on the ring vertices built by Covexity and the size of Cylinder's vertex
		/// arrays. In Cylinder, a positive nFaces above this limit with Show3D off selects the flat
		/// gradient body.
		/// </summary>
		internal const Int32 MaxFaceCount = 32;
		/// <summary>
		/// Angles are stored as indices of this step in degrees, so index n means n*5°, and the
		/// tables have 360/5+1 = 73 entries covering 0° to 360° inclusive.
		/// </summary>
		public const Int32 AngleStep = 5;
		internal const Int32 DefaultFaceCount = 30;
		#endregion

		#region Internal variables
		/// <summary>
		/// Static and shared by every instance; entry n holds the value for n*AngleStep degrees.
		/// The first constructor fills both tables.
		/// </summary>
		private static double[] sinAlpha;           // Sine table.
		private static double[] cosAlpha;           // Cosine table.

		/// <summary>
		/// When false, Proyect drops z and returns x and y unchanged, and most drawing methods take
		/// their flat 2D branch.
		/// </summary>
		internal bool Show3DOn;
		/// <summary>
		/// Chooses between the rotated view (angles, perspective, scale, offset) and the fixed
		/// oblique projection in Transform and IsVisible.
		/// </summary>
		internal bool Show3DViewOn;

		internal Int32 CenterX;                     // Scene center X.
		internal Int32 CenterY;                     // Scene center Y.

		/// <summary>
		/// Stored as a table index, not in degrees; the constructor's 6 means 30°.
		/// </summary>
		internal Int32 AngleXIndex;                 // Rotation angle along the X-axis.
		internal Int32 AngleYIndex;                 // ...          ...       Y-axis

		/// <summary>
		/// ApplyPerspective divides this by 200, so 0 turns perspective off and 200 gives the
		/// strongest shrink.
		/// </summary>
		internal Int32 PerspectiveAmount;           // Perspective.
		/// <summary>
		/// Set by SelectView to a fit factor no larger than 1 and applied by ApplyScale after
		/// rotation.
		/// </summary>
		internal double ScaleX;
		internal double ScaleY;
		/// <summary>
		/// Added after scaling in Transform; SelectView computes these offsets to center the scaled
		/// scene in the scene rectangle.
		/// </summary>
		internal Int32 OffsetX;                     // View X Offset.
		internal Int32 OffsetY;                     // View Y Offset.
		/// <summary>
		/// Depth range of the transformed scene box, found by SelectView; ApplyPerspective uses it
		/// to map z onto the perspective factor.
		/// </summary>
		internal Int32 MaxDepth;
		internal Int32 MinDepth;

		internal Color CurrentColor;                // Current color.
		/// <summary>
		/// Null means SelectColor made no shaded brush. Plane, Cube and Cylinder then fall back to
		/// the brush the caller passed.
		/// </summary>
		internal Brush LightBrush;                  // Side face brush.
		internal Brush MidBrush;                    // Top/bottom face brush.
		internal Brush DarkBrush;                   // Front/back face brush.

		internal Pen LightPen;                      // Side face pen.
		internal Pen MidPen;                        // Top/bottom face pen.
		internal Pen DarkPen;                       // Front/back face pen.

		/// <summary>
		/// SelectColor creates this pen for every color, from the given brush if there is one,
		/// otherwise from the color.
		/// </summary>
		internal Pen OutlinePen;                    // Current pen.

		/// <summary>
		/// Created only by SelectColor in 2D mode with a Raised border effect; Cube2D and DrawFace
		/// draw bevel edges only when these are set.
		/// </summary>
		internal Pen BevelLightPen;                 // Raised Pen.
		internal Pen BevelDarkPen;                  // Sunken Pen.
		
		internal Shadow ShadowMode;                 // Shadow mode.
		/// <summary>
		/// Projected screen point that LineTo3D starts from and then advances to its own end point.
		/// </summary>
		internal Point CurrentPoint;                // Used by MoveTo3D()
		/// <summary>
		/// Created by the first flat-gradient Cylinder call and reused afterwards, also by clones
		/// made with MemberwiseClone.
		/// </summary>
		internal Blend GradientBlend;
		#endregion Internal variables
	
		#region Constructor, Dispose
		
		/// <summary>
		/// Goes through the AngleX and AngleY setters, so both indices end at 0, unlike the
		/// constructor's default of 6.
		/// </summary>
		internal static Renderer3D CreateDefault()
		{
			var renderer = new Renderer3D();
			renderer.AngleX = renderer.AngleY = 0;
			return renderer;
		}

		internal Renderer3D()
		{
			// Index 6 means 30° on each axis, the same value Serialize uses as its default.
			AngleYIndex = AngleXIndex = 6;

			// Correction factors.

			ScaleX = ScaleY = 1;

			ShadowMode = Shadow.Fixed;

			// The tables are filled only when the first instance is built; n runs from 0 to 72,
			// that is 0° to 360°.
			if(cosAlpha == null)
			{
				sinAlpha = new double[360/AngleStep+1];
				cosAlpha = new double[360/AngleStep+1];

				for(Int32 n = 0; n <= 360/AngleStep; n ++)
				{
					sinAlpha[n] = Math.Sin(RenderUtils.ToRadians(n*AngleStep));
					cosAlpha[n] = Math.Cos(RenderUtils.ToRadians(n*AngleStep));
				}
			}
		}

		/// <summary>
		/// Disposes the GDI pens and brushes still held from the last SelectColor.
		/// </summary>
		void IDisposable.Dispose()
		{
			ReleaseBrushes();
		}

		#endregion Constructor, Dispose

		#region IPersistable implementation

		/// <summary>
		/// The same ref calls serve both loading and saving; the third argument of each call is the
		/// default value. Show3D, the scale, the offset and the depth range are not stored, so
		/// SelectView has to run again before Transform gives fitted output.
		/// </summary>
		void IPersistable.Serialize(bool fSaving, IPersistBase ipb)
		{
			ipb.Serialize("Show3DView", ref Show3DViewOn, false);
			// Angles are written as table indices, not degrees.
			ipb.Serialize("AngleX", ref AngleXIndex, 6);
			ipb.Serialize("AngleY", ref AngleYIndex, 6);
			ipb.Serialize("Perspective", ref PerspectiveAmount, 0);
			this.ShadowMode = (Shadow)ipb.Serialize(
				"Shadow", this.ShadowMode, Shadow.Fixed);
		}

		#endregion

		#region I3D implementation

		public bool Show3D
		{
			get { return Show3DOn; }
			set { Show3DOn = value; }
		}

		public bool Show3DView
		{
			get { return Show3DViewOn; }
			set { Show3DViewOn = value; }
		}

		public int AngleX
		{
			// Converts the stored index back to degrees; for example, index 6 gives 30.
			get { return AngleXIndex * AngleStep; }
			set
			{
				// The loop and the modulo bring any input into 0 to 359; for example, -30 becomes
				// 330.
				while(value < 0)
					value += 360;
				value %= 360;
				// Limits the X tilt to 0 to 90 or 270 to 359, so the view never turns past
				// vertical; integer division snaps the value down to a multiple of 5. For example,
				// 120 gives 90 and index 18, 200 gives 270 and index 54, and 47 gives index 9
				// (45°).
				AngleXIndex = (value <= 180 ? Math.Min(90, value) :
                                         Math.Max(270, value)) / AngleStep;
			}
		}

		public int AngleY
		{
			get { return AngleYIndex * AngleStep; }
			set
			{
				while(value < 0)
					value += 360;
				value %= 360;
				// The Y rotation keeps its full range, index 0 to 71, after snapping down to a
				// multiple of 5.
				AngleYIndex = value / AngleStep;
			}
		}

		public int Perspective
		{
			get { return PerspectiveAmount; }
			set { PerspectiveAmount = value; }
		}

		public Shadow Shadow
		{
			get { return this.ShadowMode; }
			set { this.ShadowMode = value; }
		}
		#endregion I3D

		#region Public methods
		/// <summary>
		/// Transforms a copy, so the caller's point is left unchanged even though it is passed by
		/// ref; the transformed z is discarded.
		/// </summary>
		public Point Proyect(ref Point3D p3D)
		{
			if(!Show3DOn)
				return new Point(p3D.x, p3D.y);

			Point3D p3DProyect = p3D;

			Transform(ref p3DProyect);

			return new Point(p3DProyect.x, p3DProyect.y);
		}

		/// <summary>
		/// Changes the point in place. In the rotated view the point is moved so the scene center
		/// is the origin, with y pointing up. It is then rotated, given perspective, moved back,
		/// scaled about the screen origin and shifted by the offsets from SelectView.
		/// </summary>
		public void Transform(ref Point3D p3D)
		{
			if(Show3DViewOn)
			{
				p3D.x -= CenterX;
				// Flips y so rotation works in a y-up frame around the center; the flip is undone
				// after perspective.
				p3D.y = CenterY - p3D.y;
			
				// Apply two rotations, one for each axis.
				RotatePoint(ref p3D, AngleXIndex, AngleYIndex, 0);

				// Calculate perspective.
				ApplyPerspective(ref p3D);

				p3D.x += CenterX;
				p3D.y = CenterY - p3D.y;

				// Scale to fit the scene.

				ApplyScale(ref p3D);
				p3D.x += OffsetX;
				p3D.y += OffsetY;
				return;
			}

			// Oblique projection: depth moves x right and y up by z*0.7071 (cos 45°), so a point
			// with z = 100 shifts by 70 pixels each way.
			int z = p3D.z;

			p3D.z += (int)(-p3D.x * 0.7071 + p3D.x * 0.7071);
			p3D.x += (int)(z      * 0.7071);
			p3D.y -= (int)(z      * 0.7071);
		}

		public void Resize(ref RECT r, int z, int zf, int nViews)
		{
		}

		/// <summary>
		/// Sets up the rotated view for a scene rectangle and the depth range z to zf. The eight
		/// box corners are transformed with scale 1, offset 0 and no perspective. Their x, y and z
		/// bounds give the fit scale, the centering offset and MinDepth/MaxDepth. Call it before
		/// Transform or ApplyPerspective are used for that scene.
		/// </summary>
		public void SelectView(
			ref RECT rWorld, ref RECT rScene, int z, int zf)
		{
			Point3D[] p3D = new Point3D[8];

			int nMinX, nMinY, nMaxX, nMaxY;
			double x0 = 0, x1 = 0;

			// Reset scale and offset.

			ScaleX = ScaleY = 1;
			// Without this reset, the Transform calls below would measure corners that had already
			// been scaled and shifted by the previous view.
			OffsetX = OffsetY = 0;

			CenterX = (rScene.right  + rScene.left) / 2;
			CenterY = (rScene.top + rScene.bottom) / 2;

			// View calculation.

			p3D[0].x = p3D[1].x = rScene.left;
			// Corners 0 to 3 lie on the top edge: 0 = (left, z), 1 = (left, zf), 2 = (right, zf),
			// 3 = (right, z). Corners 4 to 7 repeat them on the bottom edge.
			p3D[0].y = p3D[1].y = p3D[2].y = p3D[3].y = rScene.top;
			p3D[0].z = p3D[3].z = z;
			p3D[1].z = p3D[2].z = zf;
			p3D[2].x = p3D[3].x = rScene.right;

			for(int n = 4; n < 8; n ++)
			{
				p3D[n].x = p3D[n - 4].x;
				p3D[n].z = p3D[n - 4].z;
				p3D[n].y = rScene.bottom;
			}

			// Calc boundaries.

			Int32 nSavedPerspective = PerspectiveAmount;
			// Perspective is turned off while measuring, because ApplyPerspective reads the very
			// MinDepth and MaxDepth being computed here; the saved value is restored afterwards.
			PerspectiveAmount = 0;
			Transform(ref p3D[0]);
			MinDepth = MaxDepth = p3D[0].z;
			nMinX = nMaxX = p3D[0].x;
			nMaxY = nMinY = p3D[0].y;

			for(int n = 1; n < 8; n++)
			{
				Transform(ref p3D[n]);
				if(p3D[n].x > nMaxX)
					nMaxX = p3D[n].x;
				else if(p3D[n].x < nMinX)
					nMinX = p3D[n].x;
				if(p3D[n].y > nMaxY)
					nMaxY = p3D[n].y;
				else if(p3D[n].y < nMinY)
					nMinY = p3D[n].y;
				if(p3D[n].z > MaxDepth)
					MaxDepth = p3D[n].z;
				else if(p3D[n].z < MinDepth)
					MinDepth = p3D[n].z;
			}

			PerspectiveAmount = nSavedPerspective;

			// Calculated the boundaries.

			if(nMinX != nMaxX)
				x0 = (rScene.Width - 2) / (double)(nMaxX - nMinX);
			if(nMinY != nMaxY)
				x1 = (rScene.Height - 2) / (double)(nMaxY - nMinY);

			// Scales are capped at 1, so the scene can shrink to fit but is never enlarged.
			x0 = Math.Min(x0, 1);
			x1 = Math.Min(x1, 1);

			// Bounds are scaled the same way ApplyScale will scale points, so the offsets below
			// match the final positions.
			nMinX = (Int32)(x0 * nMinX);
			nMaxX = (Int32)(x0 * nMaxX);
			nMinY = (Int32)(x1 * nMinY);
			nMaxY = (Int32)(x1 * nMaxY);

			// Calculate this translation.

			OffsetX = ((rScene.left   - nMinX) + (rScene.right  - nMaxX)) / 2;
			OffsetY = ((rScene.bottom - nMaxY) + (rScene.top    - nMinY)) / 2;

			// Save zoom factors.

			ScaleX = x0;
			ScaleY = x1;
		}

		/// <summary>
		/// Treats (x, y, z) as a direction, not as a position: it is rotated and given perspective
		/// with no centering, scale or offset. It counts as facing the viewer when the resulting z
		/// is negative. In oblique mode a fixed mix is used instead; for example, (50, 0, 0) gives
		/// z = -25 and (0, -50, 0) gives z = -37.
		/// </summary>
		public bool IsVisible(
			int x, int y, int z, out Point3D p3DNormal)
		{
			if(Show3DViewOn)
			{
				p3DNormal.x = x;
				p3DNormal.y = y;
				p3DNormal.z = z;
				RotatePoint(ref p3DNormal, AngleXIndex, AngleYIndex, 0);
				ApplyPerspective(ref p3DNormal);
			}
			else
			{
				p3DNormal.x = (int)(x * 0.7071);
				p3DNormal.y = (int)(y * 0.7071);
				p3DNormal.z = -x/2 + z + y*3/4;
			}

			return p3DNormal.z < 0;
		}

		/// <summary>
		/// Transforms only the first three vertices and takes the plane normal from them with the
		/// cross-product formula. The sign of its z component tells the on-screen winding, and true
		/// means negative z. Three collinear points give a zero normal and so false. The caller's
		/// array is not changed.
		/// </summary>
		public bool IsPlaneVisible(
			ref Point3D[] pPlane, out Point3D p3DNormal)
		{
			int n;
			Point3D[] p3D = new Point3D[3];

			for(n = 0; n < 3; n++)
			{
				p3D[n] = pPlane[n];
				Transform(ref p3D[n]);
			}
	
			p3DNormal.x = p3D[0].y * (p3D[1].z - p3D[2].z) +
						  p3D[1].y * (p3D[2].z - p3D[0].z) +
						  p3D[2].y * (p3D[0].z - p3D[1].z);
			p3DNormal.y = p3D[0].z * (p3D[1].x - p3D[2].x) +
						  p3D[1].z * (p3D[2].x - p3D[0].x) +
						  p3D[2].z * (p3D[0].x - p3D[1].x);
			p3DNormal.z = p3D[0].x * (p3D[2].y - p3D[1].y) +
						  p3D[1].x * (p3D[0].y - p3D[2].y) +
						  p3D[2].x * (p3D[1].y - p3D[0].y);
			return p3DNormal.z < 0;
		}

		// graphics functions

		public void BeginPaint(IGraphicsEx gx)
		{}

		/// <summary>
		/// Releases the pens and brushes of the current color, so SelectColor must run again before
		/// the next shape is drawn.
		/// </summary>
		public void EndPaint(IGraphicsEx gx)
		{
			ReleaseBrushes();
		}

		/// <summary>
		/// Must run before a shape is drawn: it releases the previous pens and brushes and always
		/// makes OutlinePen. It then returns early for Shadow.None (outline only) and in 2D mode
		/// (bevel pens for Raised only). In 3D it makes either two fixed shades or three lit
		/// brushes, plus matching pens.
		/// </summary>
		public void SelectColor(IGraphicsEx gx,Brush brush, Color clr, BorderEffect borderEffect)
		{
			// Save...

			CurrentColor = clr;

			// Create brush and pen.

			ReleaseBrushes();

			if(brush != null)
				OutlinePen = new Pen(brush);
			else
				OutlinePen = new Pen(clr);

			// With no shading, every face brush stays null, so shapes fall back to the caller's
			// brush.
			if(ShadowMode == Shadow.None)
				return;

			if(!Show3DOn)
			{
				if(borderEffect == BorderEffect.Raised)
				{
					Color penRaisedColor, clrBrushBack, penSunkenColor, clrBrushLeft;
					RenderUtils.GetBevelColors(clr, out penRaisedColor, out clrBrushBack, out penSunkenColor, out clrBrushLeft);
					BevelLightPen = new Pen(penRaisedColor);
					BevelDarkPen = new Pen(penSunkenColor);
				}
				return;
			}

			// Fixed shadows, or the oblique view: only the side and top/bottom shades are made.
			// DarkBrush stays null, so front and back faces use the caller's brush.
			if(ShadowMode == Shadow.Fixed || !Show3DViewOn)
			{
				// Create shadows.

				Color clrLeft, clrBack;
				RenderUtils.GetShadowColors(clr, out clrLeft, out clrBack);

				LightBrush = new SolidBrush(clrBack);
				MidBrush = new SolidBrush(clrLeft);
			}
			else
			{
				// Calcular ilumination.

				Point3D p3DNormal;

				int r = clr.R;
				int g = clr.G;
				int b = clr.B;
				int a = clr.A;

				// Create dynamic plane brushs.

				IsVisible(50, 0, 0, out p3DNormal);
				p3DNormal.z = Math.Abs(p3DNormal.z) + 50;
				LightBrush = new SolidBrush(
					Color.FromArgb(a, r * p3DNormal.z / 100,
										g * p3DNormal.z / 100,
										b * p3DNormal.z / 100));

				IsVisible(0, -50, 0, out p3DNormal);
				p3DNormal.z = Math.Abs(p3DNormal.z) + 50;
				MidBrush = new SolidBrush(
					Color.FromArgb(a, r * p3DNormal.z / 100,
										g * p3DNormal.z / 100,
										b * p3DNormal.z / 100));

				IsVisible(0, 0, -50, out p3DNormal);
				p3DNormal.z = Math.Abs(p3DNormal.z) + 50;

				DarkBrush = new SolidBrush(
					Color.FromArgb(a, r * p3DNormal.z / 100,
										g * p3DNormal.z / 100,
										b * p3DNormal.z / 100));
				DarkPen = new Pen(DarkBrush);
			}

			LightPen = new Pen(LightBrush);
			MidPen = new Pen(MidBrush);
		}

		/// <summary>
		/// When shaded brushes exist, the face is colored by its transformed normal. Faces pointing
		/// away (z &gt; 0) get the light brush; otherwise the sign of x picks mid or dark. A null
		/// choice, such as DarkBrush with fixed shadows, falls back to the caller's brush and
		/// OutlinePen.
		/// </summary>
		public void Plane(IGraphicsEx gx, Point3D[] p3D, Int32 nPoints, Brush brush, Pen pen)
		{
			Brush br;
			Pen pn;

			if(MidBrush != null) // Dynamic ?
			{
				Point3D p3DNormal;

				IsPlaneVisible(ref p3D, out p3DNormal);

				if(p3DNormal.z > 0)
				{
					br = LightBrush;
					pn = LightPen;
				}
				else if(p3DNormal.x >= 0)
				{
					br = MidBrush;
					pn = MidPen;
				}
				else
				{
					br = DarkBrush;
					pn = DarkPen;
				}

				if(br == null)
				{
					br = brush;
					pn = OutlinePen;
				}
			}
			else
			{
				br = brush;
				pn = OutlinePen;
			}

			DrawFace(gx, p3D, nPoints, br, pn, pen, Face.None);
		}

		/// <summary>
		/// Projects every vertex and then fills and outlines the result; nPoints must not exceed
		/// the array length.
		/// </summary>
		public void Polygon3D(IGraphicsEx gx, Point3D[] p3D, Int32 nPoints, Brush brush, Pen pen)
		{
			int i;
			Point[] p = new Point[nPoints];

			for(i = 0; i < nPoints; i++) p[i] = Proyect(ref p3D[i]);

			if(brush != null)	gx.FillPolygon(brush, p);
			if(pen != null)
				PolygonBorder(gx, p, nPoints, pen);
		}

		/// <summary>
		/// Draws a closed outline: each consecutive pair, then the last point back to the first.
		/// With two points the same segment is drawn twice.
		/// </summary>
		void PolygonBorder(IGraphicsEx gx, Point[] p, int nPoints, Pen pen)
		{
			// Dibujar el borde.

			for(int i = 1; i < nPoints; i++)
				gx.DrawLine(pen, p[i - 1].X, p[i - 1].Y,
								 p[i].X, p[i].Y);
			gx.DrawLine(pen, p[nPoints - 1].X, p[nPoints - 1].Y,
							 p[0].X, p[0].Y);
		}

		/// <summary>
		/// Projects the face and fills it. When fill smoothing is on, the edges are traced again
		/// with the fill pen. Afterwards it draws either a Raised bevel line or the penBorder
		/// outline.
		/// </summary>
		public void DrawFace(IGraphicsEx gx, Point3D[] p3D, Int32 nPoints, Brush brush, Pen pen, Pen penBorder, Face nSides)
		{
			Int32 i;
			Point[] p = new Point[nPoints];

			BorderEffect borderEffect = 
				(BorderEffect) (nSides & (Face) 0xFFFF);
			for(i = 0; i < nPoints; i++)
				p[i] = Proyect(ref p3D[i]);

			if(brush != null)
			{
				gx.FillPolygon(brush, p);
				if(pen != null && 0 != (gx.Smooth & SmoothFlags.Fill))
					PolygonBorder(gx, p, nPoints, pen);
			}
		
			switch(borderEffect)
			{
				case BorderEffect.Raised:
					if(BevelDarkPen != null)
					{
						// Display borders beveled.

						Point[] pB = new Point[2];

						pB[0] = p[0];
						pB[1] = p[1];

						// The bevel is drawn only when the first point lies at or below the second
						// one on screen; it is a dark line along that first edge, shifted one
						// pixel down and right.
						if(p[0].Y < p[1].Y)
							return;

						pB[0].Offset(1, 1);
						pB[1].Offset(1, 1);

						// Dibujar el borde.

						PolygonBorder(gx, pB, 2, BevelDarkPen);
					}
					break;
				default:
					if(penBorder != null)
						PolygonBorder(gx, p, nPoints, penBorder);
					break;
			}
		}

		/// <summary>
		/// Projects both end points separately and draws a straight screen line between them; the
		/// line is not subdivided, so perspective does not bend it.
		/// </summary>
		public void DrawLine(
			IGraphicsEx gx, Pen pen,
			Int32 x1, Int32 y1, Int32 z1,
			Int32 x2, Int32 y2, Int32 z2)
		{
			Point3D p3D;
			Point3D q3D;
			Point p;
			Point q;
			p3D.x = x1;
			p3D.y = y1;
			p3D.z = z1;
			p = Proyect(ref p3D);
			q3D.x = x2;
			q3D.y = y2;
			q3D.z = z2;
			q = Proyect(ref q3D);
			gx.DrawLine(pen, p.X, p.Y, q.X, q.Y);
		}

		/// <summary>
		/// Only records the projected start point; nothing is drawn until LineTo3D is called.
		/// </summary>
		public void MoveTo3D(IGraphicsEx gx, Int32 x1, Int32 y1, Int32 z1)
		{
			Point3D p3D;
			p3D.x = x1;
			p3D.y = y1;
			p3D.z = z1;
			CurrentPoint = Proyect(ref p3D);
		}

		/// <summary>
		/// Draws from CurrentPoint and then advances it, so repeated calls draw a connected
		/// polyline.
		/// </summary>
		public void LineTo3D(IGraphicsEx gx, Pen pen, Int32 x2, Int32 y2, Int32 z2)
		{
			Point3D p3D;
			p3D.x = x2;
			p3D.y = y2;
			p3D.z = z2;
			Point p2 = Proyect(ref p3D);
			gx.DrawLine(pen, CurrentPoint.X, CurrentPoint.Y, p2.X, p2.Y);
			CurrentPoint = p2;
		}

		public void SelectMarker(IGraphicsEx gx, Object obj)
		{}
		
		public void SelectMarker(IGraphicsEx gx, Int32 n1, Int32 n2)
		{}

		/// <summary>
		/// Flat box for 2D mode. The locals are named the other way round: x1 and x2 hold the
		/// sorted y values and y1 and y2 the sorted x values, so the rectangle is (y1, x1, w, h)
		/// with w and h never negative. It then draws a bevel or a plain outline, and a hatched
		/// shadow strip when asked for.
		/// </summary>
		private void Cube2D(IGraphicsEx gx, ref Point3D p3D1, ref Point3D p3D2,
							 Brush brush, Pen pen, Face nSides,
							 Flag3D flag3D,
							 BorderEffect borderEffect)
		{
			int x1 = p3D1.y;
			int x2 = p3D2.y;
			if(x2 < p3D1.y) RenderUtils.SwapInts(ref x1, ref x2);
			int y1 = p3D1.x;
			int y2 = p3D2.x;
			if(p3D2.x < p3D1.x) RenderUtils.SwapInts(ref y1, ref y2);
			int w = y2 - y1;
			int h = x2 - x1;

			if(brush != null)
				gx.FillRectangle(brush, y1, x1, w, h);
			
			if(pen.Color == Color.Transparent)
				return;

			switch(borderEffect)
			{
				// Raised: dark lines one pixel inside the top edge (and the left edge when
				// Face.Left is set); light lines on the right and bottom edges.
				case BorderEffect.Raised:
					if(w != 0 && h != 0 && BevelDarkPen != null && p3D1.x != p3D2.x)
					{
						if(0 != (nSides & Face.Left))
							gx.DrawLine(BevelDarkPen, y1 + 1, x1 + 1, y1 + 1, x2);
						gx.DrawLine(BevelDarkPen, y1 + 1, x1 + 1, y2, x1 + 1);
					}
					if(w != 0 && h != 0 && BevelLightPen != null)
					{
						gx.DrawLine(BevelLightPen, y2, x1 + 1, y2, x2);
						gx.DrawLine(BevelLightPen, y1, x2, y2, x2);
					}

					break;
				default:
					// CubeExactBorder takes one pixel off the height (Horizontal) or the width, so
					// the outline stays inside the filled area. A zero height draws a single line
					// instead of a rectangle.
					if((flag3D & Flag3D.Horizontal) != 0)
					{
						if((flag3D & Flag3D.CubeExactBorder) != 0)
							h--;
					}
					else
					{
						if((flag3D & Flag3D.CubeExactBorder) != 0)
							w--;
					}
			
					if(pen != null)
					{
						if(h == 0)
							gx.DrawLine(pen, y1, x1, y1 + w, x1);
						else
						gx.DrawRectangle(pen, y1, x1, w, h);
					}
					break;
			}

			// Sombra.

			if(0 != (borderEffect & BorderEffect.Shadow))
			{
				// The hatch is two shades of translucent black. The strip is 3 pixels wide, starts
				// at the right edge and 3 pixels below the top, and is h - 3 tall.
				HatchBrush hBrush = new HatchBrush(
					HatchStyle.Percent50,
					Color.FromArgb(64,0,0,0),
					Color.FromArgb(128,0,0,0));
				gx.FillRectangle(hBrush, y1 + w, x1 + 3, 3, h - 3);
				hBrush.Dispose();
			}
		}


		/// <summary>
		/// Draws a box whose top and bottom may slope. cyLeftBottom moves the bottom at the left x
		/// to y0, and cyRightTop moves the top at the right x to yk. Visible faces are drawn
		/// front/back first, then top/bottom, then right/left, each chosen by IsPlaneVisible. When
		/// NoSideBorders is set, the edges are drawn afterwards as lines.
		/// </summary>
		public void Cube(IGraphicsEx gx, Point3D p3D1, Point3D p3D2,
						 Brush brush, Pen pen, Brush brushClip, Face wFace, Flag3D flag3D,
						 int cyLeftBottom, int cyRightTop)
		{
			bool b1 = false, b2 = false;
			Brush brush1, brush2, brushSide;
			Pen pen1, pen2, penSide, penEdge, penLeft, penRight, penSelected;
			Point3D[] p3DSide = new Point3D[4];
			Point3D p3DNormal;
			Int32 z1, z2;

			BorderEffect borderEffect = 
				(BorderEffect)(wFace & (Face) 0xFFFF);
			bool bZ = false;

			// Sorts x and z so p3D1 is the near, left corner; y is sorted below together with the
			// slopes.
			if(p3D1.x > p3D2.x) RenderUtils.SwapInts(ref p3D1.x, ref p3D2.x);
			if(p3D1.z > p3D2.z) RenderUtils.SwapInts(ref p3D1.z, ref p3D2.z);

			// With both slopes 0 this swaps when p3D1.y > p3D2.y; for example, 100 and 40 become
			// 40 and 100. The slopes are swapped and negated so the sloped edges stay where they
			// were.
			if(p3D1.y > p3D2.y + cyLeftBottom || p3D1.y + cyRightTop > p3D2.y)
			{
				int t;
				t = p3D1.y;
				p3D1.y = p3D2.y + cyLeftBottom;
				p3D2.y = t + cyRightTop;
				t = cyLeftBottom;
				cyLeftBottom = -cyRightTop;
				cyRightTop = -t;
			}

			// Plain 2D rectangle case: no depth, no slope and no separate edge lines.
			if((!Show3DOn) && (cyLeftBottom | cyRightTop) == 0 && 0 == (wFace & Face.NoSideBorders))
			{
				Cube2D(gx, ref p3D1, ref p3D2, brush, pen, wFace, flag3D, borderEffect);
				return;
			}

			// Calculamos sur y00k.

			int y0 = p3D2.y + cyLeftBottom;
			int yk = p3D1.y + cyRightTop;

			// Inicializaciones.

			penRight = pen;
			penLeft = pen;
			if(!Show3DOn)
			{
				// In 2D only the front face is drawn; a Raised effect swaps the edge pens for the
				// bevel pens.
				wFace &= ~(Face.Back | Face.Left | Face.Right | Face.Top | Face.Bottom);
				switch(borderEffect)
				{
					case BorderEffect.Raised:
						penRight = BevelDarkPen;
						penLeft = BevelLightPen;
						break;
				}
			}

			b1 = b2 = false;
			brush1 = LightBrush;
			pen1 = LightPen;
			brushSide = MidBrush;
			penSide = MidPen;

			// brushClip replaces the top/bottom shade for Horizontal boxes and the side shade
			// otherwise; the pen made from it is disposed at the end.
			if(brushClip != null)
			{
				// Substituir la proyección por el flujo.

				penSelected = new Pen(brushClip);
				if(0 != (flag3D & Flag3D.Horizontal))
				{
					brush1 = brushClip;
					pen1 = penSelected;
				}
				else
				{
						brushSide = brushClip;
						penSide = penSelected;
				}
			}
			else
				penSelected = null;

			// Face outlines are drawn transparent when NoSideBorders is set, because the edges are
			// drawn later as separate lines.
			if(0 != (wFace & Face.NoSideBorders))
				penEdge = System.Drawing.Pens.Transparent;
			else
				penEdge = penLeft;

			// Dibujar el cubo.

			z1 = p3D1.z;
			z2 = p3D2.z;
	
			if(p3D1.x != p3D2.x)
			{
				if(DarkBrush != null)
				{
					// Cara modificable.

					brush2 = DarkBrush;
					pen2 = DarkPen;
				}
				else
				{
					brush2 = brush;
					pen2 = OutlinePen;
				}

				p3DSide[0].x = p3DSide[3].x = p3D1.x;
				p3DSide[1].x = p3DSide[2].x = p3D2.x;
				p3DSide[0].y = p3D1.y;
				p3DSide[1].y = yk;
				p3DSide[2].y = p3D2.y;
				p3DSide[3].y = y0;

				// Frontal.

				if(0 != (wFace & Face.Front))
				{
					for(Int32 n = 0; n < 4; n ++)
						p3DSide[n].z = p3D1.z;

					IsPlaneVisible(ref p3DSide, out p3DNormal);

					// The front face is drawn when its normal has z at or below 0, which includes
					// the edge-on case.
					if(p3DNormal.z <= 0)
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
				}
				
				// Posterior.

				if(0 != (wFace & Face.Back))
				{
					for(Int32 n = 0; n < 4; n ++)
						p3DSide[n].z = p3D2.z;

					IsPlaneVisible(ref p3DSide, out p3DNormal);

					if(p3DNormal.z > 0)
					{
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
						// When the back face is the one shown, z1 and z2 swap so that the edge
						// lines drawn later use the visible depth first.
						z1 = p3D2.z;
						z2 = p3D1.z;
					}
				}
			}

			// Superior.

			if(Show3DOn && p3D1.z != p3D2.z && p3D1.x != p3D2.x)
			{
				if(brushSide != null)
				{
					// Cara modificable.

					brush2 = brushSide;
					pen2 = penSide;
				}
				else
				{
					brush2 = brush;
					pen2 = OutlinePen;
				}

				p3DSide[0].x = p3DSide[1].x = p3D1.x;
				p3DSide[2].x = p3DSide[3].x = p3D2.x;

				if(0 != (wFace & Face.Top))
				{
					p3DSide[0].z = p3DSide[3].z = p3D1.z;
					p3DSide[1].z = p3DSide[2].z = p3D2.z;

					p3DSide[0].y = p3DSide[1].y = p3D1.y;
					p3DSide[2].y = p3DSide[3].y = yk;

					if(IsPlaneVisible(ref p3DSide, out p3DNormal))
					{
						b1 = true;
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
					}
				}

			// Hay que dibujar la inferior ?

				if(0 != (wFace & Face.Bottom))
				{
					p3DSide[0].z = p3DSide[3].z = p3D2.z;
					p3DSide[1].z = p3DSide[2].z = p3D1.z;

					p3DSide[0].y = p3DSide[1].y = y0;
					p3DSide[2].y = p3DSide[3].y = p3D2.y;

					if(IsPlaneVisible(ref p3DSide, out p3DNormal))
					{
						b2 = true;
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
					}
				}
			}

			penEdge = penLeft;

			// Cara lateral.

			if(Show3DOn && p3D1.z != p3D2.z)
			{
				if(brush1 != null)
				{
					// Cara modificable.

					brush2 = brush1;
					pen2 = pen1;
				}
				else
				{
					brush2 = brush;
					pen2 = OutlinePen;
				}

				// Lateral: Derecha.

				p3DSide[0].z = p3DSide[3].z = p3D1.z;
				p3DSide[1].z = p3DSide[2].z = p3D2.z;

				if(0 != (wFace & Face.Right))
				{
					for(int n = 0; n < 4; n ++)
						p3DSide[n].x = p3D2.x;

					p3DSide[0].y = p3DSide[1].y = yk;
					p3DSide[2].y = p3DSide[3].y = p3D2.y;

					if(IsPlaneVisible(ref p3DSide, out p3DNormal))
					{
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
						// Clearing the border flag stops the closing edge line from being drawn
						// again over a side face already drawn.
						wFace &= ~Face.RightBorder;
					}
				}

				// Izquierda.
	
				if(0 != (wFace & Face.Left))
				{
					for(int n = 0; n < 4; n ++)
						p3DSide[n].x = p3D1.x;

					p3DSide[0].y = p3DSide[1].y = p3D1.y;
					p3DSide[2].y = p3DSide[3].y = y0;
					IsPlaneVisible(ref p3DSide, out p3DNormal);

					if(p3DNormal.z > 0)
					{
						DrawFace(gx, p3DSide, 4, brush2, pen2, penEdge, wFace);
						wFace &= ~Face.LeftBorder;
					}
				}
			}
		
			// Dibujar el borde.

			if(!Show3DOn && borderEffect == BorderEffect.Raised)
			{
				// Turn off default border effect.
				wFace |= Face.NoSideBorders;
				bZ = true;
			}
			// Edge lines run from the right top/bottom to the left top/bottom at depth z1, and
			// also at z2 when the top or bottom face was drawn.
			if(0 != (wFace & (Face.NoSideBorders)))
			{
				if(penLeft != null)
				{
					if(b1)
					{
						MoveTo3D(gx, p3D2.x, yk, z2);
						LineTo3D(gx, penLeft, p3D1.x, p3D1.y, z2);
					}
					MoveTo3D(gx, p3D2.x, yk, z1);
					LineTo3D(gx, penLeft, p3D1.x, p3D1.y, z1);
					if(b2)
					{
						MoveTo3D(gx, p3D2.x, p3D2.y, z2);
						LineTo3D(gx, penLeft, p3D1.x, y0, z2);
					}
					MoveTo3D(gx, p3D2.x, p3D2.y, z1);
					LineTo3D(gx, penLeft, p3D1.x, y0, z1);
				}

				// Línea izquierda.

				if((wFace & Face.LeftBorder) != 0 && penRight != null)
				{
					int xA, yA, yB;
					if(bZ)
					{
						xA = 1;
						// Integer slope per unit of width decides the bevel shift. For example,
						// p3D1.y = 40, yk = 45 and a width of 50 give 0, so yB = -1 and the line
						// ends one pixel lower; xA = 1 moves the left line one pixel right.
						yA = (p3D1.y - yk) / (p3D2.x - p3D1.x);
						if(yA < 0)
							yB = -3 + yA;
						else
							yB = yA - 1;
						yA = (p3D2.y - y0) / (p3D2.x - p3D1.x);
						if(yA < 0)
							yA = (yA / 2);
						else if(yA > 0)
							yA -= 1;
						else
							yA = -1;
					}
					else
					{
						yB = yA = xA = 0;
					}
					if(b2)
					{
						MoveTo3D(gx, p3D1.x, y0, z2);
						LineTo3D(gx, penRight, p3D1.x, y0, z1);
					}
					else
						MoveTo3D(gx, p3D1.x + xA, y0 + yA, z1);
					LineTo3D(gx, penRight, p3D1.x + xA, p3D1.y - yB, z1);
					if(b1)
						LineTo3D(gx, penRight, p3D1.x, p3D1.y - yB, z2);
				}

				// Línea derecha.

				if((wFace & Face.RightBorder) != 0 && penLeft != null)
				{
					if(b2)
						{
							MoveTo3D(gx, p3D2.x, p3D2.y, z2);
							LineTo3D(gx, penLeft, p3D2.x, p3D2.y, z1);
						}
					else
						MoveTo3D(gx, p3D2.x, p3D2.y, z1);
					LineTo3D(gx, penLeft, p3D2.x, yk, z1);
					if(b1)
						LineTo3D(gx, penLeft, p3D2.x, yk, z2);
				}
			}

			// Liberar lo que hemos asignado.

			if(brushClip != null)
				penSelected.Dispose();
		}
	
		#region SPHERE

		/// <summary>
		/// Only the center is projected; the radius is used as screen pixels, without scale or
		/// perspective. A zero radius draws nothing. With shaded brushes present it fills with a
		/// radial gradient built from CurrentColor; otherwise it uses the caller's brush.
		/// </summary>
		public void Sphere(IGraphicsEx gx, Point3D p3DCenter, Int32 nRadius, Brush brush, Pen pen)
		{
			if(nRadius == 0)
				return;

			bool b;

			Point p = Proyect(ref p3DCenter);

			b = MidBrush == null;

			if(!b)
			{
				GraphicsPath gp = new GraphicsPath();
				gp.AddEllipse(p.X - nRadius, p.Y - nRadius,
					nRadius * 2, nRadius * 2);
				PathGradientBrush gpb = new PathGradientBrush(gp);
				gp.Dispose();

				Color clrBrushBack, penRaisedColor, clrBrushLeft, penSunkenColor;

				RenderUtils.GetBevelColors(CurrentColor,
					out clrBrushBack, out penRaisedColor, out clrBrushLeft, out penSunkenColor);

				gpb.CenterColor = penSunkenColor;
				// The highlight sits up and left by a third of the radius; for example, center
				// (100, 100) and radius 30 put it at (90, 90).
				gpb.CenterPoint = new Point(p.X - nRadius/3, p.Y - nRadius/3);
				gpb.SurroundColors = new System.Drawing.Color[] { penRaisedColor };

				gx.FillEllipse(gpb, p.X - nRadius, p.Y - nRadius,
					nRadius * 2, nRadius * 2);

				gx.DrawEllipse(pen, p.X - nRadius, p.Y - nRadius,
					nRadius * 2, nRadius * 2);

				gpb.Dispose();
				return;
			}

			gx.FillEllipse(brush,
				p.X - nRadius, p.Y - nRadius,
				nRadius * 2, nRadius * 2);

			gx.DrawEllipse(pen, p.X - nRadius, p.Y - nRadius,
				nRadius * 2, nRadius * 2);
		}
		#endregion SPHERE

		#region UIObject

		public IUIObject HitTest(int x, int y)
		{
			return null;
		}
		#endregion UIObject

		#region ICloneable

		/// <summary>
		/// MemberwiseClone shares the same Pen, Brush and Blend objects, so ReleaseBrushes or
		/// Dispose on either copy disposes objects the other still holds.
		/// </summary>
		public I3DRenderer Clone()
		{
			return (Renderer3D)MemberwiseClone();
		}
		#endregion ICloneable

		/// <summary>
		/// Swaps only the two array references; the vertex data is not copied.
		/// </summary>
		private void FlipArrays(ref Point3D[] b, ref Point3D[] bB)
		{
			Point3D[] t = b;
			b = bB;
			bB = t;
		}

		/// <summary>
		/// Fills pVertexes with n points on an ellipse in the x–z plane at height nY, with radius
		/// nRx along x and nRy along z. n is first made positive and kept between 2 and
		/// MaxFaceCount, and pVertexes must have room for it. The step angle 2π/n is returned
		/// through angle and the final n as the result.
		/// </summary>
		private Int32 Covexity(
			Int32 n, Int32 nX, Int32 nY, Int32 nZ, Int32 nRx, Int32 nRy,
			Point3D[] pVertexes, out double angle, Int32 nExplode)
		{
			// Calcular la convexidad.

			n = Math.Max(Math.Abs(n), 2);
			n = Math.Min(n, MaxFaceCount);

			int i, maxX, maxPos;
			double dSin, dCos, x, y, xx;
			angle = Math.PI * 2 / n;

			x = Math.Sin(angle);
			y = Math.Cos(angle);
			dSin = 1;
			dCos = 0;

			#region Generación de "n" puntos.
			for(i = 0; i < n; i ++)
			{
				pVertexes[i].y = nY;
				// Floor(v + 0.5) rounds to the nearest integer, with halves going up.
				pVertexes[i].x = nX + (int) Math.Floor(nRx * dCos + .5);
				pVertexes[i].z = nZ + (int) Math.Floor(nRy * dSin + .5);
				// Rotates (sin, cos) by one step with the angle-sum formulas, starting at 90°. For
				// n = 4 the points come out at (cx, cz+ry), (cx-rx, cz), (cx, cz-ry), (cx+rx, cz).
				xx = dSin; dSin = dSin * y + dCos * x; dCos = dCos * y - xx * x;
			}
			#endregion Generación de "n" puntos.

			#region Explode.
			// When nExplode is given, every vertex at the largest x is moved to that x. For
			// example, x1 = 0 and x2 = 11 give cx = 5 and rx = 5, so the rightmost vertex at 10 is
			// moved to 11.
			if(nExplode != -1)
			{
				maxX = int.MinValue;
				maxPos = -1;
				for(i = 0; i < n; i++)
				{
					if(pVertexes[i].x > maxX)
					{
						maxPos = i;
						maxX = pVertexes[i].x;
					}
				}
				if(maxPos != -1)
				{
					for(i = 0; i < n; i++)
						if(pVertexes[i].x == maxX)
							pVertexes[i].x = nExplode;
				}
			}
			#endregion Explode.

			return n;
		}

		/// <summary>
		/// Fills pCircle with one side face between ring vertices j and i. A cone gives a triangle
		/// with its apex at P1.y above the midpoint of P1 and P2, and its base on pDest. A cylinder
		/// gives a quad joining the pOrig edge at P1.y to the pDest edge at P2.y. pCircle needs 3
		/// or 4 entries.
		/// </summary>
		private void CalculateFaces(bool b, Point3D[] pCircle, ref Point3D P1, ref Point3D P2,
									Point3D[] pDest, Point3D[] pOrig, int i, int j)
		{
			if(b) // Cone side.
			{
				pCircle[0].y = P1.y;
				pCircle[0].x = (P1.x + P2.x) / 2;
				pCircle[0].z = (P1.z + P2.z) / 2;

				pCircle[1].y = pCircle[2].y = P2.y;
				pCircle[1].x = pDest[j].x;
				pCircle[1].z = pDest[j].z;

				pCircle[2].x = pDest[i].x;
				pCircle[2].z = pDest[i].z;
			}
			else // Cylinder side.
			{
				pCircle[0].y = P1.y;
				pCircle[1].y = P2.y;
				pCircle[2].y = P2.y;
				pCircle[3].y = P1.y;

				pCircle[0].x = pOrig[j].x;
				pCircle[1].x = pDest[j].x;
				pCircle[2].x = pDest[i].x;
				pCircle[3].x = pOrig[i].x;

				pCircle[0].z = pOrig[j].z;
				pCircle[1].z = pDest[j].z;
				pCircle[2].z = pDest[i].z;
				pCircle[3].z = pOrig[i].z;
			}
		}

		/// <summary>
		/// Darkens by distance from the first face: fact counts up to mid and then back down. For
		/// example, with 12 faces, mid 6, nFactor 24 and r = 200, index 3 gives 200 - 100 = 100 and
		/// index 6 gives 0. The result is always opaque, whatever the alpha of the input color.
		/// </summary>
		private Color ShadowColor(
			int nStart, int r, int g, int b, int nFaces, int mid, int nFactor)
		{
			// Shadows.
			int fact = (nStart > mid ? nFaces - nStart : nStart);

			return Color.FromArgb(r - fact * r * 4 / nFactor,
								  g - fact * g * 4 / nFactor,
								  b - fact * b * 4 / nFactor);
		}

		/// <summary>
		/// Draws an n-sided cylinder, a cone (negative nFaces or zero radii) or a tapered virtual
		/// shape inside the box p3D1–p3D2. x gives the width radius and z the depth radius. The
		/// Horizontal flag builds the shape upright and then turns it about the center. Visible
		/// side faces are drawn starting from a face picked from the view angle, then one cap. In
		/// 2D, outlines replace the cap.
		/// </summary>
		public void Cylinder(IGraphicsEx gx, Point3D p3D1, Point3D p3D2, Brush brush, Pen pen, Brush brushClip,
							Int32 nFaces, Face wFace, Flag3D flag3D,
							int nVirtualHeight, int cyVirtualOffset)
		{
			Point3D[] pO, pD, pOrig, pDest, pPoly;
			Point3D p3DNormal;
			double dAngle;
			bool bIsCircle, bShade, bBgP1P2;
			Color clrShade;
			int i, j, t, r, g, b, nFactor, halfFaces, nRequested, faces, thJ, nStart;
			Pen penMarker;

			BorderEffect borderEffect =
				(BorderEffect)(wFace & (Face) 0xFFFF);

			// Pasos a dar.

			if(Show3DOn)
			{
				// Clamped only in 3D, so in 2D a count above MaxFaceCount still reaches the flat
				// gradient branch.
				if(nFaces > MaxFaceCount)
					nFaces = MaxFaceCount;
				else if(0 - nFaces > MaxFaceCount)
					nFaces = 0 - MaxFaceCount;
			}

			// Unturned copies of the corners, used for the 2D outlines and for Cube2D.
			Point3D P1M = p3D1;
			Point3D P2M = p3D2;

			if(0 != (flag3D & Flag3D.InternalBorder))
				penMarker = pen;
			else
				penMarker = null;

			pO = new Point3D[MaxFaceCount];
			pD = new Point3D[MaxFaceCount];
			pPoly = new Point3D[4];

			// Calcular el centro.

			int cx = (p3D1.x + p3D2.x) / 2;
			int cy = (p3D1.y + p3D2.y) / 2;
			int cz = (p3D1.z + p3D2.z) / 2;

			bool bPie = (flag3D & Flag3D.Horizontal) != 0;
			// Turns the box 90° about its center so a horizontal bar is built as an upright one.
			// For example, center (50, 50) with x 40..60 and y 0..100 becomes x 0..100 and y
			// 60..40.
			if(bPie && nFaces <= MaxFaceCount)
			{
				// Calcular el cariz.

				int yR, yL;
				yR = cx - (p3D1.y - cy);
				yL = cx - (p3D2.y - cy);
				p3D1.y = cy - (p3D1.x - cx);
				p3D2.y = cy - (p3D2.x - cx);
				if(yR < yL)
				{
					p3D1.x = yR; p3D2.x = yL;
				}
				else
				{
					p3D1.x = yL; p3D2.x = yR;
				}
			}

			int mid = (p3D1.x + p3D2.x) / 2;
			bBgP1P2 = p3D1.y > p3D2.y;

			int height = Math.Abs(p3D2.y - p3D1.y);
			int w2 = p3D2.x - p3D1.x;
			int cx2 = p3D2.z - p3D1.z;

			int rx = w2 / 2;
			int ry = cx2 / 2;

			// Cone mode: a negative nFaces asks for it, and a box with no width and no depth gets
			// it too.
			bIsCircle = nFaces < 0 || rx == 0 && ry == 0;
			nFaces = Math.Abs(nFaces);

			// Calcular la convexidad.

			pOrig = pO;
			pDest = pD;

			// The gradient branch only needs a 4-point ring: vertices 1 and 3 are its left and
			// right ends.
			if(nFaces > MaxFaceCount)
				nRequested = 4;
			else
				nRequested = nFaces;

			// Each ring radius is reduced by RenderUtils.MultiplyDivide of the virtual offset with
			// the radius and nVirtualHeight. If the top radii reach 0, the shape becomes a cone
			// and no top ring is built.
			if(nVirtualHeight != 0)
			{
				// Calcular direccionalidad.
				int virR, virC;
				virR = RenderUtils.MultiplyDivide(cyVirtualOffset, rx, nVirtualHeight);
				virC = RenderUtils.MultiplyDivide(cyVirtualOffset, ry, nVirtualHeight);
				faces = Covexity(nRequested, cx, p3D2.y, cz, rx - virR, ry - virC, pOrig, out dAngle, -1);
				virR = RenderUtils.MultiplyDivide(cyVirtualOffset + height, rx, nVirtualHeight);
				virC = RenderUtils.MultiplyDivide(cyVirtualOffset + height, ry, nVirtualHeight);
				bIsCircle = rx <= virR && !(ry > virC);
				if(!bIsCircle)
					Covexity(nRequested, cx, p3D1.y, cz, rx - virR, ry - virC, pDest, out dAngle, -1);
			}
			else
			{
				// The base ring lies at p3D2.y with its rightmost point moved to p3D2.x. The top
				// ring is a copy raised to p3D1.y.
				faces = Covexity(nRequested, cx, p3D2.y, cz, rx, ry, pOrig, out dAngle, p3D2.x);

				// Inicializa la base.
				for(j = 0; j < nRequested; j++)
					pDest[j] = pOrig[j];

				for(j = 0; j < faces; j++)
					pDest[j].y = p3D1.y;
			}

			// Intercambiar las caras.
			if(bBgP1P2 && nVirtualHeight == 0)
				FlipArrays(ref pOrig, ref pDest);

			// Iniciar partícula.

			thJ = (faces - 1) / 2;
			if(Show3DViewOn)
			{
				if(bPie)
					thJ += faces - (int) Math.Floor(RenderUtils.ToRadians(AngleXIndex * AngleStep) / dAngle + .5);
				else
					thJ += (int) Math.Floor(RenderUtils.ToRadians(AngleYIndex * AngleStep) / dAngle + .5);
				thJ %= faces;
			}
			nStart = thJ;

			// Shading applies when 3D brushes exist, or in 2D when shadows are on.
			bShade = MidBrush != null || !Show3DOn && ShadowMode != Shadow.None;

			// Shadow.
			clrShade = CurrentColor;
			if(bShade)
			{
				r = clrShade.R;
				g = clrShade.G;
				b = clrShade.B;
				// Cones and virtual shapes use 3×faces, so they darken by at most two thirds;
				// cylinders use 2×faces and can reach black at the middle face.
				nFactor = faces * (bIsCircle || nVirtualHeight != 0 ? 3 : 2);
			}
			else
			{
				r = g = b = 0;
				nFactor = 1;
			}

			halfFaces = faces / 2;
			// Cone faces are triangles (3 points); cylinder faces are quads (4 points).
			int FacesAlloc = bIsCircle ? 3 : 4;

			// Only reached in 2D, where projection leaves x and y as they are, so ring x values
			// can be mixed with projected y values. The Blend (0, 1, 0) runs from the shade at
			// each edge to CurrentColor in the middle, across the width, or across the height for
			// horizontal shapes.
			if(nFaces > MaxFaceCount)
			{
				// Flat gradient body.

				Point P1P = Proyect(ref p3D1);
				Point P2P = Proyect(ref p3D2);
				if(P2P.Y < P1P.Y)
				{
					t = P1P.Y;
					P1P.Y = P2P.Y;
					P2P.Y = t;
				}
				if(P2P.X < P1P.X)
				{
					t = P1P.X;
					P1P.X = P2P.X;
					P2P.X = t;
				}

				Point P1P2;

				if(bPie)
					P1P2 = new Point(P1P.X, P2P.Y);
				else
					P1P2 = new Point(P2P.X, P1P.Y);

				Color clrDummy, clrShade0, clrShade1, clrShade2;
				RenderUtils.GetBevelColors(CurrentColor, out clrDummy, out clrShade0,
					out clrShade1, out clrShade2);

				LinearGradientBrush lgb = new LinearGradientBrush(P1P, P1P2, clrShade0, CurrentColor);
				if(GradientBlend == null)
				{
					GradientBlend = new Blend(3);
					GradientBlend.Factors = new float[]{0, 1, 0};
					GradientBlend.Positions = new float[]{0, .5f, 1};
				}
				lgb.Blend = GradientBlend;
				if(nVirtualHeight != 0 || bIsCircle)
				{
					// Dibujar plano inf. en un virtual cilindro.

					Point[] pPLGStr = new Point[FacesAlloc];
					// Ring vertices 1 and 3 are the left and right ends of the base; the top uses
					// the top ring's ends, or the center x for a cone.
					pPLGStr[0].X = pOrig[1].x;
					pPLGStr[0].Y = P2P.Y;
					pPLGStr[1].X = pOrig[3].x;
					pPLGStr[1].Y = P2P.Y;
					pPLGStr[2].Y = P1P.Y;
					if(bIsCircle)
						pPLGStr[2].X = (P1P.X + P2P.X) / 2;
					else
					{
						pPLGStr[2].X = pDest[3].x;
						pPLGStr[3].X = pDest[1].x;
						pPLGStr[3].Y = P1P.Y;
					}
					gx.FillPolygon(lgb, pPLGStr);
				}
				else
				{
					gx.FillRectangle(lgb, P1P.X, P1P.Y, P2P.X - P1P.X, P2P.Y - P1P.Y);
				}
				lgb.Dispose();
			}
			else	// Dibujar el cilindro.
			{
				// Empezar a dibujar.

				if(p3D2.y != p3D1.y)
				{
					for(i = 0; i < faces; i ++)
					{
						// Complementario.

						j = (thJ + 1) % faces;
						if(bBgP1P2)
							RenderUtils.SwapInts(ref thJ, ref j);

						CalculateFaces(bIsCircle, pPoly, ref p3D1, ref p3D2, pOrig, pDest, thJ, j);

						if(bPie)
						{
							// Turns each vertex back by 90° about (cx, cy), putting the face into
							// horizontal position.
							for(int n = 0; n < FacesAlloc; n ++)
							{
								int temp = pPoly[n].x;
								pPoly[n].x = cx + (cy - pPoly[n].y);
								pPoly[n].y = cy - (cx - temp);
							}
						}

						// Dibujar si es visible.
						if(IsPlaneVisible(ref pPoly, out p3DNormal))
						{
							if(bShade)
							{
								clrShade = ShadowColor(i, r, g, b, faces, halfFaces, nFactor);
				
								// The per-face pen and brush are disposed right after use.
								Brush shadeBrush = new SolidBrush(clrShade);
								Pen shadePen = new Pen(clrShade);
								DrawFace(gx, pPoly, FacesAlloc, shadeBrush, shadePen, penMarker, 0);
								shadePen.Dispose();
								shadeBrush.Dispose();
							}
							else
								Polygon3D(gx, pPoly, FacesAlloc, brush, penMarker);
						}

						// Siguiente partícula.

						if(!bBgP1P2)
							thJ = j;
					}
				}
			}

			// Ultima parte.

			if(!Show3DOn)
			{
				if(nVirtualHeight != 0)
				{
					// Si dibujamos el virtual cilindro.
					// Dibujar lineas de todas formas.
					if(borderEffect != BorderEffect.None || pen.Color != Color.Transparent)
					{
						int k;
						Pen pBorder;
						// LINEAS.

						if(bIsCircle)
							k = 0;
						else
							k = 3;

						if(borderEffect != BorderEffect.None)
						{
							// The border pen is made here and disposed before the early return
							// below.
							clrShade = ShadowColor(faces / 4, r, g, b, faces, halfFaces, nFactor);
							pBorder = RenderUtils.CreateBorderPen(pen, clrShade, borderEffect);
						}
						else
							pBorder = pen;

						thJ = faces / 4;
						j = (thJ + 1) % faces;
						CalculateFaces(bIsCircle, pPoly, ref P1M, ref P2M, pOrig, pDest, thJ, j);
						gx.DrawLine(pBorder, pPoly[k].x, pPoly[k].y, pPoly[2].x, pPoly[2].y);
						if((wFace & Face.Bottom) != 0 || (flag3D & Flag3D.InternalBorder) != 0)
						{
							gx.DrawLine(pBorder, mid, pPoly[2].y, pPoly[2].x, pPoly[2].y);
							if((flag3D & Flag3D.InternalBorder) != 0)
								gx.DrawLine(pBorder, mid, pPoly[0].y, pPoly[k].x, pPoly[0].y);
						}

						// 2.

						thJ = nStart + faces / 4;
						j = (thJ + 1) % faces;
						CalculateFaces(bIsCircle, pPoly, ref P1M, ref P2M, pOrig, pDest, thJ, j);
						gx.DrawLine(pBorder, pPoly[0].x, pPoly[0].y, pPoly[1].x, pPoly[1].y);
						if((wFace & Face.Bottom) != 0 || (flag3D & Flag3D.InternalBorder) != 0)
						{
							gx.DrawLine(pBorder, mid, pPoly[1].y, pPoly[1].x, pPoly[1].y);
							if((flag3D & Flag3D.InternalBorder) != 0)
								gx.DrawLine(pBorder, mid, pPoly[0].y, pPoly[0].x, pPoly[0].y);
						}
						if(borderEffect != BorderEffect.None)
						{
							pBorder.Dispose();
							return;
						}
					}
				}
				else	// Dibujar tapa superior cuadrada, sólo si no es Virtual Shape.
				{
					if(!bIsCircle)
						Cube2D(gx, ref P1M, ref P2M, null, pen, wFace, flag3D, borderEffect);
				}
				return;
			}
			// Pintar tapa superior.

			Brush tapBrush;
			// The cap uses the caller's brush when unshaded, otherwise brushClip, otherwise
			// MidBrush.
			if(!bShade)
				tapBrush = brush;
			else if(brushClip != null)
				tapBrush = brushClip;
			else
				tapBrush = MidBrush;

			if(bBgP1P2 && nVirtualHeight != 0)
				FlipArrays(ref pOrig, ref pDest);

			// Horizontal shapes show the top ring when the turned x axis faces the viewer and the
			// base ring otherwise. The ring is turned back in place.
			if(bPie)
			{
				bool bVisible = IsVisible(100, 0, 0, out p3DNormal);
				if(!bVisible)
					pDest = pOrig;

				for(i = 0; i < faces; i++)
				{
					int temp = pDest[i].x;
					pDest[i].x = cx + (cy - pDest[i].y);
					pDest[i].y = cy - (cx - temp);
				}

				// Visibilidad.

				if(bVisible)
				{
					// Tapa.

					if(0 != (wFace & Face.Top) && (!bIsCircle || 
						bIsCircle && bBgP1P2 != false))
						Polygon3D(gx, pDest, faces, tapBrush, penMarker);
				}
				else
				{
					// Base.

					if(0 != (wFace & Face.Bottom) && (!bBgP1P2 || !bIsCircle))
						Polygon3D(gx, pDest, faces, tapBrush, penMarker);
				}
			}

			else if(!Show3DViewOn || AngleXIndex <= 36)
			{ 
				// A cone has a flat top only when it was built flipped (bBgP1P2).
				if(0 != (wFace & Face.Top) && (!bIsCircle || bIsCircle && bBgP1P2 != false))
				{
					// Visibilidad.

					Polygon3D(gx, pDest, faces, tapBrush, penMarker);
				}
			}
			else
			{
			
				if(0 != (wFace & Face.Bottom))
				{
					// Visibilidad.

					if(!bBgP1P2 || !bIsCircle)
					{
						Polygon3D(gx, pOrig, faces, tapBrush, penMarker);
					}
				}
			} // Fin pintar tapas.
		}

		/// <summary>
		/// Builds a pie path, or with PieHole a ring sector (the outer arc, then the hole arc
		/// backwards, closed). It fills the path and outlines either the whole path
		/// (InternalBorder) or only the arcs. Angles are in GDI+ degrees, clockwise from +x. The
		/// caller must dispose the returned path.
		/// </summary>
		private GraphicsPath ExtrudeLine(IGraphicsEx gx, ref Rectangle r, double dStartAngle, double dSweepAngle,
			Pen pen, Brush brush, Flag3D flag3D, ref Rectangle rHole)
		{
			GraphicsPath gp = new GraphicsPath();

			if(0 != (flag3D & Flag3D.PieHole))
			{
				gp.AddArc(r, (float) dStartAngle, (float) dSweepAngle);
				gp.AddArc(rHole, (float) (dStartAngle + dSweepAngle), (float) (-dSweepAngle));
				gp.CloseFigure();
				gx.FillPath(brush, gp);
				if(0 != (flag3D & Flag3D.InternalBorder))
					gx.DrawPath(pen, gp);
				else
				{
					gx.DrawArc(pen, r.Left, r.Top,
						r.Width, r.Height,
						dStartAngle,
						dSweepAngle);

					gx.DrawArc(pen, rHole.Left, rHole.Top,
						rHole.Width, rHole.Height,
						dStartAngle + dSweepAngle,
						-dSweepAngle);
				}
			}
			else
			{
				gp.AddPie(r, (float) dStartAngle, (float) dSweepAngle);
				gx.FillPath(brush, gp);
				// An outline failure that GDI+ reports as OutOfMemoryException is ignored, so the
				// filled pie and its path are still kept.
				try
				{
					if(0 != (flag3D & Flag3D.InternalBorder))
						gx.DrawPath(pen, gp);
					else
						gx.DrawArc(pen, r.Left, r.Top,
							r.Width, r.Height,
							dStartAngle,
							dSweepAngle);
				}
				catch(OutOfMemoryException)
				{
				}
			}

			return gp;
		}
	
		/// <summary>
		/// In 2D, only the face is drawn, with a radial gradient when b2DShadows is set. In 3D, the
		/// side walls are drawn first: the outer wall where the slice crosses the lower half (0° to
		/// 180°) and the hole wall where it crosses the upper half. The face is drawn over them,
		/// followed by the two radial cut sides when bSides is set.
		/// </summary>
		public void PieSlice(IGraphicsEx gx, ref Rectangle r, double dStartAngle, double dSweepAngle,
			Brush brush, Pen pen, Flag3D flag3D, Int32 nThick, ref Rectangle rHole,
			Boolean bSides, Boolean b2DShadows)
		{
			GraphicsPath gp;
			Blend blend;
			Color clr, clrLeft, clrBack, clrSunken;
			RenderUtils.GetBevelColors(CurrentColor, out clr,
				out clrLeft, out clrBack, out clrSunken);

			// Changes the caller's pen, and the Inset alignment stays set after the call.
			pen.Alignment = PenAlignment.Inset;
			if(!Show3DOn)
			{
				if(b2DShadows)
				{
					gp = new GraphicsPath();
					gp.AddEllipse(r);
					PathGradientBrush gb = new PathGradientBrush(gp);
					gp.Dispose();
					if(0 != (flag3D & Flag3D.PieHole))
					{
						blend = new Blend(5);
						// Hole-to-outer ratio; for example, a hole 50 wide in an ellipse 200 wide
						// gives s = 0.25 and positions 0, 0.1, 0.15, 0.25, 1.
						float s = (float) rHole.Width / (float) r.Width;

						blend.Factors = new float[]{1, 0, 0, 1, 1};
						blend.Positions = new float[]{0, s/2.5f, s/1.66f, s, 1};
					}
					else
					{
						blend = new Blend(3);
						blend.Factors = new float[]{1, 0, 0};
						blend.Positions = new float[]{0, .2f, 1};
					}
					gb.Blend = blend;
					gb.CenterColor = clrLeft;
					gb.SurroundColors = new System.Drawing.Color[] { CurrentColor };
					gp = this.ExtrudeLine(gx, ref r, dStartAngle, dSweepAngle,
						pen, gb, flag3D, ref rHole);
					gb.Dispose();
					gp.Dispose();
					return;
				}
				gp = this.ExtrudeLine(gx, ref r, dStartAngle, dSweepAngle,
					pen, brush, flag3D, ref rHole);
				gp.Dispose();
				return;
			}

			double[] d = new double[]
				{
					dStartAngle,
					dStartAngle + dSweepAngle
				};
			RenderUtils.NormalizeAngle(ref d[0]);
			RenderUtils.NormalizeAngle(ref d[1]);

			LinearGradientBrush lgb = new LinearGradientBrush(r, clrLeft,
				CurrentColor, LinearGradientMode.Horizontal);

			// Draw the side.
			if(0 != (flag3D & Flag3D.PieHole)) 
			{
				if(d[0] > 180 || d[1] > 180 || Math.Abs(dSweepAngle) > 180)
				{
					blend = new Blend(3);
					blend.Factors = new float[]{1, 0, 1};
					blend.Positions = new float[]{0, 0.5f, 1};
					lgb.Blend = blend;
					// Each wall lies between an arc and the same arc moved down by nThick.
					Rectangle rBottom = new Rectangle(rHole.Left, rHole.Top + nThick, rHole.Size.Width, rHole.Size.Height);
					gp = new GraphicsPath();
					gp.AddArc(rHole.Left - 1,  rHole.Top - 1,
						rHole.Width + 2, rHole.Height + 2,
						(float) (dStartAngle),
						(float) (dSweepAngle));
					gp.AddArc(rBottom.Left - 1, rBottom.Top - 1,
						rBottom.Width + 2, rBottom.Height + 2,
						(float) (dStartAngle + dSweepAngle),
						(float) ( - dSweepAngle));
					gp.CloseFigure();
					if(0 != (flag3D & Flag3D.InternalBorder)) 
						gx.DrawPath(pen, gp);
					else
					{
						gx.DrawArc(pen, r.Left, r.Top,
							r.Width, r.Height,
							dStartAngle,
							dSweepAngle);

						gx.DrawArc(pen, rHole.Left, rHole.Top,
							rHole.Width, rHole.Height,
							dStartAngle + dSweepAngle,
							- dSweepAngle);
					}
					gx.FillPath(lgb, gp);
					gp.Dispose();
				}
			} 
			if(d[0] < 180 || d[1] < 180 || Math.Abs(dSweepAngle) > 180)
			{
				blend = new Blend(3);
				blend.Factors = new float[]{0, 1, 0};
				blend.Positions = new float[]{0, .5f, 1};
				lgb.Blend = blend;

				Rectangle rBottom = new Rectangle(r.Left, r.Top + nThick, r.Size.Width, r.Size.Height);
				int dDirection = 1;
				bool fHackAngles = false;
				// A slice wider than 180° with both ends in the lower half crosses the whole upper
				// half, so its outer wall is split into two passes: one clipped to end at 0° and
				// one clipped to start at 180°.
				if(Math.Abs(dSweepAngle) > 180 && d[0] < 180 && d[1] < 180)
				{
					dDirection = 2;
					fHackAngles = true;
				}
				while(dDirection-- != 0)
				{
					float df1, df2;
					df1 = (float) d[0];
					df2 = (float) d[1];
					if(fHackAngles)
						if(dDirection == 1 && dSweepAngle > 0 || dDirection == 0 && dSweepAngle < 0)
						{
							df2 = 0;
						} else
							df1 = 180;
					// Ends in the upper half are clamped to 0° or 180° by sweep direction. For
					// example, a positive sweep from 90° to 270° gets a wall from 90° to 180°.
					if(df1 > 180)
						df1 = (float)(dSweepAngle < 0 ? 180 : 0);
					if(df2 > 180)
						df2 = (float)(dSweepAngle < 0 ? 0 : 180);
					gp = new GraphicsPath();
					gp.AddArc(r.Left, r.Top,
						r.Width, r.Height,
						df1,
						df2 - df1);
					gp.AddArc(rBottom.Left, rBottom.Top,
						rBottom.Width, rBottom.Height,
						df2,
						df1 - df2);
					gp.CloseFigure();
					gp.FillMode = FillMode.Winding;
					gx.FillPath(lgb, gp);
					if(0 != (flag3D & Flag3D.InternalBorder)) 
						gx.DrawPath(pen, gp);
					else
					{
						gx.DrawArc(pen, r.Left, r.Top,
							r.Width, r.Height,
							df1,
							df2 - df1);

						gx.DrawArc(pen, rBottom.Left, rBottom.Top,
							r.Width, r.Height,
							df2,
							df1 - df2);
						int t2;
						t2 = (r.Y + r.Bottom) / 2;
						// Where the wall ends at 0° or 180°, a vertical line marks the ellipse's
						// side edge over the wall's thickness.
						if(df2 == 0 || df1 == 0)
							gx.DrawLine(pen, r.Right - 0,
								t2,
								r.Right - 0,
								t2 + nThick + 1);
						if(df2 == 180 || df1 == 180)
							gx.DrawLine(pen, r.X + 0,
								t2,
								r.X + 0,
								t2 + nThick + 1);
					}
					gp.Dispose();
				}
			}

			lgb.Dispose();
			// The face is drawn last so it covers the top edges of the walls; its path also gives
			// the points for the cut sides.
			gp = this.ExtrudeLine(gx, ref r, dStartAngle, dSweepAngle,
				pen, brush, flag3D, ref rHole);

			// Sides.

			if(bSides)
			{
				int nl = 0, i = 0;
				Point[] l = new Point[4];

				// Collects up to four points from the path types: each figure start (0), both ends
				// of each straight line (1) and each point with the close flag (128). l[0]–l[3]
				// and l[1]–l[2] are then used as the two radial edges.
				foreach(PointF p in gp.PathPoints)
				{
					if(gp.PathTypes[nl] == 0)
					{
						l[i].X = (int) p.X;
						l[i++].Y = (int) p.Y;
					}
					else if(gp.PathTypes[nl] == 1)
					{
						l[i].X = (int) gp.PathPoints[nl-1].X;
						l[i++].Y = (int) gp.PathPoints[nl-1].Y;
						l[i].X = (int) p.X;
						l[i++].Y = (int) p.Y;
					}
					else if((gp.PathTypes[nl] & 128) != 0)
					{
						l[i].X = (int) p.X;
						l[i++].Y = (int) p.Y;
					}
					nl ++;
				}

				Point[] pPts = new Point[4];

				// A cut side is extruded only when its edge spans more than one pixel in the sweep
				// direction; for example, a positive sweep with l[0].X = 100 and l[3].X = 150.
				if(dSweepAngle > 0 && l[0].X + 1 < l[3].X ||
					dSweepAngle < 0 && l[0].X > l[3].X + 1)
				{
					pPts[0] = l[0];pPts[1] = l[3];
					pPts[2] = l[3]; pPts[2].Y += nThick;
					pPts[3] = l[0]; pPts[3].Y += nThick;

					gx.FillPolygon(LightBrush, pPts);
					gx.DrawPolygon(pen, pPts);
				}
				if(dSweepAngle > 0 && l[2].X + 1 < l[1].X ||
					dSweepAngle < 0 && l[2].X > l[1].X + 1)
				{
					pPts[0] = l[1]; pPts[1] = l[2];
					pPts[2] = l[2]; pPts[2].Y += nThick;
					pPts[3] = l[1]; pPts[3].Y += nThick;

					gx.FillPolygon(LightBrush, pPts);
					gx.DrawPolygon(pen, pPts);
				}
			}

			gp.Dispose();
		}

		public void EraseBkgnd(IGraphicsEx gx, Color clr)
		{
		}
		#endregion Public methods

		#region Private methods

		/// <summary>
		/// Rotates about the Y axis (in the x–z plane) first, then about X, then about Z, using
		/// table indices; an index of 0 skips that step. Every step truncates to int. For example,
		/// Y index 18 (90°) turns (10, 0, 0) into (0, 0, -10), toward the viewer.
		/// </summary>
		internal void RotatePoint(
			ref Point3D p3DPoint,
			int nAngleX, int nAngleY, int nAngleZ)
		{
			int X = p3DPoint.x;
			int Y = p3DPoint.y;
			int Z = p3DPoint.z;

			if(nAngleY != 0)
			{
				p3DPoint.z = (int)(Z * cosAlpha[nAngleY] - X * sinAlpha[nAngleY]);
				p3DPoint.x = (int)(X * cosAlpha[nAngleY] + Z * sinAlpha[nAngleY]);
				X = p3DPoint.x;
				Z = p3DPoint.z;
			}

			if(nAngleX != 0)
			{
				p3DPoint.y = (int)(Y * cosAlpha[nAngleX] + Z * sinAlpha[nAngleX]);
				p3DPoint.z = (int)(Z * cosAlpha[nAngleX] - Y * sinAlpha[nAngleX]);
				Y = p3DPoint.y;
				Z = p3DPoint.z;
			}

			if(nAngleZ != 0)
			{
				p3DPoint.x = (int)(X * cosAlpha[nAngleZ] + Y * sinAlpha[nAngleZ]);
				p3DPoint.y = (int)(Y * cosAlpha[nAngleZ] - X * sinAlpha[nAngleZ]);
			}
		}

		/// <summary>
		/// Shrinks x and y toward the origin (the scene center inside Transform). m runs from 1 at
		/// MinDepth to 1 - Perspective/200 at MaxDepth. For example, Perspective 100, depths 0 to
		/// 200 and z = 100 give m = 0.75.
		/// </summary>
		internal void ApplyPerspective(ref Point3D p3DPoint)
		{
			if(PerspectiveAmount != 0)
			{
				double m;
				double nPersp = PerspectiveAmount / 200.0;   // 0-1

				// Prevent division by 0.

				if(MaxDepth - MinDepth != 0)
				{
					// Calculate factor of perspective.

					m = 1.0 - (p3DPoint.z - MinDepth) * nPersp / (MaxDepth - MinDepth);

					p3DPoint.x = (int)((double) p3DPoint.x * m);
					p3DPoint.y = (int)((double) p3DPoint.y * m);
				}
			}
		}

		/// <summary>
		/// Scales about the screen origin, not the center; SelectView's offsets make up for this.
		/// </summary>
		internal void ApplyScale(ref Point3D p3DPoint)
		{
			p3DPoint.x = (int)(p3DPoint.x * ScaleX);
			p3DPoint.y = (int)(p3DPoint.y * ScaleY);
		}

		/// <summary>
		/// Sets each object to null after disposing it, so repeated calls do nothing more, and the
		/// null checks elsewhere then read as "no shading".
		/// </summary>
		internal void ReleaseBrushes()
		{
			if(OutlinePen != null)
			{
				OutlinePen.Dispose();
				OutlinePen = null;
			}
			if(DarkPen != null)
			{
				DarkPen.Dispose();
				DarkPen = null;
			}
			if(MidPen != null)
			{
				MidPen.Dispose();
				MidPen = null;
			}
			if(LightPen != null)
			{
				LightPen.Dispose();
				LightPen = null;
			}
			if(BevelLightPen != null)
			{
				BevelLightPen.Dispose();
				BevelLightPen = null;
			}
			if(BevelDarkPen != null)
			{
				BevelDarkPen.Dispose();
				BevelDarkPen = null;
			}
			if(MidBrush != null)
			{
				MidBrush.Dispose();
				MidBrush = null;
			}
			if(LightBrush != null)
			{
				LightBrush.Dispose();
				LightBrush = null;
			}
			if(DarkBrush != null)
			{
				DarkBrush.Dispose();
				DarkBrush = null;
			}
		}

		/// <summary>
		/// Clips a polygon to the band nBelow ≤ y ≤ nAbove and returns the new vertex count. It
		/// returns 0 when every vertex is below nBelow or every vertex is above nAbove. p3D2 needs
		/// room for up to twice nVertexes.
		/// </summary>
		static internal Int32 ClipPolygon(Point3D[] p3D, Point3D[] p3D2, 
			Int32 nBelow, Int32 nAbove, Int32 nVertexes)
		{
			Int32 nRet, i, j, k, m;

			#region Comprobaciones.
			bool bAbove, bBelow;
			nRet = 0;
			bAbove = bBelow = true;
			j = k = 0;
			for(i = 0; i < nVertexes; i ++)
			{
				// bBelow stays true only if every y is under nBelow, and bAbove only if every y is
				// over nAbove.
				if(p3D[i].y >= nBelow) bBelow = false;
				if(p3D[i].y <= nAbove) bAbove = false;
			}
			if((bBelow || bAbove)) return nRet;
			#endregion Comprobaciones.

			#region Recorte.
			j = 0; k = 0;
			for(i = 0; i < nVertexes; i ++)
			{
				#region Añadir punto al vector de salida.
				if(p3D[i].y <= nAbove && p3D[i].y >= nBelow)
				{
					p3D2[j].x = p3D[i].x;
					p3D2[j].y = p3D[i].y;
					p3D2[j].z = p3D[i].z;
					j ++;
				}
				#endregion Añadir punto al vector de salida.
				#region Añadir dos puntos al vector de salida.
				else
				{
					// An out-of-band vertex is replaced by the crossing points of its two
					// neighboring edges with the nearer boundary. For example, with the band
					// 0..100, the edge (0, 50, 0)–(100, 150, 0) crosses at (50, 100, 0).
					int nHorizon = p3D[i].y > nAbove ? nAbove : nBelow;
					m = i - 1; // Cálculo del punto "anterior".
					if(m < 0)
						m = nVertexes - 1;
					k = (i + 1) % nVertexes;

					#region Anterior.
					if(p3D[i].y - p3D[m].y != 0)
					{
						p3D2[j].x = (nHorizon - p3D[m].y) * (p3D[i].x - p3D[m].x)
							/ (p3D[i].y - p3D[m].y) + p3D[m].x;
						p3D2[j].y = nHorizon;
						p3D2[j].z = (nHorizon - p3D[m].y) * (p3D[i].z - p3D[m].z)
							/ (p3D[i].y - p3D[m].y) + p3D[m].z;

						// Comprobar la coincidencia de puntos.
						if(((p3D2[j].x >= p3D[m].x && p3D2[j].x <= p3D[i].x) ||
							(p3D2[j].x >= p3D[i].x && p3D2[j].x <= p3D[m].x)))

							if(((p3D2[j].z >= p3D[m].z && p3D2[j].z <= p3D[i].z) ||
								(p3D2[j].z >= p3D[i].z && p3D2[j].z <= p3D[m].z)))
								j ++;
					}
					#endregion Anterior.

					#region Posterior.
					if(p3D[i].y - p3D[k].y != 0)
					{
						p3D2[j].x = (nHorizon - p3D[k].y) * (p3D[i].x - p3D[k].x)
							/ (p3D[i].y - p3D[k].y) + p3D[k].x;
						p3D2[j].y = nHorizon;
						p3D2[j].z = (nHorizon - p3D[k].y) * (p3D[i].z - p3D[k].z)
							/ (p3D[i].y - p3D[k].y) + p3D[k].z;

						// Comprobar la coincidencia de puntos.
						if(((p3D2[j].x >= p3D[k].x && p3D2[j].x <= p3D[i].x) ||
							(p3D2[j].x >= p3D[i].x && p3D2[j].x <= p3D[k].x)))
							if(((p3D2[j].z >= p3D[k].z && p3D2[j].z <= p3D[i].z) ||
								(p3D2[j].z >= p3D[i].z && p3D2[j].z <= p3D[k].z)))
								j ++;
					}
					#endregion Posterior.
				}
				#endregion Añadir dos puntos al vector de salida.
			}

			nRet = j;
			#endregion Recorte.
			return nRet;
		}

		#endregion Private methods
	}
	#endregion Class "Renderer3D"
}
