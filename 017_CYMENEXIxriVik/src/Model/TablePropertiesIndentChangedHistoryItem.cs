/*
 * History entry tied to one piece table and one table, reporting the table's indent as its changed
 * object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TablePropertiesIndentChangedHistoryItem : TablePropertiesChangedHistoryItemBase {
		public TablePropertiesIndentChangedHistoryItem(PieceTable pieceTable, Table table) : base(pieceTable, table) {
		}
		/// <summary>
		/// The object is read from the table's TableIndent property on each call and is not cached.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return Table.TableProperties.TableIndent;
		}
	}
}
