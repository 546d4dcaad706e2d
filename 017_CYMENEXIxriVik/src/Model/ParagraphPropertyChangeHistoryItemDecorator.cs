/*
 * Records paragraph formatting as a tracked-change revision around paragraph history items. The
 * abstract base fills in the paragraph-specific hooks of the generic property-change decorator. It
 * reads and writes the paragraph's properties-change revision and creates a new revision stamped
 * with the annotation author and the current time. It fills that revision either from the
 * paragraph's current formatting or from an earlier revision. Each concrete subclass only says
 * which paragraph its wrapped history item touches, so one capture, compare and restore cycle
 * serves paragraph, frame, tab and list membership changes.
 */
using System.Diagnostics;

using CYMENEX.Office.Compatible.History;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
    #region ParagraphPropertyChangeHistoryItemDecorator

    public abstract class ParagraphPropertyChangeHistoryItemDecorator<THistoryItem> : PropertyChangeHistoryItemDecorator<ParagraphPropertiesChangeRevision, THistoryItem>
        where THistoryItem : HistoryItem {

        protected ParagraphPropertyChangeHistoryItemDecorator(THistoryItem historyItem)
            : base(historyItem) {
        }

        /// <summary>
        /// The paragraph whose formatting is captured and compared. Execute reads it before
        /// ExecuteCore (GetRevision, Initialize) and again after it (HasChanges, SetRevision), so
        /// it must name the same paragraph on both sides of the wrapped item's run.
        /// </summary>
        protected abstract Paragraph Paragraph { get; }

        /// <summary>
        /// Used when the paragraph already carries a revision and the edit still leaves it
        /// differing from that revision. The new revision takes over the formatting indexes
        /// recorded by the old one, so it keeps describing the formatting from before the first
        /// tracked change, not the state just before this step. Only indexes are carried over,
        /// which is why the assert, in debug builds, requires both revisions to share a piece
        /// table.
        /// </summary>
        protected override void CopyProperties(ParagraphPropertiesChangeRevision source, ParagraphPropertiesChangeRevision target) {
            Debug.Assert(source.PieceTable == target.PieceTable);
            target.Properties.SetIndexInitial(source.Properties.Index);
            // A new FrameProperties owned by target is built from the index instead of sharing the
            // source object. When source has no frame properties, target's are left as they were
            // created.
            if (source.FrameProperties != null)
                target.FrameProperties = new FrameProperties(target, source.FrameProperties.Index);
            target.TabProperties.SetIndexInitial(source.TabProperties.Index);
            target.StyleIndex = source.StyleIndex;
            target.ListLevelIndex = source.ListLevelIndex;
            target.NumberingListIndex = source.NumberingListIndex;
        }

        /// <summary>
        /// Used when the paragraph has no revision yet. It runs before ExecuteCore, so it snapshots
        /// the paragraph's formatting as it was before the edit, including its own list level and
        /// numbering list indexes.
        /// </summary>
        protected override void Initialize(ParagraphPropertiesChangeRevision target) {
            Debug.Assert(Paragraph.PieceTable == target.PieceTable);
            target.Properties.SetIndexInitial(Paragraph.ParagraphProperties.Index);
            if (Paragraph.FrameProperties != null)
                target.FrameProperties = new FrameProperties(target, Paragraph.FrameProperties.Index);
            target.TabProperties.SetIndexInitial(Paragraph.Tabs.Index);
            target.StyleIndex = Paragraph.ParagraphStyleIndex;
            target.ListLevelIndex = Paragraph.GetOwnListLevelIndex();
            target.NumberingListIndex = Paragraph.GetOwnNumberingListIndex();
        }

        protected override ParagraphPropertiesChangeRevision GetRevision() {
            // The null-conditional yields null when the paragraph has no InnerRevisions, which
            // Execute treats as having no revision.
            return Paragraph.InnerRevisions?.PropertiesChangeRevision;
        }
        protected override void SetRevision(ParagraphPropertiesChangeRevision revision) {
            // Clearing is skipped when the paragraph has no InnerRevisions, so resetting a
            // revision that was never set leaves Revisions untouched. A non-null revision is
            // always written through Revisions.
            if (revision != null || Paragraph.InnerRevisions != null)
                Paragraph.Revisions.PropertiesChangeRevision = revision;
        }
        protected override ParagraphPropertiesChangeRevision CreateRevision() {
            // Stamped with the document's annotation author and FastDateTime.Now at the moment
            // Execute creates it.
            return new ParagraphPropertiesChangeRevision(PieceTable, DocumentModel.AnnotationOptions.Author, FastDateTime.Now);
        }
        protected override bool HasChanges(ParagraphPropertiesChangeRevision revision) {
            // Runs after ExecuteCore. It is true when the paragraph no longer matches what the
            // revision recorded. When it is false, the edit brought the paragraph back to its
            // recorded formatting, and Execute drops the revision.
            return !revision.AreFormatEquals(Paragraph);
        }
    }

    #endregion

    #region ParagraphParagraphPropertiesChangedHistoryItemDecorator
    /// <summary>
    /// This subclass and the ones below differ only in the history item type they wrap, and each
    /// takes the paragraph from that item's Paragraph.
    /// </summary>
    public class ParagraphParagraphPropertiesChangedHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<ParagraphParagraphPropertiesChangedHistoryItem> {

        public ParagraphParagraphPropertiesChangedHistoryItemDecorator(ParagraphParagraphPropertiesChangedHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
    }

    #endregion

    #region ParagraphFramePropertiesChangedHistoryItemDecorator
    public class ParagraphFramePropertiesChangedHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<ParagraphFramePropertiesChangedHistoryItem> {

        public ParagraphFramePropertiesChangedHistoryItemDecorator(ParagraphFramePropertiesChangedHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
    }

    #endregion

    #region TabPropertiesChangedHistoryItemDecorator
    public class TabPropertiesChangedHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<TabPropertiesChangedHistoryItem> {

        public TabPropertiesChangedHistoryItemDecorator(TabPropertiesChangedHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
    }

    #endregion

    #region AddParagraphToListHistoryItemDecorator
    public class AddParagraphToListHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<AddParagraphToListHistoryItem> {

        public AddParagraphToListHistoryItemDecorator(AddParagraphToListHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
    }

    #endregion

    #region RemoveParagraphFromListHistoryItemDecorator
    public class RemoveParagraphFromListHistoryItemDecorator : ParagraphPropertyChangeHistoryItemDecorator<RemoveParagraphFromListHistoryItem> {

        public RemoveParagraphFromListHistoryItemDecorator(RemoveParagraphFromListHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override Paragraph Paragraph { get { return HistoryItem.Paragraph; } }
    }

    #endregion
}
