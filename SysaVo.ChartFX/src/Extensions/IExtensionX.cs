namespace SysaVo.ChartFX.Extensions
{
	/// <summary>
	/// Extension base interface.
	/// </summary>
	public interface IExtensionX
	{
		/// <summary>
		/// Called to attach extension.
		/// </summary>
		/// <param name="container">Container to attach to.</param>
		/// <returns>true - success, false otherwize.</returns>
		bool Attach(IContainerX container);

		/// <summary>
		/// Extension information.
		/// </summary>
		ExtensionInfo ExtensionInfo{get;}

		/// <summary>
		/// Called to initialize commands.
		/// </summary>
		/// <param name="commands">Container commands.</param>
		/// <returns>true if commands was initialized.</returns>
		bool InitializeCommands(CommandBar commands);
	}
}
