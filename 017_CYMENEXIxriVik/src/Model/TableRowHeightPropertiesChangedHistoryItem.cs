/*
 * History entry tied to one piece table and one table row, reporting the row's height as its
 * changed object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TableRowHeightPropertiesChangedHistoryItem : TableRowPropertiesChangedHistoryItemBase {
		public TableRowHeightPropertiesChangedHistoryItem(PieceTable pieceTable, TableRow row) : base(pieceTable, row) {
		}
		/// <summary>
		/// The object is read from the row's properties on each call and is not cached.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return TableRow.Properties.Height;
		}
	}
}
