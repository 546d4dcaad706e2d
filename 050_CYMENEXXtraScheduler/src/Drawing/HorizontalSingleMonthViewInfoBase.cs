/*
 * Declares an abstract view info that only forwards its constructor arguments to
 * SingleMonthViewInfo and adds no behavior of its own.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class HorizontalSingleMonthViewInfoBase : SingleMonthViewInfo {
		protected HorizontalSingleMonthViewInfoBase(ISupportWeekCells viewInfo, Resource resource, TimeInterval interval, SchedulerColorSchema colorSchema)
			: base(viewInfo, resource, interval, colorSchema) {
		}
	}
}
