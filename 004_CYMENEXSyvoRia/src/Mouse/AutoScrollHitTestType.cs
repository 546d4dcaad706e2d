/*
 * Flags for auto-scroll axes; Both is 3, Horizontal 1 combined with Vertical 2.
 */
using System;
namespace CYMENEX.SyvoRia.Mouse {
	[Flags]
	public enum AutoScrollHitTestType {
		None = 0,
		Horizontal = 1 << 0,
		Vertical = 1 << 1,
		Both = Horizontal | Vertical
	}
}
