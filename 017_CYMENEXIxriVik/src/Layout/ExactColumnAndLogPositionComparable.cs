/*
 * Places a document log position relative to a column: 1 when the column starts after it, 0 when
 * the column holds it, -1 when the column ends before it. For a column with inner tables, it walks
 * from the paragraph's cell out through its parent cells. It stops at the first table laid out in
 * this column and decides by that table's or cell's rows. Otherwise it uses the column's last
 * position.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Layout {
	#region ExactColumnAndLogPositionComparable
	public class ExactColumnAndLogPositionComparable : IComparable<Column> {
		readonly IxriVik.Model.PieceTable pieceTable;
		readonly IxriVik.Model.DocumentLogPosition logPosition;
		public ExactColumnAndLogPositionComparable(IxriVik.Model.PieceTable pieceTable, IxriVik.Model.DocumentLogPosition logPosition) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.logPosition = logPosition;
		}
		public IxriVik.Model.DocumentLogPosition LogPosition { get { return logPosition; } }
		public IxriVik.Model.PieceTable PieceTable { get { return pieceTable; } }
		public int CompareTo(Column column) {
			IxriVik.Model.DocumentModelPosition firstPosition = column.GetFirstPosition(PieceTable);
			// A column that starts exactly at the position always holds it, so the table search is
			// skipped.
			if(firstPosition.LogPosition > logPosition)
				return 1;
			if(firstPosition.LogPosition == logPosition)
				return 0;
			IxriVik.Layout.TableLayout.TableViewInfoCollection innerTables = column.InnerTables;
			if(innerTables != null && innerTables.Count > 0) {
				IxriVik.Model.ParagraphIndex paragraphIndex = PieceTable.FindParagraphIndex(logPosition);
				IxriVik.Model.Paragraph paragraph = PieceTable.Paragraphs[paragraphIndex];
				// The loop starts at the innermost cell and moves one nesting level out per pass.
				// It ends when a table has no parent cell, or when the paragraph is in no cell at
				// all.
				for(IxriVik.Model.TableCell cell = paragraph.GetCell(); cell != null; cell = cell.Table.ParentCell) {
					IxriVik.Layout.TableLayout.TableCellViewInfo cellViewInfo;
					IxriVik.Layout.TableLayout.TableViewInfo table = FindTable(innerTables, cell, out cellViewInfo);
					if(table != null) {
						if(table.SingleColumn)
							return 0;
						if(cellViewInfo != null) {
							if(cellViewInfo.SingleColumn)
								return 0;
							// A valid empty cell is treated as lying wholly before the position.
							if(cellViewInfo.ValidEmptyCell)
								return -1;
							// A cell with no row in this column, or no last row, puts the column
							// after the position.
							Row firstRow = cellViewInfo.GetFirstRow(column);
							if(firstRow == null)
								return 1;
							IxriVik.Model.DocumentLogPosition logPos = firstRow.GetFirstPosition(PieceTable).LogPosition;
							if(logPos > logPosition)
								return 1;
							Row lastRow = cellViewInfo.GetLastRow(column);
							if(lastRow != null) {
								IxriVik.Model.DocumentLogPosition lastLogPosition = lastRow.GetLastPosition(PieceTable).LogPosition;
								if(lastLogPosition < logPosition)
									return -1;
								else
									return 0;
							}
							else
								return 1;
						}
						else {
							// With no cell view, the sign comes from row indexes: top row 3 and
							// the cell in row 1 give 2, so the column lies after the position.
							return table.TopRowIndex - cell.Table.Rows.IndexOf(cell.Row);
						}
					}
				}
			}
			// This is reached when there are no inner tables or when no enclosing table was found
			// in this column.
			IxriVik.Model.DocumentModelPosition lastPosition = column.GetLastPosition(PieceTable);
			if(lastPosition.LogPosition >= logPosition)
				return 0;
			return -1;
		}
		/// <summary>
		/// Returns the last table, among those scanned so far, whose model table matches the cell's
		/// table. Scanning stops at the first cell view for the cell. If no cell view is found,
		/// cellViewInfo is null and the last matching table in the whole collection is returned.
		/// </summary>
		TableLayout.TableViewInfo FindTable(IxriVik.Layout.TableLayout.TableViewInfoCollection tables, IxriVik.Model.TableCell cell, out IxriVik.Layout.TableLayout.TableCellViewInfo cellViewInfo) {
			TableLayout.TableViewInfo lastTable = null;
			for(int i = 0; i < tables.Count; i++) {
				IxriVik.Layout.TableLayout.TableViewInfo table = tables[i];
				if(table.Table == cell.Table)
					lastTable = table;
				TableLayout.TableCellViewInfoCollection cells = table.Cells;
				for(int j = 0; j < cells.Count; j++) {
					if(cells[j].Cell == cell) {
						cellViewInfo = cells[j];
						return lastTable;
					}
				}
			}
			cellViewInfo = null;
			return lastTable;
		}
	}
	#endregion
}
