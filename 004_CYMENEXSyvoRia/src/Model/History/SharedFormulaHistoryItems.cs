/*
 * Undo and redo records for a shared formula's expression, and optionally its range too. Every
 * change is wrapped in the workbook calculation chain's OnBeforeSharedFormulaChanged and
 * OnAfterSharedFormulaChanged calls, so the chain sees the formula first in its old state and then
 * in its new state. The old values are captured from the formula at redo time, or passed to a
 * constructor. Write encodes the expressions in binary with the formula's worksheet and cell (0,
 * 0) pushed onto the data context.
 */
#region Using Directives

using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;

#endregion

namespace CYMENEX.SyvoRia.Model.History {

    #region SharedFormulaExpressionChangedHistoryItem

    public class SharedFormulaExpressionChangedHistoryItem : SpreadsheetHistoryItem {
        readonly SharedFormula formula;
        readonly ParsedExpression newExpression;
        /// <summary>
        /// Null until redo runs when the three-argument constructor is used. Redo then overwrites
        /// it with the formula's current expression.
        /// </summary>
        ParsedExpression oldExpression;
        public SharedFormulaExpressionChangedHistoryItem(DocumentModel documentModel, SharedFormula formula, ParsedExpression newExpression, ParsedExpression oldExpression) : this(documentModel, formula, newExpression) {
            this.oldExpression = oldExpression;
        }
        public SharedFormulaExpressionChangedHistoryItem(DocumentModel documentModel, SharedFormula formula, ParsedExpression newExpression)
            : base(documentModel) {
            this.formula = formula;
            this.newExpression = newExpression;
        }
        public SharedFormula Formula { get { return formula; } }
        public ParsedExpression NewExpression { get { return newExpression; } }
        public ParsedExpression OldExpression { get { return oldExpression; } }
        protected override void UndoCore() {
            // The before notification must come while the formula still holds the expression being
            // replaced; the after notification must come once the new one is in place.
            Workbook.CalculationChain.OnBeforeSharedFormulaChanged(formula);
            formula.SetExpressionCore(oldExpression);
            Workbook.CalculationChain.OnAfterSharedFormulaChanged(formula);
        }
        protected override void RedoCore() {
            // Captured on every redo, so a repeated redo always stores whatever expression the
            // formula holds just before it is replaced.
            oldExpression = formula.Expression;
            Workbook.CalculationChain.OnBeforeSharedFormulaChanged(formula);
            formula.SetExpressionCore(newExpression);
            Workbook.CalculationChain.OnAfterSharedFormulaChanged(formula);
        }
        public override object GetTargetObject() {
            return formula;
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            // Expressions are encoded relative to the formula's worksheet and cell (0, 0). The
            // finally block pops both entries in reverse push order, even when writing throws, so
            // the context stack stays balanced.
            WorkbookDataContext context = formula.Worksheet.DataContext;
            context.PushCurrentWorksheet(formula.Worksheet);
            context.PushCurrentCell(0, 0);
            try {
                writer.WriteExpressionBinary(newExpression, context);
                writer.WriteExpressionBinary(oldExpression, context);
            } finally {
                context.PopCurrentCell();
                context.PopCurrentWorksheet();
            }
        }
    }
    #endregion

    #region SharedFormulaExpressionAndRangeChangedHistoryItem

    /// <summary>
    /// The same as the expression-only item, but the formula's range is changed together with the
    /// expression inside one pair of calculation-chain notifications.
    /// </summary>
    public class SharedFormulaExpressionAndRangeChangedHistoryItem : SpreadsheetHistoryItem {
        readonly SharedFormula formula;
        readonly ParsedExpression newExpression;
        ParsedExpression oldExpression;
        readonly CellRange newRange;
        CellRange oldRange;
        public SharedFormulaExpressionAndRangeChangedHistoryItem(DocumentModel documentModel, SharedFormula formula, ParsedExpression newExpression, CellRange newRange)
            : base(documentModel) {
            this.formula = formula;
            this.newExpression = newExpression;
            this.newRange = newRange;
        }
        public SharedFormulaExpressionAndRangeChangedHistoryItem(DocumentModel documentModel, SharedFormula formula, ParsedExpression newExpression, ParsedExpression oldExpression, CellRange newRange) : this(documentModel, formula, newExpression, newRange) {
            this.oldExpression = oldExpression;
        }
        public SharedFormula Formula { get { return formula; } }
        public CellRange NewRange { get { return newRange; } }
        public CellRange OldRange { get { return oldRange; } }
        public ParsedExpression NewExpression { get { return newExpression; } }
        public ParsedExpression OldExpression { get { return oldExpression; } }
        protected override void UndoCore() {
            Workbook.CalculationChain.OnBeforeSharedFormulaChanged(formula);
            formula.SetExpressionCore(oldExpression);
            // Undo sets the expression and then the range, in the same order as redo, and both
            // happen between the notifications.
            formula.SetRangeCore(oldRange);
            Workbook.CalculationChain.OnAfterSharedFormulaChanged(formula);
        }
        protected override void RedoCore() {
            // oldRange has no constructor parameter, so it is known only after redo captures it,
            // or after Read restores it.
            oldExpression = formula.Expression;
            oldRange = formula.Range;
            Workbook.CalculationChain.OnBeforeSharedFormulaChanged(formula);
            formula.SetExpressionCore(newExpression);
            formula.SetRangeCore(newRange);
            Workbook.CalculationChain.OnAfterSharedFormulaChanged(formula);
        }
        public override object GetTargetObject() {
            return formula;
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            // Write order: new range, new expression, old expression, then old range.
            writer.Write(newRange);
            WorkbookDataContext context = formula.Worksheet.DataContext;
            context.PushCurrentWorksheet(formula.Worksheet);
            context.PushCurrentCell(0, 0);
            try {
                writer.WriteExpressionBinary(newExpression, context);
                writer.WriteExpressionBinary(oldExpression, context);
            } finally {
                context.PopCurrentCell();
                context.PopCurrentWorksheet();
            }
            writer.Write(oldRange);
        }
        public override void Read(IHistoryReader reader) {
            base.Read(reader);
            oldRange = reader.ReadCellRange(Workbook);
        }
    }
    #endregion
}
