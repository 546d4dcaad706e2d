/*
 * Removes grouping from one pivot cache field and records how new field positions map to old ones
 * for the cache refresh. ExecuteCore chooses the path: discrete groups are split for the chosen
 * items or the whole grouped field is dropped, and range or item grouping is cleared from the base
 * field along with every derived non-database field. Each path that changes the cache fills
 * RefreshInfo with one entry per remaining field. Otherwise pivot table notification is
 * suppressed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class PivotUngroupItemsCommand : PivotCacheTransactionCommand {
		#region Fields
		readonly int fieldIndex;
		readonly IEnumerable<int> itemIndices;
		#endregion
		#region Init
		public PivotUngroupItemsCommand(int fieldIndex, IEnumerable<int> itemIndices, PivotCache pivotCache, IErrorHandler errorHandler)
			: base(errorHandler, pivotCache) {
			this.fieldIndex = fieldIndex;
			this.itemIndices = itemIndices;
		}
		/// <summary>
		/// A null item list means the whole discrete-grouped field is removed, not split.
		/// </summary>
		public PivotUngroupItemsCommand(int fieldIndex, PivotCache pivotCache, IErrorHandler errorHandler) : this(fieldIndex, null, pivotCache, errorHandler) { }
		#endregion
		#region Properties
		/// <summary>
		/// Lets a field that has only a parent, with no own groups, be ungrouped too, but without
		/// resetting the base field's items.
		/// </summary>
		internal bool UngroupBaseDiscGroupField { get; set; }
		#endregion
		protected internal override void ExecuteCore() {
			IPivotCacheField field = PivotCache.CacheFields[fieldIndex];
			if (field.FieldGroup.DiscreteGroupingProperties.Count > 0)
				UngroupDiscrGroup(field);
			else if (field.FieldGroup.GroupItems.Count > 0)
				UngroupAllFields(field, true);
			else if (UngroupBaseDiscGroupField && field.FieldGroup.Parent >= 0)
				UngroupAllFields(field, false);
			else
				SuppressPivotTableNotification = true;
		}
		void UngroupAllFields(IPivotCacheField field, bool resetBaseFieldItems) {
			int baseFieldIndex = fieldIndex;
			if (field.FieldGroup.FieldBase >= 0)
				baseFieldIndex = field.FieldGroup.FieldBase;
			IPivotCacheField baseField = PivotCache.CacheFields[baseFieldIndex];
			PivotCacheFieldGroup baseFieldGroup = baseField.FieldGroup;
			baseFieldGroup.FieldBase = -1;
			baseFieldGroup.GroupItems.Clear();
			baseFieldGroup.RangeGroupingProperties.Clear();
			baseFieldGroup.Parent = -1;
			int oldIndex = 0;
			// i walks the shrinking list and oldIndex walks the original positions. With fields A,
			// B (derived from A) and C, B is removed and C is recorded as new 1 from old 2.
			for (int i = 0; i < PivotCache.CacheFields.Count; ) {
				IPivotCacheField currentField = PivotCache.CacheFields[i];
				if (currentField.FieldGroup.FieldBase == baseFieldIndex && !currentField.DatabaseField)
					PivotCache.CacheFields.RemoveAt(i);
				else {
					RefreshInfo.AddNewToOldFieldIndices(i, oldIndex);
					RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo { ItemsIsUpToDate = true });
					i++;
				}
				oldIndex++;
			}
			if (resetBaseFieldItems)
				RefreshInfo.FieldInfos[baseFieldIndex].ResetFieldItems = true;
		}
		void UngroupDiscrGroup(IPivotCacheField field) {
			if (itemIndices == null)
				RemoveField(field);
			else {
				PivotCacheGroupItems groupItems = field.FieldGroup.GroupItems;
				PivotCacheDiscreteGroupingProperties discGroup = field.FieldGroup.DiscreteGroupingProperties;
				// The later BinarySearch calls need this list sorted ascending.
				List<int> itemIndexList = PivotGroupItemRangeCommand.GetSortedUniqueIndices(field, itemIndices);
				List<int> changedDiscItemsCount = new List<int>(itemIndexList.Count);
				CalculateChangedCount(discGroup, itemIndexList, changedDiscItemsCount);
				// Items with fewer than two members are dropped from the list, and newCount grows
				// by members minus one for each real group split.
				int newCount = RemoveNonGroupedItemIndices(groupItems, itemIndexList, changedDiscItemsCount);
				if (itemIndexList.Count == 0)
					SuppressPivotTableNotification = true;
				else {
					// When the split leaves as many group items as discrete entries, every item
					// stands alone and the field is dropped. With 5 entries, 3 group items and one
					// 3-member group ungrouped, 3+2 = 5.
					bool removeField = discGroup.Count == newCount;
					if (removeField)
						RemoveField(field);
					else
						AddGroupItemsAndChangeDiscrItemIndices(field, itemIndexList);
				}
			}
		}
		/// <summary>
		/// Fills a list parallel to itemIndices with the number of discrete entries that map to
		/// each chosen group item.
		/// </summary>
		void CalculateChangedCount(PivotCacheDiscreteGroupingProperties discGroup, List<int> itemIndices, List<int> changedDiscItemsCount) {
			for (int i = 0; i < itemIndices.Count; i++)
				changedDiscItemsCount.Add(0);
			for (int i = 0; i < discGroup.Count; i++) {
				int discItemIndex = discGroup[i];
				int index = itemIndices.BinarySearch(discItemIndex);
				if (index >= 0)
					changedDiscItemsCount[index]++;
			}
		}
		int RemoveNonGroupedItemIndices(PivotCacheGroupItems groupItems, List<int> itemIndices, List<int> changedDiscItemsCount) {
			int newCount = groupItems.Count;
			// Walking backwards keeps RemoveAt from shifting the positions not yet visited in both
			// parallel lists.
			for (int i = changedDiscItemsCount.Count - 1; i >= 0; i--) {
				int itemsCount = changedDiscItemsCount[i];
				if (itemsCount < 2)
					itemIndices.RemoveAt(i);
				else
					newCount += itemsCount - 1;
			}
			return newCount;
		}
		void AddGroupItemsAndChangeDiscrItemIndices(IPivotCacheField field, List<int> itemIndices) {
			PivotCacheDiscreteGroupingProperties discGroup = field.FieldGroup.DiscreteGroupingProperties;
			PivotCacheGroupItems groupItems = field.FieldGroup.GroupItems;
			IPivotCacheField baseField = PivotCache.CacheFields[field.FieldGroup.FieldBase];
			// Sized to the group items before removal, so each refresh entry follows an old group
			// item position.
			IPivotCacheItemRefreshInfo[] itemRefreshInfo = new IPivotCacheItemRefreshInfo[groupItems.Count];
			for (int i = 0; i < discGroup.Count; i++)
				PivotGroupItemRangeCommand.UngroupGroupItemOrCorrectGroupItemIndex(field, baseField, i, itemIndices, itemRefreshInfo);
			PivotGroupItemRangeCommand.RemoveGroupItems(groupItems, null, itemIndices, itemRefreshInfo);
			GenerateRefreshInfo(new PivotTableCacheRefreshFieldInfo(itemRefreshInfo));
		}
		void RemoveField(IPivotCacheField field) {
			PivotCache.CacheFields.RemoveAt(fieldIndex);
			PivotCacheFieldGroup fieldGroup = field.FieldGroup;
			for (int i = 0; i < PivotCache.CacheFields.Count; i++) {
				PivotCacheFieldGroup pivotFieldGroup = PivotCache.CacheFields[i].FieldGroup;
				// Children of the removed field move up to its parent. That parent may itself lie
				// above the removed index, so the next check is a separate if and shifts it too.
				if (pivotFieldGroup.Parent == fieldIndex)
					pivotFieldGroup.Parent = fieldGroup.Parent;
				if (pivotFieldGroup.Parent > fieldIndex)
					pivotFieldGroup.Parent--;
				Debug.Assert(pivotFieldGroup.FieldBase != fieldIndex);
				if (pivotFieldGroup.FieldBase > fieldIndex)
					pivotFieldGroup.FieldBase--;
			}
			GenerateRefreshInfo(null);
		}
		/// <summary>
		/// Fields before fieldIndex map to themselves. With a kept field (info given), fieldIndex
		/// maps to itself and later fields keep their index. After a removal, new i maps to old
		/// i+1: removing index 2 gives 2 from 3, 3 from 4.
		/// </summary>
		void GenerateRefreshInfo(PivotTableCacheRefreshFieldInfo info) {
			for (int i = 0; i < fieldIndex; i++) {
				RefreshInfo.AddNewToOldFieldIndices(i, i);
				RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo { ItemsIsUpToDate = true });
			}
			int delta = 1;
			if (info != null) {
				RefreshInfo.AddNewToOldFieldIndices(fieldIndex, fieldIndex);
				RefreshInfo.FieldInfos.Add(info);
				delta = 0;
			}
			for (int i = fieldIndex - delta + 1; i < PivotCache.CacheFields.Count; i++) {
				RefreshInfo.AddNewToOldFieldIndices(i, i + delta);
				RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo { ItemsIsUpToDate = true });
			}
		}
	}
}
