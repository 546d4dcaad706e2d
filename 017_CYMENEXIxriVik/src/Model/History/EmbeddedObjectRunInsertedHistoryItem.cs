/*
 * Records inserting an embedded object run, supplying the run type that the generic base creates
 * in a given paragraph.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class EmbeddedObjectRunInsertedHistoryItem : RunInsertedHistoryItem<EmbeddedObjectRun> {
        public EmbeddedObjectRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable) {
        }
        protected override EmbeddedObjectRun CreateRun(Paragraph paragraph) {
            return new EmbeddedObjectRun(paragraph);
        }
    }
}
