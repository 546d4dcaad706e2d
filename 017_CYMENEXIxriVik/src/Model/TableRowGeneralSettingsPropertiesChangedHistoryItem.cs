/*
 * History entry tied to one piece table and one table row, reporting the row's general settings as
 * its changed object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TableRowGeneralSettingsPropertiesChangedHistoryItem : TableRowPropertiesChangedHistoryItemBase {
		public TableRowGeneralSettingsPropertiesChangedHistoryItem(PieceTable pieceTable, TableRow tableRow) : base(pieceTable, tableRow) {
		}
		/// <summary>
		/// The object is read from the row's properties on each call and is not cached.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return TableRow.Properties.GeneralSettings;
		}
	}
}
