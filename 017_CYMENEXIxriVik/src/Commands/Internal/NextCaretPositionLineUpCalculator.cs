/*
 * Supplies the upward-direction hooks that the base caret calculator calls when moving one line
 * up. Row and area indices step back by one and stop at zero. The previous page view row is
 * consulted only once the caret is on a column's top row. When the caret starts in a table cell
 * whose text is not laid out left to right, top to bottom, several overrides replace the base
 * behaviour. These overrides pick the neighbouring cell, the row inside it and the horizontal
 * caret offset from the text directions of the source and target cells. Otherwise every override
 * defers to the base class.
 */
#region Using Directives

using System;
using System.Diagnostics;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Commands.Internal
{
	#region NextCaretPositionLineUpCalculator
	public class NextCaretPositionLineUpCalculator : NextCaretPositionUpDirectionCalculator
	{
		/// <summary>
		/// The cell holding the caret when the calculator was made; it may be null, and all
		/// vertical-text handling is keyed on it.
		/// </summary>
		readonly TableCellViewInfo cellViewInfo;
		public NextCaretPositionLineUpCalculator(IRichEditControl control, TableCellViewInfo cellViewInfo) : base(control)
		{
			this.cellViewInfo = cellViewInfo;
		}
		/// <summary>
		/// Is false when there is no source cell or its text runs left to right, top to bottom;
		/// each vertical override then defers to the base.
		/// </summary>
		bool InVerticalCell { get { return cellViewInfo != null && CurrentCellTextDirection != CYMENEX.Office.TextDirection.LeftToRightTopToBottom; } }
		CYMENEX.Office.TextDirection CurrentCellTextDirection { get { return cellViewInfo.Cell.GetActualTextDirection(); } }
		/// <summary>
		/// Example: row 3 gives row 2, while row 0 stays at 0 because of the clamp.
		/// </summary>
		protected internal override int GetNextLayoutRowIndexInDirection(int sourceRowIndex)
		{
			return Math.Max(sourceRowIndex - 1, 0);
		}
		protected internal override int GetNextLayoutAreaIndexInDirection(int sourceAreaIndex)
		{
			return Math.Max(sourceAreaIndex - 1, 0);
		}
		protected internal override Row GetTargetLayoutRowInCell(RowCollection rows)
		{
			return rows.Last;
		}		
		protected internal override bool ShouldObtainTargetPageViewInfo(int sourceRowIndex, int sourceRowCount)
		{
			Debug.Assert(sourceRowIndex >= 0);
			// Only the top row of a column sends the search to an earlier page view row.
			return sourceRowIndex == 0;
		}
		protected internal override PageViewInfoRow ObtainExistingTargetPageViewInfoRow(PageViewInfoRowCollection pageRows, int currentRowIndex)
		{
			// Expects currentRowIndex of at least 1 and returns the page view row just above it.
			return pageRows[currentRowIndex - 1];
		}
		/// <summary>
		/// Picks the floating table whose last formatter position is greatest; because the test is
		/// &gt;=, a tie goes to the later table. It returns the first column of that table's first
		/// page area, or null when the area has no floating tables.
		/// </summary>
		protected override Column GetTargetFloatingTableColumn(PageArea pageArea)
		{
			FormatterPosition minPosition = FormatterPosition.MinValue;
			int index = -1;
			for (int i = 0; i < pageArea.FloatingTables.Count; i++)
			{
				FormatterPosition position = pageArea.FloatingTables[i].GetLastFormatterPosition();
				if (position >= minPosition)
				{
					index = i;
					minPosition = position;
				}
			}
			if (index == -1)
				return null;
			return pageArea.FloatingTables[index].Page.Areas.First.Columns.First;
		}
		protected override Column GetTargetColumnAmongIntersected(Column pageColumn, Column floatingTableColumn)
		{
			// The column reaching lower down wins; when the bottoms are equal, the floating
			// table's column is chosen.
			if (pageColumn.Bounds.Bottom > floatingTableColumn.Bounds.Bottom)
				return pageColumn;
			return floatingTableColumn;
		}
		protected internal override TableCellViewInfo GetTargetCellViewInfoFromNextTableRow(TableCellViewInfo cell, int x)
		{
			if (!InVerticalCell)
				return base.GetTargetCellViewInfoFromNextTableRow(cell, x);
			// Inside vertical text, moving up crosses cells: bottom-to-top text goes to the
			// previous cell, and other vertical directions go to the next cell.
			if (cell.Cell.GetActualTextDirection() == CYMENEX.Office.TextDirection.BottomToTopLeftToRight)
				return cell.GetPreviousCell();
			else
				return cell.GetNextCell();
		}
		protected internal override Row MoveFromInnerIntoOuterTable(TableCellViewInfo innerSourceCellViewInfo, Column column, TableCellViewInfo innerFirstCellInTableRow, int caretX)
		{
			if (!InVerticalCell)
				return base.MoveFromInnerIntoOuterTable(innerSourceCellViewInfo, column, innerFirstCellInTableRow, caretX);
			// Leaving the table's last cell lands on the row just after that cell's last row; any
			// other cell lands on its own first row.
			if (innerSourceCellViewInfo.Cell.IsLastCellInTable)
				return column.Rows[innerSourceCellViewInfo.GetLastRowIndex() + 1];
			else
				return column.Rows[innerSourceCellViewInfo.GetFirstRowIndex()];
		}
		protected override CharacterBox GetTargetCharacter(Row row, int caretX)
		{
			if (!InVerticalCell)
				return base.GetTargetCharacter(row, caretX);
			TableCellViewInfo targetCellViewInfo = row.GetCellViewInfo();
			if (targetCellViewInfo == null)
			{
				// A target row outside any table cell is entered from its start.
				caretX = 0; return base.GetTargetCharacter(row, caretX);
			}
			if (targetCellViewInfo.Equals(cellViewInfo))
				return base.GetTargetCharacter(row, caretX);
			CYMENEX.Office.TextDirection targetCellTextDirection = targetCellViewInfo.Cell.GetActualTextDirection();
			if (targetCellTextDirection == CurrentCellTextDirection)
			{
				// When both cells run bottom to top, a cell in the same table row is entered at
				// offset 0, and one in another table row at the row's right edge.
				if (CurrentCellTextDirection == CYMENEX.Office.TextDirection.BottomToTopLeftToRight)
				{
					if (targetCellViewInfo.Cell.RowIndex == cellViewInfo.Cell.RowIndex)
						caretX = 0;
					else
						caretX = row.Bounds.Right;
					return base.GetTargetCharacter(row, caretX);
				}
				else
				{
					// When both cells share another vertical direction, the offset moves right by
					// the source cell's width.
					caretX += cellViewInfo.Width;
					return base.GetTargetCharacter(row, caretX);
				}
			}
			else
			{
				if (CurrentCellTextDirection != CYMENEX.Office.TextDirection.BottomToTopLeftToRight)
				{
					caretX = 0;
					return base.GetTargetCharacter(row, caretX);
				}
				else
				{
					// For a bottom-to-top source, a horizontal target is entered at its right
					// edge. A differently oriented vertical target is entered at the right edge
					// only when it sits in the same table row; otherwise it is entered at offset
					// 0.
					if (targetCellTextDirection == CYMENEX.Office.TextDirection.LeftToRightTopToBottom)
						caretX = row.Bounds.Right;
					else
					{
						if (targetCellViewInfo.Cell.RowIndex == cellViewInfo.Cell.RowIndex)
							caretX = row.Bounds.Right;
						else
							caretX = 0;
					}
					return base.GetTargetCharacter(row, caretX);
				}
			}
		}
		protected internal override Row GetTargetLayoutRowCore(RowCollection rows)
		{
			if (!InVerticalCell)
				return base.GetTargetLayoutRowCore(rows);
			// Top-to-bottom, right-to-left text looks to the cell on the left; the other vertical
			// directions look to the right.
			if(CurrentCellTextDirection == CYMENEX.Office.TextDirection.TopToBottomRightToLeft)
				return GetRowInLeftCell(rows);
			else
				return GetRowInRightCell(rows);
		}
		/// <summary>
		/// Takes the last row, unless that row belongs to a cell in a different table row, in which
		/// case it takes the first.
		/// </summary>
		Row GetRowInLeftCell(RowCollection rows)
		{
			Row lastrow = rows.Last;
			TableCellViewInfo targetCellViewInfo = lastrow.GetCellViewInfo();
			if (targetCellViewInfo != null && targetCellViewInfo.Cell.RowIndex != cellViewInfo.Cell.RowIndex)
				return rows.First;
			else
				return lastrow;
		}
		/// <summary>
		/// Mirrors GetRowInLeftCell: takes the first row, unless its cell lies in another table
		/// row, in which case it takes the last.
		/// </summary>
		Row GetRowInRightCell(RowCollection rows)
		{
			Row firstRow = rows.First;
			TableCellViewInfo targetCellViewInfo = firstRow.GetCellViewInfo();
			if (targetCellViewInfo != null && targetCellViewInfo.Cell.RowIndex != cellViewInfo.Cell.RowIndex)
				return rows.Last;
			else
				return firstRow;
		}
		protected internal override Row GetTargetLayoutRowObtainTargetPageViewInfoCore(PageViewInfo pageViewInfo, ref int caretX, Page page, int areaIndexInPage, Column column, int rowIndexInColumn, TableCellViewInfo sourceCellViewInfo)
		{
			if (!InVerticalCell)
				return base.GetTargetLayoutRowObtainTargetPageViewInfoCore(pageViewInfo, ref caretX, page, areaIndexInPage, column, rowIndexInColumn, sourceCellViewInfo);
			// Vertical cells skip the page view lookup and resolve the row straight from the
			// column and row index.
			return ObtainTargetLayoutRow(rowIndexInColumn, caretX, column, sourceCellViewInfo);
		}
	}
	#endregion
}
