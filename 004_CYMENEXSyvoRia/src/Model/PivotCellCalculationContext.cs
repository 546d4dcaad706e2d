/*
 * Holds the shared state for one pivot table's cell calculations. It maps each key field index to
 * its position in the data key. It also gives compact slots to the non-calculated source fields
 * that the data fields read. Besides these fixed tables, it carries the current data key, data
 * field index and cell calculation info, which callers set before each evaluation and which
 * GetValueByFieldIndex reads.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.Model {
	#region PivotCellCalculationContext
	public class PivotCellCalculationContext {
		readonly int[] affectedByDataFieldsFieldIndices;
		readonly Dictionary<int, int> fieldIndexToAffectedFieldIndexTable;
		readonly PivotTable pivotTable;
		readonly Dictionary<int, int> keyPositionsByFieldIndexTable;
		int currentDataFieldIndex;
		PivotDataKey currentDataKey;
		PivotCellCalculationInfo currentPivotCellCalculationInfo;
		public PivotCellCalculationContext(PivotTable pivotTable, List<int> keyFieldIndices) {
			this.pivotTable = pivotTable;
			// This table must exist before PrepareAffectedByDataFieldsFieldIndices runs, because
			// AddAffectedField fills it.
			fieldIndexToAffectedFieldIndexTable = new Dictionary<int, int>();
			affectedByDataFieldsFieldIndices = PrepareAffectedByDataFieldsFieldIndices(pivotTable);
			keyPositionsByFieldIndexTable = InitKeyPositionsByFieldIndexTable(keyFieldIndices);
		}
		Dictionary<int, int> InitKeyPositionsByFieldIndexTable(List<int> keyFieldIndices) {
			Dictionary<int, int> result = new Dictionary<int, int>();
			for (int i = 0; i < keyFieldIndices.Count; i++)
				result.Add(keyFieldIndices[i], i);
			return result;
		}
		#region Properties
		public int AffectedCellCount { get { return affectedByDataFieldsFieldIndices.Length; } }
		public PivotTable PivotTable { get { return pivotTable; } }
		public int[] AffectedByDataFieldsFieldIndices { get { return affectedByDataFieldsFieldIndices; } }
		public int CurrentDataFieldIndex { get { return currentDataFieldIndex; } set { currentDataFieldIndex = value; } }
		public PivotDataKey CurrentDataKey { get { return currentDataKey; } set { currentDataKey = value; } }
		public PivotCellCalculationInfo CurrentPivotCellCalculationInfo { get { return currentPivotCellCalculationInfo; } set { currentPivotCellCalculationInfo = value; } }
		public Dictionary<int, int> KeyPositionsByFieldIndexTable { get { return keyPositionsByFieldIndexTable; } }
		#endregion
		/// <summary>
		/// A plain data field contributes its own field. A calculated one contributes the
		/// non-calculated fields it depends on. Duplicates collapse to their first slot, so a Sales
		/// field plus a calculated field over Sales and Qty gives [Sales, Qty].
		/// </summary>
		int[] PrepareAffectedByDataFieldsFieldIndices(PivotTable pivotTable) {
			List<int> result = new List<int>();
			for (int i = 0; i < pivotTable.DataFields.Count; i++) {
				PivotDataField dataField = pivotTable.DataFields[i];
				int fieldIndex = dataField.FieldIndex;
				IPivotCacheField cacheField = pivotTable.Cache.CacheFields[fieldIndex];
				if (cacheField.IsCalculated) {
					IEnumerable<int> affectedFieldIndices = cacheField.GetCalculatedFieldAffectedFieldIndices();
					foreach (int affectedFieldIndex in affectedFieldIndices) {
						if (!FieldIsCalculated(affectedFieldIndex))
							AddAffectedField(affectedFieldIndex, result);
					}
				}
				else
					AddAffectedField(fieldIndex, result);
			}
			return result.ToArray();
		}
		bool FieldIsCalculated(int fieldIndex) {
			return pivotTable.Cache.CacheFields[fieldIndex].IsCalculated;
		}
		void AddAffectedField(int fieldIndex, List<int> affectedFieldIndicesList) {
			if (!fieldIndexToAffectedFieldIndexTable.ContainsKey(fieldIndex)) {
				Debug.Assert(fieldIndex < pivotTable.Fields.Count);
				// The slot is the list length before the add, so the array entry at that slot is
				// always this field index.
				fieldIndexToAffectedFieldIndexTable.Add(fieldIndex, affectedFieldIndicesList.Count);
				affectedFieldIndicesList.Add(fieldIndex);
			}
		}
		public int GetAffectedFieldIndexByFieldIndex(int fieldIndex) {
			// This throws KeyNotFoundException for a field that no data field reads.
			return fieldIndexToAffectedFieldIndexTable[fieldIndex];
		}
		public int GetAffectedKeyPositionByFieldIndex(int fieldIndex) {
			return KeyPositionsByFieldIndexTable[fieldIndex];
		}
		/// <summary>
		/// Needs CurrentPivotCellCalculationInfo to be set. The call passes Sum whatever function
		/// is supplied.
		/// </summary>
		internal VariantValue GetValueByFieldIndex(PivotDataConsolidateFunction sum, int index) {
			return CurrentPivotCellCalculationInfo.GetValueByFieldIndex(PivotDataConsolidateFunction.Sum, this, index);
		}
	}
	#endregion
}
