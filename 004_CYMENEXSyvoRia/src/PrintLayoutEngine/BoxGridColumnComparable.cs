/*
 * Wraps a grid column index so it can be compared against SingleCellTextBox items.
 */
using System;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region BoxGridColumnComparable
	class BoxGridColumnComparable : IComparable<SingleCellTextBox> {
		readonly int gridColumnIndex;
		public BoxGridColumnComparable(int gridColumnIndex) {
			this.gridColumnIndex = gridColumnIndex;
		}
		#region IComparable<SingleCellTextBox> Members
		public int CompareTo(SingleCellTextBox other) {
			// The sign is reversed from usual: a box in column 5 against stored index 3 gives 2, a
			// positive result.
			return other.GridColumnIndex - gridColumnIndex;
		}
		#endregion
	}
	#endregion
}
