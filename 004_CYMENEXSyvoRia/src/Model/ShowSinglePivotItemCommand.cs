/*
 * Shows only one item of a pivot field. The index is validated at construction, every other data
 * item is hidden, and a page field is pointed at that item with multiple item selection turned
 * off.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ShowSinglePivotItemCommand : PivotItemVisibilityCommandBase {
		#region Fields
		readonly int itemIndex;
		#endregion
		public ShowSinglePivotItemCommand(PivotField pivotField, int itemIndex, IErrorHandler errorHandler) : base(pivotField, errorHandler) {
			this.itemIndex = itemIndex;
			ValidateItem(itemIndex);
		}
		protected override void SetVisibility() {
			for (int i = 0; i < Items.DataItemsCount; i++)
				Items[i].IsHidden = i != itemIndex;
		}
		protected override void ProcessPageField(PivotPageField pageField) {
			pageField.ItemIndex = itemIndex;
			PivotField.MultipleItemSelectionAllowed = false;
		}
	}
}
