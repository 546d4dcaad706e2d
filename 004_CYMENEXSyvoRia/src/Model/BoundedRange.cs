/*
 * Abstract base that binds a worksheet cell range to an external data source. It reads and writes
 * cell values for data-source row and column indexes, and it reacts to sheet edits such as
 * inserting, removing, moving, cutting, hiding, unhiding and sorting by resizing the range and
 * calling abstract hooks that subclasses implement. While hidden rows or columns are skipped,
 * paired index lists translate between positions in the range and positions in the data source.
 * When those lists are null, the two kinds of index are the same. The Can* methods check an edit
 * and return error info, or null to allow it, and the On* methods apply the change, often through
 * history items that are added and executed at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.SyvoRia.Model.CopyOperation;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.Spreadsheet;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;


namespace CYMENEX.SyvoRia.Model {

	#region BoundedRange

	/// <summary>
	/// Row indexes called "in range" or "real" are offsets from TopRowIndex, the first data row
	/// below any header. A data-source index counts only the rows the source can see, so it skips
	/// rows that are hidden while SkipHiddenRows is on.
	/// </summary>
	public abstract class BoundedRange : IBoundedRange, IDisposable {
		/// <summary>
		/// Result of NeedChangeRange. Not means the edit leaves the range alone. MoveHorizontally
		/// and MoveVertically mean the whole range shifts. ChangeColumns and ChangeRows mean
		/// columns or rows are added or removed inside the range. Shift means the edit covers only
		/// part of the range's rows or columns. ClearHeader means a Default-mode removal covers the
		/// header row.
		/// </summary>
		protected enum ChangesRange { Not, MoveHorizontally, MoveVertically, ChangeColumns, ChangeRows, Shift, ClearHeader }

		/// <summary>
		/// Never null after construction, because the constructor substitutes a default instance.
		/// </summary>
		readonly DataSourceOptionsBase options;
		readonly IErrorHandler errorHandler;
		readonly Worksheet worksheet;
		readonly IVariantValueConverter converter;
		/// <summary>
		/// The bound range, including the header row when HasHeader is set. Dispose sets it to
		/// null.
		/// </summary>
		CellRange range;
		DataSourceEditingOptions editingOptions;
		/// <summary>
		/// Number of columns in the range that CheckVisibleColumns found hidden and excluded from
		/// the source.
		/// </summary>
		int hiddenColumnsCount;
		/// <summary>
		/// Number of hidden rows inside the range that are kept out of the source.
		/// </summary>
		int hiddenRowsCount;
		/// <summary>
		/// One entry per in-range row, holding that row's data-source index, or -1 for a hidden
		/// row. Example: four rows with offset 1 hidden give [0,-1,1,2].
		/// </summary>
		List<int> inDataSourceIndexesTable;
		/// <summary>
		/// The reverse of inDataSourceIndexesTable: one entry per visible data-source row, holding
		/// its in-range offset. For the same example it is [0,2,3]. Both lists are null while no
		/// hidden rows are tracked.
		/// </summary>
		List<int> inRangeIndexesTable;
		/// <summary>
		/// One entry per data-source column, holding its column offset from the range's left edge.
		/// </summary>
		List<int> inRangeColumnIndexesTable;
		/// <summary>
		/// One entry per range column, holding its data-source column index, or -1 for a hidden
		/// column.
		/// </summary>
		List<int> inDataSourceColumnIndexesTable;
		/// <summary>
		/// Set by OnBeforeCutRangeOperation and used and cleared by OnAfterCutRangeOperation, so
		/// the after-cut item reuses the same offsets.
		/// </summary>
		BoundedRangeBeforeCutRangeOperationHistoryItem savedHistoryItem = null;
		/// <summary>
		/// Makes Dispose(bool) run its cleanup only once.
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// Leaves the range and index lists unset for the subclass to fill. Notifications start out
		/// handled.
		/// </summary>
		protected BoundedRange(Worksheet worksheet, DataSourceOptionsBase options, IErrorHandler errorHandler, IVariantValueConverter converter) {
			this.worksheet = worksheet;
			if (options == null) options = new DataSourceOptionsBase();
			this.options = options;
			this.errorHandler = errorHandler;
			this.converter = converter;
			ShouldProcessNotification = true;
		}

		/// <summary>
		/// The index lists are assigned by reference, so both instances share and change the same
		/// List objects. IsSortingProcess, IsReset, IsSpecialInsertedRemovedHistory,
		/// savedHistoryItem and disposed are not carried over.
		/// </summary>
		protected BoundedRange(BoundedRange other) {
			this.worksheet = other.worksheet;
			this.options = other.options;
			this.errorHandler = other.errorHandler;
			this.converter = other.converter;
			this.ShouldProcessNotification = other.ShouldProcessNotification;
			this.range = other.range;
			this.editingOptions = other.editingOptions;
			this.hiddenColumnsCount = other.hiddenColumnsCount;
			this.hiddenRowsCount = other.hiddenRowsCount;
			this.inDataSourceIndexesTable = other.inDataSourceIndexesTable;
			this.inRangeIndexesTable = other.inRangeIndexesTable;
			this.inRangeColumnIndexesTable = other.inRangeColumnIndexesTable;
			this.inDataSourceColumnIndexesTable = other.inDataSourceColumnIndexesTable;
			this.PreserveFormulas = other.PreserveFormulas;
			this.HasHeader = other.HasHeader;
		}

		#region Properties

		/// <summary>
		/// ApplySortCore casts this to IBindingList to let the source sort itself.
		/// </summary>
		public abstract object DataSource { get; }

		protected abstract bool CanRemoveLastRow { get; }

		public abstract PropertyDescriptorCollection PropertyDescriptorCollection { get; }

		#region Range
		public CellRange Range {
			get { return range; }
			protected set { range = value; }
		}
		#endregion

		#region Worksheet
		public Worksheet Worksheet {
			get { return worksheet; }
		}
		#endregion

		#region Table
		/// <summary>
		/// When not null, OnBeforeCutRangeOperation checks this table's range instead of Range.
		/// </summary>
		public virtual Table Table { get { return null; } }
		#endregion

		/// <summary>
		/// Narrows the long returned by GetRowCount to int.
		/// </summary>
		public int RowCount {
			get { return (int)GetRowCount(); }
		}

		#region EditingOptions
		protected DataSourceEditingOptions EditingOptions {
			get { return editingOptions; }
			set { editingOptions = value; }
		}
		#endregion

		/// <summary>
		/// The Allow* properties test single flags in the EditingOptions bit mask.
		/// </summary>
		public bool AllowEdit {
			get { return (EditingOptions & DataSourceEditingOptions.AllowEdit) != 0; }
		}
		public bool AllowNew {
			get { return (EditingOptions & DataSourceEditingOptions.AllowNew) != 0; }
		}
		public bool AllowRemove {
			get { return (EditingOptions & DataSourceEditingOptions.AllowRemove) != 0; }
		}
		public bool AllowSort {
			get { return (EditingOptions & DataSourceEditingOptions.AllowSort) != 0; }
		}

		#region Options
		protected DataSourceOptionsBase Options {
			get { return options; }
		}
		#endregion

		/// <summary>
		/// When true, cells that hold formulas cannot be overwritten through the binding:
		/// SetCellValue raises an error and the Can* checks refuse.
		/// </summary>
		protected bool PreserveFormulas { get; set; }

		/// <summary>
		/// Only the three-argument OnRowsVisibilityChanged reads this virtual. The other paths read
		/// options.SkipHiddenRows directly, so an override changes only that method.
		/// </summary>
		protected virtual bool SkipHiddenRows { get { return options.SkipHiddenRows; } }

		#region IsSortingProcess
		/// <summary>
		/// True while SortCore runs, so that cell-change and calculation notifications raised by
		/// the sort are ignored.
		/// </summary>
		public bool IsSortingProcess { get; set; }
		#endregion

		#region IsReset
		/// <summary>
		/// Set through IBoundedRange.Reset. While true, the Can* checks allow everything and
		/// value-change notifications are dropped.
		/// </summary>
		protected bool IsReset { get; set; }
		#endregion

		#region ShouldProcessNotification
		/// <summary>
		/// Turned off while this object inserts or removes sheet rows itself, so OnRangeInserting,
		/// OnAfterRangeInserting and OnRangeRemoving ignore its own edits.
		/// </summary>
		protected bool ShouldProcessNotification { get; set; }
		#endregion

		/// <summary>
		/// True when the source has no rows and no rows are hidden. The range may still contain a
		/// header row.
		/// </summary>
		protected bool IsEmptyRange {
			get { return RowCount == 0 && HiddenRowsCount == 0; }
		}

		/// <summary>
		/// Empty and also without a header. Most notifications and checks then do nothing.
		/// </summary>
		protected bool IsAbsolutelyEmptyRange {
			get { return IsEmptyRange && !HasHeader; }
		}

		#region Converter
		public IVariantValueConverter Converter {
			get { return converter; }
		}
		#endregion

		#region ErrorHandler
		protected IErrorHandler ErrorHandler {
			get { return errorHandler; }
		}
		#endregion

		#region HasHeader
		public bool HasHeader { get; set; }
		#endregion

		/// <summary>
		/// Sheet row of the first data row. For example, a range starting at sheet row 5 with a
		/// header gives 6.
		/// </summary>
		protected int TopRowIndex {
			get { return HasHeader ? Range.TopRowIndex + 1 : Range.TopRowIndex; }
		}

		#region IsSpecialInsertedRemovedHistory
		/// <summary>
		/// Set by OnRowsInserting and OnRowsRemoving when they are called with isSpecial. Nothing
		/// here resets it.
		/// </summary>
		protected bool IsSpecialInsertedRemovedHistory { get; set; }
		#endregion

		/// <summary>
		/// Checks only the reverse row list. The lists are created and cleared in pairs.
		/// </summary>
		protected bool ExistReferenceTables {
			get { return inRangeIndexesTable != null; }
		}

		/// <summary>
		/// The lists are used only when the option is on and they exist. Otherwise every row
		/// translation is the identity.
		/// </summary>
		protected bool NeedUseReferenceTables {
			get { return options.SkipHiddenRows && ExistReferenceTables; }
		}

		protected int HiddenColumnsCount {
			get { return hiddenColumnsCount; }
			set { hiddenColumnsCount = value; }
		}

		protected int HiddenRowsCount {
			get { return hiddenRowsCount; }
			set { hiddenRowsCount = value; }
		}

		protected List<int> InDataSourceIndexesTable { get { return inDataSourceIndexesTable; } }
		protected List<int> InRangeIndexesTable { get { return inRangeIndexesTable; } }
		protected List<int> InRangeColumnIndexesTable { get { return inRangeColumnIndexesTable; } }

		/// <summary>
		/// Number format index that SetValueCore assigns to date and time values.
		/// </summary>
		protected int FullDateTimeNumberFormatIndex { get { return 22; } }
		#endregion

		/// <summary>
		/// Wraps the index and this range without checking that the index is in range.
		/// </summary>
		public RangeDataRow PrepareRowByIndex(int index) {
			return new RangeDataRow(index, this);
		}

		/// <summary>
		/// Range width minus the hidden columns counted by CheckVisibleColumns. For example, width
		/// 5 with one hidden column gives 4.
		/// </summary>
		public int GetColumnCount() {
			return Range.Width - HiddenColumnsCount;
		}

		public abstract long GetRowCount();
		public abstract IBoundedRange ConvertToDataBoundTable(Table table);
		protected abstract void DisposeCore(bool disposeDataSource);

		/// <summary>
		/// Inserts one sheet row for a new data-source row. The data-source index is translated to
		/// an in-range offset and then to a sheet row; appending at RowCount lands past every row,
		/// hidden ones included. The sheet edit runs with notifications off and history cleared, so
		/// it is not recorded for undo. Any exception from the insert becomes a CannotInsertRows
		/// error and a false result, and the finally block still ends the update. Only then are the
		/// index lists adjusted; if that throws InvalidOperationException, the lists are rebuilt
		/// from sheet visibility.
		/// </summary>
		public virtual bool TryInsertRow(int index) {
			int inDataSourceRealIndex = TranslateDataSourceOfRealIndex(index);
			int insertedRowIndex = inDataSourceRealIndex + TopRowIndex;
			ShouldProcessNotification = false;
			this.Worksheet.Workbook.BeginUpdate();
			try {
				try {
					this.Worksheet.InsertRows(insertedRowIndex, 1, InsertCellsFormatMode.FormatAsPrevious, ErrorHandler);
					ResizeRange(0, 0, 0, 1);
				}
				catch (Exception) {
					RaiseDataBindingError(DataBindingErrorType.CannotInsertRows, insertedRowIndex, -1);
					return false;
				}
			}
			finally {
				this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
				this.Worksheet.Workbook.EndUpdate();
				ShouldProcessNotification = true;
			}
			try {
				if (NeedUseReferenceTables)
					InsertRowInReferenceTables(inDataSourceRealIndex, index);
			}
			catch (InvalidOperationException) {
				FillReferenceTable(this.range);
			}
			return true;
		}

		/// <summary>
		/// Mirrors TryInsertRow for removal. Only InvalidOperationException from the sheet is
		/// turned into a false result; other exceptions propagate after the finally block. The
		/// error is CannotDeleteLastRow when the range is one row high and the subclass forbids
		/// emptying it, and CannotRemoveRows otherwise. ResizeRange will not shrink a one-row
		/// range.
		/// </summary>
		public bool TryRemoveRowAt(int index) {
			int inDataSourceRealIndex = TranslateDataSourceOfRealIndex(index);
			int removingRowIndex = inDataSourceRealIndex + TopRowIndex;
			ShouldProcessNotification = false;
			this.Worksheet.Workbook.BeginUpdate();
			try {
				try {
					this.Worksheet.RemoveRows(removingRowIndex, 1, ErrorHandler);
					ResizeRange(0, 0, 0, -1);
				}
				catch (InvalidOperationException) {
					if (Range.Height == 1 && !CanRemoveLastRow)
						RaiseDataBindingError(DataBindingErrorType.CannotDeleteLastRow, removingRowIndex, -1);
					else
						RaiseDataBindingError(DataBindingErrorType.CannotRemoveRows, removingRowIndex, -1);
					return false;
				}
			}
			finally {
				this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
				this.Worksheet.Workbook.EndUpdate();
				ShouldProcessNotification = true;
			}
			try {
				if (NeedUseReferenceTables)
					RemoveRowInReferenceTables(inDataSourceRealIndex, index);
			}
			catch (InvalidOperationException) {
				FillReferenceTable(this.range);
			}
			return true;
		}

		/// <summary>
		/// Both indexes go through the index lists before the sheet lookup. TryGetCell lets a cell
		/// that does not exist read as an empty value. Note that the sheet takes the column index
		/// first.
		/// </summary>
		public object GetValue(int inDataSourceRowIndex, int inDataSourceColumnIndex, Type propertyType) {
			int inRangeRealRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
			int inRangeRealColumnIndex = TranslateOfRealColumnIndex(inDataSourceColumnIndex) + Range.LeftColumnIndex;
			ICell cell = this.Worksheet.TryGetCell(inRangeRealColumnIndex, inRangeRealRowIndex);
			return GetCellValue(cell, inDataSourceColumnIndex, propertyType);
		}

		/// <summary>
		/// Passes the cell's date-time format flag so the converter can read a number as a date. A
		/// missing cell converts VariantValue.Empty with the flag false.
		/// </summary>
		protected object GetCellValue(ICell cell, int inDataSourceColumnIndex, Type propertyType) {
			if (cell != null)
				return Converter.ConvertToObject(cell.Value, propertyType, inDataSourceColumnIndex, cell.ActualFormat.IsDateTime);
			else
				return Converter.ConvertToObject(VariantValue.Empty, propertyType, inDataSourceColumnIndex, false);
		}

		/// <summary>
		/// Same translation as GetValue, but the cell is taken through the worksheet indexer.
		/// SetCellValue ignores a null result.
		/// </summary>
		public void SetValue(int inDataSourceRowIndex, int inDataSourceColumnIndex, object value, Type propertyType) {
			int inRangeRealRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
			int inRangeRealColumnIndex = TranslateOfRealColumnIndex(inDataSourceColumnIndex) + Range.LeftColumnIndex;
			ICell cell = this.Worksheet[inRangeRealColumnIndex, inRangeRealRowIndex];
			SetCellValue(cell, value, propertyType);
		}

		/// <summary>
		/// When PreserveFormulas is set, a formula cell is left unchanged and an error is raised
		/// with its sheet row and column. Otherwise the write runs inside one document-model update
		/// that requests a layout reset and clears history, so binding writes do not become undo
		/// steps.
		/// </summary>
		protected void SetCellValue(ICell cell, object value, Type propertyType) {
			if (cell == null)
				return;
			if (cell.HasFormula && PreserveFormulas)
				RaiseDataBindingError(DataBindingErrorType.CannotModifyCellsWithFormulas, cell.RowIndex, cell.ColumnIndex);
			else {
				cell.DocumentModel.BeginUpdate();
				try {
					SetValueCore(cell, value, propertyType);
					cell.DocumentModel.ApplyChanges(DocumentModelChangeActions.ResetAllLayout | DocumentModelChangeActions.ClearHistory);
				}
				finally {
					cell.DocumentModel.EndUpdate();
				}
			}
		}

		/// <summary>
		/// A formula is replaced by the converted value, and a plain value is overwritten. For
		/// DateTime or TimeSpan properties, a cell that still has a generic format gets
		/// FullDateTimeNumberFormatIndex so the stored number displays as a date. A cell that
		/// already has a format keeps it.
		/// </summary>
		protected void SetValueCore(ICell cell, object value, Type propertyType) {
			VariantValue variantValue = Converter.TryConvertFromObject(value);
			if (cell.HasFormula)
				cell.ReplaceFormulaByValue(variantValue);
			else
				cell.ReplaceValueByValueCore(variantValue);
			if ((propertyType == typeof(DateTime) || propertyType == typeof(TimeSpan)) && cell.ActualFormat.IsGeneric)
				((IFormatStringAccessor)cell).NumberFormatIndex = FullDateTimeNumberFormatIndex;
		}

		/// <summary>
		/// Sorts the data rows on the sheet with RangeSortEngine. When hidden rows are not skipped,
		/// the data rows' visibility is saved and cleared first so the sort runs over them all,
		/// then written back from TopRowIndex. When GetDataRange returns null because the range is
		/// empty, nothing is sorted. The visibility is written back inside the try block, not in
		/// the finally block.
		/// </summary>
		protected void SortCore(IList<ModelSortField> sortFields) {
			IsSortingProcess = true;
			this.Worksheet.Workbook.BeginUpdate();
			try {
				IRleCollection<bool> oldRowsVisibility = null;
				if (!options.SkipHiddenRows)
					oldRowsVisibility = MakeVisibleHiddenRows();
				RangeSortEngine rse = new RangeSortEngine(this.Worksheet);
				CellRange dataRange = GetDataRange();
				if (dataRange != null)
					rse.Sort(dataRange, sortFields);
				if (oldRowsVisibility != null)
					ReturnHiddenRows(oldRowsVisibility);
			}
			finally {
				this.Worksheet.Workbook.EndUpdate();
				IsSortingProcess = false;
			}
		}

		/// <summary>
		/// Subclass hooks. InsertRow, RestoreRow and RemoveRowsCore receive data-source indexes.
		/// ChangeRowCount receives the signed change in height used on the DataOutOfSync paths.
		/// RaiseDataBindingError receives sheet row and column indexes, with -1 when no column
		/// applies.
		/// </summary>
		protected abstract void ChangeRowCount(int difference);
		protected abstract void OnCellValueChangedCore(ICell cell);
		protected abstract void InsertRow(int index);
		protected abstract void RestoreRow(int index);
		protected abstract void RemoveRowsCore(int index);
		protected abstract void CalculationCompletedCore();
		protected abstract bool CanPropertyChange(int columnIndex);
		protected abstract bool CanPropertiesChange(CellRange intersectedRange);
		protected abstract bool CanRowsInsert(int inSheetRowIndex);
		protected abstract bool NeedToCreateInsertedHistoryItem(int inRangeRowIndex);
		protected abstract bool NeedToCreateRemovedHistoryItem(CellRange removingRange);
		protected abstract void RaiseDataBindingError(DataBindingErrorType errorType, int rowIndex, int columnIndex);
		protected abstract bool ContainsIntersectingRangeUnhiddenSkipRows(CellRange intersectingRange);
		protected abstract CellRange CorrectRangeForDataBinding(CellRange intersectingRange, bool includeHeader);
		protected abstract bool IncludeDataBindingThisRow(int rowIndex);
		protected abstract IModelErrorInfo CanApplyAutoFilterCore(CellRange range);
		protected abstract IModelErrorInfo CanSortRangeCore(CellRange range, bool isEquals);
		protected abstract bool ApplySortCore(IList<ModelSortField> sortFields);
		protected abstract void OnAfterSingleRangeInserted(CellRange range, RemoveCellMode mode);
		protected abstract CellRange GetPreliminaryRange();

		#region Column structure

		/// <summary>
		/// The source sorts itself only for a single sort condition. The condition's column becomes
		/// a range offset, then a data-source column; for example, column E in a range starting at
		/// C gives offset 2. A hidden column (-1) or a source that is not an IBindingList returns
		/// false and nothing is sorted. Otherwise the matching property descriptor is sorted in the
		/// condition's direction.
		/// </summary>
		protected virtual bool ApplySortCore(SortState sortState) {
			SortConditionCollection sortConditions = sortState.SortConditions;
			if (sortConditions.Count != 1)
				return false;
			SortCondition condition = sortConditions[0];
			int inSheetColumnIndex = condition.SortReference.LeftColumnIndex - Range.LeftColumnIndex;
			int columnIndex = TranslateOfDataSourceColumnIndex(inSheetColumnIndex);
			if (columnIndex == -1)
				return false;
			IBindingList bindingList = DataSource as IBindingList;
			if (bindingList == null)
				return false;
			bindingList.ApplySort(PropertyDescriptorCollection[columnIndex], condition.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			return true;
		}

		/// <summary>
		/// Builds a sort field for the sheet sort engine with the column offset and the comparer
		/// for the chosen direction.
		/// </summary>
		protected ModelSortField CreateSortField(int columnOffset, bool ascending) {
			ModelVariantValueSortField sortField = new ModelVariantValueSortField();
			sortField.Comparer = SetComparer(ascending);
			sortField.ColumnOffset = columnOffset;
			return sortField;
		}

		/// <summary>
		/// Both comparers receive the worksheet's shared string table. Overrides can supply other
		/// comparers.
		/// </summary>
		protected virtual IComparer<VariantValue> SetComparer(bool ascending) {
			if (ascending)
				return new SortVariantValueComparer(this.Worksheet.SharedStringTable);
			else
				return new DescendingSortVariantValueComparer(this.Worksheet.SharedStringTable);
		}

		/// <summary>
		/// Returns null when no row between TopRowIndex and the range bottom is hidden, which tells
		/// SortCore there is nothing to restore. Otherwise it captures that span's visibility
		/// collection and then resets the whole span through OnRowsVisibilityChange with false. The
		/// header row is not included.
		/// </summary>
		IRleCollection<bool> MakeVisibleHiddenRows() {
			RowsVisibility rowsVisibility = ((RowsVisibility)this.Worksheet.Rows.RowsVisibility);
			IRleCollection<bool> oldRowsVisibility = null;
			if (rowsVisibility.GetHiddenRowsCount(TopRowIndex, range.BottomRowIndex) > 0) {
				oldRowsVisibility = rowsVisibility.GetRange(TopRowIndex, range.BottomRowIndex);
				rowsVisibility.OnRowsVisibilityChange(TopRowIndex, range.BottomRowIndex, false);
			}
			return oldRowsVisibility;
		}

		/// <summary>
		/// Writes the captured visibility back starting at TopRowIndex, the same span
		/// MakeVisibleHiddenRows read.
		/// </summary>
		void ReturnHiddenRows(IRleCollection<bool> rowsVisibility) {
			((RowsVisibility)this.Worksheet.Rows.RowsVisibility).SetRange(TopRowIndex, rowsVisibility);
		}

		/// <summary>
		/// Returns the number of columns the source sees and sets HiddenColumnsCount. The right
		/// edge is clamped to the sheet's last column. Without SkipHiddenColumns it returns the
		/// full width and leaves the column lists as they are. Otherwise the old lists are dropped.
		/// When no hidden column exists, or the first one lies right of the range, the width is
		/// returned with null lists, meaning identity translation. With expandRange the search runs
		/// to the last sheet column, so hidden columns can push the right edge outward.
		/// </summary>
		protected int CheckVisibleColumns(int leftColumnIndex, int rightColumnIndex, bool expandRange) {
			HiddenColumnsCount = 0;
			int maxColumnIndex = IndicesChecker.MaxColumnIndex;
			if (rightColumnIndex > maxColumnIndex)
				rightColumnIndex = maxColumnIndex;
			if (!Options.SkipHiddenColumns)
				return rightColumnIndex - leftColumnIndex + 1;
			RemoveColumnReferenceTables();
			IEnumerator<Column> notVisibleColumns = this.worksheet.Columns.GetExistingNotVisibleColumnsEnumerator(leftColumnIndex, expandRange ? maxColumnIndex : rightColumnIndex, false);
			if (!notVisibleColumns.MoveNext())
				return rightColumnIndex - leftColumnIndex + 1;
			Column currentColumn = notVisibleColumns.Current;
			if (rightColumnIndex < currentColumn.StartIndex)
				return rightColumnIndex - leftColumnIndex + 1;
			return FillReferenceColumnTables(leftColumnIndex, rightColumnIndex, expandRange, notVisibleColumns, currentColumn, maxColumnIndex);
		}

		/// <summary>
		/// Walks the columns from left to right, merging against the ascending hidden-column
		/// stream. Visible columns get entries in both lists; hidden ones get -1 in the data-source
		/// list. With expandRange, each hidden column moves the loop's right edge one column
		/// further, so the visible count stays the same. Example: left 0, right 2, column 1 hidden,
		/// expand on: columns 0 to 3 are walked, giving [0,-1,1,2] and [0,2,3], a result of 3, and
		/// HiddenColumnsCount 1.
		/// </summary>
		int FillReferenceColumnTables(int leftColumnIndex, int rightColumnIndex, bool expandRange, IEnumerator<Column> notVisibleColumns, Column currentColumn, int maxColumnIndex) {
			inRangeColumnIndexesTable = new List<int>();
			inDataSourceColumnIndexesTable = new List<int>();
			int notVisibleColumnIndex = currentColumn.StartIndex;
			int startPosition = 0;
			for (int i = leftColumnIndex; i <= rightColumnIndex; i++)
				if (currentColumn == null || notVisibleColumnIndex != i) {
					inDataSourceColumnIndexesTable.Add(startPosition);
					inRangeColumnIndexesTable.Add(i - leftColumnIndex);
					startPosition++;
				}
				else {
					HiddenColumnsCount++;
					inDataSourceColumnIndexesTable.Add(-1);
					GetNextNotVisibleColumnIndex(notVisibleColumns, ref currentColumn, ref notVisibleColumnIndex);
					if (expandRange && rightColumnIndex < maxColumnIndex)
						rightColumnIndex++;
				}
			return startPosition;
		}

		/// <summary>
		/// A Column entry covers StartIndex to EndIndex, so the position first steps through that
		/// span, then moves to the next entry. When the enumerator runs out, currentColumn becomes
		/// null and every later column counts as visible. The caller ignores the return value.
		/// </summary>
		bool GetNextNotVisibleColumnIndex(IEnumerator<Column> notVisibleColumns, ref Column currentColumn, ref int notVisibleColumnIndex) {
			if (notVisibleColumnIndex < currentColumn.EndIndex) {
				notVisibleColumnIndex = notVisibleColumnIndex + 1;
				return true;
			}
			else if (notVisibleColumns.MoveNext()) {
				currentColumn = notVisibleColumns.Current;
				notVisibleColumnIndex = currentColumn.StartIndex;
				return true;
			}
			else {
				currentColumn = null;
				return false;
			}
		}

		/// <summary>
		/// Null column lists make both column translations the identity.
		/// </summary>
		protected void RemoveColumnReferenceTables() {
			inDataSourceColumnIndexesTable = null;
			inRangeColumnIndexesTable = null;
		}

		#region TranslateOfColumnIndex
		/// <summary>
		/// Data-source column to column offset within the range. The index is not bounds-checked
		/// against the list.
		/// </summary>
		public int TranslateOfRealColumnIndex(int inDataSourceColumnIndex) {
			if (inRangeColumnIndexesTable == null)
				return inDataSourceColumnIndex;
			else
				return inRangeColumnIndexesTable[inDataSourceColumnIndex];
		}

		/// <summary>
		/// Column offset within the range to data-source column. Returns -1 for a hidden column.
		/// </summary>
		public int TranslateOfDataSourceColumnIndex(int realColumnIndex) {
			if (inDataSourceColumnIndexesTable == null)
				return realColumnIndex;
			else
				return inDataSourceColumnIndexesTable[realColumnIndex];
		}
		#endregion

		#endregion


		#region Row structure

		/// <summary>
		/// Resets the hidden-row count and, with SkipHiddenRows, rebuilds the row lists from the
		/// current range.
		/// </summary>
		protected void CheckHiddenRows() {
			hiddenRowsCount = 0;
			if (!Options.SkipHiddenRows)
				return;
			FillReferenceTable(Range);
		}

		/// <summary>
		/// Merges the row indexes of hidden rows, which the merge needs in ascending order, with a
		/// walk over range.Height rows from TopRowIndex. New lists are allocated only when at least
		/// one hidden row exists. Example: TopRowIndex 10, rows 10 to 13, row 11 hidden: forward
		/// list [0,-1,1,2], reverse list [0,2,3], hiddenRowsCount 1.
		/// </summary>
		void FillReferenceTable(CellRange range) {
			int inRangeStartIndex = TopRowIndex;
			int rowsCount = range.Height;
			hiddenRowsCount = 0;
			IEnumerator<int> notVisibleRows = worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(inRangeStartIndex, range.BottomRowIndex, false).GetEnumerator();
			if (!notVisibleRows.MoveNext())
				return;
			this.inDataSourceIndexesTable = new List<int>();
			this.inRangeIndexesTable = new List<int>();
			int notVisibleIndex = notVisibleRows.Current;
			int startPosition = 0;
			for (int i = 0; i < rowsCount; i++) {
				if (notVisibleIndex == inRangeStartIndex + i) {
					hiddenRowsCount++;
					inDataSourceIndexesTable.Add(-1);
					if (notVisibleRows.MoveNext())
						notVisibleIndex = notVisibleRows.Current;
				}
				else {
					inDataSourceIndexesTable.Add(startPosition);
					inRangeIndexesTable.Add(i);
					startPosition++;
				}
			}
		}

		/// <summary>
		/// Identity lists for Range.Height rows with nothing hidden. Used before the first hide so
		/// later steps have lists to edit.
		/// </summary>
		void CreateEmptyReferenceTables() {
			int rowsCount = Range.Height;
			inDataSourceIndexesTable = new List<int>(rowsCount);
			inRangeIndexesTable = new List<int>();
			for (int i = 0; i < rowsCount; i++) {
				inDataSourceIndexesTable.Add(i);
				inRangeIndexesTable.Add(i);
			}
		}

		/// <summary>
		/// Turns on list mode with no rows. TranslateDataSourceOfRealIndex maps any index to
		/// Range.Height while the reverse list is empty.
		/// </summary>
		protected void CreateReferenceTables() {
			inDataSourceIndexesTable = new List<int>();
			inRangeIndexesTable = new List<int>();
		}

		/// <summary>
		/// Null lists switch row translation back to the identity.
		/// </summary>
		protected void RemoveReferenceTables() {
			inDataSourceIndexesTable = null;
			inRangeIndexesTable = null;
		}

		/// <summary>
		/// Shifts data-source indexes from startIndex onward by addedValue, which may be negative.
		/// Entries of -1 are skipped so hidden rows stay marked.
		/// </summary>
		void IncreaseInDataSourceIndexesTableFrom(int startIndex, int addedValue) {
			for (int i = startIndex; i < inDataSourceIndexesTable.Count; i++)
				if (inDataSourceIndexesTable[i] != -1)
					inDataSourceIndexesTable[i] += addedValue;
		}

		/// <summary>
		/// Shifts in-range offsets from startIndex onward. This list never holds -1 markers, so
		/// every entry moves.
		/// </summary>
		void IncreaseInRangeIndexesTableFrom(int startIndex, int addedValue) {
			for (int i = startIndex; i < inRangeIndexesTable.Count; i++)
				inRangeIndexesTable[i] += addedValue;
		}

		#region TranslateDataSourceOfRealIndex
		/// <summary>
		/// Data-source index to in-range offset. An index equal to the row count means appending,
		/// which lands past all rows including hidden ones; for example, 3 visible and 1 hidden row
		/// map index 3 to 4. An empty reverse list maps to Range.Height.
		/// </summary>
		public int TranslateDataSourceOfRealIndex(int inDataSourceIndex) {
			if (!NeedUseReferenceTables)
				return inDataSourceIndex;
			if (inDataSourceIndex == GetRowCount())
				return inDataSourceIndex + hiddenRowsCount;
			if (inRangeIndexesTable.Count == 0)
				return Range.Height;
			return inRangeIndexesTable[inDataSourceIndex];
		}
		#endregion

		#region TranslateRealOfDataSourceIndex
		/// <summary>
		/// In-range offset to data-source index. Range.Height maps to the row count, and a hidden
		/// row yields -1.
		/// </summary>
		public int TranslateRealOfDataSourceIndex(int realIndex) {
			if (!NeedUseReferenceTables)
				return realIndex;
			if (realIndex == Range.Height)
				return (int)GetRowCount();
			return inDataSourceIndexesTable[realIndex];
		}
		#endregion

		/// <summary>
		/// Adds new rows to both lists, all treated as visible, numbered from the data-source index
		/// FindInDataSourceIndex returns at the start offset. Later entries then shift by the
		/// number added. Example: [0,-1,1] and [0,2], one row at offset 1: index 1 is used, giving
		/// [0,1,-1,1] and [0,1,2], then the shifts give [0,1,-1,2] and [0,1,3].
		/// </summary>
		void InsertUnhiddenRowsInReferenceTables(int inRangeStartIndex, int inRangeFinishIndex) {
			int inDataSourceIndex = FindInDataSourceIndex(inRangeStartIndex);
			for (int i = inRangeStartIndex; i <= inRangeFinishIndex; i++) {
				inDataSourceIndexesTable.Insert(i, inDataSourceIndex);
				inRangeIndexesTable.Insert(inDataSourceIndex, i);
				inDataSourceIndex++;
			}
			IncreaseInDataSourceIndexesTableFrom(inRangeFinishIndex + 1, inRangeFinishIndex - inRangeStartIndex + 1);
			IncreaseInRangeIndexesTableFrom(inDataSourceIndex, inRangeFinishIndex - inRangeStartIndex + 1);
		}

		/// <summary>
		/// Reads sheet visibility over the inserted rows. Without lists, nothing is done when none
		/// of them is hidden; otherwise lists are built over the range grown by count, and
		/// HiddenRowsCount is reset because OnRowsInserting's loop counts each hidden inserted row
		/// itself. With lists, hidden new rows get -1 only in the forward list. Later forward
		/// entries shift by the visible rows added, and later reverse offsets shift by all rows
		/// added.
		/// </summary>
		void InsertRowsInReferenceTables(int inRangeStartIndex, int count) {
			int inRangeFullStartIndex = TopRowIndex;
			int inRangeFinishIndex = inRangeStartIndex + count - 1;
			IEnumerator<int> notVisibleRows = worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(inRangeFullStartIndex + inRangeStartIndex, inRangeFullStartIndex + inRangeFinishIndex, false).GetEnumerator();
			int notVisibleIndex = -1;
			if (notVisibleRows.MoveNext())
				notVisibleIndex = notVisibleRows.Current;
			if (!ExistReferenceTables) {
				if (notVisibleIndex == -1)
					return;
				CellRange newRange = Range.GetResized(0, 0, 0, count);
				FillReferenceTable(newRange);
				HiddenRowsCount = 0;
				return;
			}
			int inDataSourceIndex = FindInDataSourceIndex(inRangeStartIndex);
			int unhiddenRowsCount = 0;
			for (int inRangeIndex = inRangeStartIndex; inRangeIndex <= inRangeFinishIndex; inRangeIndex++)
				if (notVisibleIndex == inRangeFullStartIndex + inRangeIndex) {
					inDataSourceIndexesTable.Insert(inRangeIndex, -1);
					if (notVisibleRows.MoveNext())
						notVisibleIndex = notVisibleRows.Current;
				}
				else {
					inDataSourceIndexesTable.Insert(inRangeIndex, inDataSourceIndex);
					inRangeIndexesTable.Insert(inDataSourceIndex, inRangeIndex);
					inDataSourceIndex++;
					unhiddenRowsCount++;
				}
			IncreaseInDataSourceIndexesTableFrom(inRangeFinishIndex + 1, unhiddenRowsCount);
			IncreaseInRangeIndexesTableFrom(inDataSourceIndex, count);
		}

		/// <summary>
		/// Marks the rows from realStart to realFinish as hidden and shifts later data-source
		/// indexes down by the number newly hidden. The local count shadows the field, so callers
		/// update hiddenRowsCount themselves.
		/// </summary>
		void SetHiddenRowsInReferenceTables(int realStart, int realFinish) {
			int realIndex = TranslateRealOfDataSourceIndex(realStart);
			int hiddenRowsCount = 0;
			for (int i = realStart; i <= realFinish; i++)
				if (inDataSourceIndexesTable[i] != -1) {
					inDataSourceIndexesTable[i] = -1;
					hiddenRowsCount++;
				}
			IncreaseInDataSourceIndexesTableFrom(realFinish + 1, -hiddenRowsCount);
		}

		/// <summary>
		/// Gives the hidden rows in the span consecutive data-source indexes from
		/// inDataSourceStartIndex. Visible rows already in the span move up by the number unhidden
		/// before them. Example: [0,-1,1,-1,2] with rows 1 to 3 unhidden from index 1 gives
		/// [0,1,2,3,4].
		/// </summary>
		void SetUnhiddenRowsInReferenceTables(int realStart, int realFinish, int inDataSourceStartIndex) {
			int countIncrease = 0;
			int inDataSourceIndex = inDataSourceStartIndex;
			for (int i = realStart; i <= realFinish; i++) {
				if (inDataSourceIndexesTable[i] != -1)
					inDataSourceIndexesTable[i] += countIncrease;
				else {
					inDataSourceIndexesTable[i] = inDataSourceIndex;
					countIncrease++;
				}
				inDataSourceIndex++;
			}
			IncreaseInDataSourceIndexesTableFrom(realFinish + 1, countIncrease);
		}

		/// <summary>
		/// Used when a hide is replayed through the isUndo path. It reads the sheet's current
		/// visibility instead of trusting its inputs and creates identity lists if none exist. Rows
		/// now hidden get -1, visible rows in the span drop by the number hidden before them, and
		/// later rows drop by the total. The local count shadows the field.
		/// </summary>
		void SetHiddenRowsInReferenceTableAfterUnhide(int inRangeStartIndex, int inRangeFinishIndex, int InDataSourceRemovedIndex) {
			if (!ExistReferenceTables)
				CreateEmptyReferenceTables();
			int inRangeFullStartIndex = TopRowIndex;
			IEnumerator<int> notVisibleRows = worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(inRangeStartIndex + inRangeFullStartIndex, inRangeFinishIndex + inRangeFullStartIndex, false).GetEnumerator();
			int notVisibleIndex = -1;
			if (notVisibleRows.MoveNext())
				notVisibleIndex = notVisibleRows.Current;
			int hiddenRowsCount = 0;
			for (int inRangeIndex = inRangeStartIndex; inRangeIndex <= inRangeFinishIndex; inRangeIndex++) {
				if (notVisibleIndex == inRangeFullStartIndex + inRangeIndex) {
					inDataSourceIndexesTable[inRangeIndex] = -1;
					hiddenRowsCount++;
					if (notVisibleRows.MoveNext())
						notVisibleIndex = notVisibleRows.Current;
				}
				else
					inDataSourceIndexesTable[inRangeIndex] -= hiddenRowsCount;
			}
			IncreaseInDataSourceIndexesTableFrom(inRangeFinishIndex + 1, -hiddenRowsCount);
		}

		/// <summary>
		/// Counterpart for an unhide replayed through the isUndo path. Rows the sheet shows as
		/// visible get consecutive data-source indexes from inDataSourceStartIndex, entries for
		/// hidden rows are left as they are, and later rows shift up by the number of visible rows.
		/// </summary>
		void SetUnhiddenRowsInReferenceTableAfterHide(int inRangeStartIndex, int inRangeFinishIndex, int inDataSourceStartIndex) {
			int inRangeFullStartIndex = TopRowIndex;
			IEnumerator<int> notVisibleRows = worksheet.Rows.RowsVisibility.GetRowIndexEnumerable(inRangeStartIndex + inRangeFullStartIndex, inRangeFinishIndex + inRangeFullStartIndex, false).GetEnumerator();
			int notVisibleIndex = -1;
			if (notVisibleRows.MoveNext())
				notVisibleIndex = notVisibleRows.Current;
			int inDataSourceIndex = inDataSourceStartIndex;
			int countIncrease = 0;
			for (int inRangeIndex = inRangeStartIndex; inRangeIndex <= inRangeFinishIndex; inRangeIndex++) {
				if (notVisibleIndex == inRangeFullStartIndex + inRangeIndex) {
					if (notVisibleRows.MoveNext())
						notVisibleIndex = notVisibleRows.Current;
				}
				else {
					inDataSourceIndexesTable[inRangeIndex] = inDataSourceIndex;
					inDataSourceIndex++;
					countIncrease++;
				}
			}
			IncreaseInDataSourceIndexesTableFrom(inRangeFinishIndex + 1, countIncrease);
		}

		/// <summary>
		/// count is the number of in-range rows removed and removedIndexesCount the number of
		/// visible ones among them. The reverse list loses the visible entries and its later
		/// offsets drop by count. The forward list loses all count entries and its later
		/// data-source indexes drop by the visible count.
		/// </summary>
		void RemoveRowsInReferenceTables(int realStartIndex, int count, int inDataSourceStartIndex, int removedIndexesCount) {
			this.inRangeIndexesTable.RemoveRange(inDataSourceStartIndex, removedIndexesCount);
			IncreaseInRangeIndexesTableFrom(inDataSourceStartIndex, -count);
			this.inDataSourceIndexesTable.RemoveRange(realStartIndex, count);
			IncreaseInDataSourceIndexesTableFrom(realStartIndex, -removedIndexesCount);
		}

		/// <summary>
		/// Adds a single visible row to both lists and shifts the later entries of each by one.
		/// </summary>
		void InsertRowInReferenceTables(int realIndex, int inDataSourceIndex) {
			this.inDataSourceIndexesTable.Insert(realIndex, inDataSourceIndex);
			IncreaseInDataSourceIndexesTableFrom(realIndex + 1, 1);
			this.inRangeIndexesTable.Insert(inDataSourceIndex, realIndex);
			IncreaseInRangeIndexesTableFrom(inDataSourceIndex + 1, 1);
		}

		/// <summary>
		/// Removes a single visible row from both lists and shifts the later entries of each down
		/// by one.
		/// </summary>
		void RemoveRowInReferenceTables(int realIndex, int inDataSourceIndex) {
			this.inDataSourceIndexesTable.RemoveAt(realIndex);
			IncreaseInDataSourceIndexesTableFrom(realIndex, -1);
			this.inRangeIndexesTable.RemoveAt(inDataSourceIndex);
			IncreaseInRangeIndexesTableFrom(inDataSourceIndex, -1);
		}

		/// <summary>
		/// Without lists no row counts as hidden, even if the sheet hides it.
		/// </summary>
		bool IsRowHidden(int realIndex) {
			if (!ExistReferenceTables)
				return false;
			else if (inDataSourceIndexesTable[realIndex] != -1)
				return false;
			return true;
		}

		/// <summary>
		/// Data-source index for the row at an in-range offset, or the index a row inserted there
		/// would take. It is the first visible row at or after the offset, or else the last visible
		/// row before it plus one. Example: [0,-1,1,-1]: offset 1 gives 1, and offset 3 scans back
		/// to offset 2 and gives 2. The early return when every row is hidden covers the case where
		/// the backward scan would find no visible row.
		/// </summary>
		protected int FindInDataSourceIndex(int inRangeIndex) {
			if (!NeedUseReferenceTables)
				return inRangeIndex;
			int count = inDataSourceIndexesTable.Count;
			if (hiddenRowsCount == count)
				return 0;
			int inDataSourceIndex = inRangeIndex;
			while (inDataSourceIndex < count && inDataSourceIndexesTable[inDataSourceIndex] == -1)
				inDataSourceIndex++;
			if (inDataSourceIndex < count)
				return inDataSourceIndexesTable[inDataSourceIndex];
			inDataSourceIndex = inRangeIndex - 1;
			while (inDataSourceIndex >= 0 && inDataSourceIndexesTable[inDataSourceIndex] == -1)
				inDataSourceIndex--;
			return inDataSourceIndexesTable[inDataSourceIndex] + 1;
		}

		#endregion


		#region Public

		/// <summary>
		/// Ignored during sorting or reset. Only cells inside the data rows (header excluded) reach
		/// the subclass.
		/// </summary>
		public virtual void OnCellValueChanged(ICell cell) {
			if (IsSortingProcess || IsReset)
				return;
			CellRange dataRange = GetDataRange();
			if (dataRange == null || !dataRange.ContainsCell(cell.ColumnIndex, cell.RowIndex))
				return;
			OnCellValueChangedCore(cell);
		}

		/// <summary>
		/// Same filter as OnCellValueChanged, but it runs even during sorting or reset.
		/// </summary>
		public virtual void OnCellCalculated(ICell cell) {
			CellRange dataRange = GetDataRange();
			if (dataRange == null || !dataRange.ContainsCell(cell.ColumnIndex, cell.RowIndex))
				return;
			OnCellValueChangedCore(cell);
		}

		/// <summary>
		/// Before an insert, the range is only moved, through a history item executed at once. Row
		/// growth is handled by OnAfterRangeInserting.
		/// </summary>
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			if (!ShouldProcessNotification)
				return;
			CellRange insertingRange = context.Range;
			ChangesRange needChange = NeedChangeRange(context.Mode, insertingRange);
			if (needChange == ChangesRange.Not)
				return;
			if (needChange == ChangesRange.MoveHorizontally) {
				MoveRange(insertingRange.Width, 0);
			}
			else if (needChange == ChangesRange.MoveVertically) {
				MoveRange(0, insertingRange.Height);
			}
		}

		/// <summary>
		/// Handles rows inserted inside the range. For an empty range, the inserted span is widened
		/// by one row at the bottom when it starts at the data top, and by one row at the top
		/// otherwise. If the subclass excludes that row from binding, the range grows without
		/// syncing the source, DataOutOfSync is raised and history is cleared. Otherwise the rows
		/// go into the source, and the history item is only added, not executed, because they are
		/// already inserted.
		/// </summary>
		public void OnAfterRangeInserting(InsertRangeNotificationContext context) {
			if (!ShouldProcessNotification)
				return;
			CellRange insertingRange = context.Range;
			ChangesRange needChange = NeedChangeRange(context.Mode, insertingRange);
			if (needChange == ChangesRange.ChangeRows) {
				if (IsEmptyRange) {
					CellRange dataRange = GetDataRange();
					int dataTopRowIndex = dataRange != null ? dataRange.TopRowIndex : TopRowIndex;
					if (dataTopRowIndex == insertingRange.TopRowIndex)
						insertingRange = insertingRange.GetResized(0, 0, 0, 1);
					else
						insertingRange = insertingRange.GetResized(0, -1, 0, 0);
				}
				int inRangeIndex = insertingRange.TopRowIndex - TopRowIndex;
				int changedCount = insertingRange.Height;
				if (!IncludeDataBindingThisRow(FindInDataSourceIndex(inRangeIndex))) {
					ResizeRange(0, 0, 0, changedCount);
					ChangeRowCount(changedCount);
					RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, insertingRange.TopRowIndex, -1);
					this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
					return;
				}
				OnRowsInsertingFirstTime(inRangeIndex, changedCount);
				if (NeedToCreateInsertedHistoryItem(inRangeIndex))
					this.Worksheet.Workbook.History.Add(new BoundedRangeRowsInsertedHistoryItem(this.Worksheet, this, inRangeIndex, changedCount, false));
				else
					this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
			}
		}

		/// <summary>
		/// A union range is handled one inner range at a time.
		/// </summary>
		public void OnAfterRangeInserted(CellRangeBase range, RemoveCellMode mode) {
			if (range.RangeType != CellRangeType.UnionRange) {
				OnAfterSingleRangeInserted(range as CellRange, mode);
				return;
			}
			foreach (CellRange cellRange in (range as CellUnion).InnerCellRanges) {
				OnAfterSingleRangeInserted(cellRange, mode);
			}
		}

		/// <summary>
		/// isSpecial with count 0 only sets the special-history flag. A negative startIndex adds
		/// the header first and then inserts from offset 0. With SkipHiddenRows the lists are
		/// updated before the loop so IsRowHidden sees the new rows. Each row grows the range
		/// unless it is absolutely empty; hidden rows only raise the count, and visible rows are
		/// restored at consecutive data-source indexes.
		/// </summary>
		public void OnRowsInserting(int startIndex, int count, bool isSpecial) {
			if (isSpecial && count == 0) {
				IsSpecialInsertedRemovedHistory = true;
				return;
			}
			if (startIndex < 0) {
				InsertHeader();
				if (count == 0)
					return;
				startIndex = 0;
			}
			if (Options.SkipHiddenRows)
				InsertRowsInReferenceTables(startIndex, count);
			int finishIndex = startIndex + count - 1;
			int inDataSourceIndex = FindInDataSourceIndex(startIndex);
			for (int inRangeIndex = startIndex; inRangeIndex <= finishIndex; inRangeIndex++) {
				if (!IsAbsolutelyEmptyRange)
					ResizeRange(0, 0, 0, 1);
				if (IsRowHidden(inRangeIndex))
					this.HiddenRowsCount++;
				else {
					RestoreRow(inDataSourceIndex);
					inDataSourceIndex++;
				}
			}
		}

		/// <summary>
		/// The lists are updated as if every new row were visible. Then each row grows the range by
		/// one and goes to InsertRow, starting at the data-source index of startIndex.
		/// </summary>
		void OnRowsInsertingFirstTime(int startIndex, int count) {
			if (NeedUseReferenceTables)
				InsertUnhiddenRowsInReferenceTables(startIndex, startIndex + count - 1);
			int realStart = TranslateRealOfDataSourceIndex(startIndex);
			int realFinish = realStart + count - 1;
			for (int realIndex = realStart; realIndex <= realFinish; realIndex++) {
				ResizeRange(0, 0, 0, 1);
				this.InsertRow(realIndex);
			}
		}

		/// <summary>
		/// An empty range keeps its height. Otherwise it grows by one row to make room for the
		/// header.
		/// </summary>
		void InsertHeader() {
			if (!IsEmptyRange)
				ResizeRange(0, 0, 0, 1);
			this.HasHeader = true;
		}

		/// <summary>
		/// The move is applied by executing a history item, so it can be undone.
		/// </summary>
		void MoveRange(int columnOffset, int rowOffset) {
			CreateHistoryItem(new BoundedRangeMovedHistoryItem(this.worksheet, this, columnOffset, rowOffset));
		}

		/// <summary>
		/// Ignored while notifications are off or the range is absolutely empty. A header clear
		/// needs nothing here. For row removal, if the removed span starts above the range, the
		/// range also moves up by that distance; for example, top 10 with rows 8 to 12 removed
		/// moves it by -2.
		/// </summary>
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			if (!ShouldProcessNotification || IsAbsolutelyEmptyRange)
				return;
			CellRange removingRange = context.InitialRange;
			ChangesRange needChange = NeedChangeRange(context.Mode, removingRange);
			if (needChange == ChangesRange.Not || needChange == ChangesRange.ClearHeader)
				return;
			if (needChange == ChangesRange.MoveHorizontally) {
				MoveRange(-removingRange.Width, 0);
			}
			else if (needChange == ChangesRange.MoveVertically) {
				MoveRange(0, -removingRange.Height);
			}
			else {
				RemoveRows(removingRange);
				if (removingRange.TopRowIndex < this.Range.TopRowIndex)
					MoveRange(0, removingRange.TopRowIndex - this.Range.TopRowIndex);
			}
		}

		/// <summary>
		/// isSpecial with count 0 returns without setting the flag, unlike OnRowsInserting. A
		/// negative startIndex removes the header. Each row shrinks the range; hidden rows only
		/// lower the count, and visible rows are removed at the same data-source index because each
		/// removal shifts later rows up. The lists are then dropped if nothing stays hidden, or
		/// trimmed otherwise.
		/// </summary>
		public void OnRowsRemoving(int startIndex, int count, bool isSpecial) {
			if (isSpecial) {
				if (count == 0)
					return;
				IsSpecialInsertedRemovedHistory = true;
			}
			if (startIndex < 0) {
				RemoveHeader();
				if (count == 0)
					return;
				startIndex = 0;
			}
			int finishIndex = startIndex + count - 1;
			int removedIndexesCount = 0;
			int inDataSourceStartIndex = FindInDataSourceIndex(startIndex);
			for (int inRangeIndex = startIndex; inRangeIndex <= finishIndex; inRangeIndex++) {
				ResizeRange(0, 0, 0, -1);
				if (!CanRemoveRowFromDataSource(inRangeIndex))
					this.HiddenRowsCount--;
				else {
					removedIndexesCount++;
					RemoveRowsCore(inDataSourceStartIndex);
				}
			}
			if (NeedUseReferenceTables)
				if (HiddenRowsCount == 0)
					RemoveReferenceTables();
				else
					RemoveRowsInReferenceTables(startIndex, count, inDataSourceStartIndex, removedIndexesCount);
		}

		/// <summary>
		/// When the removal hits only the header row, the history item gets offset -1 and count 0,
		/// which OnRowsRemoving treats as removing just the header. Otherwise the subclass may
		/// correct the intersection first, and a null result stops the removal. The removal is
		/// recorded in history only when no correction happened and the subclass conditions allow
		/// it. Otherwise the rows are removed directly and history is cleared.
		/// </summary>
		void RemoveRows(CellRange removingRange) {
			CellRange intersectionRange = removingRange.Intersection(Range);
			int rowIndex = intersectionRange.TopRowIndex;
			bool includeHeader = HasHeader && rowIndex == Range.TopRowIndex;
			bool wasCorrectRange = includeHeader && intersectionRange.Height == 1;
			bool wasUpdateRange = false;
			if (!wasCorrectRange) {
				CellRange updateRange;
				wasUpdateRange = UpdateIntersectionRange(intersectionRange, out updateRange, includeHeader);
				if (updateRange == null)
					return;
				intersectionRange = updateRange;
			}
			int count = includeHeader ? intersectionRange.Height - 1 : intersectionRange.Height;
			int inRangeRowIndex = intersectionRange.TopRowIndex - TopRowIndex;
			if (wasCorrectRange || (!wasUpdateRange && NeedToCreateRemovedHistoryItem(intersectionRange) && !ContainsIntersectingRangeUnhiddenSkipRows(intersectionRange)))
				CreateHistoryItem(new BoundedRangeRowsRemovedHistoryItem(this.worksheet, this, inRangeRowIndex, count));
			else {
				this.worksheet.Workbook.BeginUpdate();
				OnRowsRemoving(inRangeRowIndex, count, false);
				this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
				this.worksheet.Workbook.EndUpdate();
			}
		}

		/// <summary>
		/// The subclass returns the same instance to mean no correction, so the references are
		/// compared. A null result drops the whole intersection from the range without touching the
		/// source and raises DataOutOfSync at the first data row. A different range adjusts the
		/// height by the difference and raises DataOutOfSync at the row below it. Returns true
		/// whenever a correction happened.
		/// </summary>
		bool UpdateIntersectionRange(CellRange intersectingRange, out CellRange updateRange, bool includeHeader) {
			CellRange correctDataRange = CorrectRangeForDataBinding(intersectingRange, includeHeader);
			if ((object)correctDataRange == (object)intersectingRange) {
				updateRange = intersectingRange;
				return false;
			}
			int intersectingHeight = intersectingRange.Height;
			if (correctDataRange == null) {
				this.worksheet.Workbook.BeginUpdate();
				ResizeRange(0, 0, 0, -intersectingHeight);
				ChangeRowCount(-intersectingHeight);
				updateRange = null;
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, intersectingRange.TopRowIndex + (includeHeader ? 1 : 0), -1);
				this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
				this.worksheet.Workbook.EndUpdate();
			}
			else {
				int heightDifference = correctDataRange.Height - intersectingHeight;
				ResizeRange(0, 0, 0, heightDifference);
				ChangeRowCount(heightDifference);
				updateRange = correctDataRange;
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, correctDataRange.BottomRowIndex + 1, -1);
			}
			return true;
		}

		/// <summary>
		/// An empty range keeps its height. Otherwise the header row is removed by shrinking the
		/// range by one.
		/// </summary>
		void RemoveHeader() {
			if (!IsEmptyRange)
				ResizeRange(0, 0, 0, -1);
			HasHeader = false;
		}

		/// <summary>
		/// Returns false only for a row that is hidden while hidden rows are skipped. Such a row
		/// was never in the source.
		/// </summary>
		bool CanRemoveRowFromDataSource(int realIndex) {
			if (!Options.SkipHiddenRows || !IsRowHidden(realIndex))
				return true;
			else
				return false;
		}

		/// <summary>
		/// All four edges shift by the same amount, so the size stays the same.
		/// </summary>
		public void OnRangeMoved(int columnOffset, int rowOffset) {
			ResizeRange(columnOffset, rowOffset, columnOffset, rowOffset);
		}

		/// <summary>
		/// Acts only when the cut source contains the whole bound range, or the table's range when
		/// one exists. The callback gives the target range, and the offset from the current
		/// top-left to its top-left is applied through a history item kept for the after-cut step.
		/// </summary>
		public void OnBeforeCutRangeOperation(RangeCopyInfo rangeInfo, Func<CellRangeBase, CellRange, CellRangeBase> getTargetObjectRange) {
			CellRange sourceRange = rangeInfo.SourceRange;
			CellRange checkRange = this.Table != null ? this.Table.Range : this.Range;
			if (!sourceRange.Includes(checkRange))
				return;
			CellRange targetBigRange = rangeInfo.TargetBigRange;
			CellPosition targetTopLeft = getTargetObjectRange(checkRange, targetBigRange).TopLeft;
			CellPositionOffset offset = checkRange.GetCellPositionOffset(targetTopLeft);
			savedHistoryItem = new BoundedRangeBeforeCutRangeOperationHistoryItem(this.Worksheet, this, offset.ColumnOffset, offset.RowOffset);
			CreateHistoryItem(savedHistoryItem);
		}

		/// <summary>
		/// Reuses the saved offsets and clears them so a repeated call does nothing.
		/// </summary>
		public void OnAfterCutRangeOperation(CellRange sourceRange) {
			if (savedHistoryItem != null) {
				CreateHistoryItem(new BoundedRangeAfterCutRangeOperationHistoryItem(this.Worksheet, this, savedHistoryItem.ColumnOffset, savedHistoryItem.RowOffset));
				savedHistoryItem = null;
			}
		}

		/// <summary>
		/// Indexes are in-range offsets. The isUndo variants re-read the sheet's visibility instead
		/// of assuming which rows changed.
		/// </summary>
		public void OnRowsVisibilityChanged(int startIndex, int endIndex, bool hide, bool isUndo) {
			if (!isUndo) {
				if (hide)
					HideRowsInDataSource(startIndex, endIndex);
				else
					UnhideRowsInDataSource(startIndex, endIndex);
			}
			else {
				if (hide)
					HideRowsInDataSourceAfterUnhide(startIndex, endIndex);
				else
					UnhideRowsInDataSourceAfterHide(startIndex, endIndex);
			}
		}

		/// <summary>
		/// Takes sheet rows, ignores spans outside the data rows and clips the rest to offsets.
		/// Example: data rows 10 to 20 with a change to rows 8 to 12 gives offsets 0 to 2. The
		/// change is applied through a history item executed at once.
		/// </summary>
		public void OnRowsVisibilityChanged(int start, int finish, bool hide) {
			if (!SkipHiddenRows)
				return;
			int inRangeStartIndex = TopRowIndex;
			int inRangeFinishIndex = Range.BottomRowIndex;
			if (finish < inRangeStartIndex || start > inRangeFinishIndex)
				return;
			start = start < inRangeStartIndex ? 0 : start - inRangeStartIndex;
			finish = finish > inRangeFinishIndex ? inRangeFinishIndex - inRangeStartIndex : finish - inRangeStartIndex;
			CreateHistoryItem(new BoundedRangeRowVisibilityChangedHistoryItem(this.worksheet, this, start, finish, hide));
		}

		/// <summary>
		/// Skips rows at the start of the span that are already hidden. Each newly hidden row
		/// removes the same data-source index from the reverse list and from the source, because
		/// later rows shift up each time. The forward list is marked afterwards. Without lists, the
		/// translation is the identity, so it can run before identity lists are created.
		/// </summary>
		void HideRowsInDataSource(int start, int finish) {
			while (start <= finish && IsRowHidden(start))
				start++;
			if (start > finish)
				return;
			int inDataSourceStartIndex = TranslateRealOfDataSourceIndex(start);
			if (!ExistReferenceTables)
				CreateEmptyReferenceTables();
			for (int i = start; i <= finish; i++)
				if (!IsRowHidden(i)) {
					this.hiddenRowsCount++;
					this.inRangeIndexesTable.RemoveAt(inDataSourceStartIndex);
					RemoveRowsCore(inDataSourceStartIndex);
				}
			SetHiddenRowsInReferenceTables(start, finish);
		}

		/// <summary>
		/// Without lists nothing is hidden, so nothing is done. Visible rows at the start of the
		/// span fix the starting data-source index as the last one plus one; if the span starts
		/// hidden, FindInDataSourceIndex supplies it. Every row in the span advances the index, and
		/// hidden rows are reinserted at it into the reverse list and the source.
		/// </summary>
		void UnhideRowsInDataSource(int start, int finish) {
			if (!ExistReferenceTables)
				return;
			int inDataSourceStartIndex = -1;
			while (start <= finish && !IsRowHidden(start)) {
				inDataSourceStartIndex = inDataSourceIndexesTable[start] + 1;
				start++;
			}
			if (start > finish)
				return;
			if (inDataSourceStartIndex == -1)
				inDataSourceStartIndex = FindInDataSourceIndex(start);
			int inDataSourceIndex = inDataSourceStartIndex;
			for (int i = start; i <= finish; i++) {
				if (IsRowHidden(i)) {
					this.hiddenRowsCount--;
					this.inRangeIndexesTable.Insert(inDataSourceIndex, i);
					RestoreRow(inDataSourceIndex);
				}
				inDataSourceIndex++;
			}
			if (this.HiddenRowsCount == 0)
				RemoveReferenceTables();
			else
				SetUnhiddenRowsInReferenceTables(start, finish, inDataSourceStartIndex);
		}

		/// <summary>
		/// The forward list is first brought in line with sheet visibility, so IsRowHidden then
		/// reflects it. Rows hidden in the span are removed from the reverse list and the source at
		/// a running index that only visible rows advance.
		/// </summary>
		void HideRowsInDataSourceAfterUnhide(int inRangeStartIndex, int inRangeFinishIndex) {
			int inDataSourceStartIndex = FindInDataSourceIndex(inRangeStartIndex);
			SetHiddenRowsInReferenceTableAfterUnhide(inRangeStartIndex, inRangeFinishIndex, inDataSourceStartIndex);

			for (int i = inRangeStartIndex; i <= inRangeFinishIndex; i++)
				if (!IsRowHidden(i))
					inDataSourceStartIndex++;
				else {
					hiddenRowsCount++;
					inRangeIndexesTable.RemoveAt(inDataSourceStartIndex);
					RemoveRowsCore(inDataSourceStartIndex);
				}
		}

		/// <summary>
		/// The forward list is updated first. Each row then visible is inserted into the reverse
		/// list and restored into the source at consecutive indexes, and the lists are dropped once
		/// nothing remains hidden.
		/// </summary>
		void UnhideRowsInDataSourceAfterHide(int inRangeStartIndex, int inRangeFinishIndex) {
			int inDataSourceStartIndex = FindInDataSourceIndex(inRangeStartIndex);
			SetUnhiddenRowsInReferenceTableAfterHide(inRangeStartIndex, inRangeFinishIndex, inDataSourceStartIndex);

			for (int i = inRangeStartIndex; i <= inRangeFinishIndex; i++)
				if (!IsRowHidden(i)) {
					hiddenRowsCount--;
					inRangeIndexesTable.Insert(inDataSourceStartIndex, i);
					RestoreRow(inDataSourceStartIndex);
					inDataSourceStartIndex++;
				}
			if (hiddenRowsCount == 0) {
				RemoveReferenceTables();
			}
		}

		/// <summary>
		/// Skipped while sorting or during a reset.
		/// </summary>
		public void OnCalculationCompleted() {
			if (IsSortingProcess || IsReset)
				return;
			CalculationCompletedCore();
		}

		/// <summary>
		/// Null means the edit is allowed. Checks run in order: editing disabled, then a formula
		/// cell unless it shows an error, then a read-only property. The hook receives the column
		/// offset within the range, not a translated data-source column.
		/// </summary>
		public virtual IModelErrorInfo CanCellValueChange(ICell cell) {
			if (IsReset || IsSortingProcess)
				return null;
			CellRange dataRange = GetDataRange();
			if (dataRange == null || !dataRange.ContainsCell(cell.ColumnIndex, cell.RowIndex))
				return null;
			if (!AllowEdit)
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourceDoesNotAllowEditing);
			if (PreserveFormulas && cell.HasFormula && !cell.HasError)
				return new DataBindingErrorInfo(ModelErrorType.CannotBeModifiedCellsWithFormulasInBindingRange);
			if (!CanPropertyChange(cell.ColumnIndex - Range.LeftColumnIndex))
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourcePropertyIsReadonly);
			return null;
		}

		/// <summary>
		/// A position that is not a CellRange is rebuilt as one on this worksheet from its corner
		/// indexes.
		/// </summary>
		public IModelErrorInfo CanRangeChange(ISheetPosition sheetPosition) {
			if (IsReset)
				return null;
			CellRange variableRange = sheetPosition as CellRange;
			if (variableRange == null) {
				CellPosition topLeft = new CellPosition(sheetPosition.LeftColumnIndex, sheetPosition.TopRowIndex);
				CellPosition bottomRight = new CellPosition(sheetPosition.RightColumnIndex, sheetPosition.BottomRowIndex);
				variableRange = new CellRange(this.worksheet, topLeft, bottomRight);
			}
			return CanRangeChange(variableRange);
		}

		/// <summary>
		/// Only the data rows are checked, so edits to the header row or outside the range pass.
		/// The error priority is the same as in CanCellValueChange, with the formula test scanning
		/// every existing cell in the overlap.
		/// </summary>
		public IModelErrorInfo CanRangeChange(CellRange variableRange) {
			if (IsReset)
				return null;
			CellRange dataRange = GetDataRange();
			if (dataRange == null)
				return null;
			CellRange intersectedRange = dataRange.Intersection(variableRange);
			if (intersectedRange == null)
				return null;
			if (!AllowEdit)
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourceDoesNotAllowEditing);
			if (PreserveFormulas && HasRangeFormulas(intersectedRange))
				return new DataBindingErrorInfo(ModelErrorType.CannotBeModifiedCellsWithFormulasInBindingRange);
			if (!CanPropertiesChange(intersectedRange))
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourcePropertyIsReadonly);
			return null;
		}

		/// <summary>
		/// Moving the whole bound range is allowed only within the same worksheet. Any other change
		/// is checked as an ordinary range edit.
		/// </summary>
		public IModelErrorInfo CanSourceRangeChange(CellRange sourceRange, bool isEqualWorksheets) {
			if (IsMovedBoundedRange(sourceRange)) {
				if (isEqualWorksheets)
					return null;
				return new DataBindingErrorInfo(ModelErrorType.CannotMoveBindingRangeToOtherSheet);
			}
			else
				return CanRangeChange(sourceRange);
		}

		/// <summary>
		/// A cut that carries the whole bound range may land anywhere. Otherwise the target is
		/// checked as an ordinary range edit.
		/// </summary>
		public IModelErrorInfo CanTargetRangeChange(CellRange targetRange, CellRange sourceRange) {
			if ((this.Worksheet.Workbook.CopiedRangeProvider.IsCut) && IsMovedBoundedRange(sourceRange))
				return null;
			return CanRangeChange(targetRange);
		}

		protected virtual bool IsMovedBoundedRange(CellRange sourceRange) {
			return sourceRange.Includes(Range);
		}

		/// <summary>
		/// Returns the first error found among the parts of a union range.
		/// </summary>
		public IModelErrorInfo CanRangeInsert(CellRangeBase insertingRange, InsertCellMode mode) {
			if (IsReset)
				return null;
			if (insertingRange.RangeType != CellRangeType.UnionRange)
				return CanSingleRangeInsert(insertingRange as CellRange, mode);
			foreach (CellRange cellRange in (insertingRange as CellUnion).InnerCellRanges) {
				IModelErrorInfo info = CanSingleRangeInsert(cellRange, mode);
				if (info != null)
					return info;
			}
			return null;
		}

		/// <summary>
		/// Moves are allowed, and adding columns or shifting only part of the range is refused.
		/// Rows may be inserted only when AllowNew is set and the subclass accepts the sheet row.
		/// </summary>
		public IModelErrorInfo CanSingleRangeInsert(CellRange insertingRange, InsertCellMode mode) {
			ChangesRange needChange = NeedChangeRange(mode, insertingRange);
			if (needChange == ChangesRange.Not)
				return null;
			if (needChange == ChangesRange.ChangeColumns)
				return new DataBindingErrorInfo(ModelErrorType.CannotAddOrRemoveColumnsFromBindingRange);
			if (needChange == ChangesRange.Shift)
				return new DataBindingErrorInfo(ModelErrorType.ShiftCellsInBindingRangeIsNotAllowed);
			if (needChange == ChangesRange.ChangeRows && (!AllowNew || !CanRowsInsert(insertingRange.TopRowIndex)))
				return new DataBindingErrorInfo(ModelErrorType.UnableToInsertRowsIntoBindingRange);
			return null;
		}

		/// <summary>
		/// Returns the first error among the parts of a union range. An absolutely empty range
		/// allows everything.
		/// </summary>
		public IModelErrorInfo CanRangeRemove(CellRangeBase removingRange, RemoveCellMode mode) {
			if (IsReset || IsAbsolutelyEmptyRange)
				return null;
			if (removingRange.RangeType != CellRangeType.UnionRange)
				return CanSingleRangeRemove(removingRange as CellRange, mode);
			foreach (CellRange cellRange in (removingRange as CellUnion).InnerCellRanges) {
				IModelErrorInfo info = CanSingleRangeRemove(cellRange, mode);
				if (info != null)
					return info;
			}
			return null;
		}

		/// <summary>
		/// A header clear is refused only when no rows exist and the subclass forbids emptying the
		/// range. Removing just the header row is refused only when it is the range's only row
		/// under the same rule. AllowRemove is checked only while notifications are on, which
		/// leaves TryRemoveRowAt unaffected. Example: a four-row range fully covered leaves 0 rows
		/// and is refused when emptying is forbidden.
		/// </summary>
		public IModelErrorInfo CanSingleRangeRemove(CellRange removingRange, RemoveCellMode mode) {
			ChangesRange needChange = NeedChangeRange(mode, removingRange);
			if (needChange == ChangesRange.Not)
				return null;
			if (needChange == ChangesRange.ChangeColumns)
				return new DataBindingErrorInfo(ModelErrorType.CannotAddOrRemoveColumnsFromBindingRange);
			if (needChange == ChangesRange.Shift)
				return new DataBindingErrorInfo(ModelErrorType.ShiftCellsInBindingRangeIsNotAllowed);
			if (needChange == ChangesRange.ClearHeader) {
				if (IsEmptyRange && !CanRemoveLastRow)
					return new DataBindingErrorInfo(ModelErrorType.CannotRemoveAllRowsFromBindingRange);
				return null;
			}
			if (needChange == ChangesRange.ChangeRows) {
				CellRange intersectedRange = removingRange.Intersection(Range);
				if (HasHeader && removingRange.TopRowIndex == Range.TopRowIndex && removingRange.Height == 1) {
					if (!CanRemoveLastRow && !((Range.Height - intersectedRange.Height) > 0))
						return new DataBindingErrorInfo(ModelErrorType.CannotRemoveAllRowsFromBindingRange);
					return null;
				}
				if (!AllowRemove && ShouldProcessNotification)
					return new DataBindingErrorInfo(ModelErrorType.UnableToRemoveRowsFromBindingRange);
				if (!CanRemoveLastRow && !((Range.Height - intersectedRange.Height) > 0))
					return new DataBindingErrorInfo(ModelErrorType.CannotRemoveAllRowsFromBindingRange);
			}
			return null;
		}

		/// <summary>
		/// The table must have headers if the range has one, and it must span every range column.
		/// When the table has headers and the range does not, the table must start one row above
		/// the range. The bottoms must match, except that an empty range with a header may end one
		/// row short of the table's bottom.
		/// </summary>
		public virtual IModelErrorInfo CanTableInsert(CellRange tableRange, bool tableHasHeaders) {
			if (!tableHasHeaders && HasHeader)
				return new DataBindingErrorInfo(ModelErrorType.TableMustHaveHeader);
			if (tableRange.LeftColumnIndex > Range.LeftColumnIndex || tableRange.RightColumnIndex < Range.RightColumnIndex)
				return new DataBindingErrorInfo(ModelErrorType.NumberColumnsInTableIsLessThanInDataSource);
			if (tableHasHeaders && !HasHeader && tableRange.TopRowIndex == Range.TopRowIndex)
				return new DataBindingErrorInfo(ModelErrorType.TableRangeDoesNotIncludeHeaderRow);
			int rowIndex = tableHasHeaders && !HasHeader ? Range.TopRowIndex - 1 : Range.TopRowIndex;
			bool isEmptyRangeAndHasHeaders = IsEmptyRange & tableHasHeaders && HasHeader;
			if (tableRange.TopRowIndex == rowIndex && (tableRange.BottomRowIndex == Range.BottomRowIndex || (isEmptyRangeAndHasHeaders) && tableRange.BottomRowIndex == (Range.BottomRowIndex + 1)))
				return null;
			return new DataBindingErrorInfo(ModelErrorType.NumberRowsInTableAndDataSourceDoNotMatch);
		}

		void IBoundedRange.Reset(bool value) {
			IsReset = value;
		}

		/// <summary>
		/// A header-only sort or a sort outside the range is allowed. Otherwise the subclass
		/// decides, told whether the sort range matches the bound range.
		/// </summary>
		public IModelErrorInfo CanSortRange(CellRange sortRange) {
			if (IsAbsolutelyEmptyRange || !Range.Intersects(sortRange))
				return null;
			if (HasHeader && sortRange.Height == 1 && sortRange.TopRowIndex == Range.TopRowIndex)
				return null;
			bool equals = CheckEqualsRanges(sortRange);
			return CanSortRangeCore(sortRange, equals);
		}

		/// <summary>
		/// Returns the first error found among the parts of a union range.
		/// </summary>
		public IModelErrorInfo CanApplyAutoFilterToggle(CellRangeBase range) {
			if (range.RangeType != CellRangeType.UnionRange)
				return CanApplyAutoFilter(range as CellRange);
			foreach (CellRange cellRange in (range as CellUnion).InnerCellRanges) {
				IModelErrorInfo info = CanApplyAutoFilter(cellRange);
				if (info != null)
					return info;
			}
			return null;
		}

		/// <summary>
		/// The hook receives the whole requested range, not just its overlap with Range.
		/// </summary>
		public IModelErrorInfo CanApplyAutoFilter(CellRange range) {
			if (range == null)
				return null;
			CellRange intersectedRange = Range.Intersection(range);
			if (intersectedRange == null)
				return null;
			return CanApplyAutoFilterCore(range);
		}

		/// <summary>
		/// Only a sort over the whole range, or over the range without its top row, reaches the
		/// source. Otherwise it returns false.
		/// </summary>
		public bool ApplySort(SortState sortState) {
			if (IsEmptyRange)
				return false;
			CellRange sortRange = sortState.SortRange;
			if (!CheckEqualsRanges(sortRange))
				return false;
			return ApplySortCore(sortState);
		}

		/// <summary>
		/// Same check as ApplySort(SortState), but the sort fields are passed on to the subclass.
		/// </summary>
		public bool ApplySort(CellRange sortRange, IList<ModelSortField> sortFields) {
			if (IsEmptyRange)
				return false;
			if (!CheckEqualsRanges(sortRange))
				return false;
			return ApplySortCore(sortFields);
		}

		/// <summary>
		/// Accepts the exact range, or the range with only its top row removed; the second form
		/// does not look at HasHeader. For example, with Range A1:C10, A2:C10 passes and B2:C10
		/// fails. The header row alone always fails.
		/// </summary>
		protected bool CheckEqualsRanges(CellRange sortRange) {
			if (HasHeader && sortRange.Height == 1 && sortRange.TopRowIndex == Range.TopRowIndex)
				return false;
			if (sortRange.EqualsPosition(Range))
				return true;
			if (sortRange.BottomRight.EqualsPosition(Range.BottomRight) && sortRange.LeftColumnIndex == Range.LeftColumnIndex && sortRange.TopRowIndex == Range.TopRowIndex + 1)
				return true;
			return false;
		}

		#region IntersectRange - for autoFilter
		/// <summary>
		/// Used for the autofilter checks.
		/// </summary>
		public bool IntersectRange(CellRangeBase externalRange) {
			return Range.Intersects(externalRange);
		}

		/// <summary>
		/// IsEmptyRange is tested first, so GetDataRange is not null when its bounds are read.
		/// </summary>
		public bool HasDataInRow(int rowIndex) {
			CellRange dataRange = GetDataRange();
			if (!IsEmptyRange && dataRange.TopRowIndex <= rowIndex && rowIndex <= dataRange.BottomRowIndex)
				return true;
			return false;
		}
		#endregion

		/// <summary>
		/// Example: for range B2:D5 with ShiftCellsRight, inserting A2:A5 gives MoveHorizontally,
		/// C2:C5 gives ChangeColumns, and C3:C4 gives Shift. An insert entirely right of, above or
		/// below the range returns Not. ShiftCellsDown works the same way with rows and columns
		/// swapped, and other modes, like an absolutely empty range, return Not.
		/// </summary>
		protected virtual ChangesRange NeedChangeRange(InsertCellMode cellMode, CellRange insertingRange) {
			if (IsAbsolutelyEmptyRange)
				return ChangesRange.Not;
			if (cellMode == InsertCellMode.ShiftCellsRight) {
				if (!(insertingRange.LeftColumnIndex <= Range.RightColumnIndex && insertingRange.BottomRowIndex >= Range.TopRowIndex) || (insertingRange.TopRowIndex > Range.BottomRowIndex))
					return ChangesRange.Not;
				if (insertingRange.TopRowIndex > Range.TopRowIndex || insertingRange.BottomRowIndex < Range.BottomRowIndex)
					return ChangesRange.Shift;
				if (insertingRange.LeftColumnIndex <= Range.LeftColumnIndex)
					return ChangesRange.MoveHorizontally;
				return ChangesRange.ChangeColumns;
			}
			if (cellMode == InsertCellMode.ShiftCellsDown) {
				if (!(insertingRange.TopRowIndex <= Range.BottomRowIndex && insertingRange.RightColumnIndex >= Range.LeftColumnIndex) || (insertingRange.LeftColumnIndex > Range.RightColumnIndex))
					return ChangesRange.Not;
				if (insertingRange.LeftColumnIndex > Range.LeftColumnIndex || insertingRange.RightColumnIndex < Range.RightColumnIndex)
					return ChangesRange.Shift;
				if (insertingRange.TopRowIndex <= Range.TopRowIndex)
					return ChangesRange.MoveVertically;
				return ChangesRange.ChangeRows;
			}
			return ChangesRange.Not;
		}

		/// <summary>
		/// Unlike the insert overload, this does not test for an absolutely empty range; the
		/// callers do. A removal entirely left of or above the range moves it, and one overlapping
		/// it changes columns or rows. Partial coverage is Shift. In Default mode, covering the
		/// header row is ClearHeader.
		/// </summary>
		protected ChangesRange NeedChangeRange(RemoveCellMode cellMode, CellRange removingRange) {
			if (cellMode == RemoveCellMode.ShiftCellsLeft) {
				if (!(removingRange.LeftColumnIndex <= Range.RightColumnIndex && removingRange.BottomRowIndex >= Range.TopRowIndex) || (removingRange.TopRowIndex > Range.BottomRowIndex))
					return ChangesRange.Not;
				if (removingRange.TopRowIndex > Range.TopRowIndex || removingRange.BottomRowIndex < Range.BottomRowIndex)
					return ChangesRange.Shift;
				if (removingRange.RightColumnIndex < Range.LeftColumnIndex)
					return ChangesRange.MoveHorizontally;
				return ChangesRange.ChangeColumns;
			}
			if (cellMode == RemoveCellMode.ShiftCellsUp) {
				if (!(removingRange.TopRowIndex <= Range.BottomRowIndex && removingRange.RightColumnIndex >= Range.LeftColumnIndex) || (removingRange.LeftColumnIndex > Range.RightColumnIndex))
					return ChangesRange.Not;
				if (removingRange.LeftColumnIndex > Range.LeftColumnIndex || removingRange.RightColumnIndex < Range.RightColumnIndex)
					return ChangesRange.Shift;
				if (removingRange.BottomRowIndex < Range.TopRowIndex)
					return ChangesRange.MoveVertically;
				return ChangesRange.ChangeRows;
			}
			if (cellMode == RemoveCellMode.Default && removingRange.Includes(GetHeaderRange()))
				return ChangesRange.ClearHeader;
			return ChangesRange.Not;
		}

		#region Range
		/// <summary>
		/// Never shrinks a one-row range. The guard compares the height change, so a move such as
		/// (0,2,0,2) still applies, while (0,0,0,-1) on a one-row range is ignored.
		/// </summary>
		protected void ResizeRange(int leftOffset, int topOffset, int rightOffset, int bottomOffset) {
			if (Range.Height == 1 && bottomOffset - topOffset < 0)
				return;
			Range = Range.GetResized(leftOffset, topOffset, rightOffset, bottomOffset);
		}

		/// <summary>
		/// Null when the range is empty. Otherwise the range without its header row.
		/// </summary>
		protected virtual CellRange GetDataRange() {
			if (IsEmptyRange)
				return null;
			return HasHeader ? Range.GetResized(0, 1, 0, 0) : Range;
		}
		#endregion

		/// <summary>
		/// The top row across the full width, or null when there is no header.
		/// </summary>
		CellRangeBase GetHeaderRange() {
			return HasHeader ? new CellRange(this.Worksheet, Range.TopLeft, Range.TopRight) : null;
		}

		/// <summary>
		/// Looks only at cells that already exist and skips any that are not ICell.
		/// </summary>
		protected bool HasRangeFormulas(CellRange range) {
			foreach (ICellBase cell in range.GetExistingCellsEnumerable()) {
				ICell formulaCell = cell as ICell;
				if (formulaCell == null)
					continue;
				if (formulaCell.HasFormula)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Throws when the range about to be bound overlaps any bounded range already on the
		/// worksheet.
		/// </summary>
		protected void CheckAnotherDataBinding() {
			BoundedRangesCollection boundedRanges = this.Worksheet.BoundedRanges;
			if (boundedRanges.Count > 0) {
				CellRange preliminaryRange = GetPreliminaryRange();
				if (boundedRanges.IntersectRange(preliminaryRange))
					throw new InvalidOperationException("Cannot use the specified range for data binding. This range contains cells that are already associated with a data source.");
			}
		}

		/// <summary>
		/// Adding and then executing applies the change now and also records it for undo.
		/// </summary>
		private void CreateHistoryItem(SpreadsheetHistoryItem historyItem) {
			this.Worksheet.Workbook.History.Add(historyItem);
			historyItem.Execute();
		}

		#endregion

		/// <summary>
		/// Disposes the data source too, while Invalidate keeps it. Both pass the choice to
		/// DisposeCore.
		/// </summary>
		public void Dispose() {
			Dispose(true);
		}

		public void Invalidate() {
			Dispose(false);
		}

		/// <summary>
		/// Runs once. Subclass cleanup, dropping all index lists and clearing Range happen in one
		/// workbook update that also clears history. Members that read Range throw afterwards
		/// because it is null.
		/// </summary>
		public void Dispose(bool disposeDataSource) {
			if (disposed) return;

			this.Worksheet.Workbook.BeginUpdate();
			DisposeCore(disposeDataSource);
			RemoveReferenceTables();
			RemoveColumnReferenceTables();
			range = null;
			disposed = true;
			this.Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ClearHistory);
			this.Worksheet.Workbook.EndUpdate();
		}
	}
	#endregion
}
