using SysaVo.ChartFX.Lite.Base;

namespace SysaVo.ChartFX.Lite
{
	internal abstract partial class FrameBase
	{
		/// <summary>
		/// The client lays out and paints the main area; when it is also an adornment host it
		/// hosts the frame's borders. Layouts stay off until the client's first resize sets the
		/// Right view flag.
		/// </summary>
		protected FrameBase(IFrameClient frameClient)
		{
			this.client = frameClient;
			this.host = frameClient as IAdornmentHost;
		}
	}
}
