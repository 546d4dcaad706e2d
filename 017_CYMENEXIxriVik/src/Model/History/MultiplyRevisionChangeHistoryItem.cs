/*
 * Undo items that replace one kind of revision on document elements. On redo the generic base
 * applies NewValue to every element from GetElements and saves each element's previous revision in
 * order. On undo it walks GetElements again and restores the saved revisions by position. The run
 * classes plug one revision kind into GetRevision and SetRevision. Reads go through InnerRevisions
 * with a null-conditional, so a run without revision data yields null, while writes go through
 * Revisions.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region MultiplyRevisionChangeHistoryItem
    public abstract class MultiplyRevisionChangeHistoryItem<TRevision, TOwner> : RevisionChangeHistoryItemBase<TRevision, TOwner>
        where TRevision : RevisionBase
    {
        protected abstract IEnumerable<TOwner> GetElements();

        #region Properties
        /// <summary>
        /// One entry per element, in the order GetElements returned them; undo relies on that order
        /// to pair each element with its old revision.
        /// </summary>
        List<TRevision> OldValues { get; } = new List<TRevision>();
        #endregion

        protected MultiplyRevisionChangeHistoryItem(PieceTable pieceTable) 
            : base(pieceTable)
        { 
        }

        protected override void RedoCore()
        {
            // Cleared first so a redo repeated after an undo does not append a second set of old
            // values and shift the pairing.
            OldValues.Clear();
            foreach (TOwner element in GetElements())
            {
                TRevision oldRevision = GetRevision(element);
                OldValues.Add(oldRevision);
                SetRevision(element, NewValue);    
            }
            // Raised once after the whole batch, not once per element.
            OnRevisionsChanged();
        }

        protected override void UndoCore()
        {
            int count = 0;
            foreach (TOwner element in this.GetElements())
                SetRevision(element, OldValues[count++]);
            OnRevisionsChanged();
        }
    } 
    #endregion

    #region RunInsertRevisionChangedHistoryItem
    public class RunInsertRevisionChangedHistoryItem : RunRevisionChangeHistoryItemBase<InsertRevision>
    {
        public RunInsertRevisionChangedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override InsertRevision GetRevision(TextRunBase run)
        {
            // A run without InnerRevisions reports no insert revision and returns null.
            return run.InnerRevisions?.InsertRevision;
        }
        
        protected override void SetRevision(TextRunBase run, InsertRevision revision)
        {
            // Writes through Revisions, while GetRevision reads through InnerRevisions.
            run.Revisions.InsertRevision = revision;
        }
    } 
    #endregion

    #region RunPropertiesChangeRevisionChangedHistoryItem
    public class RunPropertiesChangeRevisionChangedHistoryItem : RunRevisionChangeHistoryItemBase<RunPropertiesChangeRevision>
    {
        public RunPropertiesChangeRevisionChangedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override RunPropertiesChangeRevision GetRevision(TextRunBase run)
        {
            return run.InnerRevisions?.PropertiesChangeRevision;
        }

        protected override void SetRevision(TextRunBase run, RunPropertiesChangeRevision revision)
        {
            run.Revisions.PropertiesChangeRevision = revision;
        }
    }
    #endregion

    #region RunMoveFromChangedHistoryItem
    public class RunMoveFromChangedHistoryItem : RunRevisionChangeHistoryItemBase<MoveFromRevision>
    {
        public RunMoveFromChangedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override MoveFromRevision GetRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveFromRevision;
        }

        protected override void SetRevision(TextRunBase run, MoveFromRevision revision)
        {
            run.Revisions.MoveFromRevision = revision;
        }
    }
    #endregion

    #region RunMoveToChangedHistoryItem
    public class RunMoveToChangedHistoryItem : RunRevisionChangeHistoryItemBase<MoveToRevision>
    {
        public RunMoveToChangedHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        { 
        }

        protected override MoveToRevision GetRevision(TextRunBase run)
        {
            return run.InnerRevisions?.MoveToRevision;
        }

        protected override void SetRevision(TextRunBase run, MoveToRevision revision)
        {
            run.Revisions.MoveToRevision = revision;
        }
    } 
    #endregion
}
