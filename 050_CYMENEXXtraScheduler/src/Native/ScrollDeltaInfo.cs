/*
 * Holds a whole-step scroll count and its pixel equivalent, as filled by
 * FixedStepScrollDeltaCalculator.
 */
namespace CYMENEX.XtraScheduler.Native {
	public class ScrollDeltaInfo {
		public int LogicalDelta { get; set; }
		public int PhysicalDelta { get; set; }
	}
}
