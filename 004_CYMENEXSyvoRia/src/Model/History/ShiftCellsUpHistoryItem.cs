/*
 * Undo and redo for deleting cells by shifting a range up. Redo first saves the cells that exist
 * in the range, then shifts up; undo shifts down and puts the saved cells back into their rows.
 * The saved cells are registered and written as history objects, and Write and Read refer to them
 * by object id.
 */
using System.Collections.Generic;

using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;

namespace CYMENEX.SyvoRia.Model.History {
	public class ShiftCellsUpHistoryItem : SpreadsheetHistoryItem {
		readonly CellRange range;
		List<ICellBase> removedItems;
		public ShiftCellsUpHistoryItem(Worksheet sheet, CellRange range)
			: base(sheet) {
			this.range = range;
		}
		protected override void UndoCore() {
			Worksheet.ShiftCellsDownCore(range);
			// Each saved cell goes back into the row given by its own RowIndex, so cells return to
			// their original rows once the range is shifted down again.
			foreach (ICellBase cell in removedItems)
				Worksheet.Rows[cell.RowIndex].Cells.InsertInternal(cell as ICell);
			removedItems = null;
		}
		protected override void RedoCore() {
			removedItems = new List<ICellBase>();
			foreach (ICellBase cell in range.GetExistingCellsEnumerable())
				removedItems.Add(cell);
			Worksheet.ShiftCellsUpCore(range);
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			if (removedItems != null)
				foreach (ICellBase item in removedItems)
					writer.RegisterObject(item);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (removedItems != null)
				foreach (ICellBase item in removedItems)
					writer.WriteObject(item);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(range);
			writer.Write(removedItems != null);
			if (removedItems != null) {
				writer.Write(removedItems.Count);
				foreach (ICellBase item in removedItems)
					writer.Write(writer.GetObjectId(item));
			}
		}
		public override void Read(IHistoryReader reader) {
			bool hasItems = reader.ReadBoolean();
			if (hasItems) {
				removedItems = new List<ICellBase>();
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					removedItems.Add(reader.GetObject(reader.ReadInt32()) as ICellBase);
			}
		}
	}
}
