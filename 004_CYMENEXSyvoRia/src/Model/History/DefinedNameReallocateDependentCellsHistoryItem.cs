/*
 * Undo step that moves a list of dependent cells between the CellsUsingThis collections of two
 * defined names. Each CellKey carries a sheet id, a column index and a row index, and the cell is
 * looked up again on every undo and redo. Redo adds each cell to the target name and removes it
 * from the source name; undo does the reverse. Write records both names by writer object id, then
 * the key count, then each key as a long.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Commands;
using CYMENEX.Office.Drawing.History;
using CYMENEX.Office.Model.Internal;
using CYMENEX.Office.History.Utils;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.DocumentFormats.Syntax.Core;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Comments;
using CYMENEX.SyvoRia.Model.Connections;
using CYMENEX.SyvoRia.Model.CustomXmlProperties;
using CYMENEX.SyvoRia.Model.ExternalReferences;
using CYMENEX.SyvoRia.Model.Feature;
using CYMENEX.SyvoRia.Model.MetaData;
using CYMENEX.SyvoRia.Model.QueryTables;
using CYMENEX.SyvoRia.Model.Security;
using CYMENEX.SyvoRia.Model.Threads;
using CYMENEX.SyvoRia.Model.Pivot;  
using CYMENEX.SyvoRia.Model.Formulas;
using CYMENEX.SyvoRia.Model.Tables;

namespace CYMENEX.SyvoRia.Model.History {
	public class DefinedNameReallocateDependentCellsHistoryItem : SpreadsheetWorkbookHistoryItem {
		DefinedName from;
		DefinedName to;
		/// <summary>
		/// Keys rather than cell objects are stored; each pass resolves them through Sheets.GetById
		/// and TryGetCell.
		/// </summary>
		List<CellKey> reallocate;
		public DefinedNameReallocateDependentCellsHistoryItem(DocumentModel workbook, DefinedName from, DefinedName to, List<CellKey> reallocate)
			: base(workbook)
		{
			this.from = from;
			this.to = to;
			this.reallocate = reallocate;
		}
		protected override void UndoCore() {
			foreach(CellKey key in reallocate) {
				Worksheet worksheet = Workbook.Sheets.GetById(key.SheetId);
				ICell cell = worksheet.TryGetCell(key.ColumnIndex, key.RowIndex);
				from.CellsUsingThis.Add(cell);
				to.CellsUsingThis.Remove(cell);
			}
		}
		protected override void RedoCore() {
			foreach(CellKey key in reallocate) {
				Worksheet worksheet = Workbook.Sheets.GetById(key.SheetId);
				ICell cell = worksheet.TryGetCell(key.ColumnIndex, key.RowIndex);
				to.CellsUsingThis.Add(cell);
				from.CellsUsingThis.Remove(cell);
			}
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			// The names are written as writer-assigned ids, source first, then target.
			writer.Write(writer.GetObjectId(from));
			writer.Write(writer.GetObjectId(to));
			// The count comes before the keys so a reader knows how many longs follow; for three
			// keys that is the count 3 followed by three longs.
			writer.Write(reallocate.Count);
			for(int i = 0; i < reallocate.Count; i++)
				writer.Write(reallocate[i].ToLong());
		}
	}
}
