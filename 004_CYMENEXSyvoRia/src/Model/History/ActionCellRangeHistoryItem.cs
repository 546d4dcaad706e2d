/*
 * Records an undoable change between two CellRange values on a document model part, passing the
 * old range, the new range and the callback on to ActionHistoryItem. On write, both ranges are
 * added after the base item's data.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
    public class ActionCellRangeHistoryItem : ActionHistoryItem<CellRange> {
        public ActionCellRangeHistoryItem(IDocumentModelPart documentModelPart, CellRange oldRange, CellRange newRange, Action<CellRange> action)
            : base(documentModelPart, oldRange, newRange, action) {
        }
        #region Write/Read methods
        /// <summary>
        /// The stream holds the base item's data first, then the old range, then the new range.
        /// </summary>
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(OldValue);
            writer.Write(NewValue);
        }
        #endregion
    }
}
