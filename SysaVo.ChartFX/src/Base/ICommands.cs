/*
 * Contracts for the command system behind toolbars and menus. ICommand is a single item with
 * state, style, picture and text. ICommandBar owns the command table, dispatches commands through
 * PushCommand and shows command menus. ICommandUI shows menus for a bar, and ICommandPaint
 * measures and draws items for both menus and toolbars.
 */
using System;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface ICommand
	{
		CommandState State {get; set; }
		CommandStyle Style {get; set;}
		ICommandList List {get; }
		int Picture {get; set;}
		string Text {get; set;}
		/// <summary>
		/// ID is read-only; ICommandBar maps an ID to its position through GetCommandPosFromID.
		/// </summary>
		int ID {get;}
		bool Checked {get; set;}
		bool Enabled {get; set;}
	};

	public interface ICommandBar
	{
		void OnDrawItem( System.Drawing.Graphics g, System.Drawing.Font f, int nID, int nSubIndex, int x, int y, int w, int h, DrawItemCmdState state, int nParam);
		void OnMeasureItem(MeasureItemCmdEventArgs args);
		void OnCommandEvent(CommandsEventArgs args);
		void OnCommandChange(object objSource, int nPos, int nID, int nPos2, int nID2);

		System.Drawing.Bitmap LoadTransparentBitmap(string sName, out System.Drawing.Color clrTransparent);
		int GetCommandPosFromID(int nID);
		Command GetCommandFromPos(int nID);
		bool DelayedInit(bool bForce);
		 /// <summary>
		 /// This overload returns a bool and can raise a list event. The overload below instead
		 /// takes a screen point, a handler and menu flags, and returns nothing.
		 /// </summary>
		 bool PushCommand(object objSource, int n, ICommand cmd, bool bSendListEvent, object objExtra);
		void PushCommand(object objSource, int n, ICommand cmd, System.Drawing.Point pt, CommandEventHandler handler, CommandMenuFlags menuFlags);

		/// <summary>
		/// Init takes a resource set, a width and three ID bounds: base, last and reserved.
		/// </summary>
		void Init(System.Resources.ResourceSet resMgr, int nWidth, int nBaseID, int nLastID, int nReservedID);
		int Merge(System.Resources.ResourceSet resMgr, int amount);
		int ReserveCommands(int amount);
		/// <summary>
		/// ProcessPush returns an int and reports a second command through nCmd2.
		/// </summary>
		int ProcessPush(object objSource, int n, ICommand icmd,out int nCmd2);

		void ShowCommandMenu(ICommand cmd, int nCmd, object objSource, System.Drawing.Point pt, CommandEventHandler handler, CommandMenuFlags flags, object objExtra);

		ICommandPaint Painter {get; set; }
		Command this[int n] {get;}
		bool IgnoreDirty {get; set;}
	};

	public interface ICommandUI
	{
		/// <summary>
		/// ShowMenu takes both the bar and the command, plus two CommandEventHandler arguments,
		/// handler and handlerSetup.
		/// </summary>
		void ShowMenu( object objSource, System.Drawing.Point pt, ICommandBar cmdBar, ICommand cmd, CommandEventHandler handler, CommandMenuFlags flags, CommandEventHandler handlerSetup, object objExtra);
		// no icons, ellipsis allowed, margin for checks at least
		System.Drawing.Font MenuFont {get; }
		System.Drawing.Size MenuCheckSize {get; }
		bool IsClient {get;}
	};

	/// <summary>
	/// An enumerable command list whose entries are read and written as ints through the indexer.
	/// </summary>
	public interface ICommandList: System.Collections.IEnumerable
	{
		int Count { get; }
		int this[int n] { get; set; }
		int Selected { get; set; }
		int FindSubCommandID(int nID);
	};

	/// <summary>
	/// Implements IDisposable, so code that replaces ICommandBar.Painter should dispose the painter
	/// it no longer uses.
	/// </summary>
	public interface ICommandPaint: IDisposable
	{
		 // read from the system settings
		void SyncSystem( bool bMenu, CommandStyle cmdStyle);
		
		// as well as all the drawing for the menus 
		// and the toolbars
		void Paint( ICommandBar cmds, System.Drawing.Graphics g, ref System.Drawing.Rectangle r, CommandPaintFlags flags, ICommand cmd, HiliteFlags hiliteFlags,
					 ref CommandPaint cmdPaint, int nCmd, int nExtra);

		/// <summary>
		/// OnMeasureItem and OnDrawItem take the bar, the event args, paint flags, the command and
		/// its index.
		/// </summary>
		void OnMeasureItem(ICommandBar cmds, MeasureItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd);
		void OnDrawItem(ICommandBar cmds, DrawItemCmdEventArgs e, CommandPaintFlags flags, ICommand cmd, int nCmd);
		//  the actual image is layed outside the paint class
		void SetImage(System.Drawing.Image img, int wImg, int hImg);

		// text drawing metrics, first of all
		int ListGapText { get;}

		// new protocol: when toolbars have own dimensions..
		System.Drawing.Size SizeFull {get; }
		System.Drawing.Size SizeGap {get; }

		int   SeparatorGap {get;} 
		// leftmost area in menu is reserved for check box (or selection bullet)
		int SelectorBox { get;}
	
		/// <summary>
		/// Font and Style can be set, unlike the metric properties above, which are read-only.
		/// </summary>
		System.Drawing.Font Font { get; set; }
		CommandPaintStyle Style { get; set;}
	};


}
