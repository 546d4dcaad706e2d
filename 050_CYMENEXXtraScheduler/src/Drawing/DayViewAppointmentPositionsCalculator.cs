/*
 * Works out, for each appointment in a range, the last stacking slot it may stretch to in a day
 * view column. BusyIntervals holds one list of occupied time intervals per slot index. An
 * appointment starting at FirstIndexPosition grows upward through slots until one whose busy
 * intervals overlap its interval, or up to the highest slot.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Drawing {
	using System;

	#region DayViewAppointmentPositionsCalculator
	internal class DayViewAppointmentPositionsCalculator : MonthViewAppointmentPositionsCalculator {
		public DayViewAppointmentPositionsCalculator() {
		}
		public override void CalculateFinalAppointmentsIndexes(AppointmentIntermediateViewInfoCollection viewInfos, int start, int end) {
			if (viewInfos.Count <= start)
				return;

			int maxIndex = BusyIntervals.Count - 1;
			AppointmentIntermediateViewInfo intermediateViewInfo = viewInfos[start];
			for (int i = start + 1; i < end; i++) {
				AppointmentIntermediateViewInfo nextViewInfo = viewInfos[i];
				// MaxIndexInGroup must be set before this call, since the one-argument overload
				// reads it as the upper bound of its scan.
				intermediateViewInfo.MaxIndexInGroup = maxIndex;
				intermediateViewInfo.LastIndexPosition = FindLastIndexPosition(intermediateViewInfo, nextViewInfo);
				intermediateViewInfo = nextViewInfo;
			}
			intermediateViewInfo.MaxIndexInGroup = maxIndex;
			intermediateViewInfo.LastIndexPosition = FindLastIndexPosition(intermediateViewInfo);
		}
		int FindLastIndexPosition(AppointmentIntermediateViewInfo viewInfo, AppointmentIntermediateViewInfo nextViewInfo) {
			int nextFirst = nextViewInfo.FirstIndexPosition;
			int first = viewInfo.FirstIndexPosition;
			// If the next appointment starts in the very next slot, this one cannot widen: first 2
			// and next first 3 give last 2.
			if (nextFirst - first == 1)
				return first;
			return FindLastIndexPosition(viewInfo);
		}
		int FindLastIndexPosition(AppointmentIntermediateViewInfo viewInfo) {
			int maxIndex = viewInfo.MaxIndexInGroup;
			TimeInterval interval = viewInfo.Interval;
			for (int i = viewInfo.FirstIndexPosition + 1; i <= maxIndex; i++) {
				IList<TimeInterval> busyIntervalCollection = this.BusyIntervals[i];
				if (IntersectsWithBusyIntervals(busyIntervalCollection, interval))
					return i - 1;
			}
			return maxIndex;
		}
		bool IntersectsWithBusyIntervals(IList<TimeInterval> busyIntervalCollection, TimeInterval timeInterval) {
			// The scan relies on the list being ordered by time, so it can stop at the first item
			// that begins at or after the interval's end.
			if (timeInterval.Start >= busyIntervalCollection.Last().End)
				return false;
			for (int i = 0; i < busyIntervalCollection.Count; i++) {
				TimeInterval item = busyIntervalCollection[i];
				if (timeInterval.End <= item.Start)
					return false;
				if (timeInterval.Start < item.End)
					return true;
			}
			return false;
		}
	}
	#endregion
}
