/*
 * Lays out ordinary text. When hyphenation is suppressed, an overfull row is wrapped here instead
 * of going through the base hyphenation handling.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region StateRowTextFormatter
	public class StateRowText : StateRowWithTextOnlyBase {
		public StateRowText(LineFormatter formatter)
			: base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.RowText; } }
		public override FormatterState StateAfterFloatingObject { get { return FormatterState.RowTextAfterFloatingObject; } }
		protected override FormatterState DashAfterTextState { get { return FormatterState.RowDashAfterText; } }
		protected override FormatterState HyphenationState { get { return FormatterState.RowTextHyphenationFirstSyllable; } }
		protected override FormatResult HorizontalOverfull(BoxInfo boxInfo) {
			if (Formatter.SuppressHyphenation) {
				return WrapLine();
			} else
				return base.HorizontalOverfull(boxInfo);
		}
		protected FormatResult WrapLine() {
			// Wrap order: first try a soft-hyphen split. Otherwise, where content may go beyond
			// the bounds or the row has space, drop a trailing tab box and roll back to it. An
			// empty row then gets the last box height and is rolled back if it does not fit the
			// column. Finally the row is ended.
			Formatter.RollbackToStartOfWord();
			if (Formatter.TrySplitBySoftHyphen())
				return EndRowWithHyphen(FormatterState.RowEmpty);
			if (RowsController.DocumentModel.CompatibilitySettings.AllowContentBeyondParagraphBounds || RowsController.HaveAvailableSpaceInRow()) {
				if (RowsController.TryToRemoveLastTabBox())
					Formatter.RollbackToLastTab();
			}
			if (CurrentRow.Height <= 0) {
				SetCurrentRowHeightToLastBoxHeight();
				CanFitCurrentRowToColumnResult result = RowsController.CanFitCurrentRowToColumn();
				if (result != CanFitCurrentRowToColumnResult.RowFitted) {
					Formatter.ClearSyllableIterator();
					return Formatter.RollbackToStartOfRow(result);
				}
			}
			return EndRow(FormatterState.RowEmpty);
		}
	}
	#endregion
}
