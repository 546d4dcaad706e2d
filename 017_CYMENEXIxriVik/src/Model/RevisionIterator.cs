/*
 * Walks forward or backward through visible revisions across a list of piece tables, starting from
 * a document position. Each piece table's visible revisions are loaded when the shared state moves
 * to that table. An iterator skips any table with no visible revisions. Both iterators read and
 * write one DocumentRevisionIteratorState, so an iterator built on another's state carries on from
 * that iterator's place.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	/// <summary>
	/// PieceTableIndex starts at -1, which IsFinished treats as outside the table list. As a
	/// result, no revisions are loaded until a valid index is assigned.
	/// </summary>
	public class DocumentRevisionIteratorState {
		public DocumentRevisionIteratorState(List<PieceTable> pieceTables) {
			Guard.ArgumentNotNull(pieceTables, "pieceTables");
			PieceTables = pieceTables;
		}
		public List<IRevisionInfo> RevisionInfos { get; set; } = new List<IRevisionInfo>();
		public int RevisionIndex { get; set; }
		public int PieceTableIndex { get; set; } = -1;
		public List<PieceTable> PieceTables { get; }
		public PieceTable CurrentPieceTable { get { return PieceTables[PieceTableIndex]; } }
		public bool IsFinished { get { return 0 > PieceTableIndex || PieceTableIndex >= PieceTables.Count; } }
	}
	public abstract class RevisionIteratorBase : IEnumerator<IRevisionInfo> {
		protected RevisionIteratorBase(DocumentRevisionIteratorState state) {
			Guard.ArgumentNotNull(state, "state");
			State = state;
		}
		protected RevisionIteratorBase(List<PieceTable> pieceTables, DocumentModelPosition position) {
			Guard.ArgumentNotNull(pieceTables, "pieceTables");
			Guard.ArgumentNotNull(position, "position");
			State = new DocumentRevisionIteratorState(pieceTables);
			PieceTable pieceTable = position.PieceTable;
			PieceTableIndex = PieceTables.IndexOf(pieceTable);
			// Must follow the PieceTableIndex assignment, because that setter loads the
			// RevisionInfos that GetRevisionInfoIndex searches. If the position's table is not in
			// the list, IndexOf gives -1 and the list stays empty.
			RevisionIndex = GetRevisionInfoIndex(position.LogPosition);
		}
		public DocumentRevisionIteratorState State { get; }
		protected int RevisionIndex { get { return State.RevisionIndex; } set { State.RevisionIndex = value; } }
		protected int PieceTableIndex {
			get { return State.PieceTableIndex; }
			set {
				// Revisions are reloaded only when the table actually changes, and only for an
				// in-range index, because CurrentPieceTable would throw outside the list.
				if (State.PieceTableIndex == value)
					return;
				State.PieceTableIndex = value;
				if (!State.IsFinished)
					RevisionInfos = GetRevisions();
			}
		}
		protected List<IRevisionInfo> RevisionInfos { get { return State.RevisionInfos; } set { State.RevisionInfos = value; } }
		protected List<PieceTable> PieceTables { get { return State.PieceTables; } }
		PieceTable CurrentPieceTable { get { return State.CurrentPieceTable; } }
		DocumentModel DocumentModel { get { return CurrentPieceTable.DocumentModel; } }
		public IRevisionInfo Current { get; protected set; }
		public abstract bool MoveNext();
		public abstract void Reset();
		public void Dispose() {
		}
		object System.Collections.IEnumerator.Current { get { return Current; } }
		protected abstract int GetRevisionInfoIndex(DocumentLogPosition position);
		/// <summary>
		/// True when the piece-table index is out of range or the revision index has left the
		/// current table's list.
		/// </summary>
		protected bool IsFinished { get { return State.IsFinished || 0 > RevisionIndex || RevisionIndex >= RevisionInfos.Count; } }
		List<IRevisionInfo> GetRevisions() {
			List<IRevisionInfo> result = new List<IRevisionInfo>();
			RevisionIterator iterator = new RevisionIterator(CurrentPieceTable);
			while (iterator.MoveNext()) {
				IRevisionInfo info = iterator.Current;
				if (IsVisible(info))
					result.Add(info);
			}
			return result;
		}
		bool IsVisible(IRevisionInfo revisionInfo) {
			// A revision counts only if its author is shown and at least one run from its start
			// run up to, but not including, its end run passes the visible-text filter.
			if (!DocumentModel.AnnotationOptions.IsAuthorVisible(revisionInfo.Author))
				return false;
			for (RunIndex i = revisionInfo.Range.NormalizedStart.RunIndex; i < revisionInfo.Range.NormalizedEnd.RunIndex; i++)
				if (CurrentPieceTable.VisibleTextFilter.IsRunVisible(i))
					return true;
			return false;
		}
	}
	public class NextRevisionIterator : RevisionIteratorBase {
		public NextRevisionIterator(DocumentRevisionIteratorState state)
			: base(state) {
		}
		public NextRevisionIterator(List<PieceTable> pieceTables, DocumentModelPosition position)
			: base(pieceTables, position) {
		}
		public override bool MoveNext() {
			RevisionIndex++;
			if (!IsFinished) {
				Current = RevisionInfos[RevisionIndex];
				return true;
			}
			// The current table is used up, so the index moves to the next table, which loads its
			// list. The index restarts at -1 before the recursive call, which repeats for every
			// table without visible revisions.
			PieceTableIndex++;
			if (!State.IsFinished) {
				RevisionIndex = -1;
				return MoveNext();
			}
			Current = null;
			return false;
		}
		public override void Reset() {
			PieceTableIndex = 0;
			RevisionIndex = -1;
		}
		protected override int GetRevisionInfoIndex(DocumentLogPosition position) {
			// The index is placed just before the first revision starting at or after position.
			// For example, with starts 5, 10 and 20 and position 10, the result is 0, so MoveNext
			// yields the revision at 10.
			return RevisionInfos.FindLastIndex(info => position > info.Range.NormalizedStart.LogPosition);
		}
	}
	public class PrevRevisionIterator : RevisionIteratorBase {
		public PrevRevisionIterator(DocumentRevisionIteratorState state)
			: base(state) {
		}
		public PrevRevisionIterator(List<PieceTable> pieceTables, DocumentModelPosition position)
			: base(pieceTables, position) {
		}
		public override bool MoveNext() {
			RevisionIndex--;
			if (!IsFinished) {
				Current = RevisionInfos[RevisionIndex];
				return true;
			}
			PieceTableIndex--;
			if (!State.IsFinished) {
				RevisionIndex = RevisionInfos.Count;
				return MoveNext();
			}
			Current = null;
			return false;
		}
		public override void Reset() {
			PieceTableIndex = PieceTables.Count - 1;
			RevisionIndex = RevisionInfos.Count;
		}
		protected override int GetRevisionInfoIndex(DocumentLogPosition position) {
			// MoveNext decrements first, so it yields the last revision starting before position.
			// For example, with starts 5, 10 and 20 and position 10, the result is 1, so MoveNext
			// yields the revision at 5. If no revision starts at or after position, Count is
			// returned and MoveNext yields the last revision.
			int result = RevisionInfos.FindIndex(info => position <= info.Range.NormalizedStart.LogPosition);
			return result >= 0 ? result : RevisionInfos.Count;
		}
	}
}
