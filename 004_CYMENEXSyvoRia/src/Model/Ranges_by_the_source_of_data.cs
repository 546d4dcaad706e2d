/*
 * Binds a worksheet table to a data binding in two directions: DataSourceRangeBoundTable extends a
 * sender range and DataBoundTable extends a receiver range. Each keeps its own Range in line with
 * the table's header row and rows. They listen to the table's header toggle, and DataBoundTable
 * also listens to the totals-row toggle. Both can be built around an existing sender or receiver
 * plus a table, and DataBoundTable can also create the table itself. When the range is empty, the
 * first accepted cell edit inserts a row and adds two history items. Disposal detaches the table
 * handlers and drops the table before base disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace CYMENEX.SyvoRia.Model {
	#region DataSourceRangeBoundTable
	public class DataSourceRangeBoundTable : BoundedRangeSender {
		#region Fields
		Table table;
		#endregion
		public DataSourceRangeBoundTable(Worksheet worksheet, Table table, Spreadsheet.CellRange nativeRange, CellRange range, IErrorHandler errorHandler, Spreadsheet.RangeDataSourceOptions options, SyvoRia.API.Native.Implementation.IVariantValueConverter converter)
			: base(worksheet, nativeRange, range, errorHandler, options, converter) {
			this.table = table;
			// The header state is copied from the table once; later toggles arrive through
			// OnHasHeadersRowChanged.
			HasHeader = table.HasHeadersRow;
			SubscribeTableEvents();
		}
		public DataSourceRangeBoundTable(BoundedRangeSender boundedRange, Table table) : base(boundedRange) {
			this.table = table;
			// A copied range without a header is stretched to start at the table's top row, so the
			// header row becomes part of the range.
			if(!HasHeader) SetRangeHeader();
			SubscribeTableEvents();
		}
		#region Properties
		public override Table Table { get { return table; } }
		#endregion
		/// <summary>
		/// Keeps the current columns, starts at the table's top row, and ends at the table's bottom
		/// row, or at the top row when the range is empty. For example, a table on rows 4..10 gives
		/// rows 4..10, or 4..4 when empty.
		/// </summary>
		void SetRangeHeader() {
			HasHeader = true;
			IsReset = false;
			CellRange tableRange = Table.Range;
			int bottom = IsEmptyRange ? tableRange.TopRowIndex : tableRange.BottomRowIndex;
			Range = new CellRange(Worksheet, new CellPosition(Range.LeftColumnIndex, tableRange.TopRowIndex), new CellPosition(Range.RightColumnIndex, bottom));
		}
		#region table events
		void SubscribeTableEvents() {
			table.HasHeadersRowChanged += OnHasHeadersRowChanged;
		}
		void UnsubscribeTableEvents() {
			table.HasHeadersRowChanged -= OnHasHeadersRowChanged;
		}
		/// <summary>
		/// The handler flips based on its own HasHeader flag rather than reading the table, so that
		/// flag must match the table's state from before the change.
		/// </summary>
		protected virtual void OnHasHeadersRowChanged(object sender, EventArgs e) {
			if(HasHeader) RemoveHeader();
			else InsertHeader();
		}
		#endregion
		#region insert/remove
		public override bool TryInsertRow(int index) {
			if(!IsEmptyRange) {
				if(!base.TryInsertRow(index)) return false;
				// After the base insert, an index equal to RowCount - 1 means the new row is the
				// last one, so the table is grown to cover it.
				if(index == RowCount - 1) AddNewRowTable();
			}
			else {
				// An empty range with a header only gains one row below the header; no data row is
				// inserted.
				if(HasHeader) ResizeRange(0, 0, 0, 1);
			}
			return true;
		}
		void AddNewRowTable() {
			// With a totals row the table's size is left alone; without one the bottom edge moves
			// down by one row.
			if(!table.HasTotalsRow) {
				table.Range = table.Range.GetResized(0, 0, 0, 1);
			}
		}
		protected override void OnCellValueChangedCore(ICell cell) {
			if(IsEmptyRange) {
				if(IsEmptyRange) {
					// The flag is consumed here, so exactly one notification is skipped.
					if(IsSpecialInsertedRemovedHistory) {
						IsSpecialInsertedRemovedHistory = false;
						return;
					}
					if(!AllowNew) {
						return;
					}
					if(HasHeader) ResizeRange(0, 0, 0, 1);
					InsertRow(0);
					// One history item is placed at the start of the open transaction and another
					// is appended at its end, so the row insert is recorded both before and after
					// the cell change.
					IList<Office.History.HistoryItem> items = Worksheet.Workbook.History.Transaction.Items;
					items.Insert(0, new Model.History.BoundedRangeRowsInsertedHistoryItem(Worksheet, this, 0, 0, true));
					Worksheet.Workbook.History.Add(new Model.History.BoundedRangeRowsInsertedHistoryItem(Worksheet, this, 0, 1, true));
					// The table has just gained its first data row, so its column formulas and
					// totals are refreshed.
					table.UpdateColumnFormulas();
					if(table.HasTotalsRow) table.UpdateTotalsRow();
					return;
				}
			}
			base.OnCellValueChangedCore(cell);
		}
		#endregion
		protected override CellRange GetDataRange() {
			// For an empty range the data row is the one just below the range; for example, a
			// header on row 4 gives row 5.
			if(IsEmptyRange) return Range.GetResized(0, 1, 0, 1);
			return base.GetDataRange();
		}
		/// <summary>
		/// Insertions that shift cells down are judged against the table, not the bound range. With
		/// a table on A4:C10: A12 gives Not, B6 gives Shift, A2:C2 gives MoveVertically, and A6:C6
		/// gives ChangeRows. Other modes fall back to the base rule.
		/// </summary>
		protected override BoundedRange.ChangesRange NeedChangeRange(InsertCellMode cellMode, CellRange insertingRange) {
			if(cellMode == InsertCellMode.ShiftCellsDown) {
				CellRange tableRange = Table.Range;
				if(insertingRange.TopRowIndex > tableRange.BottomRowIndex || insertingRange.RightColumnIndex < tableRange.LeftColumnIndex || insertingRange.LeftColumnIndex > tableRange.RightColumnIndex)
					return BoundedRange.ChangesRange.Not;
				else if(insertingRange.LeftColumnIndex > tableRange.LeftColumnIndex || insertingRange.RightColumnIndex < tableRange.RightColumnIndex)
					return BoundedRange.ChangesRange.Shift;
				else if(insertingRange.TopRowIndex <= tableRange.TopRowIndex)
					return BoundedRange.ChangesRange.MoveVertically;
				return BoundedRange.ChangesRange.ChangeRows;
			}
			return base.NeedChangeRange(cellMode, insertingRange);
		}
		protected override bool IsMovedBoundedRange(CellRange sourceRange) {
			// The range counts as moved only when the source covers the whole table.
			return sourceRange.Includes(Table.Range);
		}
		/// <summary>
		/// Moves the top edge up by one row to take in the header; RemoveHeader moves it down by
		/// one row. In both cases the bottom edge stays put.
		/// </summary>
		void InsertHeader() {
			HasHeader = true;
			ResizeRange(0, -1, 0, 0);
		}
		void RemoveHeader() {
			HasHeader = false;
			ResizeRange(0, 1, 0, 0);
		}
		protected override void DisposeCore(bool disposeDataSource) {
			DisposeTable();
			base.DisposeCore(disposeDataSource);
		}
		void DisposeTable() {
			UnsubscribeTableEvents();
			table = null;
		}
	}
	#endregion
	#region DataBoundTable
	public class DataBoundTable : BoundedRangeReceiver {
		#region Fields
		Table table;
		/// <summary>
		/// Tracks the totals-row state separately from the table; it is flipped by the toggle event
		/// and kept unchanged during the internal toggles in OnDataChangedReset.
		/// </summary>
		bool hasTotalsRow;
		/// <summary>
		/// Holds one saved format index per table column; ChangeFormats swaps these with the
		/// totals-row cells.
		/// </summary>
		short[] formatIndexes;
		#endregion
		public DataBoundTable(Worksheet worksheet, object dataSource, int topRow, int leftColumn, PropertyDescriptorCollection properties, IErrorHandler errorHandler, Spreadsheet.ExternalDataSourceOptions options, SyvoRia.API.Native.Implementation.IVariantValueConverter converter)
			: base(worksheet, dataSource, topRow, leftColumn, properties, errorHandler, options, converter) {
			SetTable(Range);
		}
		public DataBoundTable(Worksheet worksheet, object dataSource, CellRange range, PropertyDescriptorCollection properties, IErrorHandler errorHandler, Spreadsheet.ExternalDataSourceOptions options, SyvoRia.API.Native.Implementation.IVariantValueConverter converter)
			: base(worksheet, dataSource, range, properties, errorHandler, options, converter) {
			SetTable(range);
		}
		public DataBoundTable(BoundedRangeReceiver boundedRange, Table table) : base(boundedRange) {
			this.table = table;
			this.hasTotalsRow = table.HasTotalsRow;
			if(!HasHeader) SetRangeHeader();
			SubscribeTableEvents();
		}
		#region Properties
		public override Table Table { get { return table; } }
		#endregion
		/// <summary>
		/// The table name comes from the data source's list name when it is an ITypedList, and is
		/// empty otherwise. The table is created inside BeginUpdate/EndUpdate, and the selection
		/// from before the call is restored afterwards. If creation fails, this range is disposed
		/// and the exception is rethrown.
		/// </summary>
		void SetTable(CellRange range) {
			string name = string.Empty;
			ITypedList typedList = DataSource as ITypedList;
			if(typedList != null) name = typedList.GetListName(null);
			CellRangeBase startSelection = Worksheet.Selection.AsRange();
			Worksheet.Workbook.BeginUpdate();
			try {
				InsertTableCommand command = new InsertTableWithDefaultStyleCommand(ErrorHandler, Worksheet, name, true, true);
				// Shrinks the range to its first row only. For example, rows 4..8 (height 5) are
				// resized by -4 to row 4.
				command.Range = range.GetResized(0, 0, 0, -range.Height + 1);
				command.Validate();
				// HasHeader is true after this step on both branches.
				if(HasHeader) base.SetHeader(range.TopRowIndex, range.LeftColumnIndex);
				else HasHeader = true;
				command.ExecuteCore();
				this.table = command.Result as Table;
				SubscribeTableEvents();
			}
			catch {
				Dispose();
				throw;
			}
			finally {
				Worksheet.Workbook.EndUpdate();
				Worksheet.Selection.SetSelection(startSelection);
			}
		}
		void SetRangeHeader() {
			HasHeader = true;
			IsReset = false;
			CellRange tableRange = Table.Range;
			int bottom = IsEmptyRange ? tableRange.TopRowIndex : tableRange.BottomRowIndex;
			Range = new CellRange(Worksheet, new CellPosition(Range.LeftColumnIndex, tableRange.TopRowIndex), new CellPosition(Range.RightColumnIndex, bottom));
		}
		#region table events
		void SubscribeTableEvents() {
			table.HasHeadersRowChanged += OnHasHeadersRowChanged;
			table.HasTotalsRowChanged += OnHasTotalsRowChanged;
		}
		void UnsubscribeTableEvents() {
			if(table == null) return;
			table.HasHeadersRowChanged -= OnHasHeadersRowChanged;
			table.HasTotalsRowChanged -= OnHasTotalsRowChanged;
		}
		protected virtual void OnHasHeadersRowChanged(object sender, EventArgs e) {
			if(HasHeader) RemoveHeader();
			else InsertHeader();
		}
		protected virtual void OnHasTotalsRowChanged(object sender, EventArgs e) {
			hasTotalsRow = !hasTotalsRow;
			if(!hasTotalsRow) formatIndexes = null;
		}
		#endregion
		/// <summary>
		/// After the base resizes the range, the table is resized to match.
		/// </summary>
		protected override void UpdateRange(int count) {
			base.UpdateRange(count);
			UpdateTableRange();
		}
		#region insert/remove
		public override bool TryInsertRow(int index) {
			if(!IsEmptyRange) {
				if(!base.TryInsertRow(index)) return false;
				// Unlike the sender variant, this compares the index with RowCount, and an empty
				// range returns true without growing anything.
				if(index == RowCount) AddNewRowTable();
			}
			return true;
		}
		void AddNewRowTable() {
			if(!table.HasTotalsRow)
				table.Range = table.Range.GetResized(0, 0, 0, 1);
		}
		protected override void RestoreRange() {
			// An empty range that was left as just its header row gets its empty data row back.
			if(IsEmptyRange && HasHeader && Range.Height == 1) ResizeRange(0, 0, 0, 1);
		}
		void UpdateTableRange() {
			// The table handlers are detached while the table is resized and reattached in
			// finally, even if the resize throws.
			UnsubscribeTableEvents();
			try {
				int bottom = Range.BottomRowIndex;
				// An empty range with a header keeps one extra empty row in the table. For
				// example, range row 4 with a table data bottom of 7 gives a new bottom of 5, so
				// the table is resized by -2.
				int delta = IsEmptyRange && HasHeader ? 1 : 0;
				int newTableBottom = bottom + delta;
				int currentBottom = table.GetDataRange().BottomRowIndex;
				table.Range = table.Range.GetResized(0, 0, 0, newTableBottom - currentBottom);
				// Column formulas are refreshed only when the table did not shrink and the range
				// has data.
				if(currentBottom <= newTableBottom && !IsEmptyRange) table.UpdateColumnFormulas();
			}
			finally {
				SubscribeTableEvents();
			}
		}
		#endregion
		protected override void OnAfterSingleRangeInserted(CellRange range, RemoveCellMode mode) {
			BoundedRange.ChangesRange changes = NeedChangeRange(mode, range);
			CellRange inter = range.Intersection(Range);
			// A row-changing insert that starts at this range's top row causes the values from
			// data source row 0 to be written back.
			if(changes == BoundedRange.ChangesRange.ChangeRows && inter.TopRowIndex == TopRowIndex)
				SetDataSourceRowValues(0);  
		}
		/// <summary>
		/// Header writing is turned off for this type; SetTable calls base.SetHeader directly when
		/// it needs to write one.
		/// </summary>
		protected override void SetHeader(int topRow, int leftColumn) { }
		protected override void OnCellValueChangedCore(ICell cell) {
			if(!ShouldCellValueChangedNotification) return;
			if(IsEmptyRange) {
				if(IsSpecialInsertedRemovedHistory) {
					IsSpecialInsertedRemovedHistory = false;
					return;
				}
				// Clearing a cell in an empty binding does not create a row; AllowNew and
				// CanRowsInsert must also permit the insert.
				if(cell.Value.IsEmpty) return;
				if(!AllowNew || !CanRowsInsert(cell.RowIndex)) {
					return;
				}
				InsertRowCore(0, false);
				SetBoundedRangeRowValuesWithout(cell, 0);
				base.OnCellValueChangedCore(cell);
				IList<Office.History.HistoryItem> items = Worksheet.Workbook.History.Transaction.Items;
				items.Insert(0, new Model.History.BoundedRangeRowsInsertedHistoryItem(Worksheet, this, 0, 0, true));
				Worksheet.Workbook.History.Add(new Model.History.BoundedRangeRowsInsertedHistoryItem(Worksheet, this, 0, 1, true));
				table.UpdateColumnFormulas();
				if(table.HasTotalsRow) table.UpdateTotalsRow();
			}
			else base.OnCellValueChangedCore(cell);
		}
		protected override void OnDataChangedReset() {
			bool oldIsReset = IsReset;
			// IsReset is forced on for the duration and restored in finally.
			IsReset = true;
			bool isRowCountChanged = RowCount != DataSourceAsBindingList.Count;
			Worksheet.Workbook.BeginUpdate();
			try {
				// When the row count changes, the totals row is removed before the base reset (its
				// formats are saved and its contents cleared) and added back afterwards (formats
				// restored and totals recomputed). When the count is unchanged, only the totals
				// are refreshed.
				if(hasTotalsRow && isRowCountChanged) {
					CellRange totalsRowRange = table.TryGetTotalsRowRange();
					SimpleChangeHasTotalsRow(false);
					ChangeFormats(totalsRowRange, true);
				}
				base.OnDataChangedReset();
				if(hasTotalsRow) {
					if(isRowCountChanged) {
						SimpleChangeHasTotalsRow(true);
						ChangeFormats(table.TryGetTotalsRowRange(), false);
					}
					else table.UpdateTotalsRow();
				}
			}
			finally {
				Worksheet.Workbook.EndUpdate();
				IsReset = oldIsReset;
			}
		}
		protected override void ClearCellContents(int top, int bottom) {
			Worksheet.ClearContents(new CellRange(Worksheet, new CellPosition(Table.Range.LeftColumnIndex, top), new CellPosition(Table.Range.RightColumnIndex, bottom)), ErrorHandler);
		}
		/// <summary>
		/// Swaps each cell's format index with the saved entry, so a removal stores the totals
		/// formats and the next call puts them back. The array is created once, all zeros, with one
		/// entry per column of range.
		/// </summary>
		void ChangeFormats(CellRange range, bool clearContent) {
			if(formatIndexes == null) formatIndexes = new short[range.Width];
			int left = range.LeftColumnIndex;
			int index = 0;
			foreach(ICell cell in range.GetAllCellsEnumerable()) {
				short currentFormatIndex = cell.FormatIndex;
				cell.SetCellFormatIndex(formatIndexes[index]);
				formatIndexes[index] = currentFormatIndex;
				if(clearContent) cell.ClearContent();
				else table.Columns[cell.ColumnIndex - left].SetTotalsCellValue(cell);
				index++;
			}
		}
		void SimpleChangeHasTotalsRow(bool hasTotalsRow) {
			// The toggle handler is detached so the hasTotalsRow mirror is not flipped; the table
			// grows or shrinks by one row at the bottom.
			table.HasTotalsRowChanged -= OnHasTotalsRowChanged;
			table.SetHasTotalsRowCore(hasTotalsRow);
			CellRange newRange = table.Range.GetResized(0, 0, 0, hasTotalsRow ? 1 : -1);
			table.Range = newRange;
			table.HasTotalsRowChanged += OnHasTotalsRowChanged;
		}
		protected override CellRange GetDataRange() {
			if(IsEmptyRange) {
				// An empty range with a header has its data row one below; without a header the
				// range itself is the data row.
				return HasHeader ? Range.GetResized(0, 1, 0, 1) : Range;
			}
			return base.GetDataRange();
		}
		protected override BoundedRange.ChangesRange NeedChangeRange(InsertCellMode cellMode, CellRange insertingRange) {
			if(cellMode == InsertCellMode.ShiftCellsDown) {
				CellRange tableRange = Table.Range;
				if(insertingRange.TopRowIndex > tableRange.BottomRowIndex || insertingRange.RightColumnIndex < tableRange.LeftColumnIndex || insertingRange.LeftColumnIndex > tableRange.RightColumnIndex)
					return BoundedRange.ChangesRange.Not;
				else if(insertingRange.LeftColumnIndex > tableRange.LeftColumnIndex || insertingRange.RightColumnIndex < tableRange.RightColumnIndex)
					return BoundedRange.ChangesRange.Shift;
				else if(insertingRange.TopRowIndex <= tableRange.TopRowIndex)
					return BoundedRange.ChangesRange.MoveVertically;
				return BoundedRange.ChangesRange.ChangeRows;
			}
			return base.NeedChangeRange(cellMode, insertingRange);
		}
		protected override bool IsMovedBoundedRange(CellRange sourceRange) {
			return sourceRange.Includes(Table.Range);
		}
		protected override bool CanRowsInsert(int inSheetRowIndex) {
			if(IsEmptyRange && IsBindingList)
			{
				return true;
			}
			else
			{
				// Inserting at the sheet row that maps to the binding list's Count, meaning just
				// after the last item, is allowed.
				int bindingDataSourceIndex = FindInDataSourceIndex(inSheetRowIndex - TopRowIndex);
				if(IsBindingList && DataSourceAsBindingList.Count == bindingDataSourceIndex) return true;
				return base.CanRowsInsert(inSheetRowIndex);
			}
		}
		protected override bool NeedToCreateRemovedHistoryItemCore(CellRange removingRange) {
			// Removing a range that covers the whole data range creates no history item of this
			// kind.
			if(removingRange.Includes(GetDataRange())) return false;
			return base.NeedToCreateRemovedHistoryItemCore(removingRange);
		}
		void InsertHeader() {
			// For an empty range both edges move up one row, so the height is kept; otherwise only
			// the top edge moves up. HasHeader is set after the resize.
			if(IsEmptyRange) ResizeRange(0, -1, 0, -1);
			else ResizeRange(0, -1, 0, 0);
			HasHeader = true;
		}
		void RemoveHeader() {
			if(IsEmptyRange) ResizeRange(0, 1, 0, 1);
			else ResizeRange(0, 1, 0, 0);
			HasHeader = false;
		}
		protected override void DisposeCore(bool disposeDataSource) {
			DisposeTable();
			base.DisposeCore(disposeDataSource);
		}
		void DisposeTable() {
			UnsubscribeTableEvents();
			table = null;
		}
	}
	#endregion
}
