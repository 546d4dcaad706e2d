/*
 * Records relinking a run to a different note. Redo saves the run's current note in OldNote,
 * unlinks it and links the run to Note; undo unlinks Note and relinks OldNote. Both directions
 * then ask the piece table to redraw, reset both layouts and raise content changed. The range runs
 * from the run to the last run of the final paragraph.
 */
namespace CYMENEX.IxriVik.Model.History
{
    #region ChangeNoteLinkHistoryItem
    public class ChangeNoteLinkHistoryItem : RichEditHistoryItem
    {
        public ChangeNoteLinkHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
        protected internal Note Note { get; set; }
        protected internal TextRunBase Run { get; set; }
        private Note OldNote { get; set; }
        protected override void RedoCore()
        {
            // OldNote is captured on each redo, so undo depends on a redo having run before it.
            OldNote = Run.GetNote();
            DocumentModel.NoteMapper.Unlink(OldNote);
            DocumentModel.NoteMapper.Link(Run, Note);
            RunIndex runIndex = Run.GetRunIndex();
            PieceTable.ApplyChangesCore(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.RaiseContentChanged, runIndex, PieceTable.Paragraphs.Last.LastRunIndex);
        }
        protected override void UndoCore()
        {
            DocumentModel.NoteMapper.Unlink(Note);
            DocumentModel.NoteMapper.Link(Run, OldNote);
            RunIndex runIndex = Run.GetRunIndex();
            PieceTable.ApplyChangesCore(DocumentModelChangeActions.Redraw | DocumentModelChangeActions.ResetPrimaryLayout | DocumentModelChangeActions.ResetSecondaryLayout | DocumentModelChangeActions.RaiseContentChanged, runIndex, PieceTable.Paragraphs.Last.LastRunIndex);
        }
    }
    #endregion
}
