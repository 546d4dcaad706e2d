/*
 * Accepts and rejects a tracked move stored as two paired revision bookmarks, one over the
 * original move-from text and one over the relocated move-to text. The generic base starts from
 * one side's bookmark and finds the other through FindPairBookmark. It has two cleanup paths, and
 * each clears the move marks on one side and deletes the other side's content. The two subclasses
 * only decide which side is which. When either side is in conflict, a document event decides
 * whether rejection keeps the original text or replaces it with the new-location text.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Commands;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal
{
    /// <summary>
    /// Exposes both ends of a move as run ranges, whichever side the implementing revision stands
    /// on.
    /// </summary>
    interface IMoveRevisionInfo
    {
        RunInfo GetMoveFromRange();
        RunInfo GetMoveToRange();
    }
    /// <summary>
    /// TRevision is the mark expected on this bookmark's runs, and TPairRevision is the mark on the
    /// paired bookmark's runs.
    /// </summary>
    public abstract class MoveRevisionInfo<TRevision, TPairRevision> : RevisionInfoBase, IMoveRevisionInfo
        where TRevision : MoveRevision
        where TPairRevision : MoveRevision
    {
        protected MoveRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RevisionBookmark bookmark)
            : base(pieceTable, author, dateTime)
        {
            this.Bookmark = bookmark;
        }
        /// <summary>
        /// The paired bookmark may belong to another piece table, so each side's piece table is
        /// read from its own bookmark or position.
        /// </summary>
        internal RevisionBookmark Bookmark { get; }
        protected abstract TRevision GetRevision(TextRunBase run);
        protected abstract TPairRevision GetPairRevision(TextRunBase run);
        protected abstract RunRevisionChangeHistoryItemBase<TRevision> CreateRevisionHistoryItem(PieceTable pieceTable);
        protected abstract RunRevisionChangeHistoryItemBase<TPairRevision> CreatePairRevisionHistoryItem(PieceTable pieceTable);
        public abstract RunInfo GetMoveFromRange();
        public abstract RunInfo GetMoveToRange();
        protected abstract void DeleteMoveFrom();
        protected abstract void DeleteMoveTo();
        /// <summary>
        /// Returns true when rejection should keep the original-location text. If neither side has
        /// a conflict, no event is raised and the result is true. Otherwise TrackedMovesConflict is
        /// raised, and the result is true only if ResolveMode is KeepOriginalLocationText
        /// afterwards.
        /// </summary>
        protected bool ShouldKeepOriginalText()
        {
            if (HasConflict(Bookmark, run => GetRevision(run)) || HasConflict(Bookmark.FindPairBookmark(), run => GetPairRevision(run)))
            {
                TrackedMovesConflictEventArgs moveEventArgs = new TrackedMovesConflictEventArgs(this);
                DocumentModel.RaiseTrackedMovesConflict(moveEventArgs);
                return moveEventArgs.ResolveMode == TrackedMovesConflictResolveMode.KeepOriginalLocationText;
            }
            return true;
        }
        /// <summary>
        /// Clears the move marks over the paired bookmark's runs, recording them through a history
        /// item for that bookmark's piece table. It then deletes this revision's own content with
        /// DeleteRange.
        /// </summary>
        protected void DeleteItself()
        {
            Bookmark pairBookmark = Bookmark.FindPairBookmark();
            RunInfo pairInterval = pairBookmark.Interval;
            // The interval's end run index is treated as exclusive, as in HasConflict, so one is
            // subtracted to get the last run. An interval with start run 4 and end run 7 clears
            // runs 4, 5 and 6.
            DeleteRunRevisions<TPairRevision>(pairInterval.Start.RunIndex, pairInterval.End.RunIndex - 1, CreatePairRevisionHistoryItem(pairBookmark.PieceTable));
            DeleteRange();
        }
        /// <summary>
        /// Mirror of DeleteItself: clears this side's own marks and deletes the paired bookmark's
        /// content.
        /// </summary>
        protected void DeletePair()
        {
            RunInfo interval = Bookmark.Interval;
            DeleteRunRevisions<TRevision>(interval.Start.RunIndex, interval.End.RunIndex - 1, CreateRevisionHistoryItem(PieceTable));
            Bookmark pairBookmark = Bookmark.FindPairBookmark();
            DeleteRange(pairBookmark.Interval);
        }
        protected override RunInfo CalculateRange()
        {
            return Bookmark.Interval;
        }
        /// <summary>
        /// Used for a conflicted rejection. It removes the move-from content, inserts a copy of the
        /// move-to content where the move-from text began, then deletes the move-to content.
        /// </summary>
        protected void ReplaceWithNewLocationText()
        {
            RunInfo movedFromInterval = GetMoveFromRange();
            RunInfo movedToInterval = GetMoveToRange();
            // The registered anchor keeps the move-to start correct while the deletion and
            // insertion before it shift positions. This matters, for example, when both sides
            // share a piece table and the move-from text comes first.
            DocumentModelPositionAnchor anchor = new DocumentModelPositionAnchor(movedToInterval.NormalizedStart.Clone());
            DocumentModel.InternalAPI.RegisterAnchor(anchor);
            // Measured before any edit, so an interval from log position 120 to 135 gives 15.
            int length = movedToInterval.End.LogPosition - movedToInterval.Start.LogPosition;
            try
            {
                // DeleteMoveFrom runs first because both subclasses map it to the path that also
                // clears the move-to marks. As a result, the copy taken next carries no move-to
                // revisions.
                DeleteMoveFrom();
                InsertNewLocationText(movedFromInterval.NormalizedStart, anchor.Position, length);
                // Deletes the original move-to content at the anchor's shifted position.
                movedToInterval.Start.PieceTable.DeleteContent(anchor.Position.LogPosition, length, DeleteContentFlags.ForceRunsRemoving | DeleteContentFlags.AllowDeleteTableCells);
            }
            finally
            {
                DocumentModel.InternalAPI.UnregisterAnchor(anchor);
            }
        }
        /// <summary>
        /// A side conflicts when any run in its interval lacks the expected move mark or also
        /// carries a delete or properties-change revision. A paragraph run also conflicts when its
        /// paragraph has a properties-change revision. The first such run returns true, and an
        /// empty interval returns false.
        /// </summary>
        bool HasConflict(Bookmark bookmark, Func<TextRunBase, MoveRevision> getMoveRevision)
        {
            for (RunIndex index = bookmark.Interval.NormalizedStart.RunIndex; index < bookmark.Interval.NormalizedEnd.RunIndex; index++)
            {
                TextRunBase run = bookmark.PieceTable.Runs[index];
                if ((getMoveRevision(run) == null || run.InnerRevisions.DeleteRevision != null || run.InnerRevisions.PropertiesChangeRevision != null) || (run is ParagraphRun && run.Paragraph.InnerRevisions?.PropertiesChangeRevision != null))
                    return true;
            }
            return false;
        }
        void InsertNewLocationText(DocumentModelPosition moveFromStartPosition, DocumentModelPosition moveToStartPosition, int moveToLength)
        {
            PieceTable targetPieceTable = moveFromStartPosition.PieceTable;
            PieceTable sourcePieceTable = moveToStartPosition.PieceTable;
            DocumentModel source = GetNewLocationText(moveToStartPosition, moveToLength);
            bool oldSuppressTacChangesState = DocumentModel.SuppressTrackChanges;
            try
            {
                // Suppressed so the restored text is not recorded as a new tracked insertion; the
                // earlier flag value is put back in finally.
                DocumentModel.SuppressTrackChanges = true;
                PieceTableInsertContentConvertedToDocumentModelCommand command = new PieceTableInsertContentConvertedToDocumentModelCommand(targetPieceTable, source, moveFromStartPosition.LogPosition, CYMENEX.IxriVik.API.Native.InsertOptions.KeepSourceFormatting, false);
                command.Execute();
            }
            finally
            {
                DocumentModel.SuppressTrackChanges = oldSuppressTacChangesState;
            }
        }

        DocumentModel GetNewLocationText(DocumentModelPosition moveToStartPosition, int moveToLength)
        {
            PieceTable pieceTable = moveToStartPosition.PieceTable;
            DocumentModelCopySelectionManager copier = new DocumentModelCopySelectionManager();
            // Selects from the move-to start to start plus length, so start 120 with length 15
            // selects 120 to 135. The selection is copied into a new document model with source
            // formatting.
            SelectionRangeCollection ranges = pieceTable.GetSelectionRangeCollection(moveToStartPosition.LogPosition, moveToStartPosition.LogPosition + moveToLength);
            return copier.CreateDocumentModel(ParagraphNumerationCopyOptions.CopyIfWholeSelected, FormattingCopyOptions.KeepSourceFormatting, pieceTable, ranges);
        }
    }
    public class MoveFromRevisionInfo : MoveRevisionInfo<MoveFromRevision, MoveToRevision>
    {
        public MoveFromRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RevisionBookmark bookmark)
            : base(pieceTable, author, dateTime, bookmark)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.MoveFrom; } }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        /// <summary>
        /// Accepting keeps the new location: the pair's move-to marks are cleared and the original
        /// text here is deleted.
        /// </summary>
        protected override void AcceptChangesCore()
        {
            DeleteItself();
        }
        /// <summary>
        /// Keeps the original location by clearing the move-from marks here and deleting the
        /// move-to copy. If a conflict is resolved toward the new location, the new-location text
        /// replaces the original instead.
        /// </summary>
        protected override void RejectChangesCore()
        {
            if (ShouldKeepOriginalText())
                DeletePair();
            else
                ReplaceWithNewLocationText();
        }
        protected override MoveFromRevision GetRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveFromRevision;
        }
        protected override MoveToRevision GetPairRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveToRevision;
        }
        protected override RunRevisionChangeHistoryItemBase<MoveFromRevision> CreateRevisionHistoryItem(PieceTable pieceTable)
        {
            return new RunMoveFromChangedHistoryItem(pieceTable);
        }
        protected override RunRevisionChangeHistoryItemBase<MoveToRevision> CreatePairRevisionHistoryItem(PieceTable pieceTable)
        {
            return new RunMoveToChangedHistoryItem(pieceTable);
        }
        public override RunInfo GetMoveFromRange()
        {
            return Bookmark.Interval;
        }
        public override RunInfo GetMoveToRange()
        {
            return Bookmark.FindPairBookmark().Interval;
        }
        protected override void DeleteMoveFrom()
        {
            DeleteItself();
        }
        protected override void DeleteMoveTo()
        {
            DeletePair();
        }
        #endregion
    }
    public class MoveToRevisionInfo : MoveRevisionInfo<MoveToRevision, MoveFromRevision>
    {
        public MoveToRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RevisionBookmark bookmark)
            : base(pieceTable, author, dateTime, bookmark)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.MoveTo; } }
         
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        /// <summary>
        /// Accepting clears the move-to marks here and deletes the original move-from content
        /// through the pair bookmark.
        /// </summary>
        protected override void AcceptChangesCore()
        {
            DeletePair();
        }
        /// <summary>
        /// Rejecting clears the move-from marks on the pair and deletes the relocated text here. If
        /// a conflict is resolved toward the new location, that text replaces the original instead.
        /// </summary>
        protected override void RejectChangesCore()
        {
            if (ShouldKeepOriginalText())
                DeleteItself();
            else
                ReplaceWithNewLocationText();
        }
        protected override MoveToRevision GetRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveToRevision;
        }
        protected override MoveFromRevision GetPairRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveFromRevision;
        }
        protected override RunRevisionChangeHistoryItemBase<MoveToRevision> CreateRevisionHistoryItem(PieceTable pieceTable)
        {
            return new RunMoveToChangedHistoryItem(pieceTable);
        }
        protected override RunRevisionChangeHistoryItemBase<MoveFromRevision> CreatePairRevisionHistoryItem(PieceTable pieceTable)
        {
            return new RunMoveFromChangedHistoryItem(pieceTable);
        }
        public override RunInfo GetMoveFromRange()
        {
            return Bookmark.FindPairBookmark().Interval;
        }
        public override RunInfo GetMoveToRange()
        {
            return Bookmark.Interval;
        }
        protected override void DeleteMoveFrom()
        {
            DeletePair();
        }
        protected override void DeleteMoveTo()
        {
            DeleteItself();
        }
        #endregion
    }
}
