/*
 * Turns a start and an end table cell into the rectangle of cells between them, measured in grid
 * columns. CalculateCore derives the left and right grid columns and the row range. Each row then
 * adds the cells that overlap those columns to a SelectedCellsCollection, in reverse order when
 * the selection runs upward or leftward. SetStartCell begins a selection from a document position
 * before the end cell is known.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Tables.Native
{
	#region TableStructureBySelectionCalculator
	public class TableStructureBySelectionCalculator
	{
		readonly PieceTable pieceTable;
		#region C-tor
		public TableStructureBySelectionCalculator(PieceTable pieceTable)
		{
			this.pieceTable = pieceTable;
		}
		#endregion
		public PieceTable ActivePieceTable { get { return pieceTable; } }
		bool CalculateSelectedCells(SelectedCellsCollection result, TableRow row, int leftColumnIndex, int rightColumnIndex, bool reversed)
		{
			// rowGridAfter holds the grid column just past the current cell, starting from
			// GridBefore. For example, with GridBefore 1, spans 2, 1, 3 and columns 2 to 3: cell 0
			// ends at 3 and becomes min; cell 1 ends at 4, passes column 3, becomes max and stops
			// the loop.
			int rowGridAfter = row.GridBefore;
			int min = int.MaxValue;
			int max = int.MinValue;
			for (int i = row.Cells.Count, j = 0; j != i; j++)
			{
				rowGridAfter += row.Cells[j].ColumnSpan;
				if (leftColumnIndex < rowGridAfter)
					min = Math.Min(min, j);
				if (rightColumnIndex < rowGridAfter)
				{
					max = Math.Max(max, j);
					break;
				}
				max = Math.Max(max, j);
			}
			// Fails when the row has no cells or no cell reaches leftColumnIndex. If no cell
			// passes rightColumnIndex, the last cell becomes max.
			if (min == int.MaxValue || max == int.MinValue)
				return false;
			// A reversed interval stores the right cell as its start.
			if (reversed)
				result.AddSelectedCells(row, max, min);
			else
				result.AddSelectedCells(row, min, max);
			return true;
		}
		public ISelectedTableStructureBase SetStartCell(DocumentLogPosition pos)
		{
			// A position outside any cell gives an empty start record; otherwise the result is a
			// collection holding the start cell.
			TableCell startCell = ActivePieceTable.FindParagraph(pos).GetCell();
			if (startCell == null)
				return new StartSelectedCellInTable(null, pos);
			else
			{
				SelectedCellsCollection result = new SelectedCellsCollection();
				result.SetFirstSelectedCell(startCell, pos);
				return result;
			}
		}
		public SelectedCellsCollection Calculate(TableCell startCell, TableCell endCell)
		{
			return Calculate(startCell, endCell, false);
		}
		public SelectedCellsCollection Calculate(TableCell startCell, TableCell endCell, bool isColumnSelected)
		{
			Table table = null;
			if (startCell.Table == endCell.Table)
				table = startCell.Table;
			else
				Exceptions.ThrowInternalException();
			return CalculateCore(startCell, endCell, table, isColumnSelected);
		}
		SelectedCellsCollection CalculateCore(TableCell startCell, TableCell endCell, Table table, bool isColumnSelected)
		{
			int startCellColumnIndex = startCell.GetStartColumnIndexConsiderRowGrid();
			int endCellColumnIndex = endCell.GetStartColumnIndexConsiderRowGrid();
			int leftColumnIndex = GetLeftColumnIndex(startCellColumnIndex, endCellColumnIndex);
			int rightColumnIndex = GetRightColumnIndex(startCell, endCell, startCellColumnIndex, endCellColumnIndex, isColumnSelected);
			// Selecting a column covers every row, and its right edge comes from the start cell
			// alone.
			int startRowIndex = isColumnSelected ? 0 : startCell.RowIndex;
			int endRowIndex = isColumnSelected ? startCell.Table.Rows.Count - 1 : endCell.RowIndex;
			int topRowIndex = Math.Min(startRowIndex, endRowIndex);
			int bottomRowIndex = Math.Max(startRowIndex, endRowIndex);
			// The selection is reversed when the end lies above the start, or, within one row, to
			// its left.
			bool reversed = endRowIndex == startRowIndex ? endCellColumnIndex < startCellColumnIndex : endRowIndex < startRowIndex;
			return CalculateSelectedCells(table, topRowIndex, bottomRowIndex, leftColumnIndex, rightColumnIndex, reversed);
		}
		int GetLeftColumnIndex(int startCellColumnIndex, int endCellColumnIndex)
		{
			return Math.Min(startCellColumnIndex, endCellColumnIndex);
		}
		int GetRightColumnIndex(TableCell startCell, TableCell endCell, int startCellColumnIndex, int endCellColumnIndex, bool isColumnSelected)
		{
			if (isColumnSelected)
				return startCellColumnIndex + startCell.ColumnSpan - 1;
			// The right edge is the last column of the cell that starts further right. For
			// example, an end cell at column 4 spanning 2 gives 5.
			if (endCellColumnIndex >= startCellColumnIndex)
				return endCellColumnIndex + endCell.ColumnSpan - 1;
			return startCellColumnIndex + startCell.ColumnSpan - 1;
		}
		SelectedCellsCollection CalculateSelectedCells(Table table, int topRowIndex, int bottomRowIndex, int leftColumnIndex, int rightColumnIndex, bool reversed)
		{
			SelectedCellsCollection result = new SelectedCellsCollection();
			// Rows are visited starting from the start cell's row. The first row with no matching
			// cells ends the walk, so rows past it are not added.
			if (reversed)
			{
				for (int i = bottomRowIndex; i >= topRowIndex; i--)
					if (!CalculateSelectedCells(result, table.Rows[i], leftColumnIndex, rightColumnIndex, reversed))
						break;
			}
			else
			{
				for (int i = topRowIndex; i <= bottomRowIndex; i++)
					if (!CalculateSelectedCells(result, table.Rows[i], leftColumnIndex, rightColumnIndex, reversed))
						break;
			}
			return result;
		}
	}
	#endregion
}
