/*
 * Shared helpers for modifiers that reset formatting to the workbook's default cell format. Each
 * ClearFormat overload skips items already at the default. On a protected sheet it records the
 * effective locked flag before the reset and writes it back explicitly if the reset changed it, so
 * clearing formats leaves locking as it was. ClearExistingCells also leaves untouched any cell in
 * a row that is both filtered and hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model
{
	public abstract class ClearRangeFormatModifierBase : RangeFormatModifierBase
	{
		protected ClearRangeFormatModifierBase(int index, CellRange range) :
			base(index, range)
		{
		}
		/// <summary>
		/// Passed to IsRowFiltered when deciding whether a cell in a hidden row is skipped.
		/// </summary>
		public List<CellRange> FilteredRanges { get; set; }
		protected int DefaultFormatIndex { get { return Sheet.Workbook.StyleSheet.DefaultCellFormatIndex; } }
		protected void ClearExistingCells()
		{
			bool isSheetProtected = Sheet.IsProtected;
			foreach (ICellBase item in Range.GetExistingCellsEnumerable())
			{
				ICell cell = item as ICell;
				if (cell.FormatIndex == DefaultFormatIndex)
					continue;
				ClearCell(cell, isSheetProtected);
			}
		}
		void ClearCell(ICell cell, bool sheetIsProtected)
		{
			int rowIndex = cell.RowIndex;
			// Only rows that are both filtered and hidden are skipped; cells in rows that are
			// hidden for other reasons are still cleared.
			if (Sheet.IsRowFiltered(rowIndex, FilteredRanges) && !Sheet.IsRowVisible(rowIndex))
				return;
			if (sheetIsProtected)
			{
				bool locked = cell.ActualProtection.Locked;
				ClearFormatCore(cell);
				if (locked != cell.ActualProtection.Locked)
				{
					((IFormatBaseBatchUpdateable)cell).ApplyProtection = true;
					cell.Protection.Locked = locked;
				}
			}
			else
				ClearFormatCore(cell);
		}
		/// <summary>
		/// Visits every cell of the range, not only the existing ones, and resets each through
		/// ClearFormat.
		/// </summary>
		protected void CreateEmptyCells(CellRange range)
		{
			foreach (ICellBase item in range.GetAllCellsEnumerable())
			{
				ClearFormat(item as ICell);
			}
		}
		protected void ClearFormat(ICell cell)
		{
			if (cell.FormatIndex == DefaultFormatIndex)
				return;
			if (Sheet.IsProtected)
			{
				bool locked = cell.ActualProtection.Locked;
				ClearFormatCore(cell);
				if (locked != cell.ActualProtection.Locked)
				{
					((IFormatBaseBatchUpdateable)cell).ApplyProtection = true;
					cell.Protection.Locked = locked;
				}
			}
			else
				ClearFormatCore(cell);
		}
		protected void ClearFormat(Column column)
		{
			if (column.FormatIndex == DefaultFormatIndex)
				return;
			if (Sheet.IsProtected)
			{
				bool locked = column.ActualProtection.Locked;
				ClearFormatCore(column);
				if (locked != column.ActualProtection.Locked)
				{
					column.ApplyProtection = true;
					column.Protection.Locked = locked;
				}
			}
			else
				ClearFormatCore(column);
		}
		protected void ClearFormat(Row row)
		{
			// Rows are judged by ApplyStyle rather than by their format index.
			if (!row.ApplyStyle)
				return;
			if (Sheet.IsProtected)
			{
				bool locked = row.ActualProtection.Locked;
				ClearFormatCore(row);
				if (locked != row.ActualProtection.Locked)
				{
					row.ApplyProtection = true;
					row.Protection.Locked = locked;
				}
			}
			else
				ClearFormatCore(row);
		}
		protected void ClearFormatCore(Row row)
		{
			row.ChangeIndexCore(DefaultFormatIndex, DocumentModelChangeActions.None);
			// Besides taking the default index, the row's custom-format state is reset.
			row.ResetIsCustomFormat();
		}
		protected void ClearFormatCore(Column column)
		{
			column.ChangeIndexCore(Column.CellFormatIndexAccessor, DefaultFormatIndex, DocumentModelChangeActions.None);
		}
		protected void ClearFormatCore(ICell cell)
		{
			cell.ApplyFormatIndex(DefaultFormatIndex);
		}
		protected int FindFirstIndex<T>(IList<T> items, IComparable<T> comparable)
		{
			// A negative result is bitwise-complemented, as List<T>.BinarySearch does for a miss,
			// so scanning starts at the insertion point.
			int first = Algorithms.BinarySearchReverseOrder(items, comparable);
			if (first < 0)
				first = ~first;
			return first;
		}
		/// <summary>
		/// Collects non-default columns, starting from the first one found for the range's left
		/// index and stopping at the first column whose Index exceeds the right index.
		/// </summary>
		protected List<Column> GetIntersectedColumns()
		{
			List<Column> result = new List<Column>();
			IList<Column> columns = Columns.InnerList;
			int columnCount = columns.Count;
			if (columns.Count <= 0)
				return result;
			int right = Range.RightColumnIndex;
			int first = FindFirstIndex(columns, new ColumnComparable(Range.LeftColumnIndex));
			for (int i = first; i < columnCount; i++)
			{
				Column column = columns[i];
				if (column.Index > right)
					break;
				if (column.FormatIndex != DefaultFormatIndex)
					result.Add(column);
			}
			return result;
		}
		protected void ClearExistingRows(int nearItemIndex, int farItemIndex)
		{
			foreach (Row row in ((IRowCollectionGeneric<Row>)Rows).GetExistingRows(nearItemIndex, farItemIndex, false))
				ClearFormat(row);
		}
	}
}
