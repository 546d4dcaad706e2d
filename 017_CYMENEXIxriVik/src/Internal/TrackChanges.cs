/*
 * Locates tracked move revisions at a run position and wraps revisions as info objects that can be
 * accepted or rejected. Composite iterators ask their child iterators in order and return the
 * first non-null answer. Each bookmark iterator matches the position against the move-from or
 * move-to revision bookmarks, then reads the matching revision from the run. Revision infos record
 * the piece table version when they are created, compute their range lazily, and throw on accept
 * or reject once that version has changed.
 */
using System;
using System.Text;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal {
	#region CompositeRevisionIteratorBase
	public abstract class CompositeRevisionIteratorBase {
		protected CompositeRevisionIteratorBase(PieceTable pieceTable) {
			PieceTable = pieceTable;
		}
		protected PieceTable PieceTable { get; private set; }
		/// <summary>
		/// The first non-null result wins, so array order sets the priority. An empty array, or all
		/// children returning null, yields null.
		/// </summary>
		protected IRevisionInfo GetRevisionInfoCore(IRevisionIterator[] iterators, RevisionIteratorPosition position, bool canJoin) {
			for(int i = 0; i < iterators.Length; i++) {
				IRevisionInfo result = iterators[i].GetRevisionInfo(position, canJoin);
				if(result != null)
					return result;
			}
			return null;
		}
	}
	#endregion
	#region MoveBookmarkIteratorBase
	public abstract class MoveBookmarkIteratorBase<TRevision> : IRevisionIterator where TRevision : MoveRevision {
		/// <summary>
		/// Index of the last matched bookmark. A later search starts just after it, so the same
		/// iterator never returns an earlier bookmark again. The value is never reset.
		/// </summary>
		int? lastCheckedBookmarkIndex;
		protected MoveBookmarkIteratorBase(PieceTable pieceTable) {
			PieceTable = pieceTable;
		}
		protected PieceTable PieceTable { get; private set; }
		/// <summary>
		/// Returns null when no bookmark covers the position, or when the run at position.RunIndex
		/// carries no revision of type TRevision.
		/// </summary>
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			RevisionBookmark revisionBookmark = GetRevisionBookmarkForward(position);
			if(revisionBookmark == null)
				return null;
			TextRunBase run = PieceTable.Runs[position.RunIndex];
			TRevision revision = GetRevision(run);
			if(revision == null)
				return null;
			return CreateRevisionInfo(revision, revisionBookmark);
		}
		protected abstract BookmarkCollection GetRevisionBookmarks();
		protected abstract IRevisionInfo CreateRevisionInfo(TRevision revision, RevisionBookmark owner);
		protected abstract TRevision GetRevision(TextRunBase run);
		protected RunInfo CalculateRange(Bookmark bookmark) {
			return bookmark.Interval;
		}
		RevisionBookmark GetRevisionBookmarkForward(DocumentModelPosition position) {
			BookmarkCollection bookmarks = GetRevisionBookmarks();
			// For example, if the last match was index 2, the scan starts at 3. Before any match,
			// it starts at 0.
			int start = lastCheckedBookmarkIndex.HasValue ? lastCheckedBookmarkIndex.Value + 1 : 0;
			for(int i = start; i < bookmarks.Count; i++) {
				// Start is inclusive and End is exclusive: a bookmark spanning 10 to 15 covers
				// positions 10 through 14 but not 15. The cast expects every entry to be a
				// RevisionBookmark.
				if(bookmarks[i].Start <= position.LogPosition && position.LogPosition < bookmarks[i].End) {
					lastCheckedBookmarkIndex = i;
					return (RevisionBookmark)bookmarks[i];
				}
			}
			return null;
		}
	}
	#endregion
	#region MoveFromBookmarkIterator
	public class MoveFromBookmarkIterator : MoveBookmarkIteratorBase<MoveFromRevision> {
		public MoveFromBookmarkIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override IRevisionInfo CreateRevisionInfo(MoveFromRevision revision, RevisionBookmark owner) {
			return new MoveFromRevisionInfo(PieceTable, revision.Author, revision.DateTime, owner);
		}
		protected override MoveFromRevision GetRevision(TextRunBase run) {
			// A run without inner revisions gives null, which makes GetRevisionInfo return null.
			return run.InnerRevisions == null ? null : run.InnerRevisions.MoveFromRevision;
		}
		protected override BookmarkCollection GetRevisionBookmarks() {
			return PieceTable.MoveFromRevisionBookmarks;
		}
	}
	#endregion
	#region MoveToBookmarkIterator
	public class MoveToBookmarkIterator : MoveBookmarkIteratorBase<MoveToRevision> {
		public MoveToBookmarkIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override IRevisionInfo CreateRevisionInfo(MoveToRevision revision, RevisionBookmark owner) {
			return new MoveToRevisionInfo(PieceTable, revision.Author, revision.DateTime, owner);
		}
		protected override MoveToRevision GetRevision(TextRunBase run) {
			return run.InnerRevisions == null ? null : run.InnerRevisions.MoveToRevision;
		}
		protected override BookmarkCollection GetRevisionBookmarks() {
			return PieceTable.MoveToRevisionBookmarks;
		}
	}
	#endregion
	#region CompositeBookmarkRevisionIterator
	public class CompositeBookmarkRevisionIterator : CompositeRevisionIteratorBase {
		readonly IRevisionIterator[] iterators;
		public CompositeBookmarkRevisionIterator(PieceTable pieceTable)
			: base(pieceTable) {
			// Move-from is queried before move-to. If move-from finds no bookmark or no run
			// revision, the move-to iterator is tried next.
			this.iterators = new IRevisionIterator[] {
				new MoveFromBookmarkIterator(pieceTable),
				new MoveToBookmarkIterator(pieceTable)
			};
		}
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			return GetRevisionInfoCore(iterators, position, canJoin);
		}
	}
	#endregion
	#region RevisionInfo
	#region RevisionInfoVisitor
	/// <summary>
	/// All Visit overloads are empty by default, so a subclass overrides only the info types it
	/// handles. Each info's Accept picks the overload by its own static type.
	/// </summary>
	public abstract class RevisionInfoVisitor {
		protected RevisionInfoVisitor() {
		}
		public virtual void Visit(DeleteRevisionInfo revisionInfo) { }
		public virtual void Visit(InsertRevisionInfo revisionInfo) { }
		public virtual void Visit(RunPropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(MoveFromRevisionInfo revisionInfo) { }
		public virtual void Visit(MoveToRevisionInfo revisionInfo) { }
		public virtual void Visit(ParagraphPropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(SectionPropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(TablePropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(TableRowDeleteRevisionInfo revisionInfo) { }
		public virtual void Visit(TableRowInsertRevisionInfo revisionInfo) { }
		public virtual void Visit(TableRowPropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(TableCellPropertiesChangeRevisionInfo revisionInfo) { }
		public virtual void Visit(TableCellDeleteRevisionInfo revisionInfo) { }
		public virtual void Visit(TableCellInsertRevisionInfo revisionInfo) { }
		public virtual void Visit(TableCellMergeRevisionInfo revisionInfo) { }
		public virtual void Visit(TableCellSplitRevisionInfo revisionInfo) { }
		public virtual void Visit(CharacterStyleRevisionInfo revisionInfo) { }
		public virtual void Visit(ParagraphStyleRevisionInfo revisionInfo) { }
	}
	#endregion
	#region RevisionInfoBase
	public abstract class RevisionInfoBase : IRevisionInfo {
		public abstract RevisionType RevisionType { get; }
		/// <summary>
		/// Guard rejects a null piece table. The current piece table version is captured so later
		/// accept or reject calls can detect changes.
		/// </summary>
		public RevisionInfoBase(PieceTable pieceTable, string author, DateTime? dateTime) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.PieceTable = pieceTable;
			this.Author = author;
			this.DateTime = dateTime;
			this.Version = PieceTable.Version;
			// The range is computed on the first Range access, not here, and then cached. A range
			// read after the document changes still reflects the document at that first access.
			this.RangeLazy = new Lazy<RunInfo>(CalculateRange);
		}
		public string Author { get; private set; }
		public DateTime? DateTime { get; private set; }
		public RunInfo Range { get { return RangeLazy.Value; } }
		int Version { get; set; }
		Lazy<RunInfo> RangeLazy { get; set; }
		protected PieceTable PieceTable { get; private set; }
		protected DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		public abstract void Accept(RevisionInfoVisitor visitor);
		protected abstract RunInfo CalculateRange();
		public void AcceptChanges() {
			DoTransactedAction(AcceptChangesCore);
		}
		public void RejectChanges() {
			DoTransactedAction(RejectChangesCore);
		}
		protected abstract void AcceptChangesCore();
		protected abstract void RejectChangesCore();
		/// <summary>
		/// The state check runs before BeginUpdate, so a stale info throws without opening an
		/// update. The finally block keeps BeginUpdate and EndUpdate balanced when the action
		/// throws.
		/// </summary>
		void DoTransactedAction(Action action) {
			EnsureValidState();
			DocumentModel.BeginUpdate();
			try {
				action();
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Clears the revision of type T over the inclusive run range; for example, first 4 and
		/// last 6 gives RunCount 3. The item is added to history before it executes, and its new
		/// value is the default of T (null for a reference type).
		/// </summary>
		protected void DeleteRunRevisions<T>(RunIndex first, RunIndex last, RunRevisionChangeHistoryItemBase<T> item) where T : Revision {
			item.RunIndex = first;
			item.RunCount = last - first + 1;
			item.NewValue = default(T);
			DocumentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// Deletes from the normalized start to the normalized end; for example, start 20 and end
		/// 35 removes 15 positions. The flags force run removal and permit deleting table cells and
		/// parts of fields. A field is left in place if its result is removed.
		/// </summary>
		protected void DeleteRange(RunInfo runInfo) {
			DocumentLogPosition position = runInfo.NormalizedStart.LogPosition;
			int length = runInfo.NormalizedEnd.LogPosition - position;
			DeleteContentFlags flags = DeleteContentFlags.None;
			flags |= DeleteContentFlags.ForceRunsRemoving;
			flags |= DeleteContentFlags.AllowDeleteTableCells;
			flags |= DeleteContentFlags.AllowPartiallyDeletingField;
			flags |= DeleteContentFlags.LeaveFieldIfResultIsRemoved;
			runInfo.Start.PieceTable.DeleteContent(position, length, flags);
		}
		protected void DeleteRange() {
			DeleteRange(Range);
		}
		/// <summary>
		/// Any change of the piece table version since construction makes this info stale.
		/// </summary>
		void EnsureValidState() {
			if (PieceTable.Version != Version)
				Office.Utils.Exceptions.ThrowInvalidOperationException(IxriVikLocalizer.GetString(IxriVikStringId.Msg_OperationIsNotValidDueDocumentState));
		}
	}
	#endregion
	#region RunBasedRevisionInfo
	public abstract class RunBasedRevisionInfo : RevisionInfoBase {
		protected RunBasedRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RunIndex first, RunIndex last)
			: base(pieceTable, author, dateTime) {
			this.First = first;
			this.Last = last;
		}
		protected internal RunIndex First { get; private set; }
		protected internal RunIndex Last { get; private set; }
		/// <summary>
		/// The range runs from the start of run First to the end of run Last.
		/// </summary>
		protected override RunInfo CalculateRange() {
			RunInfo result = new RunInfo(PieceTable);
			DocumentModelPosition.SetRunStart(result.Start, First);
			DocumentModelPosition.SetRunEnd(result.End, Last);
			return result;
		}
	}
	#endregion
	#region ParagraphBasedRevisionInfo
	public abstract class ParagraphBasedRevisionInfo : RevisionInfoBase {
		protected ParagraphBasedRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// The range runs from the start of the interval's first paragraph to the end of its last
		/// paragraph.
		/// </summary>
		protected RunInfo GetRangeCore(ParagraphInterval paragraphInterval) {
			RunInfo result = new RunInfo(PieceTable);
			DocumentModelPosition.SetParagraphStart(result.Start, paragraphInterval.Start);
			DocumentModelPosition.SetParagraphEnd(result.End, paragraphInterval.End, true);
			return result;
		}
	}
	#endregion
	#region DeleteRevisionInfo
	public class DeleteRevisionInfo : RunBasedRevisionInfo {
		public DeleteRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RunIndex first, RunIndex last)
			: base(pieceTable, author, dateTime, first, last) {
		}
		public override RevisionType RevisionType { get { return RevisionType.Delete; } }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// Accepting a deletion removes the marked content from the document.
		/// </summary>
		protected override void AcceptChangesCore() {
			DeleteRange();
		}
		/// <summary>
		/// Rejecting a deletion keeps the text and clears the delete revision on every run from
		/// First to Last.
		/// </summary>
		protected override void RejectChangesCore() {
			DeleteRunRevisions<DeleteRevision>(First, Last, new RunDeleteRevisionChangedHistoryItem(PieceTable));
		}
	}
	#endregion
	#endregion
}
