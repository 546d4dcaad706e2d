/*
 * Moves one item of a pivot field to a new position, given either an explicit target index or a
 * move type. The shared base does the move over the field's item collection, and each moved item
 * turns the field's sorting to manual.
 */
namespace CYMENEX.SyvoRia.Model {
	public class MovePivotFieldItemCommand : MovePivotFieldItemCommandBase<PivotItem> {
		#region Fields
		readonly PivotField pivotField;
		#endregion
		public MovePivotFieldItemCommand(PivotField pivotField, int sourceIndex, int targetIndex, IErrorHandler errorHandler)
			: base(pivotField.PivotTable, pivotField.Items, sourceIndex, targetIndex, errorHandler) {
			this.pivotField = pivotField;
		}
		public MovePivotFieldItemCommand(PivotField pivotField, int sourceIndex, PivotItemMoveType moveType, IErrorHandler errorHandler)
			: base(pivotField.PivotTable, pivotField.Items, sourceIndex, moveType, errorHandler) {
			this.pivotField = pivotField;
		}
		/// <summary>
		/// Bounds moves by the collection's DataItemsCount, not its full size, so entries past the
		/// data items are outside the movable range.
		/// </summary>
		protected override int Count { get { return ((PivotItemCollection)Collection).DataItemsCount; } }
		protected override void ProcessItem(PivotItem item) {
			// Runs for each processed item, so any move leaves the owning field with manual sort
			// order.
			pivotField.SortType = PivotTableSortTypeField.Manual;
		}
	}
}
