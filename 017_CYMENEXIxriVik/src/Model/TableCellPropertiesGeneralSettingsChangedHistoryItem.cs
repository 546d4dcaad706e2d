/*
 * History entry tied to one piece table and one table cell, reporting that cell's general settings
 * as its changed object.
 */
namespace CYMENEX.IxriVik.Model {
	public class TableCellPropertiesGeneralSettingsChangedHistoryItem : TableCellPropertiesChangedHistoryItemBase {
		public TableCellPropertiesGeneralSettingsChangedHistoryItem(PieceTable pieceTable, TableCell tableCell) : base(pieceTable, tableCell) {
		}
		/// <summary>
		/// The object is read from the cell on each call and is not stored in this item.
		/// </summary>
		public override CYMENEX.Office.IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			return TableCell.Properties.GeneralSettings;
		}
	}
}
