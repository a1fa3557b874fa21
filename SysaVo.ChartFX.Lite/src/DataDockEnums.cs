using System.Windows.Forms;
using System.Drawing.Imaging;

namespace SysaVo.ChartFX.Lite
{
	#region enum DataType - Types for Special Columns in a DataProvider
	/// <summary>
	/// The data column type definitions.
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Values.
		/// </summary>
		Default = 0,
		/// <summary>
		/// Text.
		/// </summary>
		Label = 1,
		/// <summary>
		/// A number only.
		/// </summary>
		Value = 2,
		/// <summary>
		/// A cell that is non-existent in the source data.
		/// </summary>
		NotUsed = -2
	}
	#endregion
	#region enum Docked - Docked Location of a Bar
	/// <summary>
	/// Values for the docked location of a bar.
	/// </summary>
	public enum Docked
	{
		/// <summary>
		/// Top and Bottom carry 0x100, and Left and Right carry 0x200. The low bits 0 to 3
		/// distinguish the four sides.
		/// </summary>
		Top = 256,
		Left = 513,
		Bottom = 258,
		Right = 515,
		/// <summary>
		/// The side bit that Left and Right carry; Document is the same bit, used as the mask for
		/// side docking. Float and Hidden are bits that no docked side carries.
		/// </summary>
		Horizontal = 512,
		Document = Horizontal,
		Float = 1024,
		Hidden = 2048
	}
	#endregion
}

namespace SysaVo.ChartFX.Lite.Base
{
	#region enum DesignProperty - Designer properties for a Chart control.
	/// <summary>
	/// Design properties
	/// </summary>
	public enum DesignProperty
	{
		/// <summary>
		/// The Palette name displayed by the Designer.
		/// </summary>
		Palette
	}
	#endregion
	#region enum DesignVerb - Available designer options for a Chart control
	/// <summary>
	/// Design verbs
	/// </summary>
	public enum DesignVerb
	{
		/// <summary>
		/// Launch the Wizard.
		/// </summary>
		Wizard,
		/// <summary>
		/// Launches the Samples page.
		/// </summary>
		SampleCenter
	}
	#endregion
	#region enum DockArea - Where a Bar is to be Docked
	/// <summary>
	/// Values for Docked property
	/// </summary>
	public enum DockArea
	{
		/// <summary>
		/// The Bar occupies an area on the left of the Frame.
		/// </summary>
		Left,
		/// <summary>
		/// The Bar occupies an area above the Frame.
		/// </summary>
		Top,
		/// <summary>
		/// The Bar occupies an area to the right side of the Frame.
		/// </summary>
		Right,
		/// <summary>
		/// The Bar occupies an area below the Frame.
		/// </summary>
		Bottom
	}
	#endregion
	#region enum DockedMask - Docking Characteristics for a Bar
	/// <summary>
	/// Docked Mask values
	/// </summary>
	public enum DockedMask
	{
		/// <summary>
		/// Bar occupies the Frame horizontally (Left or Right).
		/// </summary>
		Horz = 256,
		/// <summary>
		/// Bar occupies the Frame vertically (Top or Bottom).
		/// </summary>
		Vert = 512,
		/// <summary>
		/// Bar occupies entire Frame.s
		/// </summary>
		Window = 1024
	}
	#endregion
	#region enum DrawItemCmdState - Drawing State for a Command item
	/// <summary>
	/// DrawItemCmdEventArgs.State value is some combination of these flags.
	/// </summary>
	public enum DrawItemCmdState
	{
		/// <summary>
		/// Command is currently in a selected state.
		/// </summary>
		Selected = 0x1,
		/// <summary>
		/// Command is grayed because it is contained within another command that is not available.
		/// </summary>
		Grayed = 0x2,
		/// <summary>
		/// The command's State property has the Disabled bit set.
		/// </summary>
		Disabled = 0x4,
		/// <summary>
		/// The command's State property has the Checked bit set.
		/// </summary>
		Checked = 0x8,
		/// <summary>
		/// Not used.
		/// </summary>
		Focus = 0x10,
		/// <summary>
		/// Not used.
		/// </summary>
		Default = 0x20,
		/// <summary>
		/// Command is being drawn in a Combo's edit region.
		/// </summary>
		ComboBoxEdit = 0x1000,
		/// <summary>
		/// Command is being drawn on a <see cref="T:SysaVo.ChartFX.Lite.ToolBar"/>.
		/// </summary>
		Toolbar = 0x2000
	}
	#endregion
	#region delegate DrawItemCmdEventHandler
	/// <summary>
	/// Handles the drawing of a command item.
	/// </summary>
	public delegate void DrawItemCmdEventHandler(object sender, DrawItemCmdEventArgs e);
	#endregion
}
