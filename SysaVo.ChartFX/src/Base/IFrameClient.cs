/*
 * IFrameClient extends IFrameAmbient's element-color query with the client's callbacks for layout,
 * painting, adornment info and creating known bars. GetAdornmentInfo fills the ref struct in
 * place.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public interface IFrameAmbient
	{
		Color GetElementColor( ElementColor elem, Color clr);
	};


	public interface IFrameClient: IFrameAmbient
	{
		void LayoutClient( BarLayoutEventArgs args, LayoutClientState layoutState);
		IBar CreateKnownBar( int nID);

		void GetAdornmentInfo( ref AdornmentInfo info);

		void Invalidate();
		IDisplayInfo DisplayInfo { get;}
		void PaintClient( PaintBar paint, IGraphicsEx gx, ref Rectangle r);
	} 

}
