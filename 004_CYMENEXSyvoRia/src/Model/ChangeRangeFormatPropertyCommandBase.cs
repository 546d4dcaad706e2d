/*
 * Sets one format property to a fixed value across every area of a range, handing each affected
 * row, column and cell to an IFormatModifier inside one BeginUpdate/EndUpdate pair. Each area is
 * routed by its shape: the whole sheet, a column interval, a row interval or a plain block of
 * cells. For column and row intervals, cells are first created at intersections where a different
 * format would otherwise apply, so the later pass over existing cells reaches them. Subclasses
 * supply the row, column and cell enumeration; ChangeRangeFormatPropertyCommand takes it from the
 * worksheet's collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Model
{
	public abstract class ChangeRangeFormatPropertyCommandBase<TValue> : ErrorHandledWorksheetCommand
	{
		#region Fields
		readonly CellRangeBase range;
		readonly TValue value;
		readonly IFormatModifier<TValue> modifier;
		#endregion
		protected ChangeRangeFormatPropertyCommandBase(CellRangeBase range, IFormatModifier<TValue> modifier, TValue value, IErrorHandler errorHadler) :
			base(range.Worksheet as Worksheet, errorHadler)
		{
			this.range = range;
			this.modifier = modifier;
			this.value = value;
		}
		/// <summary>
		/// Always succeeds, because this command makes no protection check.
		/// </summary>
		protected internal override bool Validate()
		{
			return true;
		}
		protected internal override void ExecuteCore()
		{
			// EndUpdate sits in finally, so the update bracket is closed even if a modifier
			// throws.
			this.DocumentModel.BeginUpdate();
			try
			{
				ModifyModel(range);
			}
			finally
			{
				this.DocumentModel.EndUpdate();
			}
		}
		void ModifyModel(CellRangeBase range)
		{
			foreach (CellRange item in range.GetAreasEnumerable())
				ModifyModelForSingleRange(item);
		}
		void ModifyModelForSingleRange(CellRange cellRange)
		{
			// An interval area is treated as the whole sheet, a column interval or a row interval;
			// any other area is modified cell by cell through GetAllCells.
			if (cellRange.RangeType == CellRangeType.IntervalRange)
			{
				CellIntervalRange intervalRange = (CellIntervalRange)cellRange;
				if (intervalRange.IsWholeWorksheetRange())
					ModifyEntireSheet(intervalRange);
				else
				{
					if (intervalRange.IsColumnInterval)
						ModifyColumns(intervalRange);
					else
						ModifyRows(intervalRange);
				}
			}
			else
				ModifyAllCells(cellRange);
		}
		void ModifyEntireSheet(CellRange sheetRange)
		{
			// Only rows that already carry a style are touched, but a column record is ensured for
			// every column index before the existing cells are modified.
			ModifyRowsCore(GetExistingRowsWithFomatting(0, IndicesChecker.MaxRowCount - 1));
			ModifyColumnsCore(GetColumnRangesEnsureExist(0, IndicesChecker.MaxColumnCount - 1));
			ModifyExistingCells(sheetRange);
		}
		void ModifyColumns(CellRange columnRange)
		{
			int left = columnRange.TopLeft.Column;
			int right = columnRange.BottomRight.Column;
			// Cells are created where styled rows cross these columns before anything is modified,
			// so ModifyExistingCells below also reaches those intersections.
			CreateRowsCellsInterceptWithColumnCells(left, right);
			ModifyColumnsCore(GetColumnRangesEnsureExist(left, right));
			ModifyExistingCells(columnRange);
		}
		void ModifyRows(CellRange rowRange)
		{
			int top = rowRange.TopLeft.Row;
			int bottom = rowRange.BottomRight.Row;
			// Rows in the interval are obtained or created, and unstyled rows get cells where
			// column formats differ, all before the rows themselves are modified.
			CreateRowsAndCellsInterceptWithColumnCells(top, bottom);
			ModifyRowsCore(GetAllRows(top, bottom));
			ModifyExistingCells(rowRange);
		}
		void ModifyAllCells(CellRange cellRange)
		{
			ModifyDocumentModelItems(GetCellsAccessors(GetAllCells(cellRange)));
		}
		void ModifyExistingCells(CellRange range)
		{
			ModifyDocumentModelItems(GetCellsAccessors(GetExistingCells(range)));
		}
		void ModifyColumnsCore(IEnumerator<Column> columns)
		{
			ModifyDocumentModelItems(columns);
		}
		void ModifyRowsCore(IEnumerator<Row> rows)
		{
			ModifyDocumentModelItems(rows);
		}
		void ModifyDocumentModelItems(IEnumerator<IFormatBaseBatchUpdateable> enumerator)
		{
			while (enumerator.MoveNext())
				modifier.Modify(enumerator.Current, value);
		}
		IEnumerator<IFormatBaseBatchUpdateable> GetCellsAccessors(IEnumerator<ICellBase> cells)
		{
			return new EnumeratorConverter<ICellBase, IFormatBaseBatchUpdateable>(cells, GetCellBaseAccessor);
		}
		/// <summary>
		/// The explicit cast requires each cell to be an ICell; any other ICellBase throws
		/// InvalidCastException.
		/// </summary>
		IFormatBaseBatchUpdateable GetCellBaseAccessor(ICellBase cell)
		{
			return (ICell)cell;
		}
		protected abstract IEnumerator<Column> GetColumnRangesEnsureExist(int nearColumnIndex, int farColumnIndex);
		protected abstract IEnumerator<Row> GetAllRows(int nearRowIndex, int farRowIndex);
		protected abstract IEnumerator<Row> GetExistingRowsWithFomatting(int nearRowIndex, int farRowIndex);
		protected abstract IEnumerator<ICellBase> GetAllCells(CellRange range);
		protected abstract IEnumerator<ICellBase> GetExistingCells(CellRange range);
		void CreateRowsCellsInterceptWithColumnCells(int leftColumnIndex, int rightColumnIndex)
		{
			IEnumerator<Row> rows = GetExistingRowsWithFomatting(0, this.Worksheet.MaxRowCount - 1);
			while (rows.MoveNext())
				CreateCellsCore(rows.Current, leftColumnIndex, rightColumnIndex);
		}
		void CreateRowsAndCellsInterceptWithColumnCells(int firstRowIndex, int lastRowIndex)
		{
			IEnumerator<Row> rows = GetAllRows(firstRowIndex, lastRowIndex);
			int defaultFormatIndex = this.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			int prevalentFormatIndex = GetPrevalentColumnFormat(defaultFormatIndex);
			while (rows.MoveNext())
			{
				Row row = rows.Current;
				// Rows with their own style keep it; only unstyled rows get cells and possibly the
				// prevalent column format.
				if (row.ApplyStyle)
					continue;
				CreateCells(row, prevalentFormatIndex, defaultFormatIndex);
				if (prevalentFormatIndex != defaultFormatIndex)
					row.ChangeIndexCore(prevalentFormatIndex, row.GetBatchUpdateChangeActions());
			}
		}
		/// <summary>
		/// Sums the widths of styled columns per format index and returns the largest only if it
		/// covers more columns than all unstyled columns together; otherwise it returns the
		/// default. For example, with MaxColumnCount 100, format 5 over 60 columns and format 7
		/// over 10 leave 30 unstyled, and 60 &gt; 30 returns 5; if format 5 covered only 20, then
		/// 20 is not above 70 and the default is returned. A tie keeps the first format reached.
		/// </summary>
		int GetPrevalentColumnFormat(int defaultFormatIndex)
		{
			if (this.Worksheet.Columns.Count <= 0)
				return defaultFormatIndex;
			Dictionary<int, int> set = new Dictionary<int, int>();
			foreach (Column column in this.Worksheet.Columns.GetExistingColumns())
			{
				if (!column.ApplyStyle)
					continue;
				if (set.ContainsKey(column.FormatIndex))
					set[column.FormatIndex] += column.EndIndex - column.StartIndex + 1;
				else
					set.Add(column.FormatIndex, column.EndIndex - column.StartIndex + 1);
			}
			int max = 0;
			int columnFromDefault = 0;
			int prevalentFormatIndex = defaultFormatIndex;
			foreach (KeyValuePair<int, int> pair in set)
			{
				int count = pair.Value;
				if (count > max)
				{
					prevalentFormatIndex = pair.Key;
					max = count;
				}
				columnFromDefault += count;
			}
			if (max > this.Worksheet.MaxColumnCount - columnFromDefault)
				return prevalentFormatIndex;
			else
				return defaultFormatIndex;
		}
		/// <summary>
		/// Walks the existing columns, tracking the index just past the previous one. It creates
		/// cells in the gaps between columns when formatIndex is not the default, and across any
		/// column whose format differs from formatIndex.
		/// </summary>
		void CreateCells(Row row, int formatIndex, int defaultFormatIndex)
		{
			int prevColumnIndex = 0;
			foreach (Column column in this.Worksheet.Columns.GetExistingColumns())
			{
				int start = column.StartIndex;
				int end = column.EndIndex;
				if (start != prevColumnIndex && formatIndex != defaultFormatIndex)
					CreateCellsCore(row, prevColumnIndex, start - 1);
				prevColumnIndex = column.EndIndex + 1;
				if (formatIndex != column.FormatIndex)
					CreateCellsCore(row, start, end);
			}
			// Covers the trailing gap after the last column, up to the sheet's last column index.
			if (prevColumnIndex < this.Worksheet.MaxColumnCount && formatIndex != defaultFormatIndex)
				CreateCellsCore(row, prevColumnIndex, this.Worksheet.MaxColumnCount - 1);
		}
		void CreateCellsCore(Row row, int start, int end)
		{
			// Inclusive range; GetCell is called only for its effect and its result is discarded.
			// Nothing happens when start > end.
			for (int i = start; i <= end; i++)
				row.Cells.GetCell(i);
		}
	}
	public class ChangeRangeFormatPropertyCommand<TValue> : ChangeRangeFormatPropertyCommandBase<TValue>
	{
		public ChangeRangeFormatPropertyCommand(CellRangeBase range, IFormatModifier<TValue> modifier, TValue value, IErrorHandler errorHadler)
			: base(range, modifier, value, errorHadler)
		{
		}
		protected override IEnumerator<Column> GetColumnRangesEnsureExist(int nearColumnIndex, int farColumnIndex)
		{
			return this.Worksheet.Columns.GetColumnRangesEnsureExist(nearColumnIndex, farColumnIndex).GetEnumerator();
		}
		protected override IEnumerator<Row> GetAllRows(int nearRowIndex, int farRowIndex)
		{
			return this.Worksheet.Rows.GetOrCreateAllRows(nearRowIndex, farRowIndex).GetEnumerator();
		}
		protected override IEnumerator<Row> GetExistingRowsWithFomatting(int nearRowIndex, int farRowIndex)
		{
			// Only existing rows for which HasRowFormat returns true, meaning ApplyStyle is set,
			// pass the filter.
			return ((IRowCollectionGeneric<Row>)this.Worksheet.Rows).GetExistingRowsEnumerator(nearRowIndex, farRowIndex, false, HasRowFormat);
		}
		bool HasRowFormat(Row row)
		{
			return row.ApplyStyle;
		}
		protected override IEnumerator<ICellBase> GetAllCells(CellRange range)
		{
			return range.GetAllCellsEnumerator();
		}
		protected override IEnumerator<ICellBase> GetExistingCells(CellRange range)
		{
			return range.GetExistingCellsEnumerator(false);
		}
	}
}
