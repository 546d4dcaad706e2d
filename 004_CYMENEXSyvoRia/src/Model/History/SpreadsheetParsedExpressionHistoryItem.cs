/*
 * Abstract base for undo/redo items that hold an old and a new ParsedExpression for a worksheet or
 * for the whole workbook. It writes both expressions in binary form. For the length of the write,
 * it pushes the worksheet, or the workbook when no worksheet is set, as the current scope of the
 * workbook data context, and pops it afterwards. Applying the expressions is not done here.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
    public abstract class SpreadsheetParsedExpressionHistoryItem : SpreadsheetHistoryItem {
        readonly ParsedExpression oldExpression;
        readonly ParsedExpression newExpression;
        protected SpreadsheetParsedExpressionHistoryItem(Worksheet worksheet, ParsedExpression oldExpression, ParsedExpression newExpression) : base(worksheet) {
            this.oldExpression = oldExpression;
            this.newExpression = newExpression;
        }

        protected SpreadsheetParsedExpressionHistoryItem(DocumentModel documentModel, ParsedExpression oldExpression, ParsedExpression newExpression) : base(documentModel) {
            this.oldExpression = oldExpression;
            this.newExpression = newExpression;
        }

        public ParsedExpression OldExpression { get { return oldExpression; } }
        public ParsedExpression NewExpression { get { return newExpression; } }

        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            WorkbookDataContext context = Workbook.DataContext;

            if (Worksheet != null)
                context.PushCurrentWorksheet(Worksheet);
            else
                context.PushCurrentWorkbook(Workbook);
            try {
                writer.WriteExpressionBinary(OldExpression, context);
                writer.WriteExpressionBinary(NewExpression, context);
            }
            finally {
                // The same null check chooses the matching pop, even when writing fails, so the
                // context stack stays balanced.
                if (Worksheet != null)
                    context.PopCurrentWorksheet();
                else
                    context.PopCurrentWorkbook();
            }
        }
    }
}
