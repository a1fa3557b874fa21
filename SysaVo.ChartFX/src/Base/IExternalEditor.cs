/*
 * A value editor contract. Init receives the context, the editor service and the value, and
 * GetCurrentValue returns the edited result.
 */
using System;
using SysaVo.ChartFX.Base;


namespace SysaVo.ChartFX.Base
{

	public interface IExternalEditor
	{
		void Init(Object objContext, Object objEditorService, Object objValue);
		Object GetCurrentValue(Object objContext, Object objValue);
	};

}
