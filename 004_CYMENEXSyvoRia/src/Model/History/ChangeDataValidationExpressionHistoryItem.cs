/*
 * Undo and redo for a data validation formula change, where one item covers either of the
 * validation's two expressions and swaps in the old or new parsed expression.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	#region ChangeDataValidationExpressionHistoryItem
	public class ChangeDataValidationExpressionHistoryItem : SpreadsheetParsedExpressionHistoryItem {
		readonly DataValidation validation;
		/// <summary>
		/// True selects Expression1 and false selects Expression2; undo and redo use the same
		/// choice, and Write stores it after the base data.
		/// </summary>
		readonly bool firstExpression;
		public ChangeDataValidationExpressionHistoryItem(DataValidation validation, ParsedExpression oldExpression, ParsedExpression newExpression, bool firstExpression)
			: base(validation.Sheet, oldExpression, newExpression) {
			this.validation = validation;
			this.firstExpression = firstExpression;
		}
		#region IHistoryItem members
		protected override void UndoCore() {
			if (firstExpression)
				validation.SetExpression1Core(OldExpression);
			else
				validation.SetExpression2Core(OldExpression);
		}
		protected override void RedoCore() {
			if (firstExpression)
				validation.SetExpression1Core(NewExpression);
			else
				validation.SetExpression2Core(NewExpression);
		}
		public override object GetTargetObject() {
			return validation;
		} 
		#endregion
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(firstExpression);
		}
	} 
	#endregion
}
