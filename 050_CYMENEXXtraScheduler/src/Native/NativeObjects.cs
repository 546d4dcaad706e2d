/*
 * Declares two day-view grid types that add nothing to DayViewGrid, plus a helper that fills a
 * timeline's visible intervals from a start date. The helper floors that date with the
 * collection's scale. Without view info, it adds a single interval. Otherwise it asks
 * TimeScaleLevelsCalculator for base-level intervals, using the visible-interval count from the
 * preliminary layout.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public class DayViewGroupByDateGrid : DayViewGrid {
		public DayViewGroupByDateGrid(DayView view)
			: base(view) {
		}
	}
	public class DayViewGroupByResourceGrid : DayViewGrid {
		public DayViewGroupByResourceGrid(DayView view)
			: base(view) {
		}
	}
	public class TimelineVisibleIntervalCalculator {
		public TimelineVisibleIntervalCalculator(TimelineView view, DateTime startDate) {
			Guard.ArgumentNotNull(view, "view");
			this.View = view;
			this.StartDate = startDate;
		}
		TimelineView View { get; set; }
		DateTime StartDate { get; set; }
		public void PopulateVisibleIntervals(TimeScaleIntervalCollection visibleInterval) {
			TimeScale scale = visibleInterval.Scale;
			int visibleIntervalCount = 1;
			DateTime startDate = scale.Floor(StartDate);
			// This is the fallback while the view has no ViewInfo: one zero-length interval at the
			// floored start date.
			TimeIntervalCollection realBaseScaleIntervals = new TimeIntervalCollection() { new TimeInterval(startDate, TimeSpan.Zero) };
			if (View.ViewInfo != null) {
				visibleIntervalCount = View.ViewInfo.PreliminaryLayoutResult.VisibleIntervalsCount;
				realBaseScaleIntervals = new TimeScaleLevelsCalculator().CalculateBaseLevelIntervals(View.Scales, View.ActualScales, startDate, visibleIntervalCount);
			}
			for (int i = 0; i < realBaseScaleIntervals.Count; i++)
				visibleInterval.Add(realBaseScaleIntervals[i].Clone(false));
		}
	}
}
