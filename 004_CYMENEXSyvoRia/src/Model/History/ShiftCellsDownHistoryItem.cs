/*
 * Undo and redo for inserting cells by shifting a range down: redo shifts the range down and undo
 * shifts it back up. Unlike the shift-up item, it saves no cells and writes only the range.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
	public class ShiftCellsDownHistoryItem : SpreadsheetHistoryItem {
		readonly CellRange range;
		public ShiftCellsDownHistoryItem(Worksheet sheet, CellRange range)
			: base(sheet) {
			this.range = range;
		}
		protected override void UndoCore() {
			Worksheet.ShiftCellsUpCore(range);
		}
		protected override void RedoCore() {
			Worksheet.ShiftCellsDownCore(range);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(range);
		}
	}
}
