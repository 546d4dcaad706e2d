/*
 * Wraps a history item so that running, undoing and redoing it also keeps a tracked-change
 * revision on the formatted element in step. Execute reads the current revision and, when there is
 * none, snapshots the formatting into a new one. It then runs the wrapped item and either carries
 * the old revision forward or drops it when the formatting matches it again, then stores the
 * result. The revisions from before and after are kept so Undo and Redo can restore them after
 * replaying the wrapped item. Subclasses supply the element-specific reading, writing, creation,
 * comparison and filling of revisions.
 */
using CYMENEX.Office.Compatible.History;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model {
    #region PropertyChangeHistoryItemDecorator

    public abstract class PropertyChangeHistoryItemDecorator<TRevision, THistoryItem> : IHistoryItemDecorator
        where TRevision : Revision
        where THistoryItem : IHistoryItem {

        #region abstract members

        protected abstract TRevision GetRevision();
        protected abstract void SetRevision(TRevision revision);
        protected abstract TRevision CreateRevision();
        protected abstract bool HasChanges(TRevision revision);

        protected abstract void CopyProperties(TRevision source, TRevision target);
        protected abstract void Initialize(TRevision target);

        #endregion

        protected PropertyChangeHistoryItemDecorator(THistoryItem historyItem) {
            HistoryItem = historyItem;
            // The tracking decision is fixed when the decorator is built, so later changes to the
            // tracking options do not affect what this decorator's Execute records.
            TrackChangedEnabled = DocumentModel.ShouldTrackChanges && DocumentModel.DocumentTrackChangesOptions.TrackFormatting;
        }

        #region public properties
        /// <summary>
        /// Both casts throw InvalidCastException if the wrapped item belongs to another model or
        /// part type.
        /// </summary>
        protected PieceTable PieceTable { get { return (PieceTable)HistoryItem.DocumentModelPart; } }
        protected DocumentModel DocumentModel { get { return (DocumentModel)HistoryItem.DocumentModel; } }
        protected THistoryItem HistoryItem { get; set; }
        protected TRevision OldRevision { get; set; }
        protected TRevision NewRevision { get; set; }
        protected bool TrackChangedEnabled { get; }

        #endregion

        #region IHistoryItemDecorator Members

        /// <summary>
        /// Order matters here: a fresh revision must be filled before ExecuteCore so it holds the
        /// pre-edit formatting, while HasChanges must run after it. Example with tracking on: a
        /// paragraph with no revision changes from style 3 to 5, so a revision recording style 3 is
        /// created, the item runs, and that revision is set. A later change from 5 back to 3 finds
        /// that revision, and if nothing else differs HasChanges is false, so null is set.
        /// </summary>
        public void Execute() {
            OldRevision = GetRevision();
            if (OldRevision == null)
                NewRevision = GetNewRevision(OldRevision);
            HistoryItem.ExecuteCore();
            if (OldRevision != null) {
                if (HasChanges(OldRevision))
                    NewRevision = GetNewRevision(OldRevision);
                else
                    NewRevision = null;
            }

            SetRevision(NewRevision);
        }

        private TRevision GetNewRevision(TRevision oldRevision) {
            // With tracking off, no revision is created: a missing one stays null and an existing
            // one is reused as it is.
            if (!TrackChangedEnabled) return oldRevision;

            TRevision newRevision = CreateRevision();

            // Copying keeps the formatting recorded by the first revision, while Initialize
            // snapshots the element as it is now.
            if (oldRevision != null)
                CopyProperties(oldRevision, newRevision);
            else Initialize(newRevision);
            return newRevision;
        }

        public void Redo() {
            // Replays the item, then restores the revision Execute settled on, which may be null.
            HistoryItem.RedoCore();
            SetRevision(NewRevision);
        }

        public void Undo() {
            // Restores the revision GetRevision returned before the first Execute, which is null
            // when the element had none.
            HistoryItem.UndoCore();
            SetRevision(OldRevision);
        }

        #endregion
    }

    #endregion
}
