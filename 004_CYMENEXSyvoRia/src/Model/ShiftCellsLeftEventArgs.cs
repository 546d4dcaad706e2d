/*
 * Describes a left shift of cells on a worksheet, given by the column it starts at and a span of
 * rows.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class ShiftCellsLeftEventArgs : EventArgs {
		public ShiftCellsLeftEventArgs(Worksheet worksheet, int firstColumnIndex, int firstRowIndex, int lastRowIndex) {
			// Only the column index and the worksheet are checked; the row bounds are taken as
			// given, and every property can be reassigned after construction.
			Guard.ArgumentNonNegative(firstColumnIndex, nameof(firstColumnIndex));
			Guard.ArgumentNotNull(worksheet, nameof(worksheet));
			FirstColumnIndex = firstColumnIndex;
			Worksheet = worksheet;
			FirstRowIndex = firstRowIndex;
			LastRowIndex = lastRowIndex;
		}
		public int FirstColumnIndex { get; set; }
		public Worksheet Worksheet { get; set; }
		public int FirstRowIndex { get; set; }
		public int LastRowIndex { get; set; }
	}
}
