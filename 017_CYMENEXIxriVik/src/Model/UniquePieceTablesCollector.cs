/*
 * Collects piece tables by kind, keeping one main table and deduplicated lists of text boxes,
 * headers and footers, footnotes and endnotes. GetPieceTables then returns them in a fixed order.
 * Add is the only ICollection member that does work, and enumeration goes through GetPieceTables.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	public class UniquePieceTablesCollector : ICollection<PieceTable> {
		readonly List<PieceTable> textBoxes = new List<PieceTable>();
		readonly List<PieceTable> headerFooters = new List<PieceTable>();
		readonly List<PieceTable> footnotes = new List<PieceTable>();
		readonly List<PieceTable> endNotes = new List<PieceTable>();
		PieceTable mainPieceTable;

		#region ICollection<PieceTable> Members
		public void Add(PieceTable item) {
			// The checks run in order, so a table flagged as main is never filed elsewhere. A
			// later main table replaces the earlier one, and a table matching no kind is dropped.
			if (item.IsMain)
				mainPieceTable = item;
			else if (item.IsTextBox)
				AddItem(textBoxes, item);
			else if (item.IsHeaderFooter)
				AddItem(headerFooters, item);
			else if (item.IsFootNote)
				AddItem(footnotes, item);
			else if (item.IsEndNote)
				AddItem(endNotes, item);
		}
		public IEnumerable<PieceTable> GetPieceTables() {
			// The main table comes first, followed by headers and footers, then text boxes,
			// footnotes and endnotes. This order differs from the order of the checks in Add.
			yield return mainPieceTable;
			for (int i = 0; i < headerFooters.Count; i++)
				yield return headerFooters[i];
			for (int i = 0; i < textBoxes.Count; i++)
				yield return textBoxes[i];
			for (int i = 0; i < footnotes.Count; i++)
				yield return footnotes[i];
			for (int i = 0; i < endNotes.Count; i++)
				yield return endNotes[i];
		}
		void AddItem(List<PieceTable> list, PieceTable item) {
			// Dedupes with a linear Contains on each add.
			if (list.Contains(item))
				return;
			list.Add(item);
		}
		#endregion
		/// <summary>
		/// The remaining ICollection members throw NotSupportedException, except Contains, which
		/// always returns false.
		/// </summary>
		int ICollection<PieceTable>.Count {
			get {
				throw new NotSupportedException();
			}
		}
		bool ICollection<PieceTable>.IsReadOnly {
			get {
				throw new NotSupportedException();
			}
		}
		void ICollection<PieceTable>.Clear() {
			throw new NotSupportedException();
		}
		bool ICollection<PieceTable>.Contains(PieceTable item) {
			return false;
		}
		void ICollection<PieceTable>.CopyTo(PieceTable[] array, int arrayIndex) {
			throw new NotSupportedException();
		}
		IEnumerator<PieceTable> IEnumerable<PieceTable>.GetEnumerator() {
			throw new NotSupportedException();
		}
		bool ICollection<PieceTable>.Remove(PieceTable item) {
			throw new NotSupportedException();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			throw new NotSupportedException();
		}
	}
}
