/*
 * Year view layout context that collects the interval resources of every cell container in the
 * preliminary layout into one list, in container order. Each container is cast to a horizontal
 * month view info.
 */
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler {
	public class YearViewLayoutContext : MonthViewLayoutContext {
		public YearViewLayoutContext(YearView view) : base(view) {
		}

		protected override IEnumerable<IntervalObject> GetViewBasedIntervalResources() {
			List<IntervalObject> objects = new List<IntervalObject>();
			foreach(SchedulerViewCellContainer container in ViewInfo.PreliminaryLayoutResult.CellContainers) {
				foreach(IntervalObject interval in ((YearHorizontalMonthViewInfo)container).IntervalResources)
					objects.Add(interval);
			}
			return objects;
		}
	}
}
