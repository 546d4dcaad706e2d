/*
 * Works out which pivot items stay visible under page fields, label filters, hidden items, slicers
 * and timelines, then uses those boolean masks to reject cache records and data keys.
 * PivotFieldItemsVisibility builds the masks through its Apply methods. A transaction owns one
 * instance, and the item enumerators read its key-field masks through processData.Transaction. The
 * two enumerators walk one field's data items for layout: one in item order, skipping hidden,
 * filtered or empty items, and one sorted by a data value. Each enumerator writes the current item
 * into its own copy of the current key so that subtotal lookups see it. The two transaction
 * classes differ only in whether Commit and Rollback touch document history.
 */
using CYMENEX.Utils;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model
{
    /// <summary>
    /// Each mask list is paired by position with an index list: pageFieldItemsVisibility[i] belongs
    /// to the field at pageFieldIndices[i], and the slicer and timeline lists pair the same way.
    /// </summary>
    public class PivotFieldItemsVisibility
    {
        readonly PivotTable pivotTable;
        /// <summary>
        /// Each Apply method that builds this list replaces it. Only the entries added by
        /// ApplyHiddenItemsAndLabelFilters follow key order, so entry i matches keyFieldIndices[i].
        /// </summary>
        List<PivotFieldItemsVisibilityData> fieldItemsVisibility;
        List<PivotFieldItemsVisibilityData> pageFieldItemsVisibility;
        List<PivotFieldItemsVisibilityData> slicerFieldsItemsVisibility;
        List<PivotFieldItemsVisibilityData> timelineFieldsItemsVisibility;

        /// <summary>
        /// Field indices in key order, so position i of a PivotDataKey refers to the field at
        /// keyFieldIndices[i].
        /// </summary>
        List<int> keyFieldIndices;
        List<int> pageFieldIndices;
        List<int> slicerFieldsIndices;
        List<int> timelineFieldsIndices;
        /// <summary>
        /// Base field indices of range-grouped key fields that have a label filter. The Contains
        /// check skips a base that an earlier key field already recorded.
        /// </summary>
        List<int> rangeGroupingIndices;

        public PivotFieldItemsVisibility(PivotTable pivotTable)
        {
            this.pivotTable = pivotTable;
        }
        internal List<PivotFieldItemsVisibilityData> FieldItemsVisibility { get { return this.fieldItemsVisibility; } }

        /// <summary>
        /// When SubtotalHiddenItems is set, nothing is rebuilt, so pageFieldIndices keeps its
        /// earlier value, or null if never built, and FilterRecord then skips the page check.
        /// </summary>
        public void ApplyPageFields()
        {
            if (this.pivotTable.SubtotalHiddenItems)
                return;

            this.pageFieldItemsVisibility = new List<PivotFieldItemsVisibilityData>();
            this.pageFieldIndices = new List<int>(this.pivotTable.PageFields.Count);

            foreach (PivotPageField pageField in this.pivotTable.PageFields)
            {
                PivotField field = this.pivotTable.Fields[pageField.FieldIndex];
                PivotFieldItemsVisibilityData data;
                // A non-negative ItemIndex is a position in field.Items for the single selected
                // page item; the mask is given that item's own ItemIndex, the value FilterRecord
                // later looks up per record.
                if (pageField.ItemIndex >= 0)
                {
                    int dataItemIndex = field.Items[pageField.ItemIndex].ItemIndex;
                    data = new PivotFieldItemsVisibilityData(field.Items.Count, dataItemIndex);
                }
                else
                    data = new PivotFieldItemsVisibilityData(field.Items);
                this.pageFieldItemsVisibility.Add(data);
                this.pageFieldIndices.Add(pageField.FieldIndex);
            }
        }

        /// <summary>
        /// Range grouping here means the field has group items but no discrete grouping properties.
        /// </summary>
        bool IsRangeGroupedField(IPivotCacheField field)
        {
            return field.FieldGroup.GroupItems.Count > 0 && field.FieldGroup.DiscreteGroupingProperties.Count == 0;
        }

        /// <summary>
        /// For every range-grouped key field, label filters are matched against its base field
        /// rather than the grouped field, and each match yields a mask applied by the filter.
        /// </summary>
        public void ApplyRangeGroupFieldsLabelFilters()
        {
            this.fieldItemsVisibility = new List<PivotFieldItemsVisibilityData>();
            this.keyFieldIndices = this.pivotTable.GetKeyFieldIndices();
            this.rangeGroupingIndices = new List<int>();
            for (int i = 0; i < keyFieldIndices.Count; i++)
            {
                int keyFieldIndex = keyFieldIndices[i];
                IPivotCacheField field = this.pivotTable.Cache.CacheFields[keyFieldIndex];
                if (IsRangeGroupedField(field))
                {
                    int fieldsBaseFieldIndex = field.FieldGroup.FieldBase;
                    if (rangeGroupingIndices.Contains(fieldsBaseFieldIndex))
                        continue;
                    foreach (PivotFilter filter in this.pivotTable.Filters)
                        if (filter.IsLabelFilter && filter.FieldIndex == fieldsBaseFieldIndex)
                        {
                            // The base cache field replaces the grouped one, so the mask is sized
                            // to the base field's shared items, which is what FilterRecord indexes
                            // with the record's raw value.
                            field = this.pivotTable.Cache.CacheFields[fieldsBaseFieldIndex];
                            PivotFieldItemsVisibilityData data = new PivotFieldItemsVisibilityData(field.SharedItems.Count);
                            this.fieldItemsVisibility.Add(data);
                            filter.ApplyFilter(this.pivotTable, data);
                            this.rangeGroupingIndices.Add(fieldsBaseFieldIndex);
                        }
                }
            }
        }
        /// <summary>
        /// Reuses keyFieldIndices if ApplyRangeGroupFieldsLabelFilters already set it. One mask is
        /// built per key field from its items, so position i lines up with FilterDataKey's
        /// dataKey[i] and with the enumerators' CurrentKeyFieldIndex.
        /// </summary>
        public void ApplyHiddenItemsAndLabelFilters()
        {
            if(this.keyFieldIndices == null)
                this.keyFieldIndices = this.pivotTable.GetKeyFieldIndices();
            this.fieldItemsVisibility = new List<PivotFieldItemsVisibilityData>();
            for (int i = 0; i < keyFieldIndices.Count; i++)
            {
                int keyFieldIndex = keyFieldIndices[i];
                PivotField field = this.pivotTable.Fields[keyFieldIndex];
                PivotFieldItemsVisibilityData data = new PivotFieldItemsVisibilityData(field.Items);
                this.fieldItemsVisibility.Add(data);
                IPivotCacheField cacheField = this.pivotTable.Cache.CacheFields[keyFieldIndex];
                // Label filters on range-grouped fields are skipped here because
                // ApplyRangeGroupFieldsLabelFilters handles them on the base field.
                if (!IsRangeGroupedField(cacheField))
                {
                    foreach (PivotFilter filter in this.pivotTable.Filters)
                        if (filter.IsLabelFilter && filter.FieldIndex == keyFieldIndex)
                            filter.ApplyFilter(this.pivotTable, data);
                }
            }
        }
        /// <summary>
        /// Gives a mask to each slicer field whose name resolves, but only when that field sits on
        /// none of the row, column or page axes.
        /// </summary>
        public void ApplySlicers()
        {
            this.slicerFieldsItemsVisibility = new List<PivotFieldItemsVisibilityData>();
            this.slicerFieldsIndices = new List<int>();
            foreach (PivotSlicerCache slicerCache in this.pivotTable.GetSlicerCaches())
            {
                int slicerCacheFieldIndex = this.pivotTable.Fields.GetIndexByName(slicerCache.FieldName, this.pivotTable.Cache);
                // A negative index means the slicer cache's field name matched no pivot field.
                if (slicerCacheFieldIndex < 0)
                    continue;
                PivotField slicerField = this.pivotTable.Fields[slicerCacheFieldIndex];
 
                if (slicerField.Axis == PivotTableAxis.Column || slicerField.Axis == PivotTableAxis.Row) continue;

                if (slicerField.Axis == PivotTableAxis.Page)
                    continue;

                this.slicerFieldsIndices.Add(slicerCacheFieldIndex);
                PivotFieldItemsVisibilityData data = new PivotFieldItemsVisibilityData(slicerField.Items);
                this.slicerFieldsItemsVisibility.Add(data);
            }
        }
        /// <summary>
        /// Same selection as ApplySlicers, applied to timeline caches.
        /// </summary>
        public void ApplyTimelines()
        {
            this.timelineFieldsItemsVisibility = new List<PivotFieldItemsVisibilityData>();
            this.timelineFieldsIndices = new List<int>();
            foreach (TimelineCache timelineCache in this.pivotTable.GetTimelineCaches())
            {
                int timelineCacheFieldIndex = this.pivotTable.Fields.GetIndexByName(timelineCache.FieldName, this.pivotTable.Cache);
                if (timelineCacheFieldIndex < 0)
                    continue;
                PivotField timelineField = this.pivotTable.Fields[timelineCacheFieldIndex];
                if (timelineField.Axis == PivotTableAxis.Column || timelineField.Axis == PivotTableAxis.Row) continue;
                if (timelineField.Axis == PivotTableAxis.Page)
                    continue;

                this.timelineFieldsIndices.Add(timelineCacheFieldIndex);
                PivotFieldItemsVisibilityData data = new PivotFieldItemsVisibilityData(timelineField.Items);
                this.timelineFieldsItemsVisibility.Add(data);
            }
        }

        /// <summary>
        /// Checks the page, range-group, slicer and timeline masks in that order and returns false
        /// at the first hidden item. The page, slicer and timeline lists are null-checked, but
        /// rangeGroupingIndices is read directly, so ApplyRangeGroupFieldsLabelFilters must run
        /// before this.
        /// </summary>
        public bool FilterRecord(IPivotCacheRecord record)
        {
            if (this.pageFieldIndices != null)
            {
                for (int i = 0; i < pageFieldIndices.Count; i++)
                {
                    int itemIndex = this.pivotTable.Cache.CacheFields.GetSharedItemIndex(record, pageFieldIndices[i]);
                    if (!pageFieldItemsVisibility[i][itemIndex])
                        return false;
                }
            }
            for (int i = 0; i < rangeGroupingIndices.Count; i++)
            {
                int fieldsBaseFieldIndex = rangeGroupingIndices[i];
                // The base field's record value is cast straight to a shared-items index, so the
                // record must hold that value type at this position or the cast throws.
                int itemIndex = ((PivotCacheRecordSharedItemsIndexValue)record[fieldsBaseFieldIndex]).IndexValue;
                if (!fieldItemsVisibility[i][itemIndex])
                    return false;
            }
            if (this.slicerFieldsIndices != null)
            {
                for (int i = 0; i < slicerFieldsIndices.Count; i++)
                {
                    int itemIndex = this.pivotTable.Cache.CacheFields.GetSharedItemIndex(record, slicerFieldsIndices[i]);
                    if (!slicerFieldsItemsVisibility[i][itemIndex])
                        return false;
                }
            }
            if (this.timelineFieldsIndices != null)
            {
                for (int i = 0; i < timelineFieldsIndices.Count; i++)
                {
                    int itemIndex = this.pivotTable.Cache.CacheFields.GetSharedItemIndex(record, timelineFieldsIndices[i]);
                    if (!timelineFieldsItemsVisibility[i][itemIndex])
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// dataKey[i] is an item index for the field at keyFieldIndices[i]. A -1 entry leaves that
        /// field unconstrained and is skipped, so the key is only rejected by fields it actually
        /// names.
        /// </summary>
        internal bool FilterDataKey(PivotDataKey dataKey)
        {

            for (int i = 0; i < keyFieldIndices.Count; i++)
            {
                int itemIndex = dataKey[i];
                if (itemIndex == -1)
                    continue;
                if (!fieldItemsVisibility[i][itemIndex])
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Shared state for enumerating one field's data items at key position CurrentKeyFieldIndex,
    /// reading the masks and ForcedItem from the layout calculation data.
    /// </summary>
    public abstract class PivotFieldItemsEnumeratorBase
    {
        readonly PivotField field;
        readonly PivotFieldItemsVisibilityData fieldVisibilityData;
        readonly int lastDataItemIndex;
        readonly int[] currentKey;
        readonly PivotTableLayoutCalculationData processData;
        readonly IGroupingPropertiesInfo currentGroupingPropertiesInfo;

        protected PivotFieldItemsEnumeratorBase(PivotField field, PivotTableLayoutCalculationData processData)
        {
            this.field = field;
            this.processData = processData;
            this.currentGroupingPropertiesInfo = processData.CurrentGroupingPropertiesInfo;
            // With 5 data items this is 4; with none it is -1 and enumeration yields nothing.
            this.lastDataItemIndex = field.Items.DataItemsCount - 1;
            // Enumerators write item indices into this key, so it must be a private copy.
            this.currentKey = PrepareInitialKey(processData.CurrentKey);
            this.fieldVisibilityData = GetFieldVisibilityData();
        }

        /// <summary>
        /// Returns null when no key-field masks were built, and ItemIsHiddenOrFiltered then checks
        /// only IsHidden. The list is indexed by key position, not by field index.
        /// </summary>
        private PivotFieldItemsVisibilityData GetFieldVisibilityData()
        {
            List<PivotFieldItemsVisibilityData> fieldItemsVisibility = Transaction.FieldItemsVisibility.FieldItemsVisibility;
            if (fieldItemsVisibility == null)
                return null;
            return fieldItemsVisibility[CurrentKeyFieldIndex];
        }

        protected PivotTable PivotTable { get { return Field.PivotTable; } }
        protected IGroupingPropertiesInfo CurrentGroupingPropertiesInfo { get { return this.currentGroupingPropertiesInfo; } }
        public int CurrentFieldIndex { get { return this.processData.CurrentFieldIndex; } }
        public int CurrentKeyFieldIndex { get { return this.processData.CurrentKeyFieldIndex; } }
        public int[] CurrentKey { get { return this.currentKey; } }
        public PivotField Field { get { return this.field; } }
        public int LastDataItemIndex { get { return this.lastDataItemIndex; } }
        public IPivotTableTransaction Transaction { get { return this.processData.Transaction; } }
        public bool ForcedItem { get { return this.processData.ForcedItem; } set { this.processData.ForcedItem = value; } }
        public PivotFieldItemsVisibilityData FieldVisibilityData { get { return this.fieldVisibilityData; } }

        /// <summary>
        /// Copies element by element so later writes leave processData.CurrentKey unchanged.
        /// </summary>
        int[] PrepareInitialKey(int[] key)
        {
            int keyLength = key.Length;
            int[] result = new int[keyLength];
            Array.Copy(key, result, keyLength);
            return result;
        }

        /// <summary>
        /// The mask is indexed by the item's ItemIndex, not by its position in Field.Items.
        /// </summary>
        protected bool ItemIsHiddenOrFiltered(PivotItem currentItem)
        {
            if (currentItem.IsHidden)
                return true;
            if (FieldVisibilityData != null && !FieldVisibilityData[currentItem.ItemIndex])
                return true;
            return false;
        }
    }

    /// <summary>
    /// Yields positions in Field.Items, not ItemIndex values, in item order.
    /// </summary>
    public class PivotFieldItemsEnumerator : PivotFieldItemsEnumeratorBase, IEnumerator<int>
    {
        int itemIndex;

        public PivotFieldItemsEnumerator(PivotField field, PivotTableLayoutCalculationData processData)
            : base(field, processData)
        {
            Init();
        }

        public int Current { get { return this.itemIndex; } }
        object System.Collections.IEnumerator.Current { get { return this.itemIndex; } }

        void Init()
        {
            // Starting at -1 makes the first MoveNext visit position 0.
            this.itemIndex = -1;
        }
        /// <summary>
        /// Items that fail ValidateKey are skipped before the key is touched. The key is updated
        /// before ShouldSkipItem because the subtotal lookup uses it. At the end itemIndex stays at
        /// LastDataItemIndex, so later calls keep returning false until Reset.
        /// </summary>
        public bool MoveNext()
        {
            while (this.itemIndex < LastDataItemIndex)
            {
                this.itemIndex++;
                PivotItem currentItem = Field.Items[this.itemIndex];
                if (!CurrentGroupingPropertiesInfo.ValidateKey(currentItem.ItemIndex))
                    continue;
                CurrentKey[CurrentKeyFieldIndex] = currentItem.ItemIndex;
                if (!ShouldSkipItem(CurrentKey, currentItem, Field))
                    return true;
            }
            return false;
        }

        public void Reset()
        {
            Init();
        }

        /// <summary>
        /// An item with a subtotal entry is shown unless the entry failed filters or the item has a
        /// missing value. Without an entry, the item is shown when the field shows items with no
        /// data or the item or its base is calculated, which also sets ForcedItem. Example: with no
        /// entry, ShowItemsWithNoData false, nothing calculated and ForcedItem false, the item is
        /// skipped.
        /// </summary>
        bool ShouldSkipItem(PivotDataKey currentKey, PivotItem currentItem, PivotField field)
        {
            if (ItemIsHiddenOrFiltered(currentItem))
                return true;

            PivotCellCalculationInfo info;
            if (this.PivotTable.CalculatedCache.Subtotals.TryGetValue(currentKey, out info))
            {
                if (!info.PassedFilters)
                    return true;
                if (!currentItem.HasMissingValue)
                    return false;
            }
            if (field.ShowItemsWithNoData || currentItem.CalculatedMember ||
                    CurrentGroupingPropertiesInfo.BaseItemIsCalculated(this.PivotTable.Cache, this.PivotTable.Cache.CacheFields[CurrentFieldIndex], currentItem.ItemIndex))
            {
                // ForcedItem lives in the shared processData, so once set, later items without a
                // missing value are shown here and in any code reading the same data.
                this.ForcedItem = true;
                return false;
            }
            if (this.ForcedItem && !currentItem.HasMissingValue)
                return false;
            return true;
        }
        
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Sorts every eligible data item by one data field's value when constructed; Current yields
    /// positions in Field.Items.
    /// </summary>
    public class PivotFieldItemsSortedEnumerator : PivotFieldItemsEnumeratorBase, IEnumerator<int>
    {
        IEnumerator<PivotFieldItemSortInfo> innerEnumerator;

        public PivotFieldItemsSortedEnumerator(PivotField field, PivotTableLayoutCalculationData processData)
            : base(field, processData)
        {
            PrepareInnerEnumerator();
        }

        public int Current { get { return this.innerEnumerator.Current.Index; } }
        object System.Collections.IEnumerator.Current { get { return this.innerEnumerator.Current.Index; } }

        public bool MoveNext()
        {
            return this.innerEnumerator.MoveNext();
        }

        public void Dispose()
        {
            this.innerEnumerator.Dispose();
        }

        public void Reset()
        {
            this.innerEnumerator.Reset();
        }



        /// <summary>
        /// Items are skipped if hidden, filtered, or their subtotal failed filters; items with no
        /// subtotal are skipped unless ShowItemsWithNoData. When a sorting criteria key exists, the
        /// sort value is read at that key instead of the item's own subtotal, and it stays Missing
        /// when no info is found.
        /// </summary>
        void PrepareInnerEnumerator()
        {
            BTreeSorter<PivotFieldItemSortInfo> sorter = GetDataValuesSorter(Field);
            int dataFieldIndex = Field.SortingDataFieldIndex;
            PivotDataConsolidateFunction subtotal = this.PivotTable.DataFields[dataFieldIndex].Subtotal;
            PivotCellCalculationContext context = this.PivotTable.CalculatedCache.CellCalculationContext;

            int[] sortingCriteriaKey = PrepareSortingCriteriaKey();
            // Example: key length 3, CurrentKeyFieldIndex 1, 2 sort references gives 1+2=3 >= 3,
            // so the cell table is used; with 1 reference, 2 < 3 selects the subtotal table.
            bool filterOutDataItems = CurrentKeyFieldIndex + Field.SortArea.References.Count >= CurrentKey.Length;
            for (int itemIndex = 0; itemIndex <= LastDataItemIndex; itemIndex++)
            {
                PivotItem item = Field.Items[itemIndex];
                if (ItemIsHiddenOrFiltered(item)) 
                    continue;
            
                CurrentKey[CurrentKeyFieldIndex] = item.ItemIndex;
                PivotCellCalculationInfo info = null;
                PivotCacheHasKeyResponse keyResponse = PivotCacheHasKeyResponse.No;
                if (this.PivotTable.CalculatedCache.TryGetSubtotalInfo(CurrentKey, out info))
                    keyResponse = info.PassedFilters ? PivotCacheHasKeyResponse.Yes : PivotCacheHasKeyResponse.Filtered;
                if (keyResponse == PivotCacheHasKeyResponse.Filtered || keyResponse == PivotCacheHasKeyResponse.No && !Field.ShowItemsWithNoData)
                    continue;

                if (sortingCriteriaKey != null)
                {
                    sortingCriteriaKey[CurrentKeyFieldIndex] = item.ItemIndex;
                    if (filterOutDataItems)
                        this.PivotTable.CalculatedCache.TryGetCellInfo(sortingCriteriaKey, out info);
                    else
                        this.PivotTable.CalculatedCache.TryGetSubtotalInfo(sortingCriteriaKey, out info);
                }
                VariantValue value = VariantValue.Missing;
                if (info != null)
                    value = info.GetValue(dataFieldIndex, subtotal, context);

                // Stores the position in Field.Items, not the ItemIndex, to match what Current
                // returns.
                sorter.Insert(new PivotFieldItemSortInfo(itemIndex, value));                    
            }
            innerEnumerator = sorter.GetEnumerator();
        }

        /// <summary>
        /// With fewer than two sort references it returns null and items sort by their own
        /// subtotal. Otherwise it copies CurrentKey and pins each reference after the first to its
        /// item. Example: reference 1 names field 7, shared item 2, and field 7 sits at key
        /// position 0, so result[0] becomes Fields[7].Items[2].ItemIndex. Reference 0 is not read.
        /// </summary>
        int[] PrepareSortingCriteriaKey()
        {
            PivotAreaReferenceCollection references = Field.SortArea.References;
            int count = references.Count;
            if (count < 2)
                return null;

            int[] result = new int[CurrentKey.Length];
            Dictionary<int, int> keyPositionsTable = this.PivotTable.CalculatedCache.CellCalculationContext.KeyPositionsByFieldIndexTable;
            Array.Copy(CurrentKey, result, CurrentKey.Length);
            for (int i = 1; i < count; i++)
            {
                int keyPosition = -1;
                PivotAreaReference reference = references[i];
                int fieldIndex = (int)reference.Field.Value;
                PivotField field = this.PivotTable.Fields[fieldIndex];
                if (!keyPositionsTable.TryGetValue(fieldIndex, out keyPosition))
                    throw new InvalidOperationException("The field is sorted by a non referenced field value.");
                PivotItem item = field.Items[(int)reference.SharedItemsIndex[0]];
                result[keyPosition] = item.ItemIndex;
            }
            return result;
        }

        BTreeSorter<PivotFieldItemSortInfo> GetDataValuesSorter(PivotField field)
        {
            return new BTreeSorter<PivotFieldItemSortInfo>(new PivotFieldItemSortInfoComparer(field.SortType, this.PivotTable.DocumentModel.SharedStringTable));
        }

        class PivotFieldItemSortInfo
        {
            public PivotFieldItemSortInfo(int index, VariantValue sortValue)
            {
                Index = index;
                SortValue = sortValue;
            }
            public int Index { get; set; }
            public VariantValue SortValue { get; set; }
        }
        class PivotFieldItemSortInfoComparer : IComparer<PivotFieldItemSortInfo>
        {
            readonly DefaultVariantValueComparer comparer;
            readonly int direction;

            public PivotFieldItemSortInfoComparer(PivotTableSortTypeField sortType, SharedStringTable stringTable)
            {
                this.comparer = new DefaultVariantValueComparer(stringTable);
                // Any sort type other than Ascending multiplies comparisons by -1, reversing the
                // order.
                this.direction = sortType == PivotTableSortTypeField.Ascending ? 1 : -1;
            }

            public int Compare(PivotFieldItemSortInfo x, PivotFieldItemSortInfo y)
            {
                return this.comparer.Compare(x.SortValue, y.SortValue) * direction;
            }
        }
    }

    /// <summary>
    /// Commit records a history item only when the table started out of date. Rollback undoes the
    /// open history transaction, then refreshes from startState with RefreshForced cleared. The
    /// Debug.Assert only checks that refresh in debug builds.
    /// </summary>
    public class PivotTableTransaction : IPivotTableTransaction
    {
        readonly IErrorHandler errorHandler;
        readonly PivotTable pivotTable;
        PivotFieldItemsVisibility fieldItemsVisibility;

        public PivotTableTransaction(PivotTable pivotTable, IErrorHandler errorHandler)
        {
            Guard.ArgumentNotNull(pivotTable, "pivotTable");
            Guard.ArgumentNotNull(errorHandler, "errorHandler");
            this.pivotTable = pivotTable;
            this.errorHandler = errorHandler;
            // Each transaction gets fresh masks, so visibility never carries over from an earlier
            // transaction.
            this.fieldItemsVisibility = new PivotFieldItemsVisibility(pivotTable);
        }

        public IErrorHandler ErrorHandler { get { return this.errorHandler;} }
        public PivotFieldItemsVisibility FieldItemsVisibility { get { return this.fieldItemsVisibility; } }
        public PivotTable PivotTable { get { return this.pivotTable;} }
        public bool SuppressRefreshDataOnWorksheetValidation { get; set; }


        public void Init()
        {
        }

        public void Commit(PivotTableOutOfDateState startState)
        {
            if (startState != PivotTableOutOfDateState.UpToDate)
            {
                PivotTableStateHistoryItem item = new PivotTableStateHistoryItem(this.PivotTable, startState);
                pivotTable.DocumentModel.History.Add(item);
            }
        }

        public void Rollback(PivotTableOutOfDateState startState)
        {
            DocumentHistory history = pivotTable.DocumentModel.History;
            if (history.Transaction != null)
                history.Transaction.Rollback();
            bool refreshed = pivotTable.CalculationInfo.RefreshPivotTableOnHistory(startState & (~PivotTableOutOfDateState.RefreshForced));
            Debug.Assert(refreshed);
        }
    }

    /// <summary>
    /// Leaves history untouched: Commit and Rollback do nothing, errors go to an
    /// AssertingErrorHandler, and SuppressRefreshDataOnWorksheetValidation is always false with its
    /// setter ignored.
    /// </summary>
    public class PivotTableHistoryTransaction : IPivotTableTransaction
    {
        readonly IErrorHandler errorHandler;
        readonly PivotTable pivotTable;
        PivotFieldItemsVisibility fieldItemsVisibility;

        public PivotTableHistoryTransaction(PivotTable pivotTable)
        {
            Guard.ArgumentNotNull(pivotTable, "pivotTable");
            this.pivotTable = pivotTable;
            this.errorHandler = new AssertingErrorHandler();
            this.fieldItemsVisibility = new PivotFieldItemsVisibility(pivotTable);
        }

        public IErrorHandler ErrorHandler { get { return this.errorHandler; } }
        public PivotFieldItemsVisibility FieldItemsVisibility { get { return this.fieldItemsVisibility; } }
        public PivotTable PivotTable { get { return this.pivotTable; } }
        public bool SuppressRefreshDataOnWorksheetValidation { get { return false; } set { } }


        public void Init()
        {
        }

        public void Commit(PivotTableOutOfDateState startState)
        {
        }

        public void Rollback(PivotTableOutOfDateState startState)
        {
        }
    }
}
