/*
 * History entry tied to one piece table and one table, reporting the table's cell spacing as its
 * changed object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TablePropertiesCellSpacingChangedHistoryItem : TablePropertiesChangedHistoryItemBase {
		public TablePropertiesCellSpacingChangedHistoryItem(PieceTable pieceTable, Table table) : base(pieceTable, table) {
		}
		/// <summary>
		/// The object is read through the table's properties on each call and is not cached.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return Table.TableProperties.CellSpacing;
		}
	}
}
