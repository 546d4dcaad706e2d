/*
 * Records deleting the hyperlink info stored under one field index. Redo keeps the removed info
 * and raises a deleted event; undo adds the same info back under that index and raises an inserted
 * event.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class DeleteHyperlinkInfoHistoryItem : RichEditHistoryItem {
        HyperlinkInfo deletedHyperlinkInfo;
        int fieldIndex;
        public DeleteHyperlinkInfoHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
        public int FieldIndex { get { return fieldIndex; } set { fieldIndex = value; } }
        protected override void RedoCore() {
            HyperlinkInfoCollection hyperlinkInfos = this.PieceTable.HyperlinkInfos;
            // Saved on every redo so that undo can restore it.
            deletedHyperlinkInfo = hyperlinkInfos[fieldIndex];
            hyperlinkInfos.Remove(fieldIndex);
            DocumentModel.RaiseHyperlinkInfoDeleted(PieceTable, fieldIndex);
        }
        protected override void UndoCore() {
            PieceTable.HyperlinkInfos.Add(fieldIndex, deletedHyperlinkInfo);
            DocumentModel.RaiseHyperlinkInfoInserted(PieceTable, fieldIndex);
        }
    }
}
