/*
 * Sets a FormulaData's parsed expression: undo applies the old expression and redo the new one,
 * both taken from the base item. The setter is SetExpressionCore, and the FormulaData is returned
 * as the target object.
 */
namespace CYMENEX.SyvoRia.Model.History {
    #region FormulaDataExpressionPropertyChangedHistoryItem
    public class FormulaDataExpressionPropertyChangedHistoryItem : SpreadsheetParsedExpressionHistoryItem {
        readonly FormulaData formulaData;
        public FormulaDataExpressionPropertyChangedHistoryItem(DocumentModel documentModel, FormulaData formulaData, ParsedExpression oldValue, ParsedExpression newValue)
            : base(documentModel, oldValue, newValue) {
            this.formulaData = formulaData;
        }
        public FormulaData FormulaData { get { return formulaData; } }
        protected override void UndoCore() {
            formulaData.SetExpressionCore(OldExpression);
        }
        protected override void RedoCore() {
            formulaData.SetExpressionCore(NewExpression);
        }
        public override object GetTargetObject() {
            return formulaData;
        }
    }
    #endregion
}
