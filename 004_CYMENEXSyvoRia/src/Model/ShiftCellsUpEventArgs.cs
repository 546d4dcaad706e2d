/*
 * Describes an upward shift of cells on a worksheet, given by a span of columns and the row it
 * starts at.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class ShiftCellsUpEventArgs : EventArgs {
		public ShiftCellsUpEventArgs(Worksheet worksheet, int firstColumnIndex, int lastColumnIndex, int firstRowIndex) {
			// Only the first column and the worksheet are checked; the last column and the first
			// row are taken as given, and every property can be reassigned after construction.
			Guard.ArgumentNonNegative(firstColumnIndex, nameof(firstColumnIndex));
			Guard.ArgumentNotNull(worksheet, nameof(worksheet));
			FirstColumnIndex = firstColumnIndex;
			Worksheet = worksheet;
			LastColumnIndex = lastColumnIndex;
			FirstRowIndex = firstRowIndex;
		}
		public int FirstColumnIndex { get; set; }
		public Worksheet Worksheet { get; set; }
		public int LastColumnIndex { get; set; }
		public int FirstRowIndex { get; set; }
	}
}
