/*
 * Event payloads for the chartsheet collection. One pairs a chartsheet with a single non-negative
 * index, and the other pairs it with the index it moved from and the index it moved to.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class ChartsheetCollectionChangedEventArgs : EventArgs {
		public ChartsheetCollectionChangedEventArgs(Chartsheet chartsheet, int index) {
			Guard.ArgumentNotNull(chartsheet, nameof(chartsheet));
			Guard.ArgumentNonNegative(index, nameof(index));
			this.Chartsheet = chartsheet;
			this.Index = index;
		}
		public Chartsheet Chartsheet { get; }
		public int Index { get; }
	}
	public class ChartsheetMovedEventArgs : EventArgs {
		/// <summary>
		/// Only the chartsheet is checked here; neither index is range-checked.
		/// </summary>
		public ChartsheetMovedEventArgs(Chartsheet chartsheet, int oldIndex, int newIndex) {
			Guard.ArgumentNotNull(chartsheet, nameof(chartsheet));
			Chartsheet = chartsheet;
			OldIndex = oldIndex;
			NewIndex = newIndex;
		}
		public Chartsheet Chartsheet { get; }
		public int OldIndex { get; }
		public int NewIndex { get; }
	}
}
