/*
 * Classifies an item's index as first, last or middle within a run of count items.
 */
namespace CYMENEX.XtraScheduler.Drawing.Internal {

	static class ItemLayoutPositionHelper {
		/// <summary>
		/// Index 0 is checked first, so a single item (count 1) is First, not Last. With count 3: 0
		/// is First, 2 is Last and 1 is Middle.
		/// </summary>
		public static SchedulerItemLayoutPosition CalculatePosition(int index, int count) {
			if (index == 0)
				return SchedulerItemLayoutPosition.First;
			if (index == count - 1)
				return SchedulerItemLayoutPosition.Last;
			return SchedulerItemLayoutPosition.Middle;
		}
	}
}
