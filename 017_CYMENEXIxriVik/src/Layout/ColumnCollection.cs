/*
 * Holds layout columns, records which column a hit test landed in, and can drop a trailing empty
 * column.
 */
namespace CYMENEX.IxriVik.Layout {
	#region ColumnCollection
	public class ColumnCollection : BoxCollectionBase<Column> {
		protected internal override void RegisterSuccessfullItemHitTest(BoxHitTestCalculator calculator, Column item) {
			calculator.Result.Column = item;
			calculator.Result.IncreaseDetailsLevel(DocumentLayoutDetailsLevel.Column);
		}
		protected internal override void RegisterFailedItemHitTest(BoxHitTestCalculator calculator) {
			calculator.Result.Column = null;
		}
		/// <summary>
		/// Only the last column is checked. If there is no last column or it has content, nothing
		/// changes and false is returned.
		/// </summary>
		public bool TryRemoveEmptyLastColumn() {
			Column last = Last;
			if (last != null && last.IsEmpty) {
				RemoveAt(Count - 1);
				return true;
			}
			else
				return false;
		}
	}
	#endregion
}
