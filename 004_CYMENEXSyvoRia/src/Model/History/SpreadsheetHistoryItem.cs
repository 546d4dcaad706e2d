/*
 * Base classes for spreadsheet history items. SpreadsheetHistoryItem is bound to a document part
 * and views it as a sheet, a worksheet or the workbook. SpreadsheetWorkbookHistoryItem is bound to
 * the document model's main part.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    #region SpreadsheetHistoryItem
    public abstract class SpreadsheetHistoryItem : HistoryItem {
        protected SpreadsheetHistoryItem(IDocumentModelPart documentModelPart)
            : base(documentModelPart) {
        }
        /// <summary>
        /// Null when the part is not an InternalSheetBase. Worksheet is likewise null when the
        /// sheet is not a Worksheet.
        /// </summary>
        public InternalSheetBase Sheet { get { return DocumentModelPart as InternalSheetBase; } }
        public Worksheet Worksheet { get { return Sheet as Worksheet; } }
        /// <summary>
        /// A hard cast, which throws InvalidCastException if the document model is not a
        /// DocumentModel.
        /// </summary>
        public DocumentModel Workbook { get { return (DocumentModel)DocumentModel; } }
        public override object GetTargetObject() {
            return DocumentModelPart;
        }
    }
    #endregion

    public abstract class SpreadsheetWorkbookHistoryItem : HistoryItem {
        protected SpreadsheetWorkbookHistoryItem(IDocumentModel documentModel)
            : base(documentModel.MainPart) {
        }
        public DocumentModel Workbook { get { return (DocumentModel)DocumentModel; } }
    }
}
