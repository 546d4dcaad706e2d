/*
 * Groups a collection of scheduler headers with calculation state; disposing it disposes every
 * header and then empties the collection.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderLevel : IDisposable {
		internal bool IsCalculated { get; set; }
		internal List<int> IntervalCountAnchor { get; set; }

		public void Dispose() {
			Headers.ForEach(x => x.Dispose());
			Headers.Clear();
		}

		public SchedulerHeaderCollection Headers { get; } = new SchedulerHeaderCollection();
	}
}
