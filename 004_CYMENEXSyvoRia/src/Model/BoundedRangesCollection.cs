/*
 * Holds every bound range of a document model, passes each model notification on to all of them,
 * and combines their permission checks. The constructor subscribes to the model's
 * CalculationCompleted event, and each handler simply loops over the items. Every Can* check asks
 * the ranges in list order and returns the first non-null error. A null result means the operation
 * is allowed, and an empty collection always allows. Sorting and table insertion act only when
 * exactly one range intersects the target. Reset and Invalidate walk the items from last to first
 * and then clear the list.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model.CopyOperation;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model.CF;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.DocumentFormatsDataAccess.Xlsx.Import;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region BoundedRangesCollection
	public class BoundedRangesCollection : SimpleCollection<IBoundedRange>, ISupportsResetState {
		/// <summary>
		/// The subscription is made once per collection and is never removed in this class, so the
		/// model keeps calling this handler for as long as it holds the event.
		/// </summary>
		public BoundedRangesCollection(DocumentModel documentModel) {
			documentModel.CalculationCompleted += DocumentModel_CalculationCompleted;
		}
		/// <summary>
		/// A private delegate sits behind explicit add/remove accessors, so outside code can
		/// subscribe but can raise the event only through RaiseDataBindingError.
		/// </summary>
		event Spreadsheet.DataBindingErrorEventHandler onError;
		public event Spreadsheet.DataBindingErrorEventHandler OnError {
			add { onError += value; }
			remove { onError -= value; }
		}
		/// <summary>
		/// Does nothing when no handler is attached; otherwise sender and args are passed through
		/// unchanged.
		/// </summary>
		public void RaiseDataBindingError(object sender, Spreadsheet.DataBindingErrorEventArgs args) {
			if(onError != null) {
				onError(sender, args);
			}
		}
		void DocumentModel_CalculationCompleted(object sender, EventArgs e) {
			foreach(IBoundedRange range in this)
				range.OnCalculationCompleted();
		}
		public void OnCellValueChanged(ICell cell) {
			foreach(IBoundedRange range in this)
				range.OnCellValueChanged(cell);
		}
		public void OnCellCalculated(ICell cell) {
			foreach(IBoundedRange range in this)
				range.OnCellCalculated(cell);
		}
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			foreach(IBoundedRange range in this)
				range.OnRangeInserting(context);
		}
		public void OnAfterRangeInserting(InsertRangeNotificationContext context) {
			foreach(IBoundedRange range in this)
				range.OnAfterRangeInserting(context);
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			foreach(IBoundedRange range in this)
				range.OnRangeRemoving(context);
		}
		/// <summary>
		/// The target-range callback is not called here; it is handed to each range as is.
		/// </summary>
		public void OnBeforeCutRangeOperation(RangeCopyInfo rangeInfo, Func<CellRangeBase, CellRange, CellRangeBase> getTargetObjectRange) {
			foreach(IBoundedRange range in this)
				range.OnBeforeCutRangeOperation(rangeInfo, getTargetObjectRange);
		}
		public void OnAfterCutRangeOperation(CellRange sourceRange) {
			foreach(IBoundedRange range in this)
				range.OnAfterCutRangeOperation(sourceRange);
		}
		/// <summary>
		/// First error wins, so the order of the list decides which range's error is reported when
		/// several would refuse.
		/// </summary>
		public IModelErrorInfo CanRangeInsert(CellRangeBase insertingRange, InsertCellMode mode) {
			foreach(IBoundedRange range in this) {
				IModelErrorInfo error = range.CanRangeInsert(insertingRange, mode);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanRangeRemove(CellRangeBase removingRange, RemoveCellMode mode) {
			// In this mode the removal is part of pasting a cut range, and it is allowed without
			// asking any range.
			if(mode == RemoveCellMode.NoShiftOrRangeToPasteCutRange) return null;
			foreach(IBoundedRange range in this) {
				IModelErrorInfo error = range.CanRangeRemove(removingRange, mode);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanCellValueChange(ICell cell) {
			foreach(IBoundedRange range in this) {
				IModelErrorInfo error = range.CanCellValueChange(cell);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanRangeChange(CellRange range) {
			foreach(IBoundedRange boundedRange in this) {
				IModelErrorInfo error = boundedRange.CanRangeChange(range);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanRangeChange(ISheetPosition sheetPosition) {
			foreach(IBoundedRange boundedRange in this) {
				IModelErrorInfo error = boundedRange.CanRangeChange(sheetPosition);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanSourceRangeChange(CellRange sourceRange, bool isEqualWorksheets) {
			foreach(IBoundedRange range in this) {
				IModelErrorInfo error = range.CanSourceRangeChange(sourceRange, isEqualWorksheets);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanTargetRangeChange(CellRange targetRange, CellRange sourceRange, ModelPasteSpecialOptions pasteOptions) {
			// If no flags other than SourceRangeChanges are set, the target is not modified at all
			// and nothing needs checking. For example, InnerFlags equal to SourceRangeChanges
			// alone masks to 0 and returns null.
			if((pasteOptions.InnerFlags & ~ModelPasteSpecialFlags.SourceRangeChanges) == 0) return null; 
			// A paste into another worksheet is checked as a plain change of the target range
			// rather than as a source/target pair.
			if(targetRange.Worksheet != sourceRange.Worksheet) return CanRangeChange(targetRange);
			foreach(IBoundedRange range in this) {
				IModelErrorInfo error = range.CanTargetRangeChange(targetRange, sourceRange);
				if(error != null) return error;
			}
			return null;
		}
		/// <summary>
		/// Only intersecting ranges are consulted. The first one's own check runs, then the second
		/// one's own check. If the second passes, the multiple-bindings error is returned. With
		/// exactly one range that passes, that range is reset before null is returned.
		/// </summary>
		public IModelErrorInfo CanTableInsert(CellRange range, bool hasHeaders) {
			List<IBoundedRange> items = GetBoundedRangesIntersectingWith(range);
			if(items.Count <= 0) return null;
			int intersectCount = 0;
			foreach(IBoundedRange boundedRange in items) {
				IModelErrorInfo error = boundedRange.CanTableInsert(range, hasHeaders);
				if(error != null) return error;
				if(intersectCount > 0)
					return new DataBindingErrorInfo(ModelErrorType.CannotTableContainMultipleDataBindings);
				intersectCount++;
			}
			// Reset(true) is the same call IgnoreWorksheetNotifications(true) makes on every
			// range.
			items[0].Reset(true);
			return null;
		}
		/// <summary>
		/// Replaces the item at index with its table-backed conversion. Inserting first pushes the
		/// old item to index + 1, and removing it by reference then leaves the new item at index.
		/// The index must be within the list.
		/// </summary>
		public IBoundedRange AssociateTableWithBoundedRange(int index, Table table) {
			IBoundedRange oldBoundedRange = InnerList[index];
			IBoundedRange newBoundedRange = oldBoundedRange.ConvertToDataBoundTable(table);
			InnerList.Insert(index, newBoundedRange);
			oldBoundedRange.Dispose();	
			InnerList.Remove(oldBoundedRange);
			return newBoundedRange;
		}
		public IModelErrorInfo CanSortRange(CellRange sortRange) {
			foreach(IBoundedRange boundedRange in this) {
				IModelErrorInfo error = boundedRange.CanSortRange(sortRange);
				if(error != null) return error;
			}
			return null;
		}
		public IModelErrorInfo CanApplyAutoFilter(CellRange range) {
			foreach(IBoundedRange boundedRange in this) {
				IModelErrorInfo error = boundedRange.CanApplyAutoFilter(range);
				if(error != null) return error;
			}
			return null;
		}
		/// <summary>
		/// Unlike the other checks, this one returns only a yes/no answer and discards the error
		/// itself.
		/// </summary>
		public bool CanApplyAutoFilterToggle(CellRangeBase range) {
			foreach(IBoundedRange boundedRange in this) {
				IModelErrorInfo error = boundedRange.CanApplyAutoFilterToggle(range);
				if(error != null) return false;
			}
			return true;
		}
		public bool TrySortDataBinding(CellRange sortRange, SortState sortState) {
			List<IBoundedRange> ranges = GetBoundedRangesIntersectingWith(sortRange);
			// Zero matches or several matches both refuse, because the sort cannot be routed to a
			// single binding.
			if(ranges.Count == 0 || ranges.Count > 1) return false;
			return ranges[0].ApplySort(sortState);
		}
		public bool TrySortDataBinding(CellRange sortRange, IList<ModelSortField> sortFields) {
			List<IBoundedRange> ranges = GetBoundedRangesIntersectingWith(sortRange);
			if(ranges.Count == 0 || ranges.Count > 1) return false;
			return ranges[0].ApplySort(sortRange, sortFields);
		}
		public void OnRowVisibilityChanged(int startIndex, int endIndex, bool hide) {
			foreach(IBoundedRange range in this)
				range.OnRowsVisibilityChanged(startIndex, endIndex, hide);
		}
		public bool IntersectRange(CellRangeBase range) {
			foreach(IBoundedRange boundedRange in this)
				if(boundedRange.IntersectRange(range)) return true;
			return false;
		}
		/// <summary>
		/// Builds a new list on each call, in collection order; the table and sort helpers rely on
		/// index 0 being the first match.
		/// </summary>
		public List<IBoundedRange> GetBoundedRangesIntersectingWith(CellRange range) {
			List<IBoundedRange> boundedRanges = new List<IBoundedRange>();
			foreach(IBoundedRange boundedRange in this)
				if(boundedRange.IntersectRange(range)) boundedRanges.Add(boundedRange);
			return boundedRanges;
		}
		public IList<IBoundedRange> GetBoundedRangesInRow(int rowIndex) {
			List<IBoundedRange> boundedRanges = new List<IBoundedRange>();
			foreach(IBoundedRange boundedRange in this)
				if(boundedRange.HasDataInRow(rowIndex)) boundedRanges.Add(boundedRange);
			return boundedRanges;
		}
		/// <summary>
		/// error must be non-null because ErrorType is read at once. The shared handler's
		/// description table takes priority, and the switch is only a fallback.
		/// </summary>
		public SyvoRiaStringId ApiHandleErrorTypeBoundedRange(IModelErrorInfo error) {
			ApiErrorHandler handler = ApiErrorHandler.Instance;
			ModelErrorType errorType = error.ErrorType;
			if(handler.ErrorDescriptionsTable.ContainsKey(errorType))
				return handler.ErrorDescriptionsTable[errorType];
			return SwitchApiHandleErrorTypeBoundedRange(errorType);
		}
		SyvoRiaStringId SwitchApiHandleErrorTypeBoundedRange(ModelErrorType errorType) {
			switch(errorType) {
				case ModelErrorType.BindedDataSourceDoesNotAllowEditing:
					return SyvoRiaStringId.Msg_BindedDataSourceDoesNotAllowEditing;
				case ModelErrorType.BindedDataSourcePropertyIsReadonly:
					return SyvoRiaStringId.Msg_BindedDataSourcePropertyIsReadonly;
				case ModelErrorType.CannotFilterPartDataSourceRange:
					return SyvoRiaStringId.Msg_CannotFilterPartDataSourceRangeAPI;
				case ModelErrorType.CannotFilterInBindingRange:
					return SyvoRiaStringId.Msg_CannotFilterInBindingRangeAPI;
				case ModelErrorType.RangeNotContainAllColumnsOfBindingRange:
					return SyvoRiaStringId.Msg_RangeNotContainAllColumnsOfBindingRange;
				case ModelErrorType.UnableToSortRangeContainsBindingRange:
					return SyvoRiaStringId.Msg_UnableToSortRangeContainsBindingRangeAPI;
				// Every error type not listed above maps to the formula-cells message.
				default:				
					return SyvoRiaStringId.Msg_CannotBeModifiedCellsWithFormulasInBindingRangeAPI;
			}
		}
		public void OnAfterRangeInserted(CellRangeBase range, RemoveCellMode mode) {
			foreach(IBoundedRange boundedRange in this) boundedRange.OnAfterRangeInserted(range, mode);
		}
		/// <summary>
		/// Passes the flag straight to each range's Reset.
		/// </summary>
		public void IgnoreWorksheetNotifications(bool isIgnored) {
			foreach(IBoundedRange boundedRange in this) boundedRange.Reset(isIgnored);
		}
		#region ISupportsResetState Members
		bool ISupportsResetState.IsDefaultState() {
			return InnerList.Count == 0;
		}
		void ISupportsResetState.Reset() {
			// Each range is disposed before Clear empties the list.
			for(int i = InnerList.Count - 1; i >= 0; i--) {
				IBoundedRange range = InnerList[i];
				range.Dispose();
			}
			Clear();
		}
		#endregion
		/// <summary>
		/// Same order as Reset, but ranges are invalidated instead of disposed before the list is
		/// cleared.
		/// </summary>
		public void Invalidate() {
			for(int i = InnerList.Count - 1; i >= 0; i--) {
				IBoundedRange range = InnerList[i];
				range.Invalidate();
			}
			Clear();
		}
	}
	#endregion
}
