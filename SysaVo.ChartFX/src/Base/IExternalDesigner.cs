/*
 * A design-time hook. OnVerb runs a DesignVerb against a chart, and GetProperty and SetProperty
 * read and write DesignProperty values.
 */
namespace SysaVo.ChartFX.Base
{
	public interface IExternalDesigner
	{
		object OnVerb(DesignVerb verb, object chart, object objControlDesigner, bool bNewChart);

		object GetProperty(DesignProperty prop, object chart);
		void SetProperty(DesignProperty prop, object chart, object value);
	};



}
