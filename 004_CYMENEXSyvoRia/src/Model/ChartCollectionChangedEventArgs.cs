/*
 * Immutable event payload naming one chart, which is checked by Guard before it is stored in the
 * read-only Chart property.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartCollectionChangedEventArgs : EventArgs {
		public ChartCollectionChangedEventArgs (Chart chart) {
			Guard.ArgumentNotNull(chart, "chart");
			this.Chart = chart;
		}
		public Chart Chart { get; }
	}
}
