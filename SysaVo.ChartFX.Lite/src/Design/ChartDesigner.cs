/*
 * Adds two designer verbs to the chart control at design time. Each verb opens a web page whose
 * query string is the assembly information.
 */
namespace SysaVo.ChartFX.Lite.Design
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel.Design;

	public sealed class ChartDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		private DesignerVerbCollection verbs = null;

		public ChartDesigner()
		{}

		public override DesignerVerbCollection Verbs
		{
			get 
			{
				// The collection is built on first access and cached, so later reads return the
				// same collection.
				if (verbs == null)
				{
					verbs = new DesignerVerbCollection();
					verbs.Add(new DesignerVerb("Why Upgrade?", new EventHandler(OnWhyUpgrade)));
					verbs.Add(new DesignerVerb("Check for Updates", new EventHandler(OnCheckForUpdates)));
				}
				
				return verbs;
			}
		}

		private void OnWhyUpgrade(object sender, EventArgs e)
		{
			string info = AssemblyHelper.GetAssemblyInfo(null);
			AssemblyHelper.OpenFile("http://www.vendor.example/WhyUpgrade/?" + info);
		}

		private void OnCheckForUpdates(object sender, EventArgs e)
		{
			string info = AssemblyHelper.GetAssemblyInfo(null);
			AssemblyHelper.OpenFile("http://support.vendor.example/CheckForUpdates/?" + info);
		}
	}
}
