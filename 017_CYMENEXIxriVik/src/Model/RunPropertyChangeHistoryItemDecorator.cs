/*
 * Applies the generic revision-tracking decorator to text runs, recording character properties and
 * character style as a run properties-change revision. It mirrors the paragraph version. A first
 * tracked change snapshots the run's formatting before the edit, and a later one copies the
 * earlier revision's recorded values. A revision is cleared when the run's formatting matches it
 * again. Two concrete decorators cover character property changes and character style index
 * changes, each taking the run from its history item.
 */
using System;
using System.Diagnostics;
using CYMENEX.Office.Compatible.History;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {

    public abstract class RunPropertyChangeHistoryItemDecorator<THistoryItem> : PropertyChangeHistoryItemDecorator<RunPropertiesChangeRevision, THistoryItem>
        where THistoryItem : HistoryItem {

        protected RunPropertyChangeHistoryItemDecorator(THistoryItem historyItem)
            : base(historyItem) {
        }

        protected abstract TextRunBase Run { get; }

        /// <summary>
        /// Carries over only the properties index and the style index recorded by the earlier
        /// revision, so the new one still describes the run before the first tracked change. The
        /// debug assert requires a shared piece table.
        /// </summary>
        protected override void CopyProperties(RunPropertiesChangeRevision source, RunPropertiesChangeRevision target) {
            Debug.Assert(source.PieceTable == target.PieceTable);
            target.Properties.SetIndexInitial(source.Properties.Index);
            target.StyleIndex = source.StyleIndex;
        }

        /// <summary>
        /// Called before ExecuteCore, so it captures the run's character properties and character
        /// style as they were before the edit.
        /// </summary>
        protected override void Initialize(RunPropertiesChangeRevision target) {
            Debug.Assert(Run.PieceTable == target.PieceTable);
            target.Properties.SetIndexInitial(Run.CharacterProperties.Index);
            target.StyleIndex = Run.CharacterStyleIndex;
        }
        protected override RunPropertiesChangeRevision CreateRevision() {
            return new RunPropertiesChangeRevision(PieceTable, DocumentModel.AnnotationOptions.Author, FastDateTime.Now);
        }

        protected override RunPropertiesChangeRevision GetRevision() {
            return Run.InnerRevisions?.PropertiesChangeRevision;
        }
        protected override void SetRevision(RunPropertiesChangeRevision revision) {
            // The row processing flags are refreshed after every write that happens, including a
            // clear. When clearing a run with no InnerRevisions, neither the write nor the refresh
            // takes place.
            if (revision != null || Run.InnerRevisions != null) {
                Run.Revisions.PropertiesChangeRevision = revision;
                Run.UpdateRowProcessingFlags();
            }
        }
        protected override bool HasChanges(RunPropertiesChangeRevision revision) {
            // False after ExecuteCore means the run is back to the recorded formatting, and
            // Execute then clears the revision.
            return !revision.AreFormatEquals(Run);
        }
    }

    public class RunCharacterPropertiesChangeHistoryItemDecorator : RunPropertyChangeHistoryItemDecorator<RunCharacterPropertiesChangedHistoryItem> {

        public RunCharacterPropertiesChangeHistoryItemDecorator(RunCharacterPropertiesChangedHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override TextRunBase Run { get { return HistoryItem.Run; } }
    }

    public class ChangeCharacterStyleIndexHistoryItemDecorator : RunPropertyChangeHistoryItemDecorator<ChangeCharacterStyleIndexHistoryItem> {

        public ChangeCharacterStyleIndexHistoryItemDecorator(ChangeCharacterStyleIndexHistoryItem historyItem)
            : base(historyItem) {
        }

        protected override TextRunBase Run { get { return HistoryItem.Run; } }
    }
}
