using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Base
{
	public interface IGraphicsEx
	{
		/// <summary>
		/// Settable, so a caller can point the wrapper at a different Graphics object.
		/// </summary>
		System.Drawing.Graphics Graphics 
		{
			get;
			set;
		}
		 
		GraphicsExCaps Caps 
		{
			get;
		}

		/// <summary>
		/// Methods <c>Dispose</c> releases all resources used by this object.
		/// </summary>
		void Dispose();

		void DrawLine( Pen pen, int x, int y, int x2, int y2);
		void DrawLine( Pen pen, float x, float y, float x2, float y2);
		void FillRectangle( Brush brush, Rectangle r);
		void FillRectangle( Brush brush, RectangleF r);
		void FillRectangle( Brush brush, int x, int y, int w, int h);
		void FillRectangle( Brush brush, float x, float y, float w, float h);
		void FillRectangles( Brush brush, Rectangle[] r);
		void DrawRectangle( Pen pen, int x, int y, int w, int h);
		void DrawRectangle( Pen pen, float x, float y, float w, float h);
		void DrawRectangle( Pen pen, Rectangle r);
		void DrawRectangle( Pen pen, RectangleF r);
		float GetFontHeight( Font font);
		SizeF MeasureString( string s, Font font);
		void DrawString( string s, Font font, Brush brush, RectangleF r, StringFormat format);
		void DrawString( string s, Font font, Brush brush, float x, float y, StringFormat format);
		void DrawString( string s, Font font, Brush brush, int x, int y, StringFormat format);
		/// <summary>
		/// DrawStringAngle draws text rotated by angle. The overloads place it in a rectangle,
		/// around a given center point, or at a point.
		/// </summary>
		void DrawStringAngle( string s, Font font, Brush brush, RectangleF rect, StringFormat format, float angle);
		void DrawStringAngle( string s, Font font, Brush brush, RectangleF rect, StringFormat format, float angle, PointF ptCenter);
		void DrawStringAngle( string s, Font font, Brush brush, PointF p, StringFormat format, float angle);
		void FillPolygon( Brush brush, PointF[] p);
		void DrawPolygon( Pen pen, PointF[] p);
		void FillPolygon( Brush brush, Point[] p);
		void DrawPolygon( Pen pen, Point[] p);
		void FillEllipse( Brush brush, int x, int y, int w, int h);
		void FillEllipse( Brush brush, float x, float y, float w, float h);
		void DrawEllipse( Pen pen, int x, int y, int w, int h);
		void DrawEllipse( Pen pen, float x, float y, float w, float h);

		/// <summary>
		/// Arc angles are double here, while Graphics.DrawArc takes float.
		/// </summary>
		void DrawArc( Pen pen, int x, int y, int w, int h, double dStartAngle, double EndAngle);
		void DrawArc(Pen pen, float x, float y, float w, float h, double dStartAngle, double EndAngle);
		void DrawImage(System.Drawing.Image image, float x, float y);
		
		void DrawImage(System.Drawing.Image image, int x, int y);

		void DrawImage( Image image, RectangleF r);
		void DrawImage(System.Drawing.Image image, float x, float y, RectangleF src);
		 
		void DrawImage(System.Drawing.Image image, int x, int y, Rectangle src);
		 
		/// <summary>
		/// These two overloads match Graphics.DrawImage with a target rectangle, a source area
		/// given as x, y, w, h, a unit and ImageAttributes.
		/// </summary>
		void DrawImage(System.Drawing.Image image, Rectangle rTarget, int x, int y, int w, int h, GraphicsUnit graphicsUnit, ImageAttributes imgAttr);
 
		void DrawImage(System.Drawing.Image image, RectangleF rTarget, float x, float y, float w, float h, GraphicsUnit graphicsUnit, ImageAttributes imgAttr);
		/// <summary>
		/// DrawPie and FillPie take a start angle and a sweep, whereas DrawArc's second angle is
		/// named as an end angle.
		/// </summary>
		void DrawPie( Pen pen, Rectangle r, double dStartAngle, double dSweepAngle);
		void FillPie( Brush brush, Rectangle r, double dStartAngle, double dSweepAngle);

		// path drawing operations that could potentially use a helper, basically
		// these only forward parameters to Graphics
		void FillPath( Brush brush, GraphicsPath path);
		void DrawPath( Pen pen, GraphicsPath path);

		/// <summary>
		/// Matches Graphics.DrawCurve's arguments for points, offset, segment count and tension.
		/// </summary>
		void DrawCurve( Pen pen, Point[] pt, int nStart, int nCount, float f);

		void SetOrigin( int x, int y);
	 
		// managing other features of the device
		SmoothFlags Smooth {get; set;}
		object CurrentObject {get; set;}
		// this is either the host, or the UI Paint
		IPaintDCHost CurrentHost {get; set;}
		Region Clip {get; set;}
		/// <summary>
		/// Each transform call takes a MatrixOrder: Prepend applies the new transform before the
		/// current one, and Append applies it after.
		/// </summary>
		void MultiplyTransform (Matrix matrix,  MatrixOrder matrixOrder);
		void RotateTransform (float angle, MatrixOrder matrixOrder);
		void ScaleTransform(float sx,  float sy,  MatrixOrder matrixOrder);
		void TranslateTransform(float dx,  float dy, MatrixOrder matrixOrder);
		Matrix Transform 
		{
			get;
			set;
		}
		
		// graphics state management
		GraphicsState Save();
		/// <summary>
		/// Restore takes the GraphicsState token that Save returned; use the pair to bracket
		/// temporary Clip or Transform changes.
		/// </summary>
		void Restore(   GraphicsState state);
    
	} // IGraphicsEx

}
