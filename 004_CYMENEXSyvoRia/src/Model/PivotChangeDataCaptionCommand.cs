/*
 * Changes a pivot table's data caption as one history step. Validate sends a null or empty caption
 * to the error handler, and ExecuteCore adds a history item holding the old and new captions
 * before running it.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model.PivotTables;
using System;

namespace CYMENEX.SyvoRia.Model {
    public class PivotChangeDataCaptionCommand : PivotTableTransactedCommand {
        private readonly string dataCaption;
        public PivotChangeDataCaptionCommand(IErrorHandler errorHandler, PivotTable table, string dataCaption)
            : base(table, errorHandler) {
            this.dataCaption = dataCaption;
        }
        protected internal override bool Validate() {
            if (String.IsNullOrEmpty(dataCaption))
                if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotTableEmptyDataCaption))) return false;
            return true;
        }
        protected internal override void ExecuteCore() {
            // The item gets the table's current caption as the old value and SetDataCaptionCore as
            // the setter, so it carries both captions.
            ActionStringHistoryItem item = new ActionStringHistoryItem((IDocumentModelPart)DocumentModel, PivotTable.DataCaption, dataCaption, PivotTable.SetDataCaptionCore);
            DocumentModel.History.Add(item);
            item.Execute();
        }
    }
}
