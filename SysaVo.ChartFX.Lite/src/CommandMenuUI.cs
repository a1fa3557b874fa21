/*
 * Shows a command's list as a Windows Forms context menu and reports system menu metrics to the
 * command layer. BuildMenu syncs the bar's painter for the parent's style and then populates the
 * menu.
 */
namespace SysaVo.ChartFX.Lite
{
	using System.Drawing;
	using SysaVo.ChartFX.Lite.Base;
	
	internal sealed class CommandMenuUI : ICommandUI
	{
		private System.Windows.Forms.ContextMenu BuildMenu(ICommandBar cmds, ICommand cmdParent, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handlerSetup, object objExtra)
		{
			System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();
			CommandMenuItem.SyncPainter(cmds, cmdParent.Style);
			// Only the ExternalHandler bit of flags is used here.
			CommandMenuItem.PopulateMenu(cmds, cmdParent, menu, handler, (flags & CommandMenuFlags.ExternalHandler) != 0 ? true : false, handlerSetup, objExtra);
			
			return menu;
		}
		
		// ICommandUI members

		void ICommandUI.ShowMenu(object target, Point pt, ICommandBar cmds, ICommand cmdParent, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handlerSetup, object objExtra)
		{
			System.Windows.Forms.ContextMenu menu = BuildMenu(cmds, cmdParent, handler, flags, handlerSetup, objExtra);
			// A target that is not a Control is passed as null.
			menu.Show(target as System.Windows.Forms.Control, pt);
		}

		Font ICommandUI.MenuFont
		{
			get { return System.Windows.Forms.SystemInformation.MenuFont; }
		}

		Size ICommandUI.MenuCheckSize
		{
			get { return System.Windows.Forms.SystemInformation.MenuCheckSize; }
		}

		bool ICommandUI.IsClient
		{get {return true;}}
	}
}
