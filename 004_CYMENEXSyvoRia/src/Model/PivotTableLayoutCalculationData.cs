/*
 * Builds and caches grouping helpers while a pivot layout is computed, and checks whether an item
 * in one grouped field may sit under an item in the previous grouped field. GetInfo derives a key
 * from the cache field's group: the current field index, its base field, or the root of a chain of
 * base fields. It stores one helper per key in processData, so fields with the same key share a
 * helper and its state. The discrete helper matches group items through shared-item references.
 * The range helper records quarter, month and day positions as keys are validated and rejects
 * combinations whose day, month and quarter disagree.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
    #region GroupingPropertiesInfoFactory
    public static class GroupingPropertiesInfoFactory {
        public static IGroupingPropertiesInfo GetInfo(PivotField field, IPivotCacheField cacheField, PivotTable pivotTable, PivotTableLayoutCalculationData processData) {
            PivotCacheFieldGroup cacheFieldGroup = cacheField.FieldGroup;
            PivotCacheRangeGroupingProperties rangeProperties = cacheFieldGroup.RangeGroupingProperties;
            int key;
            // When the group has no items and no parent, the shared fake instance is returned.
            // When it has no items but does have a parent, the current field index from
            // processData becomes the key.
            if (cacheFieldGroup.GroupItems.Count == 0) {
                if (cacheFieldGroup.Parent < 0)
                    return FakeGroupingPropertiesInfo.Instance;
                key = processData.CurrentFieldIndex;
            }
            else if (cacheFieldGroup.DiscreteGroupingProperties.Count == 0) {
                // Range grouping with no grouping kind gets the fake info, as does day grouping
                // with an interval above 1, such as grouping by 7 days.
                if ((rangeProperties.GroupBy == PivotCacheGroupValuesBy.None) || ((rangeProperties.GroupInterval > 1) && (rangeProperties.GroupBy == PivotCacheGroupValuesBy.Days)))
                    return FakeGroupingPropertiesInfo.Instance;
                key = cacheFieldGroup.FieldBase;
            }
            else {
                // Follows FieldBase links until it reaches a cache field whose own FieldBase is
                // negative, and that field's index is the key. For a chain 5 → 3 → 1 where field 1
                // has no base, the key ends as 1.
                while (true) {
                    key = cacheField.FieldGroup.FieldBase;
                    cacheField = pivotTable.Cache.CacheFields[key];
                    if (cacheField.FieldGroup.FieldBase < 0)
                        break;
                }
            }
            IGroupingPropertiesInfo info;
            // On a cache hit, later fields with the same key reuse the existing helper, including
            // the date indexes it has tracked.
            if (processData.GroupingProperties.TryGetValue(key, out info))
                return info;
            // rangeProperties still comes from the field passed in, even when the loop above
            // replaced cacheField.
            if (rangeProperties.GroupBy != PivotCacheGroupValuesBy.None) {
                cacheField = pivotTable.Cache.CacheFields[cacheField.FieldGroup.FieldBase];
                // containsZeroDate is true only when the base field's minimum shared value is
                // below 1 and the range starts at or below that minimum. For example, a minimum of
                // 0.5 with a start of 0 gives true.
                info = new RangeGroupingPropertiesInfo(cacheField.SharedItems.MinValue < 1 && rangeProperties.StartValue <= cacheField.SharedItems.MinValue);
            }
            else
                info = new DiscreteGroupingPropertiesInfo();
            processData.GroupingProperties.Add(key, info);
            return info;
        }
    }
    #endregion
    #region DiscreteGroupingPropertiesInfo
    public class DiscreteGroupingPropertiesInfo : GroupingPropertiesInfoBase<IDiscreteGroupingProperties> {
        public override IDiscreteGroupingProperties GetCurrent(IPivotCacheField cacheField) {
            // A group with no items but with a parent gets empty discrete properties built from
            // its shared items. In every other case the group's own discrete properties are used.
            if (cacheField.FieldGroup.GroupItems.Count == 0) {
                if (cacheField.FieldGroup.Parent >= 0)
                    return new PivotCacheEmptyDiscreteGroupingProperties(cacheField.SharedItems);
                else
                    return cacheField.FieldGroup.DiscreteGroupingProperties;
            }
            else
                return cacheField.FieldGroup.DiscreteGroupingProperties;
        }
        /// <summary>
        /// Returns false when the field has no base. Otherwise it returns true if any base shared
        /// item mapped into this group item is a calculated item.
        /// </summary>
        public override bool BaseItemIsCalculated(PivotCache cache, IPivotCacheField cacheField, int itemIndex) {
            if (cacheField.FieldGroup.FieldBase < 0)
                return false;
            IPivotCacheField baseField = cache.CacheFields[cacheField.FieldGroup.FieldBase];
            IPivotCacheSharedItems baseFieldItems = baseField.SharedItems;
            foreach (int referenceIndex in cacheField.FieldGroup.DiscreteGroupingProperties.GetSharedItemsReferredToThisGroupItem(itemIndex)) {
                if (baseFieldItems[referenceIndex].IsCalculatedItem)
                    return true;
            }
            return false;
        }
        public override bool ValidateKey(int itemIndex, int previousItemIndex) {
            IDiscreteGroupingProperties currentInfo = CurrentFieldInfo;
            IDiscreteGroupingProperties previousInfo = PreviousFieldInfo;
            // Accepts itemIndex when at least one shared item referenced by the previous field's
            // group item maps to itemIndex in the current field, meaning the two group items share
            // a source item.
            foreach (int referenceIndex in previousInfo.GetSharedItemsReferredToThisGroupItem(previousItemIndex)) {
                if (currentInfo[referenceIndex] == itemIndex)
                    return true;
            }
            return false;
        }
    }
    #endregion
    #region RangeGroupingPropertiesInfo
    public class RangeGroupingPropertiesInfo : GroupingPropertiesInfoBase<RangeGroupingPropertiesFieldInfo> {
        /// <summary>
        /// A value of -1 means that level is not being tracked; the delegates returned by
        /// GetSetDateIndex update these fields.
        /// </summary>
        int quarterIndex = -1;
        int monthIndex = -1;
        int dayIndex = -1;
        readonly bool containsZeroDate;
        public RangeGroupingPropertiesInfo(bool containsZeroDate) {
            this.containsZeroDate = containsZeroDate;
        }
        /// <summary>
        /// The returned info carries a setter that writes into this instance's index for the group
        /// kind, so validating an item of a Months field updates monthIndex.
        /// </summary>
        public override RangeGroupingPropertiesFieldInfo GetCurrent(IPivotCacheField cacheField) {
            PivotCacheGroupValuesBy groupBy = cacheField.FieldGroup.RangeGroupingProperties.GroupBy;
            Action<int> setDateIndex = GetSetDateIndex(groupBy);
            return new RangeGroupingPropertiesFieldInfo(setDateIndex, cacheField.FieldGroup.GroupItems.Count, groupBy == PivotCacheGroupValuesBy.Days);
        }
        Action<int> GetSetDateIndex(PivotCacheGroupValuesBy groupBy) {
            if (groupBy == PivotCacheGroupValuesBy.Quarters)
                return delegate(int x) { quarterIndex = x; };
            if (groupBy == PivotCacheGroupValuesBy.Months)
                return delegate(int x) { monthIndex = x; };
            if (groupBy == PivotCacheGroupValuesBy.Days)
                return delegate(int x) { dayIndex = x; };
            // Any other grouping kind gets a no-op setter, so it tracks no index.
            return delegate(int x) { };
        }
        public override void AfterProcessField() {
            // Resets the current field's tracked index to -1 once the field is done, so later
            // checks don't see a stale position.
            CurrentFieldInfo.SetDateIndex(-1);
            base.AfterProcessField();
        }
        public override bool ValidateKey(int itemIndex) {
            // Records itemIndex as the current date position before the base check runs.
            CurrentFieldInfo.SetDateIndex(itemIndex);
            return base.ValidateKey(itemIndex);
        }
        public override bool ValidateKey(int itemIndex, int previousItemIndex) {
            RangeGroupingPropertiesFieldInfo currentInfo = CurrentFieldInfo;
            RangeGroupingPropertiesFieldInfo previousInfo = PreviousFieldInfo;
            bool isFirstItem = itemIndex == 0;
            bool isPreviousFirstItem = previousItemIndex == 0;
            // Index 0 may pair only with the previous field's index 0, and the last index only
            // with the previous last index, except in the zero-date cases below.
            if (isFirstItem) {
                if (containsZeroDate) {
                    // With a zero date and day grouping on the current field, the first item may
                    // pair with the previous field's item 0 or 1.
                    if (currentInfo.DaysGrouping)
                        return previousItemIndex <= 1;
                    else if (previousInfo.DaysGrouping) {
                        if (!isPreviousFirstItem)
                            return false;
                        // When the previous field is the days field, the pair is valid only if no
                        // tracked quarter or month is past 0. Both must be either untracked (-1)
                        // or 0.
                        return quarterIndex <= 0 && monthIndex <= 0;
                    }
                }
                return isPreviousFirstItem;
            }
            else if (isPreviousFirstItem) {
                if (containsZeroDate && previousInfo.DaysGrouping) {
                    // Item 1 under the first item of a zero-date days field requires any tracked
                    // quarter and month to equal 1.
                    if (itemIndex == 1)
                        return (quarterIndex < 0 || quarterIndex == 1) && (monthIndex < 0 || monthIndex == 1);
                }
                return isFirstItem;
            }
            // ItemCount is the group item count captured in GetCurrent; with 14 items, index 13 is
            // the last.
            bool isLastItem = itemIndex == currentInfo.ItemCount - 1;
            bool isPreviousLastItem = previousItemIndex == previousInfo.ItemCount - 1;
            if (isLastItem)
                return isPreviousLastItem;
            else if (isPreviousLastItem)
                return isLastItem;
            else
                return ValidateKeyCore();
        }
        bool ValidateKeyCore() {
            // Maps the day position to a month through cumulative day thresholds. For example,
            // dayIndex 45 is past 31 but not past 60, so month 2 is checked. A day position of 0
            // or less checks the tracked month against the quarter, or accepts when no month is
            // tracked.
            if (dayIndex <= 0)
                if (monthIndex < 0)
                    return true;
                else
                    return ValidateQuarter(monthIndex);
            if (dayIndex <= 31)
                return ValidateMonth(1);
            if (dayIndex <= 60)
                return ValidateMonth(2);
            if (dayIndex <= 91)
                return ValidateMonth(3);
            if (dayIndex <= 121)
                return ValidateMonth(4);
            if (dayIndex <= 152)
                return ValidateMonth(5);
            if (dayIndex <= 182)
                return ValidateMonth(6);
            if (dayIndex <= 213)
                return ValidateMonth(7);
            if (dayIndex <= 244)
                return ValidateMonth(8);
            if (dayIndex <= 274)
                return ValidateMonth(9);
            if (dayIndex <= 305)
                return ValidateMonth(10);
            if (dayIndex <= 335)
                return ValidateMonth(11);
            return ValidateMonth(12);
        }
        bool ValidateMonth(int expectedMonth) {
            // An untracked month lets the expected month test the quarter. A tracked month must
            // equal the expected one, so monthIndex 3 with an expected month of 4 fails.
            if (monthIndex < 0)
                return ValidateQuarter(expectedMonth);
            if (monthIndex != expectedMonth)
                return false;
            return ValidateQuarter(monthIndex);
        }
        bool ValidateQuarter(int month) {
            // An untracked quarter accepts anything. Otherwise the quarter is derived from the
            // month: month 5 gives (4/3)+1 = 2, and month 12 gives 4.
            if (quarterIndex < 0)
                return true;
            return quarterIndex == ((month - 1) / 3 + 1);
        }
    }
    #endregion
}
