/*
 * Makes every item of a pivot field visible again and, for a page field, clears the single chosen
 * item by setting its index to -1.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ShowAllPivotItemsCommand : PivotItemVisibilityCommandBase {
		public ShowAllPivotItemsCommand(PivotField pivotField, IErrorHandler errorHandler) : base(pivotField, errorHandler) { }
		protected override void SetVisibility() {
			Items.UnhideAll();
		}
		protected override void ProcessPageField(PivotPageField pageField) {
			pageField.ItemIndex = -1;
		}
	}
}
