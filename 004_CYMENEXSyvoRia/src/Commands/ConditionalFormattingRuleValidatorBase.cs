/*
 * Shared base for conditional-formatting rule validators. Validate runs the subclass's
 * ValidateCore and passes any error to the error handler. It returns true when there is no error,
 * or when the handler's result is anything but Abort. Subclasses parse strings with
 * CreateParsedExpression, relative to the active cell, and hand the evaluated result to
 * ValidateParsedExpression. That check rejects arrays, union ranges, multi-cell ranges and ranges
 * with no worksheet. When ValidateRelativeRefs is true, it also rejects relative references.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands
{
    public abstract class ConditionalFormattingRuleValidatorBase
    {
        readonly Worksheet activeSheet;
        readonly IErrorHandler errorHandler;

        protected ConditionalFormattingRuleValidatorBase(Worksheet activeSheet, IErrorHandler errorHandler)
        {
            this.activeSheet = activeSheet;
            this.errorHandler = errorHandler;
        }

        protected WorkbookDataContext Context { get { return activeSheet.DataContext; } }

        /// <summary>
        /// When true, any checked range for which IsRelative returns true is rejected.
        /// </summary>
        protected abstract bool ValidateRelativeRefs { get; }

        protected abstract IModelErrorInfo ValidateCore();

        public bool Validate()
        {
            return HandleError(ValidateCore());
        }

        bool HandleError(IModelErrorInfo error)
        {
            // The handler is consulted only when there is an error, and any result other than
            // Abort lets validation pass.
            return error == null || errorHandler.HandleError(error) != ErrorHandlingResult.Abort;
        }

        protected IModelErrorInfo ValidateParsedExpression(ParsedExpression expression, VariantValue value, WorkbookDataContext context)
        {
            if (value.IsArray)
                return new ModelErrorInfo(ModelErrorType.CondFmtUnionRange);
            // A value that is itself a range is checked directly. Otherwise each reference token
            // inside the expression is checked.
            if (value.IsCellRange)
            {
                IModelErrorInfo error = ValidateCellRangeValue(value.CellRangeValue);
                if (error != null)
                    return error;
            }
            else
            {
                IModelErrorInfo error = ValidateParsedExpression(expression, context);
                if (error != null)
                    return error;
            }
            return null;
        }

        IModelErrorInfo ValidateCellRangeValue(CellRangeBase rangeBase)
        {
            if (rangeBase.RangeType == CellRangeType.UnionRange)
                return new ModelErrorInfo(ModelErrorType.CondFmtUnionRange);

            CellRange range = (CellRange)rangeBase;
            // A range such as A1:B2 holds four cells and is rejected. A single cell like A1 goes
            // on to the worksheet and relative-reference checks.
            if (range.CellCount > 1)
                return new ModelErrorInfo(ModelErrorType.CondFmtExpressionCantBeRange);
            
            return ValidateCellRangeCore(range);
        }

        IModelErrorInfo ValidateParsedExpression(ParsedExpression expression, WorkbookDataContext context)
        {
            // Tokens are scanned from last to first, and the first union or failing reference
            // found is returned.
            for (int index = expression.Count - 1; index >= 0; index--)
            {
                IParsedThing ptg = expression[index];
                ParsedThingUnion union = ptg as ParsedThingUnion;
                if (union != null)
                    return new ModelErrorInfo(ModelErrorType.CondFmtUnionRange);
                ParsedThingRefBase refPtg = ptg as ParsedThingRefBase;
                if (refPtg != null)
                {
                    // Each reference token is resolved to a range in the current context so it
                    // goes through the same checks as an evaluated range.
                    CellRange range = refPtg.PreEvaluateReference(context);
                    IModelErrorInfo error = ValidateCellRangeCore(range);
                    if (error != null)
                        return error;
                }
            }
            return null;
        }

        IModelErrorInfo ValidateCellRangeCore(CellRange range)
        {
            // A range without a worksheet is reported as a reference to an external workbook.
            if (range.Worksheet == null)
                return new ModelErrorInfo(ModelErrorType.CondFmtReferenceToExternalWorkbook);
            if (ValidateRelativeRefs && range.IsRelative())
                return new ModelErrorInfo(ModelErrorType.CondFmtExpressionCantUseRelativeRefs);
            return null;
        }

        protected ParsedExpression CreateParsedExpression(string stringValue, WorkbookDataContext context)
        {
            ParsedExpression expression = new ParsedExpression();
            // Pushing the active cell lets relative references in the string resolve against it.
            // The finally block pops it even if parsing throws.
            context.PushCurrentCell(activeSheet.Selection.ActiveCell);
            try
            {
                expression = context.ParseExpression(stringValue, OperandDataType.Default, false);
            }
            finally
            {
                context.PopCurrentCell();
            }
            return expression;
        }

        protected VariantValue ToNumeric(string stringValue, WorkbookDataContext context)
        {
            return VariantValue.ConvertStringToDoubleCore(stringValue, context, false);
        }
    }
}
