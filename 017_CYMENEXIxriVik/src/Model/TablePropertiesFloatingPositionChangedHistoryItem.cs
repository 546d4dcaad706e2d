/*
 * History entry tied to one piece table and one table, reporting the table's floating position as
 * its changed object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TablePropertiesFloatingPositionChangedHistoryItem : TablePropertiesChangedHistoryItemBase {
		public TablePropertiesFloatingPositionChangedHistoryItem(PieceTable pieceTable, Table table) : base(pieceTable, table) {
		}
		/// <summary>
		/// The object is read through the table's properties on each call and is not cached.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return Table.TableProperties.FloatingPosition;
		}
	}
}
