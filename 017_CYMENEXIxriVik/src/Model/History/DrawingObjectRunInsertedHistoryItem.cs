/*
 * Holds two history items for drawing object runs. The first records inserting a drawing object
 * run by supplying the run type that the generic base creates in a paragraph. The second flips a
 * run's Inline flag.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model.History {
    #region DrawingObjectRunInsertedHistoryItem
    public class DrawingObjectRunInsertedHistoryItem : RunInsertedHistoryItem<DrawingObjectRun> {
        public DrawingObjectRunInsertedHistoryItem(PieceTable pieceTable)
            : base(pieceTable) {
        }
        protected override DrawingObjectRun CreateRun(Paragraph paragraph) {
            return new DrawingObjectRun(paragraph);
        }
    }
    #endregion

    #region InvertDrawingObjectInlinePropertyHistoryItem
    public class InvertDrawingObjectInlinePropertyHistoryItem : RichEditHistoryItem {
        readonly DrawingObjectRun run;

        bool oldValue;

        public InvertDrawingObjectInlinePropertyHistoryItem(PieceTable pieceTable, DrawingObjectRun run)
            : base(pieceTable) {
            Guard.ArgumentNotNull(run, "run");
            this.run = run;
        }

        /// <summary>
        /// Inline is read once, at first execution and before the base execution runs. Later redos
        /// therefore reuse the captured value: redo always sets its negation and undo always
        /// restores it.
        /// </summary>
        protected override void ExecuteCore() {
            this.oldValue = run.Inline;
            base.ExecuteCore();
        }
        protected override void RedoCore() {
            run.SetInline(!oldValue);
        }
        protected override void UndoCore() {
            run.SetInline(oldValue);
        }
    }
    #endregion
}
