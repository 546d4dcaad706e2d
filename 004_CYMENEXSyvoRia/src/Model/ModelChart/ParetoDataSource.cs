/*
 * After binning, sorts the items from largest to smallest value, numbers them by position and
 * gives each the running share of the total. For example, values 50, 30 and 20 give 0.5, 0.8 and
 * 1.0.
 */
using System;
using System.Linq;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public class ParetoDataSource : HistogramDataSource {
		public ParetoDataSource(IDataReference arguments, IDataReference values, IDataReference colors, HistogramBinning binning)
			: base(arguments, values, colors, binning) {
		}
		protected override void PostProcessData() {
			Sort((x, y) => y.Value.CompareTo(x.Value));
			double sum = this.Sum(x => x.Value);
			double running = 0;
			for (int i = 0; i < Count; i++) {
				HistogramDataItem item = this[i];
				item.PointIndex = i;
				running += item.Value;
				item.CumulativePercentage = running / sum;
				// Colors are read by position after sorting; a null color list or entry leaves the
				// item's color unchanged.
				object colorObject = Colors?[i];
				if (colorObject != null)
					item.Color = (int)colorObject;
			}
		}
	}
}
