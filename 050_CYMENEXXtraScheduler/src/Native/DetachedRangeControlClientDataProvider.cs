/*
 * Holds options and a selected time interval for a range-control client without producing any
 * thumbnail data. The options are fixed at construction. The interval starts as today through one
 * month later. OnSelectedRangeChanged replaces the interval, and SelectedRangeStart and
 * SelectedRangeEnd read it back. The option-change and first-day-of-week callbacks have empty
 * bodies, so they change nothing here.
 */
using System;
using System.Collections.Generic;
using CYMENEX.XtraScheduler;

namespace CYMENEX.XtraScheduler.Native {	
	public class DetachedRangeControlClientDataProvider : IRangeControlClientDataProvider, IDisposable {
		IScaleBasedRangeControlClientOptions options;
		IRangeControlClientSyncSupport syncSupport;
		public DetachedRangeControlClientDataProvider(IScaleBasedRangeControlClientOptions options) {
			this.options = options;
			SelectedInterval = new TimeInterval(DateTimeHelper.Today, DateTimeHelper.Today.AddMonths(1));
		}
		public virtual DateTime SelectedRangeStart { get { return GetSelectedRangeStart(); } }
		public virtual DateTime SelectedRangeEnd { get { return GetSelectedRangeEnd(); } }
		#region IRangeControlClientDataProvider Members
		IRangeControlClientSyncSupport IRangeControlClientDataProvider.SyncSupport { get { return syncSupport; } set { syncSupport = value; } }
		protected internal TimeInterval SelectedInterval { get; private set; }
		public IScaleBasedRangeControlClientOptions GetOptions() {
			return options;
		}
		/// <summary>
		/// Replaces the whole interval with the two bounds as given; this method does not validate
		/// them.
		/// </summary>
		void IRangeControlClientDataProvider.OnSelectedRangeChanged(DateTime rangeMinimum, DateTime rangeMaximum) {
			this.SelectedInterval = new TimeInterval(rangeMinimum, rangeMaximum);
		}
		void IRangeControlClientDataProvider.OnOptionsChanged(string name, object oldValue, object newValue) {
		}
		List<DataItemThumbnailList> IRangeControlClientDataProvider.CreateThumbnailData(TimeIntervalCollection intervals, RangeControlDataDisplayType dataDisplayType, int maxDataItemInRowCount) {
			// Returns a new empty list on every call, whatever the intervals or display type, so
			// callers get no thumbnails but never null.
			return new List<DataItemThumbnailList>();
		}
		DateTime GetSelectedRangeEnd() {
			// A null interval maps to DateTime.MaxValue here and DateTime.MinValue for the start,
			// giving an unbounded range.
			if (SelectedInterval == null)
				return DateTime.MaxValue;
			return this.SelectedInterval.End;
		}
		DateTime GetSelectedRangeStart() {
			if (SelectedInterval == null)
				return DateTime.MinValue;
			return this.SelectedInterval.Start;
		}
		protected virtual void Dispose(bool disposing) { }
		void IRangeControlClientDataProvider.UpdateFirstDayOfWeek(TimeScaleCollection scales) {
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// The virtual Dispose(bool) has an empty body here, so disposing releases nothing unless a
		/// subclass overrides it.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
		}
		#endregion
	}
}
