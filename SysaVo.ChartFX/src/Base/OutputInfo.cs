/*
 * Plain mutable set of public fields grouping what one image output uses, such as target path and
 * name, bitmap, image settings, server, control, page, tags and flags; the constructor sets
 * nothing.
 */
using System.Drawing;

namespace SysaVo.ChartFX.Base
{
	public class OutputInfo
	{
		public string sPath;
		public string sName;
		public Bitmap bitmap;
		public string sID;
		public string sLicense;
		public OutputInfoFlags flags;
		public IImageSettings imgSettings;
		public IChartServer chartServer;
		public object control;
		public string sClient;
		public OutputFlags outputFlags;
		public object page;
		public string extraTags;
		public string ChartId;
		public string sImgTags;
		public ImgMap imgMap;

		public OutputInfo()
		{
		}
	}
}
