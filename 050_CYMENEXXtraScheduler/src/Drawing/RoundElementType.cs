/*
 * Flags naming element kinds for rounding; All combines the three.
 */
using System;

namespace CYMENEX.XtraScheduler.Drawing {
	[Flags]
	public enum RoundElementType {
		None = 0,
		AppointmentVertical = 0x0001,
		AppointmentHorizontal = 0x0002,
		Dependency = 0x0004,
		All = 0x0007
	}
}
