/*
 * Tracks range-shaped objects of a piece table, such as bookmarks, comments and range permissions,
 * alongside a document walk, producing a start element and an end element at their positions.
 * Subclasses supply counts, positions, identity strings and element factories. The base keeps a
 * candidate list built by Recalc, an identity set built by Reset, and two cursors that skip past
 * parts already emitted. FindNearestPosition reports the next position at or after the current one
 * where a still-needed part lies. IteratorPositionElement returns a part lying exactly at the
 * current position and clears its flag, so each part is produced at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region IteratorElement
	/// <summary>
	/// Per-candidate state: the index into the subclass's list and whether its start and end are
	/// still to be emitted. Both flags begin with the IsNeeded result.
	/// </summary>
	class IteratorElement {
		readonly int index;
		bool isStartNeeded;
		bool isEndNeeded;
		public IteratorElement(int index, bool isNeeded) {
			this.index = index;
			this.isStartNeeded = isNeeded;
			this.isEndNeeded = isNeeded;
		}
		public int Index { get { return index; } }
		public bool IsStartNeeded { get { return isStartNeeded; } set { isStartNeeded = value; } }
		public bool IsEndNeeded { get { return isEndNeeded; } set { isEndNeeded = value; } }
	}
	#endregion
	#region RangeBasedElementIterator
	abstract class RangeBasedElementIterator : IAccessoryIterator {
		readonly PieceTable pieceTable;
		readonly DocumentLogPosition start;
		readonly DocumentLogPosition end;
		int elementCount;
		/// <summary>
		/// Indexes into iteratorElements before which no start (or end) was pending at the last
		/// check, so searches can begin there instead of at 0.
		/// </summary>
		int prevElementStartIndex;
		int prevElementEndIndex;
		/// <summary>
		/// Identity strings of all elements at the last Reset. An element whose GetInfo result is
		/// not in this set is never returned and never used as a nearest position.
		/// </summary>
		HashSet<string> uniqueInfo;
		List<IteratorElement> iteratorElements;

		#region Abstract
		protected abstract string GetInfo(int index);
		protected abstract int GetAllElementsCount();
		protected abstract DocumentLogPosition ElementStartPosition(int index);
		protected abstract DocumentLogPosition ElementEndPosition(int index);
		protected abstract bool IsAppropriateStartType(DocumentElementType elementType);
		protected abstract bool IsAppropriateEndType(DocumentElementType elementType);
		protected abstract IDocumentElement GetElementStartPart(int index);
		protected abstract IDocumentElement GetElementEndPart(int index);
		#endregion

		protected RangeBasedElementIterator(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end) {
			this.pieceTable = pieceTable;
			this.start = start;
			this.end = end;
			// Reset calls the subclass overrides from inside this constructor, before derived
			// constructors run, so those overrides must not rely on fields the derived class sets.
			Reset();
		}
		protected PieceTable PieceTable { get { return this.pieceTable; } }

		#region IAccessoryIterator Implementation
		public IDocumentElement IteratorPositionElement(DocumentElementType elementType, DocumentIteratorState currentState) {
			// End parts are tried first, so where one element ends and another starts, the end
			// comes out first. A start is only looked for when no end is due.
			return CheckElementEndPart(elementType, currentState) ?? CheckElementStartPart(elementType, currentState);
		}
		public DocumentLogPosition? FindNearestPosition(DocumentElementType elementType, DocumentIteratorState currentState) {
			// The nearest start and the nearest end are found separately and combined by Min,
			// which returns null only when neither exists.
			return Min(FindNearestElementStartPosition(elementType, currentState), FindNearestElementEndPosition(elementType, currentState));
		}
		public void Reset() {
			this.prevElementStartIndex = 0;
			this.prevElementEndIndex = 0;
			Recalc();
			this.uniqueInfo = GetInfos();
		}
		/// <summary>
		/// Returns true when the element count is unchanged or has grown, rebuilding the list when
		/// it has grown. A smaller count returns false and leaves the state untouched. Recalc does
		/// not rebuild uniqueInfo, so elements whose identity string was absent at the last Reset
		/// stay unreturned.
		/// </summary>
		public bool CheckChanges() {
			int count = GetAllElementsCount();
			if (this.elementCount == count)
				return true;
			if (this.elementCount < count) {
				Recalc();
				return true;
			}
			return false;
		}
		/// <summary>
		/// The default of false means the scans never stop early. Subclasses whose list is ordered
		/// by start override it to end the scan at the first element starting past a position.
		/// </summary>
		protected virtual bool IsFartherElement(int elementIndex, DocumentLogPosition position) {
			return false;
		}
		/// <summary>
		/// Checks that a candidate starts no later than the next one. The FindNearest methods
		/// assert this in debug builds because their early stop needs start order.
		/// </summary>
		protected virtual bool IsCorrectOrder(int index) {
			if (index + 1 >= this.iteratorElements.Count)
				return true;
			return this.ElementStartPosition(this.iteratorElements[index].Index) <= this.ElementStartPosition(this.iteratorElements[index + 1].Index);
		}
		#endregion

		#region Private members
		List<IteratorElement> GetElements() {
			List<IteratorElement> result = new List<IteratorElement>();
			// Every element passing IsIntersect gets a candidate entry; IsNeeded decides whether
			// its parts are ever emitted.
			for (int i = 0; i < GetAllElementsCount(); i++) {
				if (IsIntersect(i))
					result.Add(new IteratorElement(i, IsNeeded(i)));
			}
			return result;
		}
		HashSet<string> GetInfos() {
			HashSet<string> result = new HashSet<string>(StringComparer.Ordinal);
			for (int i = 0; i < GetAllElementsCount(); i++) {
				result.Add(this.GetInfo(i));
			}
			return result;
		}
		IDocumentElement CheckElementEndPart(DocumentElementType elementType, DocumentIteratorState currentState) {
			int index;
			// Returns null when the requested types exclude ends or no end is pending. Otherwise
			// the first pending end becomes the new cursor, and the scan returns the first
			// candidate whose end lies exactly at the current position.
			if (!IsAppropriateEndType(elementType) || !TryFindElementEndSequentIndex(out index))
				return null;
			this.prevElementEndIndex = index;
			for (int i = index; i < this.iteratorElements.Count; i++) {
				if (IsFartherElement(i, currentState.CurrentPosition)) {
					break;
				}
				var element = this.iteratorElements[i];
				if (ShouldReturnElementEnd(element, elementType, currentState)) {
					element.IsEndNeeded = false;
					return GetElementEndPart(i);
				}
			}
			return null;
		}
		IDocumentElement CheckElementStartPart(DocumentElementType elementType, DocumentIteratorState currentState) {
			int index;
			if (!IsAppropriateStartType(elementType) || !TryFindElementStartSequentIndex(out index))
				return null;
			this.prevElementStartIndex = index;
			for (int i = index; i < this.iteratorElements.Count; i++) {
				if (IsFartherElement(i, currentState.CurrentPosition)) {
					break;
				}
				var element = this.iteratorElements[i];
				if (ShouldReturnElementStart(element, elementType, currentState)) {
					element.IsStartNeeded = false;
					return GetElementStartPart(i);
				}
			}
			return null;
		}
		DocumentLogPosition? FindNearestElementStartPosition(DocumentElementType elementType, DocumentIteratorState currentState) {
			DocumentLogPosition? result = null;
			int index;
			if (!IsAppropriateStartType(elementType) || !TryFindElementStartSequentIndex(out index))
				return null;
			for (int i = index; i < this.iteratorElements.Count; i++) {
				Debug.Assert(IsCorrectOrder(i));
				// Once a candidate starts beyond the best position already found, later candidates
				// cannot beat it if the list is in start order, so the scan stops.
				if (result.HasValue && IsFartherElement(i, result.Value))
					break;
				IteratorElement element = iteratorElements[i];
				DocumentLogPosition elementStartPosition = ElementStartPosition(i);
				if (ShouldCheckElementStartPosition(element, result, elementStartPosition, currentState))
					result = elementStartPosition;
			}
			return result;
		}
		DocumentLogPosition? FindNearestElementEndPosition(DocumentElementType elementType, DocumentIteratorState currentState) {
			DocumentLogPosition? result = null;
			int index;
			if (!IsAppropriateEndType(elementType) || !TryFindElementEndSequentIndex(out index))
				return null;
			for (int i = index; i < this.iteratorElements.Count; i++) {
				Debug.Assert(IsCorrectOrder(i));
				if (result.HasValue && IsFartherElement(i, result.Value))
					break;
				IteratorElement element = iteratorElements[i];
				DocumentLogPosition elementEndPosition = ElementEndPosition(i);
				if (ShouldCheckElementEndPosition(element, result, elementEndPosition, currentState))
					result = elementEndPosition;
			}
			return result;
		}
		bool ShouldCheckElementStartPosition(IteratorElement currentElement, DocumentLogPosition? minDistToElementStart, DocumentLogPosition elementStartPosition, DocumentIteratorState currentState) {
			if (!currentElement.IsStartNeeded)
				return false;
			return ShouldCheckElementPositionCore(minDistToElementStart, elementStartPosition, currentState.CurrentPosition, currentElement.Index);
		}
		bool ShouldCheckElementEndPosition(IteratorElement currentElement, DocumentLogPosition? minDistToElementEnd, DocumentLogPosition elementEndPosition, DocumentIteratorState currentState) {
			if (!currentElement.IsEndNeeded)
				return false;
			return ShouldCheckElementPositionCore(minDistToElementEnd, elementEndPosition, currentState.CurrentPosition, currentElement.Index);
		}
		bool ShouldCheckElementPositionCore(DocumentLogPosition? minDistToElementPart, DocumentLogPosition elementPartPosition, DocumentLogPosition currentPosition, int index) {
			// With a null minimum the lifted comparison is false, so the first qualifying part
			// passes this test; after that, only strictly nearer parts replace the result. For
			// example, with the current position at 10 and parts at 8, 15 and 12, the result
			// becomes 15 and then 12, while 8 is rejected as behind the walk.
			if (elementPartPosition >= minDistToElementPart)
				return false;
			if (elementPartPosition < currentPosition)
				return false;
			if (!this.uniqueInfo.Contains(GetInfo(index)))
				return false;
			return true;
		}
		bool ShouldReturnElementStart(IteratorElement currentElement, DocumentElementType elementType, DocumentIteratorState currentState) {
			int index = currentElement.Index;
			if (!currentElement.IsStartNeeded)
				return false;
			if (ElementStartPosition(index) != currentState.CurrentPosition)
				return false;
			if (!this.uniqueInfo.Contains(GetInfo(index)))
				return false;
			return true;
		}
		bool ShouldReturnElementEnd(IteratorElement currentElement, DocumentElementType elementType, DocumentIteratorState currentState) {
			int index = currentElement.Index;
			if (!currentElement.IsEndNeeded)
				return false;
			if (ElementEndPosition(index) != currentState.CurrentPosition)
				return false;
			// When starts are also requested, an end waits until its own start has been emitted.
			// This puts start before end for an empty element whose two parts share one position.
			if (currentElement.IsStartNeeded && IsAppropriateStartType(elementType))
				return false;
			if (!this.uniqueInfo.Contains(GetInfo(index)))
				return false;
			return true;
		}
		bool TryFindElementEndSequentIndex(out int startIndex) {
			startIndex = this.iteratorElements.FindIndex(prevElementEndIndex, element => element.IsEndNeeded);
			return startIndex != -1;
		}
		bool TryFindElementStartSequentIndex(out int startIndex) {
			// Searching starts at the saved start index.
			startIndex = this.iteratorElements.FindIndex(prevElementStartIndex, element => element.IsStartNeeded);
			return startIndex != -1;
		}
		DocumentLogPosition? Min(DocumentLogPosition? first, DocumentLogPosition? second) {
			if (!first.HasValue && !second.HasValue)
				return null;
			else if (!first.HasValue)
				return second;
			else if (!second.HasValue)
				return first;
			return first < second ? first : second;
		}
		void Recalc() {
			// The list is rebuilt from scratch, so every IsStartNeeded and IsEndNeeded flag is set
			// again from IsNeeded, including flags for parts already emitted.
			this.iteratorElements = GetElements();
			this.elementCount = GetAllElementsCount();
		}
		bool IsNeeded(int index) {
			// An element is needed only if both its start and its end lie in the closed range
			// start..end. For example, with range 10..20, an element at 12..18 is needed, but one
			// at 12..25 is not, since its end 25 exceeds 20.
			DocumentLogPosition elementStartPosition = ElementStartPosition(index);
			if (this.start > elementStartPosition)
				return false;
			if (elementStartPosition > this.end)
				return false;
			DocumentLogPosition elementEndPosition = ElementEndPosition(index);
			if (this.start > elementEndPosition)
				return false;
			if (elementEndPosition > this.end)
				return false;
			return true;
		}
		bool IsIntersect(int elementIndex) {
			return ElementEndPosition(elementIndex) >= this.start || ElementStartPosition(elementIndex) <= this.end;
		}
		#endregion
	}
	#endregion
}
