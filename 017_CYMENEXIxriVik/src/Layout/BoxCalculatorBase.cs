/*
 * Keeps one layout iterator per piece table and turns formatter positions inside a box into
 * horizontal pixel coordinates. Subclasses supply the iterator through CreateIterator.
 * EnsureIteratorIsInitialized builds it lazily and also remembers it as the main-content iterator
 * when the current table is the main one. Changing PieceTable parks the current non-main iterator
 * in a cache and restores the iterator for the new table, so each table resumes where it stopped.
 * GetHorizontalPosition picks a box edge or measures part of the box text through the shared
 * measurer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Layout {
	public abstract class BoxCalculatorBase<T> {
		readonly IBoxMeasurerProvider measurerProvider;
		/// <summary>
		/// Iterators of non-main piece tables that are not yet finished, keyed by table. The main
		/// table's iterator is held in mainContentIterator instead.
		/// </summary>
		readonly Dictionary<PieceTable, IDocumentLayoutIterator<T>> iteratorCache;
		PieceTable pieceTable;
		IDocumentLayoutIterator<T> iterator;
		IDocumentLayoutIterator<T> mainContentIterator;
		protected BoxCalculatorBase(PieceTable pieceTable, IBoxMeasurerProvider measurerProvider) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			Guard.ArgumentNotNull(measurerProvider, "measurerProvider");
			this.pieceTable = pieceTable;
			this.measurerProvider = measurerProvider;
			this.iteratorCache = new Dictionary<PieceTable, IDocumentLayoutIterator<T>>();
		}
		#region Properties
		public PieceTable PieceTable {
			get { return pieceTable; }
			set {
				if (pieceTable == value)
					return;
				Guard.ArgumentNotNull(value, "pieceTable");
				// This runs before the assignment because it needs the outgoing table to decide
				// where to park the current iterator.
				ChangeBookmarkIterator(pieceTable, value);
				pieceTable = value;
			}
		}
		public BoxMeasurer Measurer { get { return measurerProvider.Measurer; } }
		public IDocumentLayoutIterator<T> Iterator { get { return iterator; } }
		internal IDocumentLayoutIterator<T> MainContentIterator { get { return mainContentIterator; } }
		internal Dictionary<PieceTable, IDocumentLayoutIterator<T>> IteratorCache { get { return iteratorCache; } }
		#endregion
		#region Methods
		/// <summary>
		/// After a reset, the next EnsureIteratorIsInitialized call creates a fresh iterator, and
		/// all parked iterators are lost.
		/// </summary>
		public virtual void Reset() {
			this.iterator = null;
			this.mainContentIterator = null;
			this.iteratorCache.Clear();
		}
		public void ResetIterator(IComparable<T> predicate) {
			if (Iterator != null)
				Iterator.Reset(predicate);
		}
		protected internal virtual void EnsureIteratorIsInitialized() {
			if (iterator != null)
				return;
			this.iterator = CreateIterator();
			// This is remembered so that ChangeBookmarkIterator can switch back to the main
			// table's iterator later.
			if (pieceTable.IsMain)
				this.mainContentIterator = iterator;
		}
		protected abstract IDocumentLayoutIterator<T> CreateIterator();
		/// <summary>
		/// Iterators that are already done are dropped from the cache. A later switch back to that
		/// table therefore finds nothing and leaves iterator null, which lets
		/// EnsureIteratorIsInitialized create a new one. If the main iterator was never created,
		/// switching to the main table also yields null.
		/// </summary>
		protected internal virtual void ChangeBookmarkIterator(PieceTable oldPieceTable, PieceTable newPieceTable) {
			if (iterator != null) {
				if (!oldPieceTable.IsMain) {
					if (!iterator.IsDone())
						iteratorCache[oldPieceTable] = iterator;
					else
						iteratorCache.Remove(oldPieceTable);
				}
			}
			if (newPieceTable.IsMain)
				this.iterator = mainContentIterator;
			else
				iteratorCache.TryGetValue(newPieceTable, out iterator);
		}
		/// <summary>
		/// A position in a different run or at the box start maps to the left edge. A position just
		/// past the box's last character maps to the right edge. Anything else is the left edge
		/// plus the width of the text before it. For example, if the box starts at (run 2, offset
		/// 0) and the position is (2, 3), the result is Left plus the width of characters 0 to 2.
		/// </summary>
		protected internal virtual int GetHorizontalPosition(FormatterPosition position, Box box) {
			if (box.StartPos.RunIndex != position.RunIndex)
				return box.Bounds.Left;
			else if (position == box.StartPos)
				return box.Bounds.Left;
			else if (GetPrevPosition(position) == box.EndPos)
				return box.Bounds.Right;
			else
				return box.Bounds.Left + MeasureBoxPart(position, box);
		}
		/// <summary>
		/// Measures the text from the box start up to the character just before position, and
		/// returns its width.
		/// </summary>
		protected internal virtual int MeasureBoxPart(FormatterPosition position, Box box) {
			BoxInfo info = new BoxInfo();
			FormatterPosition boxStartPosition = box.StartPos;
			info.StartPos = new FormatterPosition(boxStartPosition.RunIndex, boxStartPosition.Offset, -1);
			FormatterPosition prevPos = GetPrevPosition(position);
			info.EndPos = new FormatterPosition(prevPos.RunIndex, prevPos.Offset, -1);
			// The measurer is shared through the provider, so its piece table is swapped in only
			// for this call. The finally block restores it even if measuring throws.
			PieceTable currentPieceTable = Measurer.PieceTable;
			try {
				Measurer.PieceTable = PieceTable;
				Measurer.MeasureText(info);
			}
			finally {
				Measurer.PieceTable = currentPieceTable;
			}
			Size boxSize = info.Size;
			return boxSize.Width;
		}
		/// <summary>
		/// Steps back one character. From offset 0 it moves to the last character of the previous
		/// run, so (run 3, offset 0) becomes (run 2, Length minus 1). At run 0, offset 0, the
		/// position is returned unchanged.
		/// </summary>
		protected internal virtual FormatterPosition GetPrevPosition(FormatterPosition pos) {
			RunIndex runIndex;
			int runOffset = pos.Offset - 1;
			if (runOffset < 0) {
				runIndex = pos.RunIndex - 1;
				if (runIndex < RunIndex.Zero)
					return pos;
				runOffset = PieceTable.Runs[runIndex].Length - 1;
			}
			else
				runIndex = pos.RunIndex;
			return new FormatterPosition(runIndex, runOffset, 0);
		}
		#endregion
	}
}
