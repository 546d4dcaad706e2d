/*
 * Supplies pivot-table filtering pieces: a fixed filtering behaviour, two auto-filter value
 * providers and an undoable collection of hierarchies. The label provider walks a cache field's
 * group items when discrete grouping exists, otherwise its shared items, and yields only positions
 * marked visible. The measure provider walks a grand-totals level, skips cells that failed
 * filters, and computes each cell's value for one data field and consolidate function. Both
 * providers build their variant array by collecting their value sequence into a single column.
 */
using CYMENEX.Data;
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office.History;

	#region PivotFilteringBehaviour
	/// <summary>
	/// The answers are fixed: numeric, wildcard and string comparisons are allowed, error
	/// comparisons are not, and top-10 defaults are off; only UseWholeDay can be set.
	/// </summary>
	public struct PivotFilteringBehaviour : IFilteringBehaviour {
		public bool AllowsNumericAndWildcardComparison { get { return true; } }
		public bool AllowsStringComparison { get { return true; } }
		public bool AllowsErrorComparison { get { return false; } }
		public bool DefaultTop10Behaviour { get { return false; } }
		public bool UseWholeDay { get; set; }
	}
	#endregion

	#region PivotLabelFilterValueProvider
	public class PivotLabelFilterValueProvider : IAutoFilterValueProvider {
		readonly PivotTable pivotTable;
		readonly WorkbookDataContext dataContext;
		readonly int fieldIndex;
		readonly PivotFieldItemsVisibilityData visibilityData;
		public PivotLabelFilterValueProvider(PivotTable pivotTable, int fieldIndex, PivotFieldItemsVisibilityData visibilityData, WorkbookDataContext dataContext) {
			this.pivotTable = pivotTable;
			this.fieldIndex = fieldIndex;
			this.visibilityData = visibilityData;
			this.dataContext = dataContext;
		}
		#region IAutoFilterValueProvider Members
		public IEnumerable<VariantValue> GetValuesEnumerable() {
			foreach (IAutoFilterValue autofilterValue in GetAutoFilterValuesEnumerable())
				yield return autofilterValue.Value;
		}
		public IVariantArray GetVariantArray() {
			VariantArray arr = new VariantArray();
			List<VariantValue> valueArr = new List<VariantValue>(GetValuesEnumerable());
			// Values are laid out as one column, count rows by 1 column; for example, 3 visible
			// labels give a 3x1 array.
			arr.SetValues(valueArr, valueArr.Count, 1);
			return arr;
		}
		public IEnumerable<IAutoFilterValue> GetAutoFilterValuesEnumerable() {
			IPivotCacheField currentField = pivotTable.Cache.CacheFields[fieldIndex];
			// A field with discrete grouping is filtered on its group items instead of its raw
			// shared items.
			if (currentField.FieldGroup.DiscreteGroupingProperties.Count > 0)
				return GetSimpleValues(currentField.FieldGroup.GroupItems);
			else
				return GetSimpleValues(currentField.SharedItems);
		}
		/// <summary>
		/// The loop position i serves both as the visibility index and as the index stored in each
		/// value, so visibilityData must follow the same item order as the collection passed in.
		/// </summary>
		IEnumerable<IAutoFilterValue> GetSimpleValues(SimpleCollection<IPivotCacheRecordValue> values) {
			for (int i = 0; i < values.Count; i++)
				if (visibilityData[i])
					yield return new PivotLabelFilterAutoFilterValue(values[i], i, visibilityData, dataContext);
		}
		/// <summary>
		/// This counts the numeric label values, and non-numeric labels add
		/// nothing; with no numeric labels it returns 0.
		/// </summary>
		public double GetNumericValuesCount() {
			double sum = 0;
			foreach (VariantValue autofilterValue in GetValuesEnumerable()) {
				if (autofilterValue.IsNumeric)
					sum++;
			}
			return sum;
		}
		#endregion
	}
	#endregion
	#region PivotMeasureFilterValueProvider
	public class PivotMeasureFilterValueProvider : IAutoFilterValueProvider {
		readonly AxisGrandTotalsLevel grandTotalsLevel;
		readonly PivotDataConsolidateFunction function;
		readonly int dataFieldIndex;
		readonly WorkbookDataContext dataContext;
		readonly PivotCellCalculationContext cellCalculationContext;
		public PivotMeasureFilterValueProvider(PivotTable pivotTable, AxisGrandTotalsLevel grandTotalsLevel, PivotDataConsolidateFunction function, int dataFieldIndex, WorkbookDataContext dataContext, PivotCellCalculationContext cellCalculationContext) {
			this.grandTotalsLevel = grandTotalsLevel;
			this.function = function;
			this.dataFieldIndex = dataFieldIndex;
			this.dataContext = dataContext;
			this.cellCalculationContext = cellCalculationContext;
		}
		#region IAutoFilterValueProvider Members
		public IEnumerable<VariantValue> GetValuesEnumerable() {
			// Each enumeration recomputes the cell values, so GetVariantArray and
			// GetAutoFilterValuesEnumerable each calculate them afresh.
			foreach (PivotCellCalculationInfo cellValue in GetPivotCellCalculationInfoEnumerable())
				yield return cellValue.GetValue(dataFieldIndex, function, cellCalculationContext);
		}
		public IVariantArray GetVariantArray() {
			VariantArray arr = new VariantArray();
			List<VariantValue> valueArr = new List<VariantValue>(GetValuesEnumerable());
			arr.SetValues(valueArr, valueArr.Count, 1);
			return arr;
		}
		public IEnumerable<IAutoFilterValue> GetAutoFilterValuesEnumerable() {
			foreach (PivotCellCalculationInfo cellValue in GetPivotCellCalculationInfoEnumerable()) {
				VariantValue value = cellValue.GetValue(dataFieldIndex, function, cellCalculationContext);
				// Each filter value keeps its source cell next to the computed value.
				IAutoFilterValue filterValue = new PivotMeasureFilterAutoFilterValue(value, cellValue, dataContext);
				yield return filterValue;
			}
		}
		/// <summary>
		/// This counts every filtered-in total, numeric or not, rather than only the numeric ones as
		/// the label provider does.
		/// </summary>
		public double GetNumericValuesCount() {
			int result = 0;
			foreach (PivotCellCalculationInfo cellValue in GetPivotCellCalculationInfoEnumerable()) {
				result++;
			}
			return result;
		}
		IEnumerable<PivotCellCalculationInfo> GetPivotCellCalculationInfoEnumerable() {
			// Only the cell info from each pair is used; the key is ignored.
			foreach (KeyValuePair<PivotDataKey, PivotCellCalculationInfo> pair in grandTotalsLevel) {
				PivotCellCalculationInfo cellValue = pair.Value;
				// Cells that failed earlier filters are left out of every result of this provider,
				// counts included.
				if (!cellValue.PassedFilters)
					continue;
				yield return cellValue;
			}
		}
		#endregion
	}
	#endregion
	public class PivotHierarchyCollection : UndoableCollection<PivotHierarchy> {
		public PivotHierarchyCollection(DocumentModel documentModel)
			: base(documentModel) {
		}
		public void CopyFromNoHistory(PivotHierarchyCollection source) {
			// Existing items are dropped first, then each source hierarchy is copied into a new
			// PivotHierarchy bound to this collection's document model, so the two collections
			// share no item instances.
			ClearCore();
			// Presizing to the source count means the list does not need to grow while the copies
			// are added.
			Capacity = source.Count;
			DocumentModel documentModel = (DocumentModel)DocumentModel;
			foreach (PivotHierarchy item in source) {
				PivotHierarchy elem = new PivotHierarchy(documentModel);
				elem.CopyFromNoHistory(item);
				AddCore(elem);
			}
		}
		public override PivotHierarchy DeserializeItem(IHistoryReader reader) {
			// An int id is read first and resolved through the reader; the as-cast yields null
			// when the resolved object is not a PivotHierarchy.
			return reader.GetObject(reader.ReadInt32()) as PivotHierarchy;
		}
	}
}
