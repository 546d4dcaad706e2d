/*
 * Packs month view appointments into rows by first fit, with BusyIntervals mapping each row index
 * (assigned consecutively from 0) to that row's occupied intervals. Each appointment first claims
 * a row through CalculatePreliminaryAppointmentIndexes. CalculateFinalAppointmentsIndexes then
 * stamps every view info in a range with the final row count, so it belongs after all preliminary
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CYMENEX.XtraScheduler.Drawing {
	class MonthViewAppointmentPositionsCalculator {
		Dictionary<int, IList<TimeInterval>> busyIntervals;
		public MonthViewAppointmentPositionsCalculator() {
			this.busyIntervals = new Dictionary<int, IList<TimeInterval>>();
		}
		protected Dictionary<int, IList<TimeInterval>> BusyIntervals { get { return this.busyIntervals; } }
		public void CalculatePreliminaryAppointmentIndexes(AppointmentIntermediateViewInfo viewInfo, int maxIndex, CancellationToken token) {
			viewInfo.FirstIndexPosition = FindFirstIndexPosition(viewInfo, maxIndex, token);
		}
		public virtual void CalculateFinalAppointmentsIndexes(AppointmentIntermediateViewInfoCollection viewInfos, int start, int end) {
			int maxIndex = this.BusyIntervals.Count - 1;
			for (int i = start; i < end; i++) {
				AppointmentIntermediateViewInfo viewInfo = viewInfos[i];
				viewInfo.LastIndexPosition = viewInfo.FirstIndexPosition;
				viewInfo.MaxIndexInGroup = maxIndex;
			}
		}
		int FindFirstIndexPosition(AppointmentIntermediateViewInfo viewInfo, int maxIndex, CancellationToken token) {
			TimeInterval interval = viewInfo.Interval;
			DateTime start = interval.Start;
			DateTime end = interval.End;
			int count = this.BusyIntervals.Count;
			for (int i = 0; i < count; i++) {
				if (token.IsCancellationRequested)
					return count;
				IList<TimeInterval> busyIntervals = this.BusyIntervals[i];
				TimeInterval lastBusyInterval = busyIntervals[busyIntervals.Count - 1];
				DateTime lastBusyEnd = lastBusyInterval.End;
				// Only each row's last interval is compared, and touching intervals merge. For a
				// row ending at 10:00, an appointment from 10:00 to 11:00 extends that end to
				// 11:00, but a zero-length appointment at 10:00 skips the row.
				if (start >= lastBusyEnd) {
					if (start != lastBusyEnd || start != end) {
						if (start > lastBusyEnd)
							busyIntervals.Add(new TimeInterval(start, end));
						else
							lastBusyInterval.End = end;
						return i;
					}
				}
			}
			// When no row fits and the row count already exceeds maxIndex, the count is returned
			// without adding a row; a cancelled token returns the count the same way.
			if (count > maxIndex)
				return count;
			IList<TimeInterval> newIntervals = new List<TimeInterval>();
			newIntervals.Add(new TimeInterval(start, end));
			this.BusyIntervals.Add(count, newIntervals);
			return count;
		}
	}
}
