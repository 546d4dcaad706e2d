/*
 * Event payloads for merged cells: a change carries one range and an optional set of removed
 * ranges, and a clear carries only the worksheet.
 */
namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	using CYMENEX.Office;

	public class MergedCellsCollectionChangedEventArgs : WorksheetsObjectChangedEventArgsBase {
		public MergedCellsCollectionChangedEventArgs(Worksheet worksheet, CellRange unmergedCellRange)
			: this(worksheet, unmergedCellRange, null) {
		}
		public MergedCellsCollectionChangedEventArgs(Worksheet worksheet, CellRange unmergedCellRange, HashSet<CellRange> removedRanges)
			: base(worksheet) {
			// The two-argument overload passes null here, so RemovedRanges may be null and readers
			// must check it before use.
			MergedCellRange = unmergedCellRange;
			RemovedRanges = removedRanges;
		}
		public CellRange MergedCellRange { get; }
		public HashSet<CellRange> RemovedRanges { get; }
	}
	public class MergedCellsCollectionClearedEventArgs : WorksheetsObjectChangedEventArgsBase {
		public MergedCellsCollectionClearedEventArgs(Worksheet worksheet) : base(worksheet) {
		}
	}
}
