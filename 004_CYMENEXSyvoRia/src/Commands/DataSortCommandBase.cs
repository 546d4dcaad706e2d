/*
 * Sorts worksheet data in one direction, which each subclass picks through IsDescending. The
 * worksheet command first looks for a pivot table at the selection and, if one is found, hands the
 * sort to a pivot command. Otherwise Validate fills SortRange and ActiveColumn, and takes
 * SortState from a table's auto-filter when the active cell is in a table. ExecuteCore then builds
 * one sort condition on the active column inside a document update. A bound data source may
 * perform the sort itself; if not, the sort state is applied to the sheet.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Commands
{
	#region DataSortCommandBase
	public abstract class DataSortCommandBase : SpreadsheetMenuItemSimpleCommand {
		/// <summary>
		/// Null until a table supplies its own state or ExecuteCore creates one for the active
		/// sheet.
		/// </summary>
		SortState sortState;
		CellRange sortRange;
		int activeColumn;

		protected abstract bool IsDescending { get; }

		protected DataSortCommandBase(ISpreadsheetControl control)
			: base(control) {
		}

		protected SheetViewSelection Selection { get { return ActiveSheet.Selection; } }

		protected CellPosition ActiveCell { get { return Selection.ActiveCell; } }
		protected internal CellRange SortRange { get { return sortRange; } set { sortRange = value; } }
		protected SortState SortState { get { return sortState; } set { sortState = value; } }
		protected internal int ActiveColumn { get { return activeColumn; } set { activeColumn = value; } }

		/// <summary>
		/// EndUpdate sits in finally, so the early return after a data-binding sort still closes
		/// the update begun here.
		/// </summary>
		protected internal override void ExecuteCore() {
			if (!Validate())
				return;
			DocumentModel.BeginUpdate();
			try {
				bool isNewSortState = false;
				// A reused table state is cleared first, so its earlier conditions are not kept
				// alongside the single new condition.
				if (sortState == null) {
					sortState = new SortState(ActiveSheet);
					isNewSortState = true;
				}
				else
					sortState.Clear();
				SetupSortState(sortState, isNewSortState);
				// When the bound ranges report they handled the sort, the sheet-level Apply is
				// skipped.
				if (ActiveSheet.BoundedRanges.TrySortDataBinding(this.sortRange, this.sortState))
					return;
				sortState.Apply(ErrorHandler);
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		protected abstract bool Validate();

		void SetupSortState(SortState sortState, bool isNewSortState) {
			SortCondition condition = new SortCondition(ActiveSheet, GetSortColumnRange());
			// A new state is filled through the Core members, with an initial info index taken
			// from a cloned info that has Descending set. An existing state goes through the
			// regular Descending, Add and SortRange members. Either way the state gets its own
			// clone of the range.
			if (isNewSortState) {
				SortConditionInfo info = condition.InfoCore.Clone();
				info.Descending = IsDescending;
				condition.SetIndexInitial(condition.GetInfoIndex(info));
				sortState.SortConditions.AddCore(condition);
				sortState.SetSortRangeCore(sortRange.Clone());
			}
			else {
				condition.Descending = IsDescending;
				sortState.SortConditions.Add(condition);
				sortState.SortRange = sortRange.Clone();
			}
		}
		/// <summary>
		/// Converts the absolute active column to an offset inside the range: a range starting at
		/// column 2 with activeColumn 4 gives index 2, its third column.
		/// </summary>
		protected virtual CellRange GetSortColumnRange() {
			int index = activeColumn - SortRange.TopLeft.Column;
			return SortRange.GetSubColumnRange(index, index);
		}

		/// <summary>
		/// Read-only errors are wrapped as ReadonlyObjectErrorInfo. Returns false only when the
		/// error handler chooses Abort.
		/// </summary>
		protected bool HandleError(ModelErrorType errorType) {
			IModelErrorInfo error;
			if (errorType == ModelErrorType.CellOrChartIsReadonly)
				error = new ReadonlyObjectErrorInfo(ModelErrorType.CellOrChartIsReadonly);
			else
				error = new ModelErrorInfo(errorType);
			if (ErrorHandler.HandleError(error) == ErrorHandlingResult.Abort)
				return false;
			return true;
		}
	}
	#endregion

	#region WorksheetDataSortCommandBase
	public abstract class WorksheetDataSortCommandBase : DataSortCommandBase {
		protected WorksheetDataSortCommandBase(ISpreadsheetControl control) : base(control) {
		}

		/// <summary>
		/// The pivot path skips Validate and uses its own lighter checks in ValidatePivotSort.
		/// </summary>
		protected internal override void ExecuteCore() {
			PivotTable pivotTable = Selection.TryGetActivePivotTable();
			if (pivotTable != null)
				ApplyPivotSort(pivotTable);
			else
				base.ExecuteCore();
		}

		/// <summary>
		/// An invalid range stops the command without reaching ErrorHandler. Any other error is
		/// reported, and execution continues unless the handler aborts.
		/// </summary>
		protected override bool Validate() {
			IModelErrorInfo error = GetError();
			if (error == null)
				return true;
			if (error.ErrorType == ModelErrorType.ErrorInvalidRange)
				return false;
			if (ErrorHandler.HandleError(error) == ErrorHandlingResult.Abort)
				return false;
			return true;
		}


		/// <summary>
		/// The first failing check wins. ValidateSortRange must run before the range checks below,
		/// because it is what sets SortRange.
		/// </summary>
		protected internal IModelErrorInfo GetError() {
			if (Selection.SelectedRanges.Count > 1)
				return new ModelErrorInfo(ModelErrorType.UnableToSortMultipleSelection);
			if (Selection.ContainsPivotTableInActiveRange())
				return new ModelErrorInfo(ModelErrorType.PivotTableCanNotBeChanged);
			IModelErrorInfo error = ValidateSortRange();
			if (error != null)
				return error;
			if (ActiveSheet.PivotTables.ContainsItemsInRange(SortRange, true))
				return new ModelErrorInfo(ModelErrorType.PivotTableCanNotBeChanged);
			if (ActiveSheet.MergedCells.RangeContainsMergedCellRangesOfDifferentSize(SortRange))
				return new ModelErrorInfo(ModelErrorType.UnableToSortMergedCells);
			if (ActiveSheet.ArrayFormulas.CheckMultiCellArrayFormulasInRange(SortRange))
				return new ModelErrorInfo(ModelErrorType.ErrorChangingPartOfAnArray);
			return ActiveSheet.BoundedRanges.CanSortRange(SortRange);
		}
		IModelErrorInfo ValidateSortRange() {
			DataSortRangeValidatorBase validator = GetValidator();
			if (!validator.Validate()) {
				ModelErrorType errorType = validator.ErrorType;
				// A validator that fails without naming an error type is reported as an invalid
				// range, which Validate then drops silently.
				if (errorType == ModelErrorType.None)
					return new ModelErrorInfo(ModelErrorType.ErrorInvalidRange);
				if (errorType == ModelErrorType.CellOrChartIsReadonly)
					return new ReadonlyObjectErrorInfo(errorType);
				return new ModelErrorInfo(errorType);
			}
			// ActiveColumn and SortRange change only when validation succeeds.
			ActiveColumn = validator.GetActiveColumnIndex();
			SortRange = validator.SortRange;
			return null;
		}
		/// <summary>
		/// Inside a table, the range is bounded by the table's data range. Elsewhere it is extended
		/// from the active cell. A merged selection is treated like a single cell.
		/// </summary>
		DataSortRangeValidatorBase GetValidator() {
			CellRange activeSelection = Selection.ActiveRange;
			bool singleCellRange = activeSelection.CellCount == 1;
			Table table = ActiveSheet.TryGetTable(ActiveCell);
			if (table != null) {
				SortState = table.AutoFilter.SortState;
				CellRange tableActualSortRange = table.GetDataRange();
				if (singleCellRange)
					return new OneCellSortRangeValidator(Control, activeSelection, tableActualSortRange, true);
				return new TableSortRangeValidator(Control, activeSelection, tableActualSortRange);
			}
			else {
				SortOrFilterRangeHelper data = new SortOrFilterRangeHelper(activeSelection);
				CellRange calculatedRange = data.CalculateExtendedRangeFromActiveCell();
				if (singleCellRange || activeSelection.IsMerged)
					return new OneCellSortRangeValidator(Control, activeSelection, calculatedRange, false);
				return new ManyCellsSortRangeValidator(Control, activeSelection, calculatedRange);
			}
		}

		bool ValidatePivotSort() {
			if (Selection.SelectedRanges.Count > 1)
				return HandleError(ModelErrorType.UnableToSortMultipleSelection);
			if (ActiveSheet.IsProtected && !DocumentModel.CheckRangeAccess(ActiveSheet.Selection.ActiveRange))
				return HandleError(ModelErrorType.CellOrChartIsReadonly);
			return true;
		}

		void ApplyPivotSort(PivotTable activePivotTable) {
			if (ValidatePivotSort()) {
				PivotZone pivotZone = activePivotTable.CalculationInfo.GetPivotZoneByCellPosition(ActiveCell);
				PivotZoneType pivotZoneType = pivotZone.Type;
				PivotTableAxis currentAxis = pivotZone.GetActiveFieldInfo().Axis;
				PivotTableTransactedCommand pivotCommand;
				// A value field in a row or column header sorts the data fields; any other zone
				// sorts the items of the active sort field by name.
				if (currentAxis == PivotTableAxis.Value && (pivotZoneType == PivotZoneType.RowHeader || pivotZoneType == PivotZoneType.ColumnHeader))
					pivotCommand = new SortPivotDataFieldsCommand(activePivotTable, IsDescending, ErrorHandler);
				else
					pivotCommand = new PivotAddSortingByItemNameCommand(activePivotTable, pivotZone.GetActiveSortFieldIndex(), IsDescending, ErrorHandler);
				pivotCommand.Execute();
			}
		}

		/// <summary>
		/// An active column outside the range, for example one set by a validator, falls back to
		/// the range's first column.
		/// </summary>
		protected override CellRange GetSortColumnRange() {
			if (ActiveColumn < SortRange.LeftColumnIndex || ActiveColumn > SortRange.RightColumnIndex)
				return SortRange.GetSubColumnRange(0, 0);
			return base.GetSortColumnRange();
		}

		protected override void UpdateUIStateCore(ICommandUIState state) {
			#region #UpdateUIState
			bool enabled = ActiveSheet != null && !Selection.IsDrawingSelected && !InnerControl.IsAnyInplaceEditorActive;
			bool sortAllowed = Protection != null && !Protection.SortLocked;
			if (ActiveSheet != null) {
				PivotZone activePivotZone = Selection.TryGetActivePivotZone();
				if (activePivotZone != null) {
					// A pivot zone with no active field (index below zero) disables the command,
					// and locked pivot tables forbid sorting.
					enabled &= activePivotZone.GetActiveFieldIndex() >= 0;
					sortAllowed &= !Protection.PivotTablesLocked;
				}
			}
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, enabled);
			ApplyActiveSheetProtection(state, sortAllowed);
			#endregion

			state.Enabled &= IsSortPossibleForSelection();
		}
		bool IsSortPossibleForSelection() {
			if (ActiveSheet == null)
				return false;
			CellRange range = Selection.ActiveRange;
			// A selection touching no table is allowed, one touching two tables is refused, and
			// one touching a single table must lie wholly inside it.
			List<Table> tables = ActiveSheet.Tables.GetItems(range, true);
			if (tables.Count == 0)
				return true;
			if (tables.Count != 1)
				return false;
			return tables[0].Range.ContainsRange(range);
		}
	}
	#endregion
}
