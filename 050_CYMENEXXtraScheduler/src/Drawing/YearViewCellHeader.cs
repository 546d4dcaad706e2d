/*
 * A year view cell header that reuses the month view time cell header; a clone keeps this type,
 * its appearance and its border-calculation flag.
 */
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewCellHeader : MonthViewTimeCellHeader {
		public YearViewCellHeader(BaseHeaderAppearance appearance, bool enhancedBorderCalculation)
			: base(appearance, enhancedBorderCalculation) {
		}
		protected override SchedulerHeader CreateCloneInstance() {
			return new YearViewCellHeader(Appearance, EnhancedBorderCalculation);
		}
	}
}
