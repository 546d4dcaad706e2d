/*
 * Keeps an undoable list of slicer items in step with one pivot cache field's items. After a cache
 * refresh, OnPivotCacheRefreshed rebuilds the list, updates it through a visitor, or remaps and
 * extends it from the refresh tables, then re-sorts it. Each item points at the field's group
 * items when the field has any and at its shared items otherwise. An optional second sort moves
 * items whose cache value is unused to the end.
 */
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model {
	using System.Collections.Generic;
	using System.Diagnostics;
	using CYMENEX.Office;
	using CYMENEX.Office.History;

	#region SlicerCacheItemCollection
	public class SlicerCacheItemCollection : UndoableCollection<SlicerCacheItem> {
		public SlicerCacheItemCollection(DocumentModel documentModel)
			: base(documentModel.MainPart) {
		}
		/// <summary>
		/// The history stores an integer object id, which the reader resolves back to the item.
		/// </summary>
		public override SlicerCacheItem DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as SlicerCacheItem;
		}
		internal void OnPivotCacheRefreshed(PivotCache cache, int fieldIndex, PivotTableCacheRefreshFieldInfo info, SlicerCacheSortOrder sortOrder, bool suppressNoData, bool noDataLast) {
			// Returning here also skips the re-sort below.
			if (info.ItemsIsUpToDate)
				return;
			IPivotCacheField field = cache.CacheFields[fieldIndex];
			// A full rebuild makes one selected item for each group item, or for each shared item
			// when there are no groups.
			if (info.ResetFieldItems || info.CopyItemsFrom >= 0) {
				Clear();
				if (field.FieldGroup.GroupItems.Count > 0)
					GenerateNewItems(field.FieldGroup.GroupItems, field, suppressNoData);
				else
					GenerateNewItems(field.SharedItems, field, suppressNoData);
			}
			else {
				IPivotCacheItemRefreshInfo[] newItemsTable = info.NewItemsTable;
				if (newItemsTable != null) {
					UpdateSlicerCacheItemsVisitor iteratorVisitor = new UpdateSlicerCacheItemsVisitor(this, newItemsTable, field, suppressNoData);
					iteratorVisitor.Process();
				}
				else {
					// The conversion table maps an old item index to its new one, and a negative
					// entry means the value is gone.
					int[] sharedItemIndexConversionTable = info.SharedItemIndexConversionTable;
					// Walks backwards so RemoveAt never shifts an item that has not yet been
					// visited. For example, with the table [1, -1, 0], the item at index 1 is
					// removed, index 0 becomes 1 and index 2 becomes 0.
					for (int i = Count - 1; i >= 0; i--) {
						SlicerCacheItem item = this[i];
						int itemIndex = item.ItemIndex;
						int newSharedItemIndex = sharedItemIndexConversionTable[itemIndex];
						if (newSharedItemIndex < 0)
							RemoveAt(i);
						else
							UpdateItem(item, field, newSharedItemIndex, suppressNoData);
					}
					// Each new index whose entry is false gets a fresh item appended; the sort
					// below puts it in place.
					bool[] alreadyExistingItemTable = info.AlreadyExistingItemTable;
					for (int i = 0; i < alreadyExistingItemTable.Length; i++)
						if (!alreadyExistingItemTable[i])
							Add(CreateNewItem(field, i, suppressNoData));
				}
			}
			#region Sort items
			bool ascending = sortOrder == SlicerCacheSortOrder.Ascending;
			SimpleCollection<IPivotCacheRecordValue> sortedSharedItems = field.SharedItems;
			// Uses the same source, group items or shared items, that CreateNewItem and UpdateItem
			// index into, so each ItemIndex is compared against the right value.
			bool hasGroupItems = field.FieldGroup.GroupItems.Count > 0;
			if (hasGroupItems) {
				sortedSharedItems = field.FieldGroup.GroupItems;
			}
			else {
				sortedSharedItems = field.SharedItems;
			}
			IComparer<SlicerCacheItem> comparer;
			// Fields grouped by month use the month comparer, which takes no item collection.
			if (hasGroupItems && field.FieldGroup.RangeGroupingProperties.GroupBy == PivotCacheGroupValuesBy.Months) {
				comparer = new PivotGroupedByMonthSlicerCacheItemComparer(ascending);
			} else {
				comparer = new SlicerCacheItemComparer(ascending, sortedSharedItems);
			}
			UndoableCollectionSorter<SlicerCacheItem> collectionSorter = new UndoableCollectionSorter<SlicerCacheItem>(this, comparer);
			collectionSorter.Sort();
			// bool compares false before true, so this second sort places items with used values
			// ahead of unused ones.
			if (noDataLast) {
				comparer = new NoDataSlicerCacheItemComparer(sortedSharedItems);
				collectionSorter = new UndoableCollectionSorter<SlicerCacheItem>(this, comparer);
				collectionSorter.Sort();
			}
			#endregion
		}
		void GenerateNewItems(SimpleCollection<IPivotCacheRecordValue> collection, IPivotCacheField field, bool suppressNoData) {
			for (int i = 0; i < collection.Count; i++)
				Add(CreateNewItem(field, i, suppressNoData));
		}
		internal SlicerCacheItem CreateNewItem(IPivotCacheField field, int sharedItemIndex, bool suppressNoData) {
			IPivotCacheRecordValue sharedItem = field.FieldGroup.GroupItems.Count > 0 ? field.FieldGroup.GroupItems[sharedItemIndex] : field.SharedItems[sharedItemIndex];
			// New items start selected. NoData is set only for unused values when suppressNoData
			// is false.
			return new SlicerCacheItem(sharedItemIndex, DocumentModel) { Selected = true, NoData = sharedItem.IsUnusedItem && !suppressNoData };
		}
		internal void UpdateItem(SlicerCacheItem item, IPivotCacheField field, int newSharedItemIndex, bool suppressNoData) {
			IPivotCacheRecordValue sharedItem = field.FieldGroup.GroupItems.Count > 0 ? field.FieldGroup.GroupItems[newSharedItemIndex] : field.SharedItems[newSharedItemIndex];
			item.ItemIndex = newSharedItemIndex;
			item.NoData = sharedItem.IsUnusedItem && !suppressNoData;
		}
	}
	#endregion
	#region SlicerCacheItemComparer
	public class SlicerCacheItemComparer : SharedItemComparer<SlicerCacheItem> {
		public SlicerCacheItemComparer(bool ascending, SimpleCollection<IPivotCacheRecordValue> sharedItems)
			: base(ascending, sharedItems) {
		}
	}
	#endregion
	#region PivotGroupedByMonthComparer
	public class PivotGroupedByMonthSlicerCacheItemComparer : PivotGroupedByMonthSharedItemComparer<SlicerCacheItem> {
		public PivotGroupedByMonthSlicerCacheItemComparer(bool ascending) : base(ascending) { }
	}
	#endregion
	#region NoDataSlicerCacheItemComparer
	/// <summary>
	/// Orders items only by whether their cache value is unused, not by NoData, so it ignores
	/// suppressNoData.
	/// </summary>
	public class NoDataSlicerCacheItemComparer : IComparer<SlicerCacheItem> {
		readonly SimpleCollection<IPivotCacheRecordValue> sharedItems;
		public NoDataSlicerCacheItemComparer(SimpleCollection<IPivotCacheRecordValue> sharedItems) {
			this.sharedItems = sharedItems;
		}
		public int Compare(SlicerCacheItem x, SlicerCacheItem y) {
			return Compare(sharedItems[x.ItemIndex], sharedItems[y.ItemIndex]);
		}
		int Compare(IPivotCacheRecordValue pivotCacheRecordValue1, IPivotCacheRecordValue pivotCacheRecordValue2) {
			return pivotCacheRecordValue1.IsUnusedItem.CompareTo(pivotCacheRecordValue2.IsUnusedItem);
		}
	}
	#endregion
}
