/*
 * Ordered list of note boxes bound to page areas and columns. It supports lookups by area, column,
 * type and note, and removal of boxes from a position onward. When new boxes are added, a
 * continuation notice stays last within its own area and column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class NotesLayout : IEnumerable<NoteBox> {
		readonly LinkedList<NoteBox> items = new LinkedList<NoteBox>();
		public int Count { get { return items.Count; } }
		public NoteBox First { get { return items.First?.Value; } }
		public NoteBox Last { get { return items.Last?.Value; } }
		/// <summary>
		/// The binding indexes are set before the placement check, because that check compares them
		/// with the last box.
		/// </summary>
		public void Add(NoteBox box, int boundAreaIndex, int boundColumnIndex) {
			box.BoundAreaIndex = boundAreaIndex;
			box.BoundColumnIndex = boundColumnIndex;
			if (ShouldAddBeforeLast(box))
				items.AddBefore(items.Last, box);
			else
				items.AddLast(box);
		}
		/// <summary>
		/// True only when the last box is a continuation notice bound to the same area and column.
		/// For example, a note for area 0, column 1 is added before a notice in area 0, column 1
		/// but after a notice in area 0, column 0.
		/// </summary>
		bool ShouldAddBeforeLast(NoteBox box) {
			NoteBox last = Last;
			if (last == null || last.Type != NoteType.ContinuationNotice)
				return false;
			return last.BoundAreaIndex == box.BoundAreaIndex && last.BoundColumnIndex == box.BoundColumnIndex;
		}
		public void Clear() {
			items.Clear();
		}
		public IEnumerable<NoteBox> GetNoteBoxes(int pageAreaIndex, int columnIndex) {
			foreach (NoteBox box in items)
				if (box.BoundAreaIndex == pageAreaIndex && box.BoundColumnIndex == columnIndex)
					yield return box;
		}
		public IEnumerable<NoteBox> GetNoteBoxes(int pageAreaIndex) {
			foreach (NoteBox box in items)
				if (box.BoundAreaIndex == pageAreaIndex)
					yield return box;
		}
		public bool Contains(int pageAreaIndex, int columnIndex, NoteType noteType) {
			foreach (NoteBox box in items)
				if (box.Type == noteType && box.BoundAreaIndex == pageAreaIndex && box.BoundColumnIndex == columnIndex)
					return true;
			return false;
		}
		public bool Contains(int pageAreaIndex) {
			foreach (NoteBox box in items)
				if (box.BoundAreaIndex == pageAreaIndex)
					return true;
			return false;
		}
		public bool Contains(Note note) {
			foreach (NoteBox box in items)
				if (box.Note == note)
					return true;
			return false;
		}
		/// <summary>
		/// Walks from the end and saves Previous before any removal, so unlinking a node does not
		/// break the walk. Nothing is removed unless the piece table is the main one. Removed boxes
		/// are returned in reverse layout order.
		/// </summary>
		public IEnumerable<NoteBox> Clear(PieceTable pieceTable, FormatterPosition from) {
			LinkedListNode<NoteBox> current = items.Last;
			List<NoteBox> deletedItems = new List<NoteBox>();
			while (current != null) {
				LinkedListNode<NoteBox> previous = current.Previous;
				NoteBox item = current.Value;
				if (pieceTable.IsMain && item.StartPos >= from) {
					items.Remove(current);
					deletedItems.Add(item);
				}
				current = previous;
			}
			return deletedItems;
		}
		IEnumerator<NoteBox> IEnumerable<NoteBox>.GetEnumerator() {
			return items.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return items.GetEnumerator();
		}
	}
}
