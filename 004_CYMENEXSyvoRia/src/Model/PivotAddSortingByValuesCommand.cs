/*
 * Commands that change pivot sorting. PivotAddSortingByValuesCommand sets a field's sort type and
 * rewrites its sort area. The first reference of that area names a data field, and each later
 * reference pins one item of another field. The table's calculated cache is invalidated only when
 * some reference actually changed. SortPivotDataFieldsCommand reorders the table's data fields by
 * name through an undoable sorter. It then uses the sorter's old-to-new index table to repoint
 * measure filters and by-data-field sorts that still hold old positions.
 */
using CYMENEX.SyvoRia.Model.History;
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.Model {
	#region PivotSortingCommandBase
	public abstract class PivotSortingCommandBase : PivotTableTransactedCommand {
		readonly int fieldIndex;
		readonly PivotTableSortTypeField sortType;
		protected PivotSortingCommandBase(PivotTable pivotTable, int fieldIndex, PivotTableSortTypeField sortType, IErrorHandler errorHandler)
			: base(pivotTable, errorHandler) {
			this.fieldIndex = fieldIndex;
			this.sortType = sortType;
		}
		public int FieldIndex { get { return fieldIndex; } }
		public PivotTableSortTypeField SortType { get { return sortType; } }
		/// <summary>
		/// A negative field index is reported through the error handler. Validation stops only if
		/// the handler declines the error; otherwise the base checks still run.
		/// </summary>
		protected internal override bool Validate() {
			if (fieldIndex < 0)
				if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotCanNotDetermineField)))
					return false;
			return base.Validate();
		}
	}
	#endregion
	#region PivotAddSortingByValuesCommand
	/// <summary>
	/// Sorts a field by the values of one data field, optionally restricted to specific items of
	/// other fields listed in ItemReferences. The sort type must not be Manual.
	/// </summary>
	public class PivotAddSortingByValuesCommand : PivotSortingCommandBase {
		readonly int dataFieldIndex;
		List<PivotItemReference> itemReferences;
		public PivotAddSortingByValuesCommand(PivotTable pivotTable, int fieldIndex, int dataFieldIndex, PivotTableSortTypeField sortType, IErrorHandler errorHandler)
			: base(pivotTable, fieldIndex, sortType, errorHandler) {
			Debug.Assert(sortType != PivotTableSortTypeField.Manual);
			this.dataFieldIndex = dataFieldIndex;
			itemReferences = new List<PivotItemReference>();
		}
		public List<PivotItemReference> ItemReferences { get { return itemReferences; } set { itemReferences = value; } }
		/// <summary>
		/// Set by FillReference when any reference's field or item differs from what was stored, so
		/// re-applying an identical sort leaves the calculated cache intact.
		/// </summary>
		bool InvalidateCalculatedCache { get; set; }
		protected internal override bool Validate() {
			if (!base.Validate()) return false;
			// Any calculated item with positional references is reported. As in the base class, a
			// handler that accepts the error lets validation go on.
			foreach (PivotCacheCalculatedItem calculatedItem in this.PivotTable.Cache.CalculatedItems) {
				if (calculatedItem.HasPositionalReferences()) {
					if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotPositionalReferences)))
						return false;
				}
			}
			return true;
		}
		protected internal override void ExecuteCore() {
			PivotField field = this.PivotTable.Fields[FieldIndex];
			field.SortType = SortType;
			PivotArea sortArea = field.SortArea;
			// Order matters: the references must be shaped to itemReferences.Count + 1 entries,
			// each with one shared item slot, before the fill steps index into them.
			PrepareSortArea(sortArea);
			PrepareReferences(sortArea.References);
			FillDataReference(sortArea.References[0]);
			FillItemReferences(sortArea.References);
			if (InvalidateCalculatedCache)
				this.PivotTable.CalculationInfo.InvalidateCalculatedCache();
		}
		void PrepareSortArea(PivotArea sortArea) {
			sortArea.IsDataOnly = false;
			sortArea.IsOutline = false;
			sortArea.FieldPosition = 0;
		}
		void PrepareReferences(PivotAreaReferenceCollection references) {
			// The sort area needs exactly one reference for the data field plus one per item
			// reference, and any other count is discarded and rebuilt. For two item references,
			// three references are created, each holding shared item index 0.
			if (references.Count != itemReferences.Count + 1)
				references.Clear();
			if (references.Count == 0) {
				for (int i = 0; i <= itemReferences.Count; i++) {
					PivotAreaReference reference = new PivotAreaReference(DocumentModel);
					references.Add(reference);
					reference.SharedItemsIndex.Add(0);
				}
			}
			else {
				foreach (PivotAreaReference reference in references) {
					// Kept references are normalized to a single shared item slot so FillReference
					// can write to index 0.
					if (reference.SharedItemsIndex.Count != 1) {
						reference.SharedItemsIndex.Clear();
						reference.SharedItemsIndex.Add(0);
					}
				}
			}
		}
		void FillDataReference(PivotAreaReference dataFieldReference) {
			// References[0] always carries this fixed field value, with the data field index as
			// its item.
			FillReference(dataFieldReference, 4294967294L, dataFieldIndex);
		}
		void FillItemReferences(PivotAreaReferenceCollection references) {
			for (int i = 0; i < itemReferences.Count; i++) {
				PivotItemReference itemReference = itemReferences[i];
				// Item reference i goes into reference i + 1, since slot 0 belongs to the data
				// field.
				FillReference(references[i + 1], itemReference.FieldIndex, itemReference.ItemIndex);
			}
		}
		void FillReference(PivotAreaReference reference, long fieldIndex, int itemIndex) {
			// Accumulates with |=, so one changed reference is enough to trigger invalidation in
			// ExecuteCore.
			InvalidateCalculatedCache |= reference.Field != fieldIndex || reference.SharedItemsIndex[0] != itemIndex;
			reference.Field = fieldIndex;
			reference.SharedItemsIndex[0] = itemIndex;
			reference.IsSelected = false;
		}
	}
	#endregion
	#region PivotItemReference
	public class PivotItemReference {
		public int FieldIndex { get; set; }
		public int ItemIndex { get; set; }
		public PivotItemReference(int fieldIndex, int itemIndex) {
			this.FieldIndex = fieldIndex;
			this.ItemIndex = itemIndex;
		}
	}
	#endregion
	#region SortPivotDataFieldsCommand
	/// <summary>
	/// Reorders a table's data fields by name, then fixes the places elsewhere in the table that
	/// point to data fields by position.
	/// </summary>
	public class SortPivotDataFieldsCommand : PivotTableTransactedCommand {
		readonly bool isDescending;
		public SortPivotDataFieldsCommand(PivotTable table, bool isDescending, IErrorHandler errorHandler)
			: base(table, errorHandler) {
			this.isDescending = isDescending;
		}
		protected internal override bool Validate() {
			// With zero or one data field there is nothing to reorder, so the command is rejected.
			return this.PivotTable.DataFields.Count > 1;
		}
		#region AscendingDataFieldNameComparer
		class AscendingDataFieldNameComparer : IComparer<PivotDataField> {
			public int Compare(PivotDataField x, PivotDataField y) {
				return string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
			}
		}
		#endregion
		#region DescendingDataFieldNameComparer
		class DescendingDataFieldNameComparer : IComparer<PivotDataField> {
			public int Compare(PivotDataField x, PivotDataField y) {
				// Negating the case-insensitive culture comparison reverses the order, and equal
				// names still compare as 0.
				return -string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
			}
		}
		#endregion
		protected internal override void ExecuteCore() {
			UndoableCollectionSorter<PivotDataField> sorter = new UndoableCollectionSorter<PivotDataField>(PivotTable.DataFields, GetComparer());
			sorter.Sort();
			// Both corrections run after the sort because they read the sorter's map from old to
			// new positions.
			CorrectMeasureFilterIndexes(sorter.OldToNewIndexesTable);
			CorrectSortingByDataFieldIndexes(sorter.OldToNewIndexesTable);
			PivotTable.CalculationInfo.InvalidateCalculatedCache();
		}
		void CorrectSortingByDataFieldIndexes(Dictionary<int, int> oldToNewIndexesTable) {
			// An empty map means no index needs changing.
			if (oldToNewIndexesTable.Count == 0)
				return;
			foreach (PivotField field in PivotTable.Fields) {
				if (field.HasSortingByDataField) {
					// For a by-data-field sort, the data field index sits in the first shared item
					// slot of the first reference, as PivotAddSortingByValuesCommand writes it.
					long index = field.SortArea.References[0].SharedItemsIndex[0];
					int newIndex = -1;
					// Indices missing from the map are left as they are.
					if (oldToNewIndexesTable.TryGetValue((int)index, out newIndex))
						field.SortArea.References[0].SharedItemsIndex[0] = newIndex;
				}
			}
		}
		void CorrectMeasureFilterIndexes(Dictionary<int, int> oldToNewIndexesTable) {
			if (oldToNewIndexesTable.Count == 0)
				return;
			PivotFilterCollection filters = PivotTable.Filters;
			for (int i = 0; i < filters.Count; i++) {
				PivotFilter filter = filters[i];
				if (filter.IsMeasureFilter) {
					// Only measure filters point at a data field by position.
					int oldIndex = filter.MeasureFieldIndex.Value;
					if (oldToNewIndexesTable.ContainsKey(oldIndex))
						filter.MeasureFieldIndex = oldToNewIndexesTable[oldIndex];
				}
			}
		}
		IComparer<PivotDataField> GetComparer() {
			if (isDescending)
				return new DescendingDataFieldNameComparer();
			else
				return new AscendingDataFieldNameComparer();
		}
	}
	#endregion
}
