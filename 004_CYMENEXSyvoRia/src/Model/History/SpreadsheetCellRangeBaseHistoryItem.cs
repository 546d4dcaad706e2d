/*
 * Abstract base for undo/redo items that hold an old and a new CellRangeBase. Depending on the
 * constructor used, the item is scoped to one worksheet or to the whole document model. It only
 * stores and writes the ranges; applying them is not done here.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
    public abstract class SpreadsheetCellRangeBaseHistoryItem : SpreadsheetHistoryItem {
        readonly CellRangeBase oldRange;
        readonly CellRangeBase newRange;

        protected SpreadsheetCellRangeBaseHistoryItem(Worksheet worksheet, CellRangeBase oldRange, CellRangeBase newRange)
            : base(worksheet) {
            this.oldRange = oldRange;
            this.newRange = newRange;
        }

        /// <summary>
        /// Workbook-level form; both constructors store the ranges the same way and differ only in
        /// the scope passed to the base.
        /// </summary>
        protected SpreadsheetCellRangeBaseHistoryItem(DocumentModel documentModel, CellRangeBase oldRange, CellRangeBase newRange)
            : base(documentModel) {
            this.oldRange = oldRange;
            this.newRange = newRange;
        }

        public CellRangeBase OldRange { get { return oldRange; } }
        public CellRangeBase NewRange { get { return newRange; } }

        /// <summary>
        /// The ranges are written in old-then-new order after the base item's data.
        /// </summary>
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.WriteCellRangeBase(oldRange);
            writer.WriteCellRangeBase(newRange);
        }
    }
}
