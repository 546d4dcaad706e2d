/*
 * Removes calculated items from a pivot cache: either all of them, or only those that reference
 * one cache field. For each cache field it records how the shared items map to their new
 * positions, so that dependent pivot tables can be refreshed. When no calculated item is removed,
 * the command suppresses pivot table notification and records nothing.
 */
using CYMENEX.SyvoRia.Model.History;
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Pdf.Internal;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region PivotClearCalculatedItemsCommand
	public class PivotClearCalculatedItemsCommand : PivotCacheTransactionCommand {
		readonly int fieldIndex;
		public PivotClearCalculatedItemsCommand(PivotCache pivotCache, IErrorHandler errorHandler)
			: base(errorHandler, pivotCache) {
			// -1 means the command covers every cache field.
			fieldIndex = -1;
		}
		public PivotClearCalculatedItemsCommand(PivotCache pivotCache, int fieldIndex, IErrorHandler errorHandler)
			: base(errorHandler, pivotCache) {
			this.fieldIndex = fieldIndex;
			ValueChecker.CheckValue(fieldIndex, 0, pivotCache.CacheFields.Count - 1);
		}
		protected internal override void ExecuteCore() {
			int calculatedItemsCount = PivotCache.CalculatedItems.Count;
			ClearCalculatedItems();
			// Comparing counts tells whether anything was removed.
			if (calculatedItemsCount == PivotCache.CalculatedItems.Count) {
				SuppressPivotTableNotification = true;
			}
			else if (fieldIndex == -1) {
				for (int i = 0; i < PivotCache.CacheFields.Count; i++)
					ClearItemsFromPivotCacheField(i);
			}
			else {
				// Refresh infos are added in field order so the list lines up with cache field
				// indices. Fields other than the target are recorded as up to date and mapped to
				// themselves.
				for (int i = 0; i < fieldIndex; i++) {
					RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo() { ItemsIsUpToDate = true });
					RefreshInfo.AddNewToOldFieldIndices(i, i);
				}
				ClearItemsFromPivotCacheField(fieldIndex);
				for (int i = fieldIndex + 1; i < PivotCache.CacheFields.Count; i++) {
					RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo() { ItemsIsUpToDate = true });
					RefreshInfo.AddNewToOldFieldIndices(i, i);
				}
			}
		}
		void ClearItemsFromPivotCacheField(int fieldIndex) {
			PivotCacheSharedItemsCollection fieldItems = PivotCache.CacheFields[fieldIndex].SharedItems;
			int count = fieldItems.Count;
			IPivotCacheItemRefreshInfo[] items = new IPivotCacheItemRefreshInfo[count];
			// count1 is the current position in the shrinking collection. A removal lets the next
			// item slide into count1, so count1 advances only for kept items. For items A, X, B
			// with X calculated: A keeps 0, X is marked removed, and B gets new position 1.
			int count1 = 0;
			for (int i = 0; i < count; i++) {
				if (fieldItems[count1].IsCalculatedItem) {
					HistoryHelper.ApplyHistory(new PivotCacheRemoveSharedItemHistoryItem(DocumentModel, fieldItems, count1));
					items[i] = PivotCacheRemovedItemRefreshInfo.Instance;
				}
				else {
					items[i] = new PivotCacheExistingItemRefreshInfo(count1++);
				}
			}
			RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo(items));
			RefreshInfo.AddNewToOldFieldIndices(fieldIndex, fieldIndex);
		}
		void ClearCalculatedItems() {
			PivotCacheCalculatedItemCollection cacheCalculatedItems = PivotCache.CalculatedItems;
			if (fieldIndex == -1) {
				cacheCalculatedItems.Clear();
				return;
			}
			// Walking backwards keeps RemoveAt from shifting items not yet visited.
			for (int i = cacheCalculatedItems.Count - 1; i >= 0; i--) {
				foreach (PivotAreaReference reference in cacheCalculatedItems[i].PivotArea.References) {
					long refIndex = reference.Field.GetValueOrDefault();
					// Only references with a field value match; a null field reads as 0 and is
					// excluded by HasValue.
					if (refIndex == fieldIndex && reference.Field.HasValue) {
						cacheCalculatedItems.RemoveAt(i);
						break;
					}
				}
			}
		}
	}
	#endregion
}
