/*
 * Enums for the two attach directions and for marking designer, runtime or server container
 * contexts; ContainerFlags bits can be combined.
 */
using System;

#pragma warning disable 1591
namespace SysaVo.ChartFX.Extensions
{
	public enum AttachOperation
	{
		PhysicalToLogical = 0,
		LogicalToPhysical = 1
	}

	[Flags]
	public enum ContainerFlags
	{
		Designer	= 0x0001,
		Runtime		= 0x0002,
		Server		= 0x0004
	}

} // ns
#pragma warning restore 1591
