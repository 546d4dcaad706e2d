/*
 * Defines two flag enums that combine with bitwise OR: which sides of a container have borders,
 * and where an item sits in a sequence; the position enum has no zero member.
 */
#region Using Directives
using CYMENEX.Drawing;
using System;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	[Flags]
	public enum SchedulerContainerBorders {
		None = 0,
		Left = 0x01,
		Right = 0x02,
		Top = 0x04,
		Bottom = 0x08
	}
	[Flags]
	public enum SchedulerItemLayoutPosition {
		First = 0x01,
		Middle = 0x02,
		Last = 0x04
	}
} 
