/*
 * Computes values for a pivot table's calculated items and writes them into the calculated cache.
 * Process checks the preconditions and stores the cycle result on the table. ProcessCore points
 * the data context's CurrentPivotTable at this table, restoring it afterwards, and reorders the
 * items so that referenced items come first. For each item, every combination of key field items
 * is enumerated, with the item's own field pinned. ValidateKey filters each combination against
 * the discrete grouping chains. The survivors are evaluated per data field through the shared
 * CellCalculationContext, whose CurrentDataKey and CurrentDataFieldIndex are set before each
 * evaluation.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.Model {
	#region PivotCalculatedItemsCalculator
	public class PivotCalculatedItemsCalculator {
		readonly PivotCalculatedCache calculatedCache;
		readonly IPivotTableTransaction transaction;
		readonly PivotCellCalculationContext cellCalculationContext;
		readonly List<int> keyFieldIndices;
		public PivotCalculatedItemsCalculator(PivotCalculatedCache calculatedCache, IPivotTableTransaction transaction, PivotCellCalculationContext cellCalculationContext, List<int> keyFieldIndices) {
			this.calculatedCache = calculatedCache;
			this.transaction = transaction;
			this.cellCalculationContext = cellCalculationContext;
			this.keyFieldIndices = keyFieldIndices;
		}
		PivotTable PivotTable { get { return transaction.PivotTable; } }
		DocumentModel DocumentModel { get { return this.PivotTable.DocumentModel; } }
		int KeyFieldIndicesCount { get { return keyFieldIndices.Count; } }
		#region properties
		public PivotCalculatedCache CalculatedCache { get { return calculatedCache; } }
		public PivotCellCalculationContext CellCalculationContext { get { return cellCalculationContext; } }
		#endregion
		public void Process() {
			bool kind = false;
			if (ShouldProcessCalculatedItems())
				kind = ProcessCore();
			// This is assigned even when processing is skipped, so a cycle flag left by an earlier
			// run is cleared.
			this.PivotTable.HasCycleReferences = kind;
		}
		bool ProcessCore() {
			bool kind = false;
			PivotTable pivotTable = this.DocumentModel.DataContext.CurrentPivotTable;
			// The previous CurrentPivotTable is saved and is put back in the finally block, even
			// if ordering or evaluation throws.
			this.PivotTable.DocumentModel.DataContext.CurrentPivotTable = this.PivotTable;
			try {
				List<PivotCacheCalculatedItemInfo> infos = DetermineRealCalculationOrder();
				List<int> rootFieldIndices = GatherRootFieldIndices();
				foreach (PivotCacheCalculatedItemInfo itemInfo in infos) {
					PivotCacheCalculatedItem item = itemInfo.Item;
					// The first reference of the item's pivot area names the field it belongs to.
					// calculatedFieldKeyPosition is where that field's item index sits in the data
					// key.
					int fieldIndex = (int)item.PivotArea.References[0].Field.Value;
					int calculatedFieldKeyPosition = -1;
					if (CellCalculationContext.KeyPositionsByFieldIndexTable.TryGetValue(fieldIndex, out calculatedFieldKeyPosition)) {
						// Each item gets a fresh key array. CalculateItemRecursive overwrites its
						// positions in place as it enumerates.
						int[] currentKey = new int[KeyFieldIndicesCount];
						CalculateItemRecursive(currentKey, itemInfo, calculatedFieldKeyPosition, 0, rootFieldIndices);
					}

					// The result is true if any item was flagged as part of a reference cycle
					// during ordering.
					kind |= itemInfo.HasCycleReference;
				}
			} finally {
				this.PivotTable.DocumentModel.DataContext.CurrentPivotTable = pivotTable;
			}
			return kind;
		}
		bool ShouldProcessCalculatedItems() {
			// Processing requires at least one key field, at least one data field, and a true
			// result from HasNonCalculatedDataFields.
			return KeyFieldIndicesCount > 0 && this.PivotTable.DataFields.Count > 0 && this.PivotTable.DataFields.HasNonCalculatedDataFields(this.PivotTable.Cache);
		}
		/// <summary>
		/// Keeps only the items whose field is in the key. It then reorders them so that a
		/// referenced item sits before the item that references it. A later referenced item is
		/// moved to index i, and i is not advanced, so the moved item is checked next. Moving an
		/// already moved item marks it as cyclic, and referencing an earlier cyclic item marks the
		/// referrer too. Take A and B, each referencing the other. [A,B] becomes [B,A], then [A,B],
		/// then B is moved again and flagged, giving [B,A]. Finally A, seeing the flagged B at
		/// index 0, is flagged as well.
		/// </summary>
		List<PivotCacheCalculatedItemInfo> DetermineRealCalculationOrder() {
			List<PivotCacheCalculatedItemInfo> infos = new List<PivotCacheCalculatedItemInfo>();
			foreach (PivotCacheCalculatedItem item in this.PivotTable.Cache.CalculatedItems) {
				int fieldIndex = (int)item.PivotArea.References[0].Field.Value;
				int calculatedFieldKeyPosition = -1;
				if (CellCalculationContext.KeyPositionsByFieldIndexTable.TryGetValue(fieldIndex, out calculatedFieldKeyPosition)) {
					infos.Add(new PivotCacheCalculatedItemInfo(item));
				}
			}
			int i = 0;
			while (i < infos.Count) {
				PivotCacheCalculatedItemInfo itemInfo = infos[i];
				bool mixed = false;
				if (!itemInfo.HasCycleReference) {
					List<PivotItemReference> references = GetItemReferences(itemInfo.Item);
					// References are checked from last to first. Scanning continues after a move,
					// so several referenced items can be pulled forward in one pass.
					int pivotItemrReferenceIndex = references.Count - 1;
					while (pivotItemrReferenceIndex >= 0) {
						int referenceIndex = GetReferencedItemIndex(infos, references[pivotItemrReferenceIndex]);
						if (referenceIndex < 0) {
							pivotItemrReferenceIndex--;
							continue;
						}
						PivotCacheCalculatedItemInfo referenceInfo = infos[referenceIndex];
						if (referenceIndex > i) {
							if (referenceInfo.Moved)
								referenceInfo.HasCycleReference = true;
							infos.RemoveAt(referenceIndex);
							infos.Insert(i, referenceInfo);
							referenceInfo.Moved = true;
							mixed = true;
						}
						else if (referenceInfo.HasCycleReference) {
							itemInfo.HasCycleReference = true;
							break;
						}
						pivotItemrReferenceIndex--;
					}
				}
				if (!mixed)
					i++;
			}
			return infos;
		}
		List<PivotItemReference> GetItemReferences(PivotCacheCalculatedItem item) {
			PivotCalculatedItemParsedThingVisitor visitor = new PivotCalculatedItemParsedThingVisitor();
			return visitor.CalculateReferences(item.Expression);
		}
		int GetReferencedItemIndex(List<PivotCacheCalculatedItemInfo> itemInfos, PivotItemReference pivotItemReference) {
			for (int i = 0; i < itemInfos.Count; i++) {
				PivotCacheCalculatedItem item = itemInfos[i].Item;
				PivotAreaReference pivotAreaReference = item.PivotArea.References[0];
				// A match needs the same field and the same first shared item index. The first
				// match wins, and -1 means the reference is not to a calculated item in the list.
				if (pivotAreaReference.Field == pivotItemReference.FieldIndex && pivotAreaReference.SharedItemsIndex[0] == pivotItemReference.ItemIndex)
					return i;
			}
			return -1;
		}
		void CalculateItemRecursive(int[] currentKey, PivotCacheCalculatedItemInfo calculatedItemInfo, int calculatedFieldKeyPosition, int keyFieldIndex, List<int> rootFieldIndices) {
			// Every key position is filled, so this combination is evaluated.
			if (keyFieldIndex >= KeyFieldIndicesCount) {
				CalculateItem(currentKey, calculatedItemInfo, rootFieldIndices);
				return;
			}
			// The calculated item's own field is pinned to the item's shared item index instead of
			// being enumerated.
			if (calculatedFieldKeyPosition == keyFieldIndex) {
				currentKey[keyFieldIndex] = (int)calculatedItemInfo.Item.PivotArea.References[0].SharedItemsIndex[0];
				CalculateItemRecursive(currentKey, calculatedItemInfo, calculatedFieldKeyPosition, keyFieldIndex + 1, rootFieldIndices);
				return;
			}
			PivotItemCollection items = this.PivotTable.Fields[keyFieldIndices[keyFieldIndex]].Items;
			// Every other position runs through that field's data items by ItemIndex. With two
			// such fields of 3 and 4 data items, 12 keys are produced per item. A field with zero
			// data items produces none.
			for (int i = 0; i < items.DataItemsCount; i++) {
				currentKey[keyFieldIndex] = items[i].ItemIndex;
				CalculateItemRecursive(currentKey, calculatedItemInfo, calculatedFieldKeyPosition, keyFieldIndex + 1, rootFieldIndices);
			}
		}
		void CalculateItem(int[] currentKey, PivotCacheCalculatedItemInfo calculatedItemInfo, List<int> rootFieldIndices) {
			// Null means this combination contradicts a grouping chain and is skipped. A non-empty
			// list names the group positions whose values are aggregated over.
			List<int> affectedKeyPositions = ValidateKey(currentKey, calculatedItemInfo, rootFieldIndices);
			if (affectedKeyPositions == null)
				return;
			PivotDataKey pivotDataKey = new PivotDataKey(currentKey).Clone();
			// The grouped path gets its own clone because GetGroupedCalculatedValue writes into
			// the key it is given. pivotDataKey itself is the dictionary key stored below.
			PivotCellCalculationInfo pivotCellCalculationInfo = affectedKeyPositions.Count > 0 ? GetGroupedCalculatedValue(pivotDataKey.Clone(), calculatedItemInfo, affectedKeyPositions, 0) : GetCalculatedValue(pivotDataKey, calculatedItemInfo);
			// An existing entry is replaced, so the result written last for a key is the one that
			// stays.
			if (calculatedCache.CellValues.ContainsKey(pivotDataKey))
				calculatedCache.CellValues[pivotDataKey] = pivotCellCalculationInfo;
			else
				calculatedCache.CellValues.Add(pivotDataKey, pivotCellCalculationInfo);
		}
		PivotCellCalculationInfo GetCalculatedValue(PivotDataKey pivotDataKey, PivotCacheCalculatedItemInfo calculatedItemInfo) {
			// CurrentDataKey and CurrentDataFieldIndex are set on the shared context before each
			// evaluation, so the formula is evaluated against this key and data field.
			CellCalculationContext.CurrentDataKey = pivotDataKey;
			PivotCellCalculationInfo pivotCellCalculationInfo = new PivotCellCalculationInfo(CellCalculationContext);
			for (int i = 0; i < this.PivotTable.DataFields.Count; i++) {
				PivotDataField dataField = this.PivotTable.DataFields[i];
				IPivotCacheField cacheField = this.PivotTable.Cache.CacheFields[dataField.FieldIndex];
				// Calculated data fields are skipped, and their index is not given a value here.
				if (cacheField.IsCalculated)
					continue;
				CellCalculationContext.CurrentDataFieldIndex = i;
				VariantValue value;
				// A cyclic item is never evaluated; every non-calculated data field gets the
				// reference error value instead.
				if (calculatedItemInfo.HasCycleReference)
					value = VariantValue.ErrorReference;
				else
					value = calculatedItemInfo.Item.FormulaData.Expression.Evaluate(this.PivotTable.DocumentModel.DataContext);
				pivotCellCalculationInfo.SetValueByDataFieldIndex(i, value, CellCalculationContext);
			}
			return pivotCellCalculationInfo;
		}
		/// <summary>
		/// Aggregates over every combination of the grouped positions. At each level, the result
		/// for key value 0 becomes the accumulator, and the results for 1 up to count-1 are merged
		/// into it with AddValueGroup. With one grouped position of 3 data items, the values at 0,
		/// 1 and 2 are combined. Even when count is 0, the value at 0 is still evaluated.
		/// </summary>
		PivotCellCalculationInfo GetGroupedCalculatedValue(PivotDataKey pivotDataKey, PivotCacheCalculatedItemInfo calculatedItemInfo, List<int> groupedKeyFields, int i) {
			if (i == groupedKeyFields.Count)
				return GetCalculatedValue(pivotDataKey, calculatedItemInfo);
			int keyPostion = groupedKeyFields[i];
			pivotDataKey[keyPostion] = 0;
			PivotCellCalculationInfo calculationInfo = GetGroupedCalculatedValue(pivotDataKey, calculatedItemInfo, groupedKeyFields, i + 1);
			int fieldIndex = keyFieldIndices[keyPostion];
			int count = this.PivotTable.Fields[fieldIndex].Items.DataItemsCount;
			for (int j = 1; j < count; j++) {
				pivotDataKey[keyPostion] = j;
				PivotCellCalculationInfo info = GetGroupedCalculatedValue(pivotDataKey, calculatedItemInfo, groupedKeyFields, i + 1);
				calculationInfo.AddValueGroup(info);
			}
			return calculationInfo;
		}
		/// <summary>
		/// Walks each root field up through FieldGroup.Parent. keyField carries the item index from
		/// the level below. A field that is in the key must hold
		/// DiscreteGroupingProperties[keyField], or null is returned. For example, with properties
		/// [0,0,1] and a root value of 2, the parent key must be 1. A field outside the key just
		/// maps keyField upward.
		/// </summary>
		List<int> ValidateKey(int[] currentKey, PivotCacheCalculatedItemInfo calculatedItemInfo, List<int> rootFieldIndices) {
			List<int> affectedKeyPositions = new List<int>();
			int calculatedFieldIndex = (int)calculatedItemInfo.Item.PivotArea.References[0].Field.Value;
			for (int j = 0; j < rootFieldIndices.Count; j++) {
				int keyField = -1;
				int i = rootFieldIndices[j];
				bool isCalculatedFieldIndex = i == calculatedFieldIndex;
				do {
					IPivotCacheField cacheField = this.PivotTable.Cache.CacheFields[i];
					int keyPosition;
					if (CellCalculationContext.KeyPositionsByFieldIndexTable.TryGetValue(i, out keyPosition)) {
						int value = currentKey[keyPosition];
						if (keyField >= 0) {
							int baseValue = cacheField.FieldGroup.DiscreteGroupingProperties[keyField];
							if (value != baseValue)
								return null;
							// Only chains that start at the calculated item's own field report
							// positions, and then only for the checked positions above the root.
							if (isCalculatedFieldIndex)
								affectedKeyPositions.Add(keyPosition);
							keyField = value;
						}
						else
							keyField = value;
					}
					else {
						if (keyField >= 0)
							keyField = cacheField.FieldGroup.DiscreteGroupingProperties[keyField];
					}
					i = cacheField.FieldGroup.Parent;
				} while (i >= 0);
			}
			return affectedKeyPositions;
		}
		/// <summary>
		/// For each key field with discrete grouping, this follows FieldBase down to the base
		/// field. It collects each such field once, in first-seen order; key fields without
		/// discrete grouping are skipped.
		/// </summary>
		List<int> GatherRootFieldIndices() {
			List<int> result = new List<int>();
			for (int i = 0; i < KeyFieldIndicesCount; i++) {
				int keyFieldIndex = keyFieldIndices[i];
				IPivotCacheField keyField = this.PivotTable.Cache.CacheFields[keyFieldIndex];
				if (keyField.FieldGroup.DiscreteGroupingProperties.Count == 0)
					continue;
				int fieldIndex = keyFieldIndex;
				IPivotCacheField field = keyField;
				while (field.FieldGroup.FieldBase >= 0) {
					fieldIndex = field.FieldGroup.FieldBase;
					field = this.PivotTable.Cache.CacheFields[fieldIndex];
				}
				if (!result.Contains(fieldIndex))
					result.Add(fieldIndex);
			}
			return result;
		}
	}
	#endregion
}
