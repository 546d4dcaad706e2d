/*
 * Records an undoable change between two ParsedExpression values and writes both in binary form.
 * While they are written, the workbook data context must be scoped to the right worksheet or to
 * the whole workbook.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using System;

namespace CYMENEX.SyvoRia.Model.History {
    public class ActionParsedExpressionHistoryItem : ActionHistoryItem<ParsedExpression> {
        public ActionParsedExpressionHistoryItem(IDocumentModelPart documentModelPart, ParsedExpression oldValue, ParsedExpression newValue, Action<ParsedExpression> action)
            : base(documentModelPart, oldValue, newValue, action) {
        }
        #region Write/Read methods
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);

            DocumentModel documentModel = (DocumentModel)DocumentModel;
            WorkbookDataContext context = documentModel.DataContext;

            // A part that is a worksheet becomes the current worksheet; any other part falls back
            // to the whole workbook as the current scope.
            IWorksheet worksheet = DocumentModelPart as IWorksheet;
            if (worksheet != null)
                context.PushCurrentWorksheet(worksheet);
            else
                context.PushCurrentWorkbook(documentModel);
            // The finally block pops exactly what was pushed above, so the data context is
            // restored even if writing an expression throws.
            try {
                writer.WriteExpressionBinary(OldValue, context);
                writer.WriteExpressionBinary(NewValue, context);
            }
            finally {
                if (worksheet != null)
                    context.PopCurrentWorksheet();
                else
                    context.PopCurrentWorkbook();
            }
        }
        #endregion
    }
}
