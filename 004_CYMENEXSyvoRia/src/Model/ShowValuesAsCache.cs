/*
 * Remembers rank results per pivot cell in two levels. The outer dictionary is keyed by cell, and
 * each inner ShowValueAsRankCache is keyed by data field index plus consolidate function.
 * CacheRank and TryGetCachedRank build that inner key the same way, so a stored rank is found
 * again.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ShowValuesAsCache {
		readonly Dictionary<PivotCellKey, ShowValueAsRankCache> rankCache = new Dictionary<PivotCellKey, ShowValueAsRankCache>();
		public void CacheRank(PivotCellKey key, PivotDataConsolidateFunction function, VariantValue rank, PivotDataField dataField) {
			ShowValueAsRankCache current;
			// The inner map for a cell is created the first time a rank is stored for it.
			if (!rankCache.TryGetValue(key, out current)) {
				current = new ShowValueAsRankCache();
				rankCache.Add(key, current);
			}
			ShowValueAsRankCacheKey valueKey = new ShowValueAsRankCacheKey(dataField.FieldIndex, function);
			// The first rank stored for a field and function is kept. Later calls with the same
			// key are ignored, so Add does not throw.
			if (!current.ContainsKey(valueKey))
				current.Add(valueKey, rank);
		}
		public bool TryGetCachedRank(PivotCellKey key, PivotDataConsolidateFunction function, PivotTable pivotTable, PivotDataField dataField, out VariantValue value) {
			ShowValueAsRankCache values;
			if (rankCache.TryGetValue(key, out values)) {
				ShowValueAsRankCacheKey valueKey = new ShowValueAsRankCacheKey(dataField.FieldIndex, function);
				return values.TryGetValue(valueKey, out value);
			}
			// A cell with no entry gives false, and Empty as the out value.
			value = VariantValue.Empty;
			return false;
		}
	}
	public class ShowValueAsRankCache : Dictionary<ShowValueAsRankCacheKey, VariantValue> { }
	public class ShowValueAsRankCacheKey {
		readonly int fieldIndex;
		readonly PivotDataConsolidateFunction function;
		public ShowValueAsRankCacheKey(int fieldIndex, PivotDataConsolidateFunction function) {
			this.fieldIndex = fieldIndex;
			this.function = function;
		}
		/// <summary>
		/// Hash and Equals use only field index and function, so keys built from the same pair
		/// match.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeCalculator.CalcHashCode32(fieldIndex, (int)function);
		}
		public override bool Equals(object obj) {
			ShowValueAsRankCacheKey valueKey = obj as ShowValueAsRankCacheKey;
			if (valueKey == null)
				return false;
			if ((fieldIndex != valueKey.fieldIndex) || !(function == valueKey.function))
				return false;
			return true;
		}
	}
}
