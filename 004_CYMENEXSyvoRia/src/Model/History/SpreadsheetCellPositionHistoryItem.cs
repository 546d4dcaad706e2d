/*
 * Abstract base for undo/redo items that record a change from one CellPosition to another on a
 * document model part. It keeps both positions unchanged and adds them, old then new, after the
 * base item's written data; applying the positions is not done here.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
    public abstract class SpreadsheetCellPositionHistoryItem : SpreadsheetHistoryItem {
        readonly CellPosition oldValue;
        readonly CellPosition newValue;

        protected SpreadsheetCellPositionHistoryItem(IDocumentModelPart documentModelPart, CellPosition oldValue, CellPosition newValue)
            : base(documentModelPart) {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
        public CellPosition OldValue { get { return oldValue; } }
        public CellPosition NewValue { get { return newValue; } }

        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            oldValue.Write(writer);
            newValue.Write(writer);
        }
    }
}
