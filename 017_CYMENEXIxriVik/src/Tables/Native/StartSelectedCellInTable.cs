/*
 * Holds selection state for just the cell where a table selection began and the document position
 * it started from. It counts as one selected cell when a cell is set and as empty otherwise.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Tables.Native
{
	#region StartSelectedCellInTable
	public class StartSelectedCellInTable : ISelectedTableStructureBase
	{
		TableCell firstSelectedCell;
		DocumentLogPosition originalStartLogPostition;
		public StartSelectedCellInTable()
		{
		}
		public StartSelectedCellInTable(ISelectedTableStructureBase old)
			: this(old.FirstSelectedCell, old.OriginalStartLogPosition)
		{
		}
		public StartSelectedCellInTable(TableCell firstSelectedCell, DocumentLogPosition originalStartLogPosition)
		{
			this.firstSelectedCell = firstSelectedCell;
			this.originalStartLogPostition = originalStartLogPosition;
		}
		public TableCell FirstSelectedCell { get { return firstSelectedCell; } }
		public bool IsNotEmpty { get { return firstSelectedCell != null; } }
		public DocumentLogPosition OriginalStartLogPosition { get { return originalStartLogPostition; } }
		public void SetFirstSelectedCell(TableCell startCell, DocumentLogPosition pos)
		{
			this.firstSelectedCell = startCell;
			this.originalStartLogPostition = pos;
		}
		public int Count { get { return FirstSelectedCell == null ? 0 : 1; } }
		public bool SelectedOnlyOneCell { get { return true; } }
		/// <summary>
		/// Finds the matching cell in targetPieceTable: it shifts the log position of the cell's
		/// first paragraph by delta and takes the cell of the paragraph found there. The start
		/// position is shifted by the same delta. firstSelectedCell must be non-null.
		/// </summary>
		public ISelectedTableStructureBase CloneWithShift(PieceTable targetPieceTable, int delta)
		{
			ParagraphIndex startCellStartParagraphIndex = firstSelectedCell.StartParagraphIndex;
			Paragraph paragraph = firstSelectedCell.PieceTable.Paragraphs[startCellStartParagraphIndex];
			DocumentLogPosition newCellLogPosition = paragraph.LogPosition + delta;
			Paragraph shiftParagraph = targetPieceTable.FindParagraph(newCellLogPosition);
			TableCell newCell = shiftParagraph.GetCell();
			return new StartSelectedCellInTable(newCell, originalStartLogPostition + delta);
		}
		/// <summary>
		/// Copies this cell's properties onto the first selected cell of the given structure.
		/// </summary>
		public void CopyProperties(ISelectedTableStructureBase selectedCells)
		{
			TableCell cell = selectedCells.FirstSelectedCell;
			cell.Properties.CopyFrom(FirstSelectedCell.Properties);
		}
	}
	#endregion
}
