/*
 * Joins two or more tables into the first one. A width grid is computed for each table against a
 * join position at the end of the first table's last cell. Then, inside one history transaction,
 * each later table's rows are moved into the first table and the emptied table is removed.
 * TableGridMerger reconciles the grids using per-table row counts, and finally the combined table
 * is fixed up. Grids are computed before any row moves, so each one reflects its source table as
 * it was.
 */
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableJoinSeveralTablesCommand
	public class PieceTableJoinSeveralTablesCommand : PieceTableTableBaseCommand {
		readonly Table[] tables;
		readonly DocumentLogPosition joinPosition;
		public PieceTableJoinSeveralTablesCommand(PieceTable pieceTable, Table[] tables)
			: base(pieceTable) {
			CYMENEX.Utils.Guard.ArgumentNotNull(tables, "tables");
			// At least two tables are required; fewer throws.
			if (tables.Length < 2)
				CYMENEX.Office.Utils.Exceptions.ThrowArgumentException("tables.Length", tables.Length);
			this.tables = tables;
			ParagraphIndex paragraphIndexInLastCellOfFirstTable = tables[0].LastRow.LastCell.EndParagraphIndex;
			// Fixed at construction, before any rows are moved.
			this.joinPosition = PieceTable.Paragraphs[paragraphIndexInLastCellOfFirstTable].EndLogPosition;
		}
		protected override bool SuppressTracking { get { return true; } }
		protected internal override void ExecuteCore() {
			int tablePositionsCount = tables.Length;
			Tables.Native.TableGrid[] tableGrids = new Tables.Native.TableGrid[tablePositionsCount];
			for (int i = 0; i < tablePositionsCount; i++) {
				Tables.Native.JoinTableWidthResultCalculator joinTableWidthResultCalculator = new Tables.Native.JoinTableWidthResultCalculator();
				Tables.Native.TableWidthResult result = joinTableWidthResultCalculator.Calculate(tables[i], joinPosition, DocumentModel);
				tableGrids[i] = result.Grid;
			}
			using (HistoryTransaction transaction = new HistoryTransaction(DocumentModel.History)) {
				// Row counts kept in source order let the merger map each contiguous block of rows
				// in the joined table back to its own grid.
				int[] tableRowsCount = new int[tablePositionsCount];
				Table first = tables[0];
				tableRowsCount[0] = first.Rows.Count;
				for (int i = 1; i < tablePositionsCount; i++) {
					Table second = tables[i];
					bool tablePropertiesAreSame = first.TableProperties.AreSame(second.TableProperties);
					tableRowsCount[i] = second.Rows.Count;
					TableRowCollection rows = second.Rows;
					for (int j = 0, count = rows.Count; j < count; j++) {
						// Index 0 is used on every pass because each move takes the row out of the
						// second table; the loop count was captured beforehand.
						TableRow row = second.Rows[0];
						// Copies the source table's properties into the row's exception so the
						// moved row keeps its look when the two tables' properties differ.
						if (!tablePropertiesAreSame)
							row.TablePropertiesException.CopyFrom(row.Table.TableProperties);
						PieceTable.MoveTableRowToOtherTable(first, row);
					}
					PieceTable.DeleteTableFromTableCollection(second);
				}
				TableGridMerger merger = new TableGridMerger(tables);
				merger.MergeGrids(tableGrids, tableRowsCount);
				PieceTable.FixTable(first);
			}
		}
	}
	#endregion
}
