/*
 * Wraps a run-insert history item so that a note follows its run. After execute or redo, the
 * inserted run, found through the wrapped item's RunIndex, is linked to the note; undo unlinks the
 * note before undoing the insert. Linking comes after the insert so that the run lookup finds the
 * new run.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model.History {
    class NoteHistoryItemDecorator : IHistoryItemDecorator {
        readonly RunInsertedHistoryItem historyItem;
        readonly Note associatedNote;

        public NoteHistoryItemDecorator(RunInsertedHistoryItem historyItem, Note associatedNote) {
            Guard.ArgumentNotNull(historyItem, "historyItem");
            Guard.ArgumentNotNull(associatedNote, "associatedNote");
            this.historyItem = historyItem;
            this.associatedNote = associatedNote;
        }

        IHistoryItem HistoryItem { get { return historyItem; } }
        Note AssociatedNote { get { return associatedNote; } }
        DocumentModel DocumentModel { get { return historyItem.DocumentModel; } }

        public void Execute() {
            this.HistoryItem.ExecuteCore();
            LinkRunWithNote();
        }
        public void Redo() {
            this.HistoryItem.RedoCore();
            LinkRunWithNote();
        }
        public void Undo() {
            DocumentModel.NoteMapper.Unlink(AssociatedNote);
            this.HistoryItem.UndoCore();
        }
        void LinkRunWithNote() {
            TextRunBase run = historyItem.PieceTable.Runs[historyItem.RunIndex];
            DocumentModel.NoteMapper.Link(run, AssociatedNote);
        }
    }
}
