/*
 * Declares the contract for a 3D view: angle, perspective and shadow settings, projection of
 * Point3D values to screen points, visibility tests, and drawing primitives that all paint through
 * an IGraphicsEx.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SysaVo.ChartFX.Base
{
	public interface I3DX
	{
		bool Show3D
		{
			get;
			set;
		}

		bool Show3DView
		{
			get;
			set;
		}

		int AngleX
		{
			get;
			set;
		}

		int AngleY
		{
			get;
			set;
		}

		int Perspective
		{
			get;
			set;
		}

		Shadow Shadow
		{
			get;
			set;
		}

		/// <summary>
		/// Both rectangles are passed by ref, so an implementation may adjust them while choosing
		/// the view for depths z and zf.
		/// </summary>
		void SelectView(ref RECT rWorld, ref RECT rScene, int z, int zf);
		/// <summary>
		/// Proyect maps a 3D point to a 2D Point; Transform returns nothing, so it can report only
		/// through its ref argument.
		/// </summary>
		Point Proyect(ref Point3D p3D);
		void Transform(ref Point3D p3D);
		void Resize(ref RECT r, int z, int zf, int nViews);
		/// <summary>
		/// Both visibility tests return a flag and hand back the normal through an out parameter,
		/// which the language requires to be assigned even when the answer is false.
		/// </summary>
		bool IsVisible(int x, int y, int z, out Point3D p3DNormal);
		bool IsPlaneVisible(ref Point3D[] pPlane, out Point3D p3DNormal);

		void BeginPaint(IGraphicsEx gx);
		void EndPaint(IGraphicsEx gx);
		void SelectColor(IGraphicsEx gx, Brush brush, Color clr, BorderEffect borderEffect);
		void Plane(IGraphicsEx gx, Point3D[] p, int n, Brush brush, Pen pen);
		void DrawLine(IGraphicsEx gx, Pen pen, int x1, int y1, int z1, int x2, int y2, int z2);
		void MoveTo3D(IGraphicsEx gx, int x1, int y1, int z1);
		void LineTo3D(IGraphicsEx gx, Pen pen, int x2, int y2, int z2);
		void SelectMarker(IGraphicsEx gx, object obj);
		void SelectMarker(IGraphicsEx gx, int x, int y);

		void Cube(IGraphicsEx gx, Point3D p3D1, Point3D p3D2, Brush brush, Pen pen,
			Brush brushClip, Face wFace, Flag3D flag3D, int cyLeftBottom, int cyRightTop);
		void Cylinder(IGraphicsEx gx, Point3D p3D1, Point3D p3D2, Brush brush,
			Pen pen, Brush brushClip, int nFaces, Face wFace, Flag3D flag3D,
			int nVirtualHeight, int cyVirtualOffset);
		void PieSlice(IGraphicsEx gx, ref Rectangle r, double dStartAngle, double dSweepAngle,
			Brush brush, Pen pen, Flag3D flag3D, int nThick, ref Rectangle rHole, bool bSides, bool b2DShadows);
		void EraseBkgnd(IGraphicsEx gx, Color clr);
		void Sphere(IGraphicsEx gx, Point3D p3DCenter, int nRadius, Brush brush, Pen pen);
		void Polygon3D(IGraphicsEx gx, Point3D[] p3D, int nPoints, Brush brush, Pen pen);

		/// <summary>
		/// Returns the IUIObject found at the given screen point.
		/// </summary>
		IUIObject HitTest(int x, int y);

		/// <summary>
		/// Clone is typed to return I3DX, so callers need not know the concrete class.
		/// </summary>
		I3DX Clone();
	}
}
