/*
 * Clears formatting in a column range. Cells already in the range with a non-default format are
 * reset first. Styled column records that overlap the range are reset next; any record that sticks
 * out past the range is split so only the part inside is cleared. Finally, every cell of the range
 * in rows with a non-default format is obtained and reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace CYMENEX.SyvoRia.Model
{
	public class ClearColumnsFormatModifier : ClearRangeFormatModifierBase
	{
		public ClearColumnsFormatModifier(int index, CellRange range)
			: base(index, range)
		{
		}
		public override RangeFormatModifierType Type { get { return RangeFormatModifierType.Range; } }
		public override void Apply(RangeFormatModifierCollection modifiers)
		{
			ClearExistingCells();
			ClearExistingColumns();
			CreateEmptyCellsByIntersectedRows();
		}
		void ClearExistingColumns()
		{
			if (Columns.InnerList.Count <= 0)
				return;
			IList<Column> columns = GetIntersectedColumns();
			int columnCount = columns.Count;
			if (columnCount <= 0)
				return;
			Column firstColumn = columns[0];
			// A single column is cleared directly when it lies inside the range, or through its
			// split-off part that lies within it.
			if (columnCount == 1)
			{
				ClearFormat(GetClearableColumn(firstColumn));
				return;
			}
			Column lastColumn = columns[columnCount - 1];
			int left = Range.LeftColumnIndex;
			int right = Range.RightColumnIndex;
			int intersectedColumnOffset = 0;
			int intersectedColumnCount = columns.Count;
			// The first and last intersected columns may extend past the range. Their inside parts
			// are cleared here, and the loop below skips them through the offset and the reduced
			// exclusive count.
			if (firstColumn.StartIndex < left)
			{
				intersectedColumnOffset++;
				ClearFormat(GetClearableColumnCore(left, firstColumn.EndIndex));
			}
			if (lastColumn.EndIndex > right)
			{
				intersectedColumnCount--;
				ClearFormat(GetClearableColumnCore(lastColumn.StartIndex, right));
			}
			ClearExistingColumnsCore(columns, intersectedColumnOffset, intersectedColumnCount);
		}
		/// <summary>
		/// For range 3..6: column 4..5 is returned as is, 1..8 is split to 3..6, 4..9 to 4..6, and
		/// 1..5 to 3..5.
		/// </summary>
		Column GetClearableColumn(Column column)
		{
			int left = Range.LeftColumnIndex;
			int right = Range.RightColumnIndex;
			bool columnStartsBeforeRange = column.StartIndex < left;
			bool columnEndAfterRange = column.EndIndex > right;
			if (!columnStartsBeforeRange && !columnEndAfterRange)
				return column;
			if (columnStartsBeforeRange & columnEndAfterRange)
				return GetClearableColumnCore(left, right);
			if (columnEndAfterRange)
				return GetClearableColumnCore(column.StartIndex, right);
			return GetClearableColumnCore(left, column.EndIndex);
		}
		Column GetClearableColumnCore(int firstIndex, int lastIndex)
		{
			return Columns.GetColumnRangesEnsureExist(firstIndex, lastIndex)[0];
		}
		void ClearExistingColumnsCore(IList<Column> columns, int firstIndex, int count)
		{
			for (int i = firstIndex; i < count; i++)
				ClearFormat(columns[i]);
		}
		/// <summary>
		/// Obtaining each cell lets it hold the default format at cell level while the row keeps
		/// its own format.
		/// </summary>
		void CreateEmptyCellsByIntersectedRows()
		{
			foreach (Row row in ((IRowCollectionGeneric<Row>)Rows).GetExistingRows(Range.TopRowIndex, Range.BottomRowIndex, false))
			{
				if (row.FormatIndex == DefaultFormatIndex)
					continue;
				int right = Range.RightColumnIndex;
				ICellCollection cells = row.Cells;
				for (int j = Range.LeftColumnIndex; j <= right; j++)
					ClearFormat(cells.GetCell(j));
			}
		}
	}
}
