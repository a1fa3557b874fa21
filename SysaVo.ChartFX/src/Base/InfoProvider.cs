/*
 * A pairing contract: a provider hands out IDisplayInfo on request, and a consumer receives it
 * through SetDisplayInfo.
 */
using System;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface IProvidesDisplayInfo
	{
		IDisplayInfo GetDisplayInfo( Object objRequires);
	}


	public interface IRequiresDisplayInfo
	{
		void SetDisplayInfo( IDisplayInfo displayInfo);
	}

}
