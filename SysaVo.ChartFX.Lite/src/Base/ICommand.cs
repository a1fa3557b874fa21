namespace SysaVo.ChartFX.Lite.Base
{
	#region interface ICollectionEditable
	/// <summary>
	/// This interface must be implemented by a collection that provides an editor.
	/// </summary>
	public interface ICollectionEditable
	{
		/// <summary>
		/// Tells the collection the editor has ended.  The collection class must take
		/// appropriate steps to cause design-time code generation and do any internal
		/// clean-up.
		/// </summary>
		void EndEdit();
	}
	#endregion
	#region interface ICommand - Defines a Command Item
	/// <summary>
	/// Properties for commands.  This provides the minimum properties needed to describe
	/// a command's state.  For more complex situations, a subclassed command item should
	/// be used.
	/// </summary>
	public interface ICommand
	{
		/// <summary>
		/// Gets or sets the state of the command.  Command state is determined by flags.
		/// </summary>
		CommandState State {get;set;}
		/// <summary>
		/// Gets or sets the visual style of the command.  Style is determined by flags.
		/// </summary>
		CommandStyle Style {get;set;}
		/// <summary>
		/// Gets a <see cref="T:SysaVo.ChartFX.Lite.ICommandList"/> object, if it exists.
		/// </summary>
		ICommandList List { get; }
		/// <summary>
		/// Gets or sets the picture index a command uses if it is appropriate.  This value indexes into a
		/// <see cref="T:SysaVo.ChartFX.Lite.CommandPictures"/> object.
		/// </summary>
		int Picture {get;set;}
		/// <summary>
		/// Gets or sets the text of a command.
		/// </summary>
		string Text {get;set;}
		/// <summary>
		/// Gets the ID of a command.  A command ID must be unique within a given command set
		/// and usually is unique in for an entire <see cref="T:SysaVo.ChartFX.Lite.Commands"/> collection.
		/// All Chart controls support a <see cref="T:SysaVo.ChartFX.Lite.Base.CommandID"/> enumeration that provides
		/// help with adding predefined commands.
		/// </summary>
		int ID {get;}
		/// <summary>
		/// Gets or sets a value indicating whether a command is checked or not.  This is short-hand notation
		/// for directly accessing <see cref="P:SysaVo.ChartFX.Lite.Base.ICommand.State"/>.
		/// </summary>
		bool Checked {get;set;}
		/// <summary>
		/// Gets or sets a value indicating whether a command is enabled or not.  This is short-hand notation
		/// for directly accessing <see cref="P:SysaVo.ChartFX.Lite.Base.ICommand.State"/>.
		/// </summary>
		bool Enabled {get;set;}
	}
	#endregion
}
