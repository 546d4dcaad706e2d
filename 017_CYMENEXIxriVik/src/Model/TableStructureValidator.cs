/*
 * Checks every table in an imported document against the column grid of its first row, and aborts
 * the import through the importer when a later row overruns that grid. CheckTablesStructure walks
 * all piece tables. For each table, the first row's width sizes an array that every row then fills
 * from left to right.
 */
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Model {
	public static class TableStructureValidator {
		public static void CheckTablesStructure(DocumentModelImporter importer) {
			DocumentModel documentModel = (DocumentModel)(object)importer.DocumentModel;
			foreach (PieceTable pieceTable in documentModel.GetPieceTables(false)) {
				foreach (Table table in pieceTable.Tables)
					CheckTableStructure(table, importer);
			}
		}
		static void CheckTableStructure(Table table, DocumentModelImporter importer) {
			TableRowCollection rows = table.Rows;
			int rowCount = rows.Count;
			// Tables with zero or one row have nothing to compare against the first row, so they
			// are skipped.
			if (rowCount <= 1)
				return;
			TableRow firstRow = rows[0];
			// The grid width is GridBefore + GridAfter plus the sum of the cell spans; for
			// example, 1 before, spans 2 and 1, and 0 after give 4 columns.
			int columnCount = firstRow.GridBefore + firstRow.GridAfter;
			TableCellCollection cells = firstRow.Cells;
			int count = cells.Count;
			for (int i = 0; i < count; i++) {
				columnCount += cells[i].ColumnSpan;
			}
			int[] cellIndices = new int[columnCount];
			// The first row fills the array exactly; later rows that need more columns throw in
			// ApplyCellIndices, while shorter rows pass.
			CalculateRowCellIndices(cellIndices, firstRow, importer);
			for (int i = 1; i < rowCount; i++)
				CalculateRowCellIndices(cellIndices, rows[i], importer);
		}
		static void CalculateRowCellIndices(int[] cellIndices, TableRow row, DocumentModelImporter importer) {
			TableCellCollection cells = row.Cells;
			int count = cells.Count;
			int columnIndex = 0;
			// Marker 0 fills the GridBefore columns, i + 1 marks cell i, and count + 1 fills the
			// GridAfter columns.
			columnIndex = ApplyCellIndices(cellIndices, columnIndex, row.GridBefore, 0, importer);
			for (int i = 0; i < count; i++) {
				columnIndex = ApplyCellIndices(cellIndices, columnIndex, cells[i].ColumnSpan, i + 1, importer);
			}
			columnIndex = ApplyCellIndices(cellIndices, columnIndex, row.GridAfter, count + 1, importer);
		}
		static int ApplyCellIndices(int[] cellIndices, int startColumnIndex, int columnCount, int cellIndex, DocumentModelImporter importer) {
			// For example, in a 4-column grid a span of 2 starting at column 3 reaches 5 > 4, so
			// the file is rejected.
			if (startColumnIndex + columnCount > cellIndices.Length)
				importer.ThrowInvalidFile();
			for (int i = startColumnIndex; i < startColumnIndex + columnCount; i++)
				cellIndices[i] = cellIndex;
			// Cancellation is checked after each span, so a long table can stop partway through
			// the check.
			importer.CancellationProvider.ThrowIfCancellationRequested();
			return startColumnIndex + columnCount;
		}
	}
}
