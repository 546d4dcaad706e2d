/*
 * Binds a worksheet range to a list data source in both directions. Construction wraps a plain
 * IList in a binding-list adapter, fixes the column span from the property descriptors, optionally
 * writes a header row and subscribes to ListChanged. ReadDataSource fills rows from the source.
 * ListChanged events then insert, delete, move or rewrite single rows. Cell edits, row inserts and
 * removals, and finished recalculations write sheet values back into the items. The
 * changedCellPosition/newValue pair and the ShouldCellValueChangedNotification flag keep each
 * direction's writes from echoing back through the other, and the addNew fields match a sheet-side
 * insert with a later ItemAdded notification for the same item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;

using CYMENEX.Data.Helpers;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// Holds a binding between a run of worksheet columns, one per property descriptor, and the
	/// rows of a list source. rowCount counts the data rows the range currently holds, and many
	/// handlers compare it with the list's Count to detect drift.
	/// </summary>
	public class BoundedRangeReceiver : BoundedRange {
		#region Fields

		object dataSource;
		/// <summary>
		/// Either the source itself, when it is an IBindingList, or an adapter created over a plain
		/// IList. It stays null for sources that are only enumerable, so code that indexes it
		/// assumes one of the first two cases.
		/// </summary>
		IBindingList dataSourceAsBindingList;
		PropertyDescriptorCollection sourceProperties;
		/// <summary>
		/// True only when the source object itself implements IBindingList, not when it was
		/// wrapped. AddNew, sorting and several history decisions depend on this flag.
		/// </summary>
		bool isBindingList;

		/// <summary>
		/// Pending-add state: the list index and item of the last insertion, and whether its sheet
		/// row was created. OnDataChanged_ItemAdded uses it to recognise a second ItemAdded for the
		/// same item, and EndAddNew resets all three.
		/// </summary>
		int addNewIndex = -1;
		object addNewItem = null;
		bool successfullyAdded = false;

		int columnCount;
		bool hasReadOnlyProperties;
		/// <summary>
		/// Public parameterless constructor of the first item's type. Sheet-side row inserts need
		/// it unless the list's own AddNew can be used.
		/// </summary>
		ConstructorInfo defaultConstructor;
		int rowCount;
		/// <summary>
		/// Counts formula cells met while syncing sheet to source. A non-zero value makes
		/// CalculationCompletedCore write the whole range back after recalculation.
		/// </summary>
		int formulasCount = 0;

		/// <summary>
		/// True when a converter other than DefaultVariantValueConverter is used. Null handling on
		/// write-back then passes values straight through.
		/// </summary>
		bool isCustomConverter;

		/// <summary>
		/// Position and value of the cell edit currently being written into the source. While they
		/// are set, the ItemChanged event raised by that write is recognised as an echo and does
		/// not overwrite the cell.
		/// </summary>
		CellPosition changedCellPosition = CellPosition.InvalidValue;
		object newValue;

		/// <summary>
		/// Set only while OnCellCalculated runs, so that a formula cell's computed value is written
		/// back instead of being deferred.
		/// </summary>
		bool singleCellCalculatedMode = false;

		/// <summary>
		/// Last ItemMoved event. UpdateDataSource clears it before writing a row, so a move caused
		/// by that write (for example in a sorted list) can be detected and the row loop can skip
		/// ahead.
		/// </summary>
		ListChangedEventArgs lastItemMovedArg;
		#endregion

		#region Properties

		public override object DataSource {
			get { return dataSource; }
		}
		public override PropertyDescriptorCollection PropertyDescriptorCollection {
			get { return sourceProperties; }
		}
		protected bool IsBindingList {
			get { return isBindingList; }
		}
		protected IBindingList DataSourceAsBindingList {
			get { return dataSourceAsBindingList; }
		}
		protected int ColumnCount {
			get { return columnCount; }
		}
		bool HasDefaultConstructor {
			get { return defaultConstructor != null; }
		}
		protected override bool SkipHiddenRows { get { return false; } }
		protected override bool CanRemoveLastRow { get { return true; } }
		/// <summary>
		/// Sorting state is read from the binding list each time. A plain enumerable source, with
		/// no binding list, counts as unsorted.
		/// </summary>
		bool IsSortedDataSource { get { return dataSourceAsBindingList != null && dataSourceAsBindingList.SupportsSorting && dataSourceAsBindingList.IsSorted; } }
		protected bool ShouldCellValueChangedNotification { get; set; }
		#endregion

		#region Init
		/// <summary>
		/// The right column is derived from the property count (left 3 with 4 properties gives
		/// column 6), and expandRange lets the span grow past hidden columns.
		/// </summary>
		public BoundedRangeReceiver(Worksheet worksheet, object dataSource, int topRow, int leftColumn, PropertyDescriptorCollection properties, IErrorHandler errorHandler, ExternalDataSourceOptions options, IVariantValueConverter converter)
			: base(worksheet, options, errorHandler , converter)
		{
			Initialize(dataSource, properties, options, topRow, leftColumn, leftColumn + properties.Count - 1, true);
		}
		/// <summary>
		/// Uses the caller's range columns as given, without expanding over hidden columns. Only
		/// its top row is kept; the bottom is set later from the row count.
		/// </summary>
		public BoundedRangeReceiver(Worksheet worksheet, object dataSource, CellRange range, PropertyDescriptorCollection properties, IErrorHandler errorHandler, ExternalDataSourceOptions options, IVariantValueConverter converter) :
			base(worksheet, options, errorHandler, converter) {
			Initialize(dataSource, properties, options, range.TopRowIndex, range.LeftColumnIndex, range.RightColumnIndex, false);
		}

		/// <summary>
		/// Copies all binding state, sharing the same list and descriptors, and subscribes to the
		/// same list. Both receivers then react to its events until one is disposed.
		/// </summary>
		public BoundedRangeReceiver(BoundedRangeReceiver other)
			: base(other) {
			CopyFrom(other);
			SubscribeListChangedEvents();
		}

		/// <summary>
		/// The order of steps matters. Descriptors must be set before SetRange, which reads their
		/// count. The data source must be set before the editing options are derived from it.
		/// SetRange fixes columnCount, which the read-only scan uses, and the range must exist
		/// before the header is written.
		/// </summary>
		void Initialize(object dataSource, PropertyDescriptorCollection properties, ExternalDataSourceOptions options, int topRowIndex, int leftColumnIndex, int rightColumnIndex, bool expandRange) {
			this.sourceProperties = properties;
			this.HasHeader = options != null ? options.ImportHeaders: false;
			SetDataSource(dataSource);
			SetRange(topRowIndex, leftColumnIndex, rightColumnIndex, expandRange);
			CheckAnotherDataBinding();
			this.EditingOptions = CreateEditingOptions();
			PreserveFormulas = false;

			hasReadOnlyProperties = CheckedReadOnlyProperties();
			defaultConstructor = GetDefaultConstructor();
			isCustomConverter = CheckConverter();
			ShouldCellValueChangedNotification = true;
			SubscribeListChangedEvents();
			if (this.HasHeader)
				SetHeader(topRowIndex, leftColumnIndex);
		}
		/// <summary>
		/// Rebuilds the right edge from the visible column count plus HiddenColumnsCount. For
		/// example, left 2, three visible columns and one hidden gives right column 5. The range
		/// starts as a single row at topRowIndex.
		/// </summary>
		void SetRange(int topRowIndex, int leftColumnIndex, int rightColumnIndex, bool expandRange) {
			columnCount = CheckHiddenColumns(leftColumnIndex, rightColumnIndex, expandRange);
			rightColumnIndex = leftColumnIndex + columnCount + HiddenColumnsCount - 1;
			Range = new CellRange(Worksheet, new CellPosition(leftColumnIndex, topRowIndex), new CellPosition(rightColumnIndex, topRowIndex));
		}
		void SetDataSource(object dataSource) {
			this.dataSource = dataSource;
			dataSourceAsBindingList = dataSource as IBindingList;
			if (dataSourceAsBindingList != null) {
				isBindingList = true;
				return;
			}

			// A plain IList is wrapped in an adapter that raises item-changed events on
			// PropertyChanged, so edits to items still reach OnDataChanged. isBindingList stays
			// false for it.
			IList source = dataSource as IList;
			if (source != null) {
				this.dataSourceAsBindingList = BindingListAdapterBase.CreateFromList(source, ItemPropertyNotificationMode.PropertyChanged);
				BindingListAdapterBase adapter = (BindingListAdapterBase)dataSourceAsBindingList as BindingListAdapterBase;
				adapter.OriginalDataSource = dataSource;
				adapter.RaisesItemChangedEvents = true;
			}
		}
		/// <summary>
		/// A real binding list reports its permissions directly. An adapted IList is editable
		/// unless it is read-only, and it also allows adding and removing unless it is fixed-size.
		/// Anything else stays ReadOnly.
		/// </summary>
		DataSourceEditingOptions CreateEditingOptions() {
			DataSourceEditingOptions result = DataSourceEditingOptions.ReadOnly;
			if (isBindingList) {
				if (dataSourceAsBindingList.AllowEdit)
					result |= DataSourceEditingOptions.AllowEdit;
				if (dataSourceAsBindingList.AllowNew)
					result |= DataSourceEditingOptions.AllowNew;
				if (dataSourceAsBindingList.AllowRemove)
					result |= DataSourceEditingOptions.AllowRemove;
				if (dataSourceAsBindingList.SupportsSorting)
					result |= DataSourceEditingOptions.AllowSort;
			}
			else if(dataSourceAsBindingList != null && !dataSourceAsBindingList.IsReadOnly) {
				result |= DataSourceEditingOptions.AllowEdit;
				if (!dataSourceAsBindingList.IsFixedSize)
					result |= DataSourceEditingOptions.AllowNew | DataSourceEditingOptions.AllowRemove;
			}
			// Once any permission was added, the ReadOnly value is subtracted again so it does not
			// remain in a writable result.
			if(result != DataSourceEditingOptions.ReadOnly)
				result -= DataSourceEditingOptions.ReadOnly;
			return result;
		}
		/// <summary>
		/// Checks only the first columnCount descriptors, the ones that map to sheet columns.
		/// </summary>
		bool CheckedReadOnlyProperties() {
			for (int i = 0; i < columnCount; i++) {
				PropertyDescriptor source = sourceProperties[i];
				if (source.IsReadOnly)
					return true;
			}
			return false;
		}
		/// <summary>
		/// The item type comes from the first element, so an empty list yields null. The lookup is
		/// then repeated when the first row arrives. The first public constructor with no
		/// parameters is returned.
		/// </summary>
		ConstructorInfo GetDefaultConstructor() {
			if (dataSourceAsBindingList == null || dataSourceAsBindingList.Count == 0)
				return null;
			Type itemType = dataSourceAsBindingList[0].GetType();
			ConstructorInfo[] constructorsCollection = itemType.GetConstructors(BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public);
			if (constructorsCollection.Length == 0)
				return null;
			for (int i = 0; i < constructorsCollection.Length; i++) {
				ParameterInfo[] constructorParameters = constructorsCollection[i].GetParameters();
				if (constructorParameters.Length == 0)
					return constructorsCollection[i];
			}
			return null;
		}
		/// <summary>
		/// For the default converter, AllowUseNull is switched on as a side effect, and the method
		/// returns whether the converter is a custom one.
		/// </summary>
		bool CheckConverter() {
			bool isDefaultConverter = Converter is DefaultVariantValueConverter;
			if (isDefaultConverter)
				((DefaultVariantValueConverter)Converter).AllowUseNull = true;
			return !isDefaultConverter;
		}
		/// <summary>
		/// Compares the visible column count with the number of properties. Extra visible columns
		/// are capped at the property count. Fewer columns raise a binding error, which reports
		/// exceeding the sheet's column limit when the span would reach MaxColumnIndex and a count
		/// mismatch otherwise, and binding continues with the smaller count. Zero or fewer visible
		/// columns throws.
		/// </summary>
		int CheckHiddenColumns(int leftColumnIndex, int rightColumnIndex, bool expandRange) {
			int columnCount = sourceProperties.Count;
			int visibleColumnsCount = CheckVisibleColumns(leftColumnIndex, rightColumnIndex, expandRange);
			if (visibleColumnsCount > columnCount)
				return columnCount;
			if (visibleColumnsCount < columnCount) {
				if (visibleColumnsCount <= 0)
					throw new ArgumentException("The binding range can not be obtained for a given columnIndex " + leftColumnIndex + ".");
				if (leftColumnIndex + visibleColumnsCount + HiddenColumnsCount - 1 >= IndicesChecker.MaxColumnIndex)
					RaiseDataBindingError(DataBindingErrorType.MaximumNumberOfColumnsExceeded, -1, -1);
				else RaiseDataBindingError(DataBindingErrorType.ColumnCountMismatch, -1, -1);
			}
			return visibleColumnsCount;
		}
		/// <summary>
		/// Writes each property's DisplayName into the top row. A formula cell has its formula
		/// replaced by the name, so the header is always a plain value. Merged cells anywhere in
		/// the range make this throw before any cell is touched.
		/// </summary>
		protected virtual void SetHeader(int topRow, int leftColumn) {
			if (Worksheet.MergedCells.HasMergedCellRanges(Range))
				throw new InvalidOperationException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_BindingRangeHasMergedCells));
			ICellCollection cells = Worksheet.Rows[topRow].Cells;
			Worksheet.Workbook.BeginUpdate();
			try {
				for (int i = 0; i < columnCount; i++) {
					// The column offset goes through the same translation as data cells, so header
					// names line up with the data columns.
					int insideDataSourceColumnIndex = TranslateOfRealColumnIndex(i) + leftColumn;
					ICell cell = cells.GetCellAssumeSequential(insideDataSourceColumnIndex);
					if (cell.HasFormula)
						cell.ReplaceFormulaByValue(sourceProperties[i].DisplayName);
					else cell.ReplaceValueByValueCore(sourceProperties[i].DisplayName);
					Worksheet.OnCellValueChanged(cell);
				}
			} finally {
				// The layout reset and EndUpdate run in finally so the workbook update batch is
				// always closed.
				Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ResetAllLayout);
				Worksheet.Workbook.EndUpdate();
			}
		}
		#endregion
		#region Clone/Update
		/// <summary>
		/// Copies references, not contents: both receivers share the descriptor collection and the
		/// list, and the pending-add state is carried over as well.
		/// </summary>
		void CopyFrom(BoundedRangeReceiver other) {
			this.sourceProperties = other.sourceProperties;
			this.columnCount = other.columnCount;
			this.hasReadOnlyProperties = other.hasReadOnlyProperties;

			this.dataSource = other.dataSource;
			this.dataSourceAsBindingList = other.dataSourceAsBindingList;
			this.isBindingList = other.isBindingList;

			this.rowCount = other.rowCount;
			this.defaultConstructor = other.defaultConstructor;
			this.isCustomConverter = other.isCustomConverter;
			this.ShouldCellValueChangedNotification = other.ShouldCellValueChangedNotification;
			addNewIndex = other.addNewIndex;
			addNewItem = other.addNewItem;
			this.successfullyAdded = other.successfullyAdded;
			this.formulasCount = other.formulasCount;
			this.lastItemMovedArg = other.lastItemMovedArg;
		}
		#endregion
		#region Read
		/// <summary>
		/// Reloads every row from the source in one workbook update. The reference tables and
		/// hidden-row count are rebuilt from scratch. IsReset is held true during the reload and
		/// then restored to its earlier value. Dependent formulas are marked for recalculation and
		/// undo history is cleared, because the sheet now holds fresh data.
		/// </summary>
		public void ReadDataSource() {
			bool isResetOldValue = IsReset;
			IsReset = true;
			HiddenRowsCount = 0;
			RemoveReferenceTables();
			Worksheet.Workbook.BeginUpdate();
			try {
				ReadDataSourceCore();
			} finally {
				Worksheet.Workbook.CalculationChain.MarkupDependentsForRecalculation(Range, true);
				Worksheet.WebRanges.ChangeRange(Range);
				Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ResetAllLayout | DocumentModelChangeActions.ClearHistory);
				Worksheet.Workbook.EndUpdate();
				IsReset = isResetOldValue;
			}
		}
		/// <summary>
		/// Walks the raw enumerable, not the binding list, writing one sheet row per non-null item.
		/// It stops with MaximumNumberOfRowsExceeded after the last sheet row, or with
		/// BindingRangeHasMergedCells when a row to be written is the top of a merged range. The
		/// range is then cut to the rows already written.
		/// </summary>
		void ReadDataSourceCore() {
			int topRowIndex = TopRowIndex;
			int maxRowIndex = IndicesChecker.MaxRowIndex;
			int leftColumnIndex = Range.LeftColumnIndex;
			int rightColumnIndex = Range.RightColumnIndex;

			IRowCollection rows = Worksheet.Rows;
			int insideDataSourceRowIndex;
			// base.SkipHiddenRows calls the base implementation, not this class's override that
			// returns false. When it is true, rows are placed on visible rows only and the
			// reference tables record the gaps.
			if (base.SkipHiddenRows)
				insideDataSourceRowIndex = rows.RowsVisibility.GetFirstVisibleRowIndex(topRowIndex, maxRowIndex);
			else insideDataSourceRowIndex = topRowIndex;

			IEnumerable enumerator = dataSource as IEnumerable;
			int readedItemsCountAboveInsideDataSource = 0;
			int previousInsideDataSourceRowIndex = topRowIndex - 1;
			int upToIndex = previousInsideDataSourceRowIndex;
			// upToIndex is the first row not yet cleared by a merged-cell check. Checks look ten
			// rows ahead, so most rows skip the lookup. When a check found merged cells, upToIndex
			// points at the first merged row, and reaching it stops the read.
			bool isTesckedMergedCells = false;
			int mergedCellsRangeLeftColumnIndex = -1;
			foreach (object item in enumerator) {
				if (insideDataSourceRowIndex > maxRowIndex) {
					UpdateRange(readedItemsCountAboveInsideDataSource);
					RaiseDataBindingError(DataBindingErrorType.MaximumNumberOfRowsExceeded, -1, -1);
					return;
				}
				// A null item uses no sheet row and is not counted, so later items move up.
				if (item == null)
					continue;
				Row row = rows.GetRow(insideDataSourceRowIndex);
				// Example: at row 5 with no merges nearby, the check sets upToIndex to 15, so rows
				// 6 to 14 need no lookup. If a merged range starts at row 8, upToIndex becomes 8
				// with the flag set, and the read stops when row 8 is reached.
				while (upToIndex <= insideDataSourceRowIndex) {
					if (isTesckedMergedCells && upToIndex == insideDataSourceRowIndex) {
						UpdateRange(readedItemsCountAboveInsideDataSource);
						RaiseDataBindingError(DataBindingErrorType.BindingRangeHasMergedCells, upToIndex, mergedCellsRangeLeftColumnIndex);
						return;
					}
					isTesckedMergedCells = CheckMergedCells(insideDataSourceRowIndex, leftColumnIndex, rightColumnIndex, out upToIndex, out mergedCellsRangeLeftColumnIndex);
				}
				// Old content is cleared first, so cells left out by ReadDataSourceRow do not keep
				// stale values.
				ClearRowContent(row);
				ReadDataSourceRow(row, leftColumnIndex, item);
				if (base.SkipHiddenRows) {
					SetValueInRowsReferenceTables(topRowIndex, previousInsideDataSourceRowIndex, insideDataSourceRowIndex, readedItemsCountAboveInsideDataSource);
					previousInsideDataSourceRowIndex = insideDataSourceRowIndex;
					insideDataSourceRowIndex = rows.RowsVisibility.GetNextRowIndexOfSameVisibility(insideDataSourceRowIndex);
				}
				else {
					previousInsideDataSourceRowIndex = insideDataSourceRowIndex;
					insideDataSourceRowIndex++;
				}
				readedItemsCountAboveInsideDataSource++;
			}
			UpdateRange(readedItemsCountAboveInsideDataSource);
		}
		/// <summary>
		/// Clears only cells that already exist inside the range and map to a data column. Cells
		/// whose offset translates to -1 keep their content.
		/// </summary>
		void ClearRowContent(Row row) {
			int startColumnIndex = Range.LeftColumnIndex;
			IEnumerable<ICell> existingsCellsInRange = row.Cells.GetExistingCells(startColumnIndex, Range.RightColumnIndex, false);
			foreach(ICell cell in existingsCellsInRange) {
				int insideDataSourceColumnIndex = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - startColumnIndex);
				if (insideDataSourceColumnIndex == -1)
					continue;
				cell.ClearContent();
			}
		}
		/// <summary>
		/// Rewrites the list rows from start to finish inclusive into their current sheet rows.
		/// Cell-change notification is turned off so these writes are not sent back into the
		/// source, and the earlier flag value is restored in finally.
		/// </summary>
		void ReadPartDataSource(int start, int finish) {
			bool isSecondNotify = ShouldCellValueChangedNotification;
			ShouldCellValueChangedNotification = false;
			int topRowIndex = TopRowIndex;
			IRowCollection rows = Worksheet.Rows;
			int leftColumnIndex = Range.LeftColumnIndex;
			Worksheet.Workbook.BeginUpdate();
			try {
				for (int insideDataSourceRowIndex = start; insideDataSourceRowIndex <= finish; insideDataSourceRowIndex++) {
					object item = dataSourceAsBindingList[insideDataSourceRowIndex];
					int inSheetRowIndex = TranslateDataSourceOfRealIndex(insideDataSourceRowIndex) + topRowIndex;
					ReadDataSourceRow(rows.GetRow(inSheetRowIndex), leftColumnIndex, item);
				}
			} finally {
				Worksheet.Workbook.CalculationChain.MarkupDependentsForRecalculation(Range, true);
				Worksheet.WebRanges.ChangeRange(Range);
				Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ResetAllLayout | DocumentModelChangeActions.ClearHistory);
				Worksheet.Workbook.EndUpdate();
				ShouldCellValueChangedNotification = isSecondNotify;
			}
		}
		void ReadDataSourceRow(Row row, int startColumn, object item) {
			ICellCollection cells = row.Cells;

			// Goes through the first columnCount properties in order. Property index i maps to
			// sheet column startColumn plus the translated offset of i.
			for (int columnIndex = 0; columnIndex < columnCount; columnIndex++) {
				PropertyDescriptor property = sourceProperties[columnIndex];
				object value = property.GetValue(item);
				SetBoundedRangeValue(value, cells, columnIndex, startColumn, property);
			}
		}
		/// <summary>
		/// Re-reads one list item into its sheet row. A null item writes nothing, but the finally
		/// block still applies the layout change. clearHistory is true for source-driven updates
		/// and false when the sheet itself inserted the row.
		/// </summary>
		void SetBoundedRangeRowValues(int inDataSourceRowIndex, bool clearHistory) {
			Worksheet.Workbook.BeginUpdate();
			try {
				object item = dataSourceAsBindingList[inDataSourceRowIndex];
				if (item == null)
					return;
				int inSheetRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
				ReadDataSourceRow(Worksheet.Rows.GetRow(inSheetRowIndex), Range.LeftColumnIndex, item);
			} finally {
				DocumentModelChangeActions action = DocumentModelChangeActions.ResetAllLayout;
				if (clearHistory) action |= DocumentModelChangeActions.ClearHistory;
				Worksheet.Workbook.ApplyChanges(action);
				Worksheet.Workbook.EndUpdate();
			}
		}
		/// <summary>
		/// Writes only the non-null, non-DBNull values of a newly added item, so a blank new row
		/// does not get default values. The sheet row is fetched only when the first real value
		/// appears, and changes are applied only if something was written.
		/// </summary>
		void SetBoundedRangeRowValuesIfNotEmpty(object item, int inDataSourceRowIndex) {
			bool changed = false;
			Worksheet.Workbook.BeginUpdate();
			try {
				if (item == null)
					return;
				ICellCollection cells = null;
				for (int columnIndex = 0; columnIndex < columnCount; columnIndex++) {
					PropertyDescriptor property = sourceProperties[columnIndex];
					object value = property.GetValue(item);
					if (value == null || value == DBNull.Value)
						continue;
					if (cells == null) {
						int row = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
						cells = Worksheet.Rows.GetRow(row).Cells;
					}
					SetBoundedRangeValue(value, cells, columnIndex, Range.LeftColumnIndex, property);
					changed = true;
				}
			} finally {
				if (changed) {
					DocumentModelChangeActions actions = DocumentModelChangeActions.ResetAllLayout;
					actions |= DocumentModelChangeActions.ClearHistory;
					Worksheet.Workbook.ApplyChanges(actions);
				}
				Worksheet.Workbook.EndUpdate();
			}
		}
		/// <summary>
		/// Writes every bound column of the row except the column of the given cell, using
		/// SetValueCore without a per-cell notification. Notification is off meanwhile and set back
		/// to true, not to its previous value, in finally.
		/// </summary>
		protected void SetBoundedRangeRowValuesWithout(ICell cell, int inDataSourceRowIndex) {
			int startColumn = Range.LeftColumnIndex;
			int columnIndex = cell.ColumnIndex;
			ShouldCellValueChangedNotification = false;
			try {
				object item = dataSourceAsBindingList[inDataSourceRowIndex];
				if (item == null)
					return;
				int inSheetRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
				ICellCollection cells = Worksheet.Rows.GetRow(inSheetRowIndex).Cells;
				for (int i = 0; i < columnCount; i++) {
					int insideSheetColumnIndex = TranslateOfRealColumnIndex(i) + startColumn;
					if (insideSheetColumnIndex == columnIndex)
						continue;
					PropertyDescriptor property = sourceProperties[i];
					object value = property.GetValue(item);
					SetValueCore(cells.GetCell(insideSheetColumnIndex), value, property.PropertyType);
				}
			} finally {
				Worksheet.Workbook.ApplyChanges(DocumentModelChangeActions.ResetAllLayout);
				ShouldCellValueChangedNotification = true;
			}
		}
		/// <summary>
		/// Writes the value and raises the worksheet's value-changed notification for the cell.
		/// Whether that flows back into the source depends on ShouldCellValueChangedNotification.
		/// </summary>
		void SetBoundedRangeValue(object value, ICellCollection cells, int columnIndex, int startColumn, PropertyDescriptor property) {
			int insideSheetColumnIndex = TranslateOfRealColumnIndex(columnIndex) + startColumn;
			ICell cell = cells.GetCell(insideSheetColumnIndex);
			SetValueCore(cell, value, property.PropertyType);
			cell.Worksheet.OnCellValueChanged(cell);
		}
		/// <summary>
		/// Handles a whole-item change. When the row is not the one whose cell is being written
		/// back, the row is simply reloaded. Otherwise only cells whose current value differs are
		/// rewritten, so the cell under edit is not overwritten by an echo.
		/// </summary>
		void ChangedBoundedRangeRowValues(int inDataSourceRowIndex) {
			int inSheetRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
			if (changedCellPosition.Row != inSheetRowIndex) {
				SetBoundedRangeRowValues(inDataSourceRowIndex, true);
				return;
			}
			try {
				object item = dataSourceAsBindingList[inDataSourceRowIndex];
				if (item == null)
					return;
				ICellCollection cells = Worksheet.Rows.GetRow(inSheetRowIndex).Cells;
				int startColumn = Range.LeftColumnIndex;
				for (int i = 0; i < columnCount; i++) {
					PropertyDescriptor property = sourceProperties[i];
					object newValue = property.GetValue(item);

					int insideSheetColumnIndex = TranslateOfRealColumnIndex(i) + startColumn;
					ICell cell = cells.GetCell(insideSheetColumnIndex);
					object currentValue = GetCellValue(cell, i, property.PropertyType);
					if (IsValuesEqual(newValue, cell, currentValue))
						continue;
					// Notification is switched off only before an actual write. The finally block
					// switches it back on.
					ShouldCellValueChangedNotification = false;
					SetCellValue(cell, newValue, property.PropertyType);
				}
			} finally {
				ShouldCellValueChangedNotification = true;
			}
		}
		/// <summary>
		/// Ignores properties that are not among the first columnCount bound descriptors, and null
		/// items.
		/// </summary>
		void ChangeBoundedRangeValue(int inDataSourceRowIndex, PropertyDescriptor property) {
			int inDataSourceColumnIndex = sourceProperties.IndexOf(property);
			if (inDataSourceColumnIndex < 0 || columnCount <= inDataSourceColumnIndex)
				return;
			object item = dataSourceAsBindingList[inDataSourceRowIndex];
			if (item == null)
				return;
			ChangeBoundedRangeValueCore(item, inDataSourceRowIndex, inDataSourceColumnIndex, property);
		}
		void ChangeBoundedRangeValueCore(object item, int inDataSourceRowIndex, int inDataSourceColumnIndex, PropertyDescriptor property) {
			try {
				int inSheetRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
				int inSheetColumnIndex = TranslateOfRealColumnIndex(inDataSourceColumnIndex) + Range.LeftColumnIndex;
				ICell cell = Worksheet[inSheetColumnIndex, inSheetRowIndex];
				object value = property.GetValue(item);
				// Returns early when this is the echo of the edit being written back: same cell,
				// and the source value equals the value being written.
				if (changedCellPosition.EqualsPosition(cell.Position) && IsValuesEqual(value, cell, newValue))
					return;
				ShouldCellValueChangedNotification = false;
				SetCellValue(cell, value, property.PropertyType);
			} finally {
				ShouldCellValueChangedNotification = true;
			}
		}
		/// <summary>
		/// A null or DBNull source value counts as equal to an empty cell. Any other value is
		/// compared with Equals against the converted cell value.
		/// </summary>
		bool IsValuesEqual(object dataSourceValue, ICell currentCell, object currentValue) {
			if (dataSourceValue == null || dataSourceValue == DBNull.Value)
				return currentCell.Value.IsEmpty;
			return dataSourceValue.Equals(currentValue);
		}
		/// <summary>
		/// Looks for merged ranges in a ten-row window starting at the current row. It reports the
		/// smallest top row among them, along with that range's left column, or current+10 when
		/// none are found. A merged range starting above the current row is clamped to the current
		/// row, so the caller stops at once.
		/// </summary>
		bool CheckMergedCells(int currentRowIndex, int startColumnIndex, int finishColumnIndex, out int firstUncheckedRow, out int leftPositionMergedCells) {
			firstUncheckedRow = currentRowIndex + 10;
			leftPositionMergedCells = -1;
			CellRange rangeForCheck = new CellRange(Worksheet, new CellPosition(startColumnIndex, currentRowIndex), new CellPosition(finishColumnIndex, firstUncheckedRow - 1));
			List<CellRange> mergedCellsRanges = Worksheet.MergedCells.GetMergedCellRangesIntersectsRange(rangeForCheck);
			if (mergedCellsRanges == null || mergedCellsRanges.Count == 0)
				return false;
			foreach (CellRange rangeMergedCells in mergedCellsRanges) {
				if (firstUncheckedRow >= rangeMergedCells.TopRowIndex) {
					firstUncheckedRow = rangeMergedCells.TopRowIndex;
					leftPositionMergedCells = rangeMergedCells.LeftColumnIndex;
				}
			}
			if (firstUncheckedRow < currentRowIndex) 
				firstUncheckedRow = currentRowIndex;
			return true;
		}
		/// <summary>
		/// Builds the row maps only once a gap first appears. Example: top 10, previous row 12,
		/// current row 15. Offsets 0 to 2 are first added to both tables, then two -1 entries mark
		/// the hidden rows 13 and 14 (HiddenRowsCount grows by 2), and finally item index 3 is
		/// recorded at range offset 5.
		/// </summary>
		void SetValueInRowsReferenceTables(int topRowIndex, int previousRowIndex, int currentRowIndex, int index) {
			int difference = currentRowIndex - previousRowIndex - 1;
			if (!ExistReferenceTables) {
				if (difference == 0)
					return;
				CreateReferenceTables();
				int length = previousRowIndex - topRowIndex;
				for (int i = 0; i <= length; i++) {
					InDataSourceIndexesTable.Add(i);
					InRangeIndexesTable.Add(i);
				}
			}
			for (int i = 0; i < difference; i++) {
				HiddenRowsCount++;
				InDataSourceIndexesTable.Add(-1);
			}
			InDataSourceIndexesTable.Add(index);
			InRangeIndexesTable.Add(currentRowIndex - topRowIndex);
		}
		/// <summary>
		/// Fixes the bottom from the number of items written plus skipped hidden rows. Example: top
		/// 4, 3 items, 1 hidden row gives bottom 7. With no items the range shrinks to its top row
		/// alone.
		/// </summary>
		protected virtual void UpdateRange(int count) {
			this.rowCount = count;
			if (count == 0)
				SetBottomRowInRange(Range.TopRowIndex);
			else SetBottomRowInRange(TopRowIndex + count + HiddenRowsCount - 1);
		}
		protected void SetBottomRowInRange(int bottomRowIndex) {
			if (bottomRowIndex != Range.BottomRowIndex)
				Range = new CellRange(Worksheet, Range.TopLeft, new CellPosition(Range.RightColumnIndex, bottomRowIndex));
		}
		/// <summary>
		/// Removing the handler before adding it keeps a repeated call from attaching it twice, so
		/// each event is handled once.
		/// </summary>
		void SubscribeListChangedEvents() {
			if (dataSourceAsBindingList != null) {
				dataSourceAsBindingList.ListChanged -= OnDataChanged;
				dataSourceAsBindingList.ListChanged += OnDataChanged;
			}
		}
		void UnSubscribeListChangedEvents() {
			if(dataSourceAsBindingList != null) {
				dataSourceAsBindingList.ListChanged -= OnDataChanged;
			}
		}
		/// <summary>
		/// A range already taller than one row is returned unchanged. Otherwise the height is
		/// estimated from the source: ICollection.Count counts null items too, while plain
		/// enumeration skips them, and a header adds one row.
		/// </summary>
		protected override CellRange GetPreliminaryRange() {
			if (Range.Height > 1)
				return Range;
			ICollection dataSourceAsCollection = dataSource as ICollection;
			int dataSourceCount = 0;
			if (dataSourceAsCollection != null)
				dataSourceCount = dataSourceAsCollection.Count;
			else {
				foreach (object element in (IEnumerable)dataSource)
					if (element != null)
						dataSourceCount++;
			}
			if (HasHeader)
				dataSourceCount++;

			int topRowIndex = Range.TopRowIndex;
			int fromRowIndex = topRowIndex;
			int toRowIndex = fromRowIndex + dataSourceCount - 1;
			int maxRowIndex = IndicesChecker.MaxRowIndex;
			// Grows the end row by the hidden rows found in each newly covered span until no more
			// appear. Example: rows 3 to 6 with one hidden row add row 7. If row 7 is visible, the
			// loop stops. The result is clamped to the sheet's last row.
			if(base.SkipHiddenRows) {
				bool isHiddenRowsFind;
				do {
					int hiddenRowsCount = Worksheet.Rows.RowsVisibility.GetHiddenRowsCount(fromRowIndex, toRowIndex);
					fromRowIndex = toRowIndex + 1;
					toRowIndex += hiddenRowsCount;
					isHiddenRowsFind = hiddenRowsCount > 0 && toRowIndex <= maxRowIndex;
				} while (isHiddenRowsFind);
			}
			return new CellRange(Worksheet, Range.LeftColumnIndex, Range.TopRowIndex, Range.RightColumnIndex, toRowIndex <= maxRowIndex ? toRowIndex : maxRowIndex);
		}
		protected override void RaiseDataBindingError(DataBindingErrorType errorType, int rowIndex, int columnIndex) {
			Worksheet.BoundedRanges.RaiseDataBindingError(this, new DataBindingErrorEventArgs(errorType, DataBindingDirection.RangeUpdate, rowIndex, columnIndex));
		}
		#endregion
		#region DataSource events
		/// <summary>
		/// Each event other than ItemAdded first closes any pending add. ItemMoved also records its
		/// arguments for UpdateDataSource. Other kinds, such as PropertyDescriptorAdded, throw
		/// NotSupportedException.
		/// </summary>
		protected virtual void OnDataChanged(object sender, ListChangedEventArgs e) {
			ListChangedType listChangedType = e.ListChangedType;
			int listIndex = e.NewIndex;
			switch (listChangedType) {
				case ListChangedType.ItemAdded:
					OnDataChanged_ItemAdded(listIndex);
					break;
				case ListChangedType.ItemDeleted:
					EndAddNew(); 
					OnDataChanged_ItemDeleted(listIndex);
					break;
				case ListChangedType.ItemChanged:
					EndAddNew(); 
					OnDataChanged_ItemChanged(listIndex, e.PropertyDescriptor);
					break;
				case ListChangedType.ItemMoved:
					EndAddNew();
					lastItemMovedArg = e;
					OnDataChanged_ItemMoved(listIndex, e.OldIndex);
					break;
				case ListChangedType.Reset:
					EndAddNew(); 
					OnDataChangedReset();
					break;
				default :
					throw new NotSupportedException("ListChangedType: " + listChangedType.ToString());
			}
		}
		void EndAddNew() {
			addNewIndex = -1;
			addNewItem = null;
			successfullyAdded = false;
		}
		/// <summary>
		/// Three cases. A second ItemAdded for the pending item reloads its row if the earlier
		/// insertion succeeded, then closes the add; two nulls also match here. A null item at the
		/// pending index just closes the add. Anything else becomes the new pending add and inserts
		/// a sheet row.
		/// </summary>
		void OnDataChanged_ItemAdded(int index) {
			object item = null;
			int count = dataSourceAsBindingList.Count;
			if (index < count)
				item = dataSourceAsBindingList[index];
			if (addNewItem == item) {
				if (successfullyAdded)
					SetBoundedRangeRowValues(index, true);
				EndAddNew();
			}
			else if (item == null && addNewIndex == index) {
				EndAddNew();
			}
			else {
				addNewIndex = index;
				addNewItem = item;
				// An index beyond rowCount has no sheet row to insert before, so it reports both
				// CannotInsertRows and DataOutOfSync.
				if (index > rowCount) {
					RaiseDataBindingError(DataBindingErrorType.CannotInsertRows, Range.BottomRowIndex + 1, -1);
					RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
					successfullyAdded = false;
				}
				else {
					bool dataIsOutOfSync = false;
					// Before the add, rowCount should equal the new Count minus one (5 rows, Count
					// 6). A different value means earlier changes were missed, and the insert
					// still goes ahead but reports DataOutOfSync.
					if (rowCount != count - 1)
						dataIsOutOfSync = true;
					successfullyAdded = TryAddItemCore(item, index);
					if (dataIsOutOfSync)
						RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
				}
			}
		}
		/// <summary>
		/// IsReset is set around the sheet row insertion. When this is the first row, the
		/// constructor lookup is repeated and the empty range is restored. Only non-empty values of
		/// the new item are then written.
		/// </summary>
		bool TryAddItemCore(object newItem, int index) {
			IsReset = true;
			bool result = TryInsertRow(index);
			IsReset = false;
			if (result) {
				if (rowCount == 0) {
					if (!HasDefaultConstructor)
						defaultConstructor = GetDefaultConstructor();
					RestoreRange();
				}
				rowCount++;
				SetBoundedRangeRowValuesIfNotEmpty(newItem, index);
			}
			return result;
		}
		/// <summary>
		/// Expects rowCount to equal the new Count plus one. The sheet row is removed even when the
		/// counts disagree, with DataOutOfSync raised afterwards, and rowCount drops only if the
		/// removal succeeded.
		/// </summary>
		void OnDataChanged_ItemDeleted(int index) {
			if (index >= rowCount) {
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
				return;
			}
			bool dataIsOutOfSync = false;
			if (rowCount != dataSourceAsBindingList.Count + 1)
				dataIsOutOfSync = true;
			IsReset = true;
			bool result = TryRemoveRowAt(index);
			IsReset = false;
			if (result) {
				rowCount--;
			}
			if (dataIsOutOfSync)
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
		}
		void OnDataChanged_ItemChanged(int index, PropertyDescriptor property) {
			if (index >= rowCount) {
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
				return;
			}
			// In a sorted list, a change to the sort property or to an unknown property may
			// reorder items, so every row is reloaded before the single change is applied.
			if (IsSortedDataSource && (property == null || property.Equals(dataSourceAsBindingList.SortProperty))) {
				formulasCount = 0;
				ReadPartDataSource(0, rowCount - 1);
			} 
			if (property != null)
				ChangeBoundedRangeValue(index, property);
			else ChangedBoundedRangeRowValues(index);
		}
		/// <summary>
		/// Reloads only the rows between the two indices. Example: a move from 2 to 5 rewrites rows
		/// 2 to 5, since the items between shift by one.
		/// </summary>
		void OnDataChanged_ItemMoved(int newIndex, int oldIndex) {
			if (newIndex > rowCount || oldIndex >= rowCount)
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, -1, -1);
			else if (newIndex < oldIndex)
				ReadPartDataSource(newIndex, oldIndex);
			else ReadPartDataSource(oldIndex, newIndex);
		}
		/// <summary>
		/// Reloads everything while undo history is switched to the empty mode, then clears rows
		/// left over from a longer previous fill. Example: old bottom 20 and new bottom 12 clears
		/// rows 13 to 20. For an absolutely empty range the bottom row itself is cleared too.
		/// </summary>
		protected virtual void OnDataChangedReset() {
			bool oldRangeWarning = IsReset;
			IsReset = true;
			bool wasNormalHistory = Worksheet.Workbook.IsNormalHistory;
			if (wasNormalHistory)
				Worksheet.Workbook.SwitchToEmptyHistory(true);
			try {
				formulasCount = 0;
				int oldRangeBottomRowIndex = Range.BottomRowIndex;
				ReadDataSource();
				int actualSourceRowsBottom = Range.BottomRowIndex + (IsAbsolutelyEmptyRange ? -1 : 0);
				if (oldRangeBottomRowIndex > actualSourceRowsBottom)
					ClearCellContents(actualSourceRowsBottom + 1, oldRangeBottomRowIndex);
			} finally {
				if (wasNormalHistory)
					Worksheet.Workbook.SwitchToNormalHistory(true);
				IsReset = oldRangeWarning;
			}
		}
		protected virtual void ClearCellContents(int top, int bottom) {
			Worksheet.ClearContents(new CellRange(Worksheet, new CellPosition(Range.LeftColumnIndex, top), new CellPosition(Range.RightColumnIndex, bottom)), ErrorHandler);
		}
		#endregion

		/// <summary>
		/// Accepts only cells inside the data range. The flag lets a calculated formula result go
		/// through OnCellValueChangedCore instead of being counted as a formula and deferred.
		/// </summary>
		public override void OnCellCalculated(ICell cell) {
			CellRange range = GetDataRange();
			if (range == null || !range.ContainsCell(cell.ColumnIndex, cell.RowIndex))
				return;
			singleCellCalculatedMode = true;
			try {
				OnCellValueChangedCore(cell);
			} finally {
				singleCellCalculatedMode = false;
			}
		}
		/// <summary>
		/// Maps the cell to a list row and column. Cells that map to -1 are ignored, and a row past
		/// the list's end reports DataOutOfSync.
		/// </summary>
		protected override void OnCellValueChangedCore(ICell cell) {
			if (!ShouldCellValueChangedNotification)
				return;
			int rowIndex = TranslateRealOfDataSourceIndex(cell.RowIndex - TopRowIndex);
			int columnIndex = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - Range.LeftColumnIndex);
			if (rowIndex == -1 || columnIndex == -1)
				return;
			if (rowIndex >= dataSourceAsBindingList.Count) {
				RaiseDataBindingError(DataBindingErrorType.DataOutOfSync, cell.RowIndex, cell.ColumnIndex);
				return;
			}
			// Reads as (formula and not in calculation mode) or (emptied cell of the current sort
			// property). Both are deferred to CalculationCompletedCore by counting them in
			// formulasCount instead of writing now.
			if (cell.HasFormula && !singleCellCalculatedMode || (cell.Value.IsEmpty && IsSortedDataSource && sourceProperties[columnIndex].Equals(dataSourceAsBindingList.SortProperty))) {
				formulasCount++;
				return;
			}
			ChangeDataSourceValue(cell, rowIndex, columnIndex);
		}
		#region Row Io
		protected override void InsertRow(int index) {
			InsertRowCore(index, true);
		}
		/// <summary>
		/// The handler is detached so the list's own ItemAdded for this insert is not handled as a
		/// new row. At the end of a real binding list the list's AddNew is used; anywhere else an
		/// item is built with the default constructor and inserted. The Count check confirms the
		/// list accepted exactly one item before the pending-add state is kept.
		/// </summary>
		protected void InsertRowCore(int index, bool readDataSource) {
			UnSubscribeListChangedEvents();
			try {
				int oldCount = dataSourceAsBindingList.Count;
				if (index == dataSourceAsBindingList.Count && isBindingList) {
					this.addNewItem = dataSourceAsBindingList.AddNew();
				}
				else {
					this.addNewItem = CreateNewItem();
					dataSourceAsBindingList.Insert(index, addNewItem);
				}
				if (rowCount == 0) {
					RestoreRange();
					if (!HasDefaultConstructor)
						defaultConstructor = GetDefaultConstructor();
				}
				rowCount++;
				if (dataSourceAsBindingList.Count == oldCount + 1) {
					this.addNewIndex = index;
					this.successfullyAdded = true;
					// DBNull values of the new item are replaced with type defaults. If that
					// fails, the pending add is closed but the row stays.
					if (!CorrectDbNullValues(addNewItem))
						EndAddNew();
					if (readDataSource)
						SetBoundedRangeRowValues(index, false);
				} else EndAddNew();
			} finally {
				SubscribeListChangedEvents();
			}
		}
		/// <summary>
		/// Used when undo brings back a removed row. The item is created like an insert, but its
		/// properties are then filled from the sheet row instead of the sheet being filled from the
		/// item.
		/// </summary>
		protected override void RestoreRow(int index) {
			UnSubscribeListChangedEvents();
			try {
				int oldCount = dataSourceAsBindingList.Count;
				if (index == dataSourceAsBindingList.Count && isBindingList) {
					this.addNewItem = dataSourceAsBindingList.AddNew();
				}
				else {
					this.addNewItem = CreateNewItem();
					dataSourceAsBindingList.Insert(index, addNewItem);
				}
				if (rowCount == 0)
					RestoreRange();
				rowCount++;
				if (dataSourceAsBindingList.Count == oldCount + 1) {
					this.addNewIndex = index;
					this.successfullyAdded = true;
					SetDataSourceRowValues(index);
				} else EndAddNew();
			} finally {
				SubscribeListChangedEvents();
			}
		}
		/// <summary>
		/// Requires defaultConstructor; CanRowsInsert allows sheet inserts only when it exists.
		/// </summary>
		object CreateNewItem() {
			return defaultConstructor.Invoke(EmptyArray<object>.Instance);
		}
		/// <summary>
		/// Removes the item with the handler detached, so the ItemDeleted event does not remove a
		/// second sheet row. An empty binding or empty list does nothing.
		/// </summary>
		protected override void RemoveRowsCore(int inDataSourceIndex) {
			if (rowCount == 0 || dataSourceAsBindingList.Count == 0)
				return;
			UnSubscribeListChangedEvents();
			try {
				dataSourceAsBindingList.RemoveAt(inDataSourceIndex);
				rowCount--;
			}
			finally {
				SubscribeListChangedEvents();
			}
		}
		#endregion
		protected override IModelErrorInfo CanApplyAutoFilterCore(CellRange filterRange) {
			if(base.SkipHiddenRows)
				return new DataBindingErrorInfo(ModelErrorType.CannotFilterInBindingRange);
			return null;
		}
		/// <summary>
		/// Runs the DBNull correction inside BeginEdit/EndEdit for editable items. Any exception
		/// cancels the edit and returns false instead of propagating.
		/// </summary>
		bool CorrectDbNullValues(object item) {
			IEditableObject editableItem = item as IEditableObject;
			if (editableItem != null) {
				editableItem.BeginEdit();
				try {
					CorrectDbNullValuesCore(item);
				} catch {
					editableItem.CancelEdit();
					return false;
				}
				editableItem.EndEdit();
			} else CorrectDbNullValuesCore(item);
			return true;
		}
		void CorrectDbNullValuesCore(object item) {
			// Checks every descriptor, including those beyond columnCount. A DBNull value is kept
			// only when a PropertyDescriptorWrapper says DBNull is allowed.
			foreach (PropertyDescriptor property in sourceProperties) {
				if (property.GetValue(item) == DBNull.Value) {
					PropertyDescriptorWrapper wrapperProperty = property as PropertyDescriptorWrapper;
					if (wrapperProperty == null || !wrapperProperty.AllowDBNull)
						property.SetValue(item, DefaultVariantValueConverter.CreateDefaultObject(property.PropertyType));
				}
			}
		}
		#region CanExecute
		/// <summary>
		/// Sorting the exact binding range of a sortable binding list is always allowed, because
		/// the list sorts itself. Otherwise the sorted block must cover all bound columns, and the
		/// source must be editable with no read-only property, since values are rewritten in place.
		/// </summary>
		protected override IModelErrorInfo CanSortRangeCore(CellRange sortRange, bool isEquals) {
			if (isBindingList && AllowSort && isEquals)
				return null;
			if (sortRange.RightColumnIndex < Range.RightColumnIndex || sortRange.LeftColumnIndex > Range.LeftColumnIndex + TranslateOfRealColumnIndex(0))
				return new DataBindingErrorInfo(ModelErrorType.RangeNotContainAllColumnsOfBindingRange);
			if (!AllowEdit)
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourceDoesNotAllowEditing);
			if (hasReadOnlyProperties)
				return new DataBindingErrorInfo(ModelErrorType.BindedDataSourcePropertyIsReadonly);
			return null;
		}
		protected override bool ApplySortCore(SortState sortState) {
			if (!isBindingList || !AllowSort)
				return false;
			return base.ApplySortCore(sortState);
		}
		/// <summary>
		/// Sorts through the list only for one field compared by DefaultVariantValueComparer. Any
		/// other comparer clears the list's sort and returns false. The column offset is translated
		/// to a property, and a descending comparer selects Descending.
		/// </summary>
		protected override bool ApplySortCore(IList<ModelSortField> sortFields) {
			if (!isBindingList || sortFields.Count != 1 || !AllowSort)
				return false;
			if (sortFields[0] as ModelVariantValueSortField == null)
				return false;
			ModelVariantValueSortField sortField = (ModelVariantValueSortField)sortFields[0];
			if (!(sortField.Comparer is DefaultVariantValueComparer)) {
				dataSourceAsBindingList.RemoveSort();
				return false;
			}
			int insideDataSourceColumnIndex = TranslateOfDataSourceColumnIndex(sortField.ColumnOffset);
			if (insideDataSourceColumnIndex == -1)
				return false;
			bool isDescending = sortField.Comparer is DescendingSortVariantValueComparer ? true : false;
			dataSourceAsBindingList.ApplySort(sourceProperties[insideDataSourceColumnIndex], isDescending ? ListSortDirection.Descending : ListSortDirection.Ascending);
			return true;
		}
		/// <summary>
		/// columnIndex is an offset from the range's left column. Offsets that map to no property
		/// count as changeable.
		/// </summary>
		protected override bool CanPropertyChange(int columnIndex) {
			if (!hasReadOnlyProperties)
				return true;
			int insideDataSourceColumnIndex = TranslateOfDataSourceColumnIndex(columnIndex);
			if (insideDataSourceColumnIndex == -1)
				return true;
			return !sourceProperties[insideDataSourceColumnIndex].IsReadOnly;
		}
		protected override bool CanPropertiesChange(CellRange intersectedRange) {
			if (!hasReadOnlyProperties)
				return true;
			// Converts the intersected columns to offsets. Example: range left 3 with intersection
			// 5 to 6 checks offsets 2 and 3.
			int rigtRangeColumnIndex = intersectedRange.RightColumnIndex - Range.LeftColumnIndex; 
			for (int i = intersectedRange.LeftColumnIndex - Range.LeftColumnIndex; i <= rigtRangeColumnIndex; i++)
				if (!CanPropertyChange(i))
					return false;
			return true;
		}
		protected override bool CanRowsInsert(int inSheetRowIndex) {
			return HasDefaultConstructor;
		}
		/// <summary>
		/// Reports whether the intersected rows include a row recorded as a hidden gap (-1) that is
		/// now visible. The loop starts no higher than the range top.
		/// </summary>
		protected override bool ContainsIntersectingRangeUnhiddenSkipRows(CellRange intersectingRange) {
			if (!base.SkipHiddenRows || !ExistReferenceTables)
				return false;
			int topRowIndex = TopRowIndex;
			int intersectingRangeTopRowIndex = Math.Max(TopRowIndex, intersectingRange.TopRowIndex);
			int intersectingRangeBottomRowIndex = intersectingRange.BottomRowIndex;
			for (int i = intersectingRangeTopRowIndex; i <= intersectingRangeBottomRowIndex; i++) {
				if (InDataSourceIndexesTable[i - topRowIndex] == -1 && Worksheet.IsRowVisible(i))
					return true;
			}
			return false;
		}
		#endregion
		/// <summary>
		/// Allows an index equal to Count, the slot just after the last item where a new row would
		/// go.
		/// </summary>
		protected override bool IncludeDataBindingThisRow(int inDataSourceRowIndex) {
			if (inDataSourceRowIndex <= dataSourceAsBindingList.Count)
				return true;
			return false;
		}
		/// <summary>
		/// Leaves the range as it is when its bottom still maps inside the list, or exactly at its
		/// end when the list and rowCount agree. Returns null when even the top, skipping a header
		/// row if included, lies past the data. Otherwise the bottom is cut to the sheet row of the
		/// last item.
		/// </summary>
		protected override CellRange CorrectRangeForDataBinding(CellRange intersectingRange, bool includeHeader) {
			int dataSourceRowsCount = dataSourceAsBindingList.Count;
			int topInDataSourceRowIndex = FindInDataSourceIndex(intersectingRange.BottomRowIndex - TopRowIndex);
			if (topInDataSourceRowIndex < dataSourceRowsCount || (topInDataSourceRowIndex == dataSourceRowsCount && dataSourceRowsCount == RowCount))
				return intersectingRange;
			int bottomInDataSourceRowIndex = FindInDataSourceIndex((intersectingRange.TopRowIndex - TopRowIndex) + (includeHeader ? 1 : 0));
			if (bottomInDataSourceRowIndex >= dataSourceRowsCount) {
				return null;
			}
			int bottomRowIndex = TranslateDataSourceOfRealIndex(dataSourceRowsCount - 1) + TopRowIndex;
			return new CellRange(Worksheet, intersectingRange.TopLeft, new CellPosition(intersectingRange.RightColumnIndex, bottomRowIndex));
		}
		#region Create History
		protected override bool NeedToCreateInsertedHistoryItem(int inSheetRowIndex) {
			return AllowRemove && !hasReadOnlyProperties;
		}
		/// <summary>
		/// Undoing a removal has to recreate items, so the list must allow adding and no property
		/// may be read-only. A default constructor can insert anywhere. Without one, only a real
		/// binding list's AddNew is possible, and it appends at the end.
		/// </summary>
		protected override bool NeedToCreateRemovedHistoryItem(CellRange removingRange) {
			if (!AllowNew || hasReadOnlyProperties)
				return false;
			if (defaultConstructor != null)
				return true;
			if (!isBindingList)
				return false;
			return NeedToCreateRemovedHistoryItemCore(removingRange);
		}
		/// <summary>
		/// Walks up from the bottom of the removed rows past gap rows (-1). The removal can be
		/// undone by appending only if its lowest data row is the last one. If every row is a gap,
		/// it returns true.
		/// </summary>
		protected virtual bool NeedToCreateRemovedHistoryItemCore(CellRange removingRange) {
			int removingRangeBottomRowIndex = removingRange.BottomRowIndex;
			int removingRangeTopRowIndex = removingRange.TopRowIndex;
			int bottomInDataSourceRowIndex;
			do {
				bottomInDataSourceRowIndex = TranslateRealOfDataSourceIndex(removingRangeBottomRowIndex - TopRowIndex);
				if (bottomInDataSourceRowIndex != -1) break;
				removingRangeBottomRowIndex--;
				if (removingRangeBottomRowIndex < removingRangeTopRowIndex)
					return true;
			} while (true);
			return bottomInDataSourceRowIndex == rowCount - 1;
		}
		#endregion
		#region Calculating Update
		protected override void CalculationCompletedCore() {
			if (formulasCount == 0)
				return;
			UpdateDataSource();
		}
		/// <summary>
		/// Writes the whole range back into the source after recalculation. formulasCount is
		/// recounted on the way. The sheet row enumerator is advanced to each item's mapped row.
		/// </summary>
		void UpdateDataSource() {
			formulasCount = 0;
			int topRowIndex = TopRowIndex;
			IEnumerator<Row> rowsEnumenetor = Worksheet.Rows.GetOrCreateAllRows(topRowIndex, Range.BottomRowIndex).GetEnumerator();
			IEnumerable enumerator = dataSource as IEnumerable;
			int index = 0;
			int currentIndex;
			foreach (object item in enumerator) {
				if (item == null)
					continue;
				if (index >= rowCount)
					break;
				currentIndex = TranslateDataSourceOfRealIndex(index) + topRowIndex;
				while (rowsEnumenetor.MoveNext() && rowsEnumenetor.Current.RowIndex != currentIndex) { }
				lastItemMovedArg = null;
				WriteDataSourceRow(index, rowsEnumenetor.Current, item);
				// If writing the row moved the item further down the list, later rows have
				// shifted, so the index jumps to the new position and continues after it.
				if (lastItemMovedArg != null && lastItemMovedArg.NewIndex > index)
					index = lastItemMovedArg.NewIndex;
				index++;
			}
		}
		/// <summary>
		/// Counts formula cells, including those in unmapped columns, and writes mapped cells into
		/// the item. It stops at the first write that caused a move.
		/// </summary>
		void WriteDataSourceRow(int inDataSourceRowIndex, Row row, object item) {
			int startColumnIndex = Range.LeftColumnIndex;
			IEnumerable<ICell> existingCells = row.Cells.GetExistingCells(startColumnIndex, Range.RightColumnIndex, false);
			foreach (ICell cell in existingCells) {
				if (cell.HasFormula)
					formulasCount++;
				int inDataSourceColumnIndex = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - startColumnIndex);
				if (inDataSourceColumnIndex == -1)
					continue;
				WriteDataSourceValue(cell, inDataSourceRowIndex, inDataSourceColumnIndex, item, true);
				if (lastItemMovedArg != null)
					return;
			}
		}
		protected void SetDataSourceRowValues(int inDataSourceRowIndex) {
			object item = dataSourceAsBindingList[inDataSourceRowIndex];
			if (item == null)
				return;
			int inSheetRowIndex = TranslateDataSourceOfRealIndex(inDataSourceRowIndex) + TopRowIndex;
			int startColumnIndex = Range.LeftColumnIndex;
			Row row = Worksheet.Rows.GetRow(inSheetRowIndex);
			IEnumerable<ICell> existingCells = row.Cells.GetExistingCells(startColumnIndex, Range.RightColumnIndex, false);
			foreach (ICell cell in existingCells) {
				int inDataSourceColumnIndex = TranslateOfDataSourceColumnIndex(cell.ColumnIndex - startColumnIndex);
				if (inDataSourceColumnIndex == -1)
					continue;
				WriteDataSourceValue(cell, inDataSourceRowIndex, inDataSourceColumnIndex, item, false);
			}
		}
		void ChangeDataSourceValue(ICell cell, int inDataSourceRowIndex, int inDataSourceColumnIndex) {
			object item = dataSourceAsBindingList[inDataSourceRowIndex];
			if (item == null)
				return;
			WriteDataSourceValue(cell, inDataSourceRowIndex, inDataSourceColumnIndex, item, true);
		}
		/// <summary>
		/// Read-only properties and values already equal to the cell are skipped. needRemember
		/// marks the write as coming from a cell edit, so the ItemChanged it raises is treated as
		/// an echo.
		/// </summary>
		void WriteDataSourceValue(ICell cell, int inDataSourceRowIndex, int inDataSourceColumnIndex, object item, bool needRemember) {
			PropertyDescriptor sourceProperty = sourceProperties[inDataSourceColumnIndex];
			if (sourceProperty.IsReadOnly)
				return;
			object newValue = GetCellValue(cell, inDataSourceColumnIndex, sourceProperty.PropertyType);
			if (IsDataSourceValuesEqual(item, newValue, sourceProperty, cell))
				return;
			if (needRemember)
				RememberAndChangeDataSourceItemValue(cell.Position, item, newValue, sourceProperty);
			else ChangeDataSourceItemValue(item, newValue, sourceProperty);
		}
		/// <summary>
		/// A null or DBNull source value equals a null or DBNull new value. With the default
		/// converter it also equals an empty cell, so clearing an already-empty value writes
		/// nothing.
		/// </summary>
		bool IsDataSourceValuesEqual(object item, object newValue, PropertyDescriptor sourceProperty, ICell cell) {
			object dataSourceValue = sourceProperty.GetValue(item);
			if (dataSourceValue == null || dataSourceValue == DBNull.Value)
				return newValue == null || newValue == DBNull.Value || (!isCustomConverter && cell.Value.IsEmpty);
			return dataSourceValue.Equals(newValue);
		}
		/// <summary>
		/// The remembered position and value are valid only for the duration of the write, during
		/// which the source's change events are handled synchronously.
		/// </summary>
		void RememberAndChangeDataSourceItemValue(CellPosition cellPosition, object item, object value, PropertyDescriptor sourceProperty) {
			changedCellPosition = cellPosition;
			newValue = value;
			ChangeDataSourceItemValue(item, value, sourceProperty);
			changedCellPosition = CellPosition.InvalidValue;
			newValue = null;
		}
		/// <summary>
		/// Wraps the write in BeginEdit/EndEdit for editable items. On error the edit is cancelled
		/// and the exception rethrown.
		/// </summary>
		void ChangeDataSourceItemValue(object item, object newValue, PropertyDescriptor sourceProperty) {
			IEditableObject editableItem = item as IEditableObject;
			if (editableItem != null) {
				editableItem.BeginEdit();
				try {
					ChangeDataSourceItemValueCore(item, newValue, sourceProperty);
				} catch {
					editableItem.CancelEdit();
					throw;
				}
				editableItem.EndEdit();
			} else ChangeDataSourceItemValueCore(item, newValue, sourceProperty);
		}
		/// <summary>
		/// Non-null values, and any value under a custom converter, are set directly. A null from
		/// the default converter first tries ResetValue. The result is kept only if it is DBNull
		/// and the wrapper allows DBNull; otherwise the property gets its type's default object.
		/// </summary>
		void ChangeDataSourceItemValueCore(object item, object newValue, PropertyDescriptor sourceProperty) {
			if (newValue != null || isCustomConverter) {
				sourceProperty.SetValue(item, newValue);
				return;
			}
			if (sourceProperty.CanResetValue(item)) {
				sourceProperty.ResetValue(item);
				if (sourceProperty.GetValue(item) == DBNull.Value) {
					PropertyDescriptorWrapper wrapperProperty = sourceProperty as PropertyDescriptorWrapper;
					if (wrapperProperty != null && wrapperProperty.AllowDBNull)
						return;					
				}
			}
			sourceProperty.SetValue(item, DefaultVariantValueConverter.CreateDefaultObject(sourceProperty.PropertyType));
		}
		#endregion
		#region Convertation and auxiliary methods
		public override IBoundedRange ConvertToDataBoundTable(Table table) {
			return new DataBoundTable(this, table);
		}
		protected override void OnAfterSingleRangeInserted(CellRange range, RemoveCellMode mode) { }
		public override long GetRowCount() {
			return rowCount;
		}
		protected override void ChangeRowCount(int difference) {
			rowCount += difference;
		}
		/// <summary>
		/// Called when the first row arrives in an empty binding. It adjusts the range only when it
		/// is marked absolutely empty.
		/// </summary>
		protected virtual void RestoreRange() {
			if (IsAbsolutelyEmptyRange)
				ResizeRange(0, 0, 0, -1);
		}
		#endregion
		/// <summary>
		/// Detaches from the list first, while the reference to it is still set, and then drops the
		/// references.
		/// </summary>
		protected override void DisposeCore(bool disposeDataSource) {
			UnSubscribeListChangedEvents();
			this.dataSource = null;
			this.sourceProperties = null;
			this.dataSourceAsBindingList = null;
		}
	}
}
