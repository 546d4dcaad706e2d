/*
 * Places zero-width custom-mark boxes on layout rows. Calculate skips marks that lie before the
 * row, and stops if the next mark falls outside the row. CalculateCore then adds one box per mark,
 * at the mark's horizontal offset. The iterator is shared across calls, so rows must be processed
 * in document order for marks to be consumed correctly. The comparer and comparable types order
 * marks by log position, and by run index then offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Engine;

namespace CYMENEX.IxriVik.Layout {
	#region CustomMarkComparer
	public class CustomMarkComparer : IComparer<CustomMark> {
		#region IComparer<CustomMark> Members
		public int Compare(CustomMark x, CustomMark y) {
			// Orders marks by subtracting their log positions, so a negative result means x comes
			// first.
			return x.Position.LogPosition - y.Position.LogPosition;
		}
		#endregion
	}
	#endregion
	#region CustomMarkComparable
	public class CustomMarkComparable : IComparable<CustomMark> {
		readonly FormatterPosition position;
		public CustomMarkComparable(FormatterPosition position) {
			this.position = position;
		}
		#region IComparable<CustomMark> Members
		/// <summary>
		/// Compares the other mark against the stored position by run index first, then by run
		/// offset. A negative result means the mark lies before the position.
		/// </summary>
		public int CompareTo(CustomMark other) {
			int result = other.Position.RunIndex.CompareTo(position.RunIndex);
			if (result != 0)
				return result;
			return other.Position.RunOffset.CompareTo(position.Offset);
		}
		#endregion
	}
	#endregion
	#region CustomMarkBoxCalculator
	public class CustomMarkBoxCalculator : BoxCalculatorBase<CustomMark> {
		public CustomMarkBoxCalculator(PieceTable pieceTable, IBoxMeasurerProvider measurerProvider)
			: base(pieceTable, measurerProvider) {
		}
		/// <summary>
		/// If every remaining mark lies before the row, or the first remaining mark is past the
		/// row's last position, the method returns without touching the row's existing custom-mark
		/// boxes.
		/// </summary>
		public virtual void Calculate(Row row) {
			EnsureIteratorIsInitialized();
			if (Iterator.IsDone())
				return;
			FormatterPosition boxStart = row.GetFirstFormatterPosition();
			FormatterPosition bookmarStart;
			do {
				bookmarStart = GetPosition(Iterator.Current);
				if (bookmarStart < boxStart)
					Iterator.MoveNext();
				else
					break;
			}
			while (!Iterator.IsDone());
			if (bookmarStart < boxStart || bookmarStart > row.GetLastFormatterPosition())
				return;
			CalculateCore(row);
		}
		/// <summary>
		/// Rebuilds the row's custom-mark boxes. Each box is zero-width and spans the row's full
		/// height, at the mark's horizontal position.
		/// </summary>
		protected internal virtual void CalculateCore(Row row) {
			row.ClearCustomMarkBoxes();
			Rectangle rowBounds = row.Bounds;
			while (!Iterator.IsDone()) {
				CustomMark customMark = Iterator.Current;
				FormatterPosition bookmarkStart = GetPosition(customMark);
				IBoxCollectionLogicalOrder boxes = row.BoxesLogicalOrder;
				// Finds the box holding the mark's position. A negative result is complemented to
				// get the insertion index. An index at or past the end means the mark lies beyond
				// this row, so the method stops and leaves that mark current for the next row.
				int index = Algorithms.BinarySearchReverseOrder<Box, BoxAndFormatterPositionComparable<Box>>(boxes, new BoxAndFormatterPositionComparable<Box>(bookmarkStart));
				if (index < 0) {
					index = ~index;
					if (index >= boxes.Count)
						return;
				}
				CustomMarkBox box = new CustomMarkBox();
				box.CustomMark = customMark;
				int horizontalPosition = GetHorizontalPosition(bookmarkStart, boxes[index]);
				box.Bounds = new Rectangle(horizontalPosition, rowBounds.Top, 0, rowBounds.Height);
				row.CustomMarkBoxes.Add(box);
				// The iterator advances only after a box is added, so the early return above never
				// consumes a mark.
				Iterator.MoveNext();
			}
		}
		protected internal virtual FormatterPosition GetPosition(CustomMark customMark) {
			return new FormatterPosition(customMark.Position.RunIndex, customMark.Position.RunOffset, 0);
		}
		protected override IDocumentLayoutIterator<CustomMark> CreateIterator() {
			return new CustomMarkIterator(PieceTable);
		}
	}
	#endregion
}
