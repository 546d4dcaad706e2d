/*
 * Pivot-table commands for clearing filters and for grouping pivot cache field items. Each command
 * checks its preconditions in Validate and applies its changes in ExecuteCore. The filter commands
 * read the pivot table's filter collection and fields, then clear filters, reset measure-filter
 * flags and unhide items; after a full clear, TimelineNotifications is told. The two grouping
 * commands resolve the chosen field to its root through FieldGroup.FieldBase, fill RefreshInfo
 * with a new-to-old field index map plus one field info per field, and then edit range or discrete
 * grouping data. PivotGroupItemsCommand.CreateNewField is shared by both grouping commands to
 * insert a uniquely named non-database field and link it as its base's parent.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Model {
    #region PivotClearMultipleFiltersCommand
    /// <summary>
    /// Clears, when multiple field filters are on, the filters that clash: each filter on a field
    /// with hidden items and each filter on a field carrying more than one filter. It also collects
    /// the fields to unhide. Example: filters [0 on field 3, 1 on field 3, 2 on field 5 with hidden
    /// items] give filters {0,1,2} and fields {3,5}, while a lone filter on field 7 with no hidden
    /// items stays.
    /// </summary>
    public class PivotClearMultipleFiltersCommand : PivotClearFieldFiltersCore {
        /// <summary>
        /// Positions in PivotTable.Filters to remove; being a set, a filter reached twice counts
        /// once.
        /// </summary>
        readonly HashSet<int> filterIndexes;
        /// <summary>
        /// Cache field indexes whose hidden items UnHideItems restores.
        /// </summary>
        readonly HashSet<int> fieldIndexes;
        public PivotClearMultipleFiltersCommand(PivotTable pivotTable, IErrorHandler errorHandler) : base(pivotTable, errorHandler) {
            this.filterIndexes = new HashSet<int>();
            this.fieldIndexes = new HashSet<int>();
            // The sets are filled only here, so Validate and ExecuteCore see the table as it was
            // when the command was built.
            PopulateHashes(pivotTable);
        }
        protected internal override bool Validate() {
            // AddIndexes fills both sets together, so the counts are zero or nonzero together;
            // with MultipleFieldFilters off both stay empty and Validate returns false.
            return filterIndexes.Count > 0 && fieldIndexes.Count > 0;
        }
        void PopulateHashes(PivotTable pivotTable) {
            if (!pivotTable.MultipleFieldFilters)
                return;
            PivotFilterCollection filters = pivotTable.Filters;
            // Maps a field to its first filter while that filter is still the only one; a later
            // filter on the same field finds it here and pulls it into the clear set.
            Dictionary<int, int> singleFilterFieldsTable = new Dictionary<int, int>();
            // Base fields of grouped fields whose filters are cleared, resolved after the loop
            // once every lone filter has been recorded.
            var toAdd = new HashSet<int>();
            for (int filterIndex = 0; filterIndex < filters.Count; filterIndex++) {
                PivotFilter filter = filters[filterIndex];
                int fieldIndex = filter.FieldIndex;
                // For a range-grouped field this is the field it was grouped from, otherwise the
                // field itself.
                int baseFieldIndex = GetBaseFieldIndex(pivotTable, fieldIndex);
                bool anotherFilterFound = singleFilterFieldsTable.ContainsKey(fieldIndex);
                if (pivotTable.FieldHasHiddenItemsCore(fieldIndex) || anotherFilterFound) {
                    AddIndexes(filterIndex, fieldIndex);
                    // A grouped field's base is queued only if it is not already marked for
                    // clearing at this point in the loop.
                    if (baseFieldIndex != fieldIndex && !fieldIndexes.Contains(baseFieldIndex))
                        toAdd.Add(baseFieldIndex);
                    if (anotherFilterFound)
                        filterIndexes.Add(singleFilterFieldsTable[fieldIndex]);
                } else
                    singleFilterFieldsTable.Add(fieldIndex, filterIndex);
            }
            // A queued base field's lone filter is cleared only when it is a label filter; other
            // filter kinds on the base stay.
            foreach (int fieldIndex in toAdd)
                if (TryFindBaseFieldFilterIndex(filters, singleFilterFieldsTable, fieldIndex, out int baseFilterIndex))
                    AddIndexes(baseFilterIndex, fieldIndex);
        }
        bool TryFindBaseFieldFilterIndex(PivotFilterCollection filters, Dictionary<int, int> singleFilterFieldsTable, int baseFieldIndex, out int baseFieldFilterIndex) {
            // -1 is the result when no lone filter exists; when one exists but is not a label
            // filter, its index is still written to the out value although false is returned.
            baseFieldFilterIndex = -1;
            if (singleFilterFieldsTable.ContainsKey(baseFieldIndex)) {
                baseFieldFilterIndex = singleFilterFieldsTable[baseFieldIndex];
                if (filters[baseFieldFilterIndex].IsLabelFilter)
                    return true;
            }
            return false;
        }
        int GetBaseFieldIndex(PivotTable pivotTable, int fieldIndex) {
            // Only a field whose range grouping is not None is redirected to FieldBase; any other
            // field maps to itself.
            PivotCacheFieldGroup fieldGroup = pivotTable.Cache.CacheFields[fieldIndex].FieldGroup;
            if (fieldGroup.RangeGroupingProperties.GroupBy != PivotCacheGroupValuesBy.None)
                return fieldGroup.FieldBase;
            return fieldIndex;
        }
        void AddIndexes(int filterIndex, int fieldIndex) {
            filterIndexes.Add(filterIndex);
            fieldIndexes.Add(fieldIndex);
        }
        protected internal override void ExecuteCore() {
            // HashSet enumeration order is not defined, so the indexes are sorted ascending before
            // the base command uses them.
            FilterIndexesToClear.AddRange(filterIndexes);
            FilterIndexesToClear.Sort();
            base.ExecuteCore();
        }
        protected override void UnHideItems() {
            // Only the fields collected in PopulateHashes are unhidden, not every field of the
            // table.
            foreach (int fieldIndex in fieldIndexes)
                UnHideItemsCore(fieldIndex);
        }
    }
    #endregion
    #region PivotClearFiltersCommand
    /// <summary>
    /// Removes every pivot filter and clears the measure-filter flag on all fields, optionally
    /// unhiding every hidden item as well.
    /// </summary>
    public class PivotClearFiltersCommand : PivotTableTransactedCommand {
        readonly bool shouldUnHideItems;
        public PivotClearFiltersCommand(PivotTable pivotTable, bool shouldUnHideItems, IErrorHandler errorHandler) : base(pivotTable, errorHandler) {
            this.shouldUnHideItems = shouldUnHideItems;
        }
        protected internal override bool Validate() {
            // Runs when there is a filter to drop, or when unhiding is requested and some item is
            // hidden; with no filters and unhide off there is nothing to do.
            return PivotTable.Filters.Count > 0 || ((shouldUnHideItems) && PivotTable.HasHiddenItems());
        }
        protected internal override void ExecuteCore() {
            PivotTable.Filters.Clear();
            ClearFieldsProperties();
            // The calculated cache is invalidated after filters and field flags change, and the
            // timeline notification comes last, passing the same unhide flag and error handler.
            PivotTable.CalculationInfo.InvalidateCalculatedCache();
            TimelineNotifications.OnPivotFiltersClear(PivotTable, shouldUnHideItems, ErrorHandler);
        }
        void ClearFieldsProperties() {
            foreach (PivotField pivotField in PivotTable.Fields) {
                pivotField.MeasureFilter = false;
                if (shouldUnHideItems)
                    pivotField.UnHideItems(ErrorHandler);
            }
        }
    }
    #endregion
    #region TurnOffPivotMultipleFiltersCommand
    /// <summary>
    /// Turns off MultipleFieldFilters, first clearing all filters and unhiding all items when
    /// HasDifferentFilters finds hidden items next to filters or a field with more than one filter.
    /// </summary>
    public class TurnOffPivotMultipleFiltersCommand : PivotClearFiltersCommand {
        /// <summary>
        /// Passes true, so any clear this command does also unhides every item.
        /// </summary>
        public TurnOffPivotMultipleFiltersCommand(PivotTable pivotTable, IErrorHandler errorHandler) : base(pivotTable, true, errorHandler) { }
        bool TurnedOn { get { return PivotTable.MultipleFieldFilters; } }
        protected internal override bool Validate() {
            return TurnedOn;
        }
        protected internal override void ExecuteCore() {
            // The switch is turned off even when no clearing was needed; the filters then stay as
            // they are.
            if (TurnedOn && HasDifferentFilters())
                base.ExecuteCore();
            PivotTable.MultipleFieldFilters = false;
        }
        bool HasDifferentFilters() {
            // Hidden items together with any filter count as a clash straight away.
            if (PivotTable.HasHiddenItems() && PivotTable.Filters.Count > 0)
                return true;
            // Otherwise a clash is two filters on one field: for filter fields 2, 4, 2 the second
            // 2 returns true; for 2, 4, 6 the loop ends and returns false.
            HashSet<int> fieldIndexes = new HashSet<int>();
            foreach (PivotFilter pivotFilter in PivotTable.Filters) {
                int fieldIndex = pivotFilter.FieldIndex;
                if (fieldIndexes.Contains(fieldIndex))
                    return true;
                fieldIndexes.Add(fieldIndex);
            }
            return false;
        }
    }
    #endregion
    #region PivotGroupItemsCommand
    /// <summary>
    /// Groups a cache field by numeric ranges or by date parts, turning the root field into the
    /// first grouping and adding one new non-database field for each further date part.
    /// </summary>
    public class PivotGroupItemsCommand : PivotCacheTransactionCommand {
        readonly int fieldIndex;
        readonly bool autoStart;
        readonly bool autoEnd;
        /// <summary>
        /// Not readonly, like endValue and interval: Validate may replace them with automatic or
        /// corrected values before ExecuteCore uses them.
        /// </summary>
        double startValue;
        double endValue;
        double interval;
        readonly PivotCacheGroupValuesBy groupBy;
        /// <summary>
        /// Set by Validate to the field's FieldBase when that is set, else to the field itself;
        /// baseField holds the matching cache field.
        /// </summary>
        int baseFieldIndex;
        IPivotCacheField baseField;
        public PivotGroupItemsCommand(int fieldIndex, bool autoStart, bool autoEnd, double startValue, double endValue, double interval,
            PivotCacheGroupValuesBy groupBy, PivotCache pivotCache, IErrorHandler errorHandler) : base(errorHandler, pivotCache) {
            this.fieldIndex = fieldIndex;
            this.autoStart = autoStart;
            this.autoEnd = autoEnd;
            this.startValue = startValue;
            this.endValue = endValue;
            this.interval = interval;
            this.groupBy = groupBy;
        }
        protected internal override bool Validate() {
            if (groupBy != PivotCacheGroupValuesBy.None) {
                if ((groupBy & (PivotCacheGroupValuesBy)(-1)) != groupBy)
                    Exceptions.ThrowInternalException();
                // Every grouping other than Days uses an interval of 1, whatever the caller
                // passed.
                if (groupBy != PivotCacheGroupValuesBy.Days)
                    interval = 1;
            }
            // Checked after that reset, so a zero or negative interval can only fail for Days or
            // for ungrouped input.
            if (interval <= 0)
                throw new ArgumentOutOfRangeException("Interval must be greater than zero.");
            // Days must step in whole days: 7 passes, 1.5 throws.
            if (groupBy == PivotCacheGroupValuesBy.Days && Math.Floor(interval) != interval)
                throw new ArgumentException("Day interval must be integer.");
            if (fieldIndex == -2)
                if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldCantBeGrouped)))
                    return false;
            baseField = PivotCache.CacheFields[fieldIndex];
            baseFieldIndex = baseField.FieldGroup.FieldBase;
            if (baseFieldIndex >= 0)
                baseField = PivotCache.CacheFields[baseFieldIndex];
            else
                baseFieldIndex = fieldIndex;
            // Automatic bounds come from the root field's shared-item minimum and maximum.
            if (autoStart)
                startValue = baseField.SharedItems.MinValue;
            if (autoEnd)
                endValue = baseField.SharedItems.MaxValue;
            // Equal automatic bounds would leave an empty range, so the end is pushed one past the
            // start: min 5 and max 5 give 5 to 6.
            if (autoStart && autoEnd && startValue == endValue)
                endValue = startValue + 1;
            // For date-part grouping negative bounds are corrected: start -3 becomes 0, and an end
            // of -1 becomes start plus interval, here 0 + 1 = 1.
            if (groupBy != PivotCacheGroupValuesBy.None) {
                if (startValue < 0)
                    startValue = 0;
                if (endValue < 0)
                    endValue = startValue + interval;
            }
            // The calculator's verdict, and then a start not below the end, go to the error
            // handler; the command stops only when the handler returns false.
            ModelErrorType canGroupCheckResult = PivotCacheGroupItemsCalculator.CanGroup(baseField, groupBy, startValue, endValue, interval);
            if (canGroupCheckResult != ModelErrorType.NoError && !HandleError(new ModelErrorInfo(canGroupCheckResult)))
                return false;
            else if (startValue >= endValue && !HandleError(new ModelErrorInfo(ModelErrorType.PivotEndNumberMustBeGreaterThanStartNumber)))
                return false;
            return true;
        }
        protected internal override void ExecuteCore() {
            // Must run first: it drops earlier grouped fields of this root and builds the index
            // map and field infos that GroupField and CreateNewField then extend.
            RemoveGroupedFieldsAndPrepareRefreshInfo();
            bool firstGrouping = true;
            // Numeric ranges give one grouping on the root field; otherwise each date part flagged
            // in groupBy is applied in the ascending value order Enum.GetValues returns, the first
            // landing on the root field.
            if (groupBy == PivotCacheGroupValuesBy.NumericRanges)
                GroupField(groupBy, ref firstGrouping);
            else {
                Array values = Enum.GetValues(typeof(PivotCacheGroupValuesBy));
                foreach (PivotCacheGroupValuesBy item in values) {
                    if ((groupBy & item) > 0)
                        GroupField(item, ref firstGrouping);
                }
            }
        }
        void GroupField(PivotCacheGroupValuesBy item, ref bool firstGrouping) {
            IPivotCacheField field;
            // The first grouping reuses the root: its old group items are cleared, its FieldBase
            // points at itself with no parent, and its refresh info is told to reset its items.
            if (firstGrouping) {
                firstGrouping = false;
                field = baseField;
                PivotCacheFieldGroup fieldGroup = field.FieldGroup;
                fieldGroup.GroupItems.Clear();
                fieldGroup.FieldBase = baseFieldIndex;
                fieldGroup.Parent = -1;
                RefreshInfo.FieldInfos[baseFieldIndex].ResetFieldItems = true;
            } else {
                // Later parts each get a new field whose unique name is derived from the part
                // name, such as Years.
                string fieldName = GetFieldName(item);
                int groupedFieldIndex = CreateNewField(fieldName, baseFieldIndex, PivotCache, RefreshInfo, false);
                field = PivotCache.CacheFields[groupedFieldIndex];
            }
            CreateGrouping(field, item);
        }
        void RemoveGroupedFieldsAndPrepareRefreshInfo() {
            int oldIndex = 0;
            // Non-database fields rooted at this field are removed. i advances only on kept fields
            // while oldIndex advances on every field, so removing field 2 of [0,1,2,3] maps 0→0,
            // 1→1, 2→3.
            for (int i = 0; i < PivotCache.CacheFields.Count;) {
                IPivotCacheField field = PivotCache.CacheFields[i];
                if (field.FieldGroup.FieldBase == baseFieldIndex && !field.DatabaseField)
                    PivotCache.CacheFields.RemoveAt(i);
                else {
                    RefreshInfo.AddNewToOldFieldIndices(i, oldIndex);
                    // One field info per kept field, in step with the new indexes, so
                    // FieldInfos[i] refers to the field now at i.
                    RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo() { ItemsIsUpToDate = true });
                    i++;
                }
                oldIndex++;
            }
        }
        void CreateGrouping(IPivotCacheField field, PivotCacheGroupValuesBy groupFieldBy) {
            PivotCacheRangeGroupingProperties groupingProperties = field.FieldGroup.RangeGroupingProperties;
            groupingProperties.AutoEnd = autoEnd;
            groupingProperties.AutoStart = autoStart;
            groupingProperties.GroupBy = groupFieldBy;
            groupingProperties.GroupInterval = interval;
            groupingProperties.StartValue = startValue;
            groupingProperties.EndValue = endValue;
            PivotCacheGroupItems groupItems = field.FieldGroup.GroupItems;
            // Group items are filled from the strings the calculator returns for this field and
            // the root field.
            IEnumerable<string> groupValues = PivotCacheGroupItemsCalculator.GetGroupValues(field, baseField, DocumentModel);
            foreach (string value in groupValues)
                groupItems.Add(new PivotCacheRecordOrdinalCharacterValue(value));
        }
        /// <summary>
        /// Only single date-part flags have names; any other value ends in an internal exception.
        /// </summary>
        string GetFieldName(PivotCacheGroupValuesBy groupFieldBy) {
            switch (groupFieldBy) {
                case PivotCacheGroupValuesBy.Years:
                    return "Years";
                case PivotCacheGroupValuesBy.Quarters:
                    return "Quarters";
                case PivotCacheGroupValuesBy.Months:
                    return "Months";
                case PivotCacheGroupValuesBy.Days:
                    return "Days";
                case PivotCacheGroupValuesBy.Hours:
                    return "Hours";
                case PivotCacheGroupValuesBy.Minutes:
                    return "Minutes";
                case PivotCacheGroupValuesBy.Seconds:
                    return "Seconds";
            }
            Exceptions.ThrowInternalException();
            return null;
        }
        public static string CorrectFieldName(string fieldName, PivotCache pivotCache) {
            // The requested name and every current cache field name go to the document's name
            // service, which returns the name to use; a missing service is reported as an invalid
            // operation.
            IPivotCacheFieldNameCreationService nameCreationService = pivotCache.DocumentModel.GetService<IPivotCacheFieldNameCreationService>();
            if (nameCreationService == null)
                Exceptions.ThrowInvalidOperationException("Name for the field can not be assigned: service is missing.");
            PivotCacheFieldsCollection cacheFields = pivotCache.CacheFields;
            string[] existingNames = new string[cacheFields.Count];
            for (int i = 0; i < cacheFields.Count; i++)
                existingNames[i] = cacheFields[i].Name;
            return nameCreationService.GetNewName(fieldName, existingNames);
        }
        public static int CreateNewField(string fieldName, int baseFieldIndex, PivotCache pivotCache, PivotTableCacheRefreshInfo refreshInfo, bool copyItemsFromBaseField) {
            int groupFieldIndex;
            // The refresh info chooses the new field's index; the field is inserted there
            // afterwards.
            groupFieldIndex = refreshInfo.AddGroupedField(pivotCache.CacheFields, baseFieldIndex, copyItemsFromBaseField);
            fieldName = CorrectFieldName(fieldName, pivotCache);
            PivotCacheField field = new PivotCacheField(pivotCache.DocumentModel, fieldName);
            // Marked non-database so RemoveGroupedFieldsAndPrepareRefreshInfo can later find and
            // remove it.
            field.DatabaseField = false;
            pivotCache.CacheFields.Insert(groupFieldIndex, field);
            PivotCacheFieldGroup fieldGroup = pivotCache.CacheFields[baseFieldIndex].FieldGroup;
            fieldGroup.Parent = groupFieldIndex;
            // The new field points at the base's own root when the base has one, so a chain of
            // groupings refers back to one root field.
            field.FieldGroup.FieldBase = fieldGroup.FieldBase >= 0 ? fieldGroup.FieldBase : baseFieldIndex;
            return groupFieldIndex;
        }
    }
    #endregion
    #region PivotGroupItemRangeCommand
    /// <summary>
    /// Groups a set of selected items of a field into one new group item named from Group, either
    /// inside the field itself or in a parent grouping field that is created or reused.
    /// </summary>
    public class PivotGroupItemRangeCommand : PivotCacheTransactionCommand {
        readonly IEnumerable<int> itemIndices;
        readonly int baseFieldIndex;
        int groupingFieldIndex;
        int rootFieldIndex;
        /// <summary>
        /// baseField is the field whose items are selected, rootField the field it derives from or
        /// itself, and groupingField the field that receives the new group item, chosen in
        /// ExecuteCore.
        /// </summary>
        IPivotCacheField baseField;
        IPivotCacheField groupingField;
        IPivotCacheField rootField;
        public PivotGroupItemRangeCommand(int fieldIndex, IEnumerable<int> itemIndices, PivotCache pivotCache, IErrorHandler errorHandler)
            : base(errorHandler, pivotCache) {
            this.baseFieldIndex = fieldIndex;
            this.itemIndices = itemIndices;
        }
        protected internal override bool Validate() {
            if (baseFieldIndex == -2)
                if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotFieldCantBeGrouped)))
                    return false;
            baseField = PivotCache.CacheFields[baseFieldIndex];
            if (baseField.FieldGroup.FieldBase >= 0) {
                rootFieldIndex = baseField.FieldGroup.FieldBase;
                rootField = PivotCache.CacheFields[rootFieldIndex];
            }
            else {
                rootFieldIndex = baseFieldIndex;
                rootField = baseField;
            }
            return PivotCacheGroupItemsCalculator.CanGroupSelection(baseField, ErrorHandler);
        }
        protected internal override void ExecuteCore() {
            PrepareRefreshInfo();
            // A selection with fewer than two distinct items leaves the cache unchanged, though
            // the refresh info prepared above remains.
            List<int> itemIndices = GetSortedUniqueIndices(baseField, this.itemIndices);
            if (itemIndices.Count <= 1)
                return;
            // Compared after grouping to tell whether a new field was inserted.
            int oldFieldCount = PivotCache.CacheFields.Count;
            List<int> groupedDiscItems = new List<int>();
            List<int> removedGroupItems = new List<int>();
            // Four cases: the base has its own group items or not, and already has a parent
            // grouping field or not.
            if (baseField.FieldGroup.GroupItems.Count > 0) {
                if (baseField.FieldGroup.Parent < 0)
                    PrepareDataFromNonDatabaseField(itemIndices, groupedDiscItems, removedGroupItems);
                else
                    PrepareDataFromGroupedNonDatabaseField(itemIndices, groupedDiscItems, removedGroupItems);
            }
            else {
                if (baseField.FieldGroup.Parent < 0)
                    PrepareDataFromDatabaseField(itemIndices, groupedDiscItems, removedGroupItems);
                else
                    PrepareDataFromGroupedDatabaseField(itemIndices, groupedDiscItems, removedGroupItems);
            }
            // One slot per group item of the receiving field before the new group is added; the
            // grouping steps fill each slot with where that old item ends up.
            IPivotCacheItemRefreshInfo[] sharedItemIndices = new IPivotCacheItemRefreshInfo[groupingField.FieldGroup.GroupItems.Count];
            GroupItems(groupedDiscItems, removedGroupItems, sharedItemIndices);
            // A newly inserted grouping field also takes its items from the base field during
            // refresh.
            if (oldFieldCount == PivotCache.CacheFields.Count)
                RefreshInfo.FieldInfos[groupingFieldIndex] = new PivotTableCacheRefreshFieldInfo(sharedItemIndices);
            else
                RefreshInfo.FieldInfos[groupingFieldIndex] = new PivotTableCacheRefreshFieldInfo(sharedItemIndices) { CopyItemsFrom = baseFieldIndex };
        }
        public static List<int> GetSortedUniqueIndices(IPivotCacheField baseField, IEnumerable<int> itemIndices) {
            // Valid indexes run from 0 to the count minus one, counting shared items or, for a
            // field without them, discrete grouping entries.
            int valueMax = baseField.SharedItems.Count;
            if (valueMax == 0)
                valueMax = baseField.FieldGroup.DiscreteGroupingProperties.Count;
            valueMax--;
            List<int> items = new List<int>();
            foreach (int index in itemIndices) {
                ValueChecker.CheckValue(index, 0, valueMax);
                // Binary-search insertion keeps the list sorted and drops repeats: 4, 1, 4, 2
                // gives [1, 2, 4]. Later binary searches on it depend on this order.
                int insertionIndex = items.BinarySearch(index);
                if (insertionIndex < 0)
                    items.Insert(~insertionIndex, index);
            }
            return items;
        }
        void PrepareRefreshInfo() {
            for (int i = 0; i < PivotCache.CacheFields.Count; i++) {
                // Identity map: no field has moved before grouping starts.
                RefreshInfo.AddNewToOldFieldIndices(i, i);
                RefreshInfo.FieldInfos.Add(new PivotTableCacheRefreshFieldInfo() { ItemsIsUpToDate = true });
            }
        }
        void PrepareDataFromNonDatabaseField(List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            PrepareDataFromNonDatabaseFieldCore(baseField, itemIndices, groupedDiscItems, removedGroupItems);
            // groupedDiscItems counts entries inside the selection, removedGroupItems the distinct
            // selected group items. Equal counts mean each selected group item holds one entry, so
            // the group is built in the base; otherwise a parent field copied from the base's
            // grouping receives it.
            if (groupedDiscItems.Count != removedGroupItems.Count) {
                groupingFieldIndex = PivotGroupItemsCommand.CreateNewField(rootField.Name, baseFieldIndex, PivotCache, RefreshInfo, true);
                groupingField = PivotCache.CacheFields[groupingFieldIndex];
                groupingField.FieldGroup.DiscreteGroupingProperties.CopyFrom(baseField.FieldGroup.DiscreteGroupingProperties);
                groupingField.FieldGroup.GroupItems.CopyFromNoHistory(baseField.FieldGroup.GroupItems);
            }
            else {
                groupingFieldIndex = baseFieldIndex;
                groupingField = baseField;
            }
        }
        void PrepareDataFromGroupedNonDatabaseField(List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            PrepareDataFromNonDatabaseFieldCore(baseField, itemIndices, groupedDiscItems, removedGroupItems);
            if (groupedDiscItems.Count != removedGroupItems.Count) {
                // The existing parent receives the group; the discrete positions found become the
                // selection and are mapped again through the parent's own grouping.
                groupingFieldIndex = baseField.FieldGroup.Parent;
                groupingField = PivotCache.CacheFields[groupingFieldIndex];
                List<int> tempGroupedDiscItems = new List<int>(groupedDiscItems);
                groupedDiscItems.Clear();
                removedGroupItems.Clear();
                PrepareDataForGroupedFieldCore(groupingField, tempGroupedDiscItems, groupedDiscItems, removedGroupItems);
            }
            else {
                groupingFieldIndex = baseFieldIndex;
                groupingField = baseField;
            }
        }
        void PrepareDataFromGroupedDatabaseField(List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            // A database field with a parent groups in that parent; the selected shared item
            // indexes serve directly as the parent's discrete positions.
            groupingFieldIndex = baseField.FieldGroup.Parent;
            groupingField = PivotCache.CacheFields[groupingFieldIndex];
            PrepareDataForGroupedFieldCore(groupingField, itemIndices, groupedDiscItems, removedGroupItems);
        }
        /// <summary>
        /// A plain database field: each selected shared item is both a grouped position and a group
        /// item to remove, since CreateNewField gives every shared item a group item of its own.
        /// </summary>
        void PrepareDataFromDatabaseField(List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            for (int i = 0; i < itemIndices.Count; i++) {
                int itemIndex = itemIndices[i];
                groupedDiscItems.Add(itemIndex);
                removedGroupItems.Add(itemIndex);
            }
            CreateNewField();
        }
        void PrepareDataFromNonDatabaseFieldCore(IPivotCacheField field, List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            PivotCacheDiscreteGroupingProperties groupingProperties = field.FieldGroup.DiscreteGroupingProperties;
            for (int i = 0; i < groupingProperties.Count; i++) {
                // Each entry holds the group item of one root item; that value is matched against
                // the selection.
                int sharedItemIndex = groupingProperties[i];
                if (itemIndices.BinarySearch(sharedItemIndex) >= 0) {
                    groupedDiscItems.Add(i);
                    AddToRemovedGroupItems(sharedItemIndex, removedGroupItems);
                }
            }
        }
        void PrepareDataForGroupedFieldCore(IPivotCacheField field, List<int> itemIndices, List<int> groupedDiscItems, List<int> removedGroupItems) {
            PivotCacheDiscreteGroupingProperties groupingProperties = field.FieldGroup.DiscreteGroupingProperties;
            for (int i = 0; i < groupingProperties.Count; i++) {
                // Here the selection lists discrete positions, not group item values.
                if (itemIndices.BinarySearch(i) >= 0) {
                    int sharedItemIndex = groupingProperties[i];
                    groupedDiscItems.Add(i);
                    AddToRemovedGroupItems(sharedItemIndex, removedGroupItems);
                }
            }
        }
        /// <summary>
        /// Sorted insert without duplicates, so later binary searches work and RemoveGroupItems can
        /// walk it backwards.
        /// </summary>
        void AddToRemovedGroupItems(int value, List<int> removeGroupItems) {
            int index = removeGroupItems.BinarySearch(value);
            if (index < 0)
                removeGroupItems.Insert(~index, value);
        }
        void CreateNewField() {
            groupingFieldIndex = PivotGroupItemsCommand.CreateNewField(rootField.Name, baseFieldIndex, PivotCache, RefreshInfo, true);
            groupingField = PivotCache.CacheFields[groupingFieldIndex];
            PivotCacheDiscreteGroupingProperties groupingProperties = groupingField.FieldGroup.DiscreteGroupingProperties;
            PivotCacheGroupItems groupItems = groupingField.FieldGroup.GroupItems;
            groupingProperties.CopyFrom(baseField.FieldGroup.DiscreteGroupingProperties);
            groupItems.CopyFromNoHistory(baseField.FieldGroup.GroupItems);
            // Each shared item becomes its own group item at the next index: with shared items [a,
            // b, c] and nothing copied, entries 0, 1, 2 point to items 0, 1, 2.
            foreach (IPivotCacheRecordValue sharedItem in baseField.SharedItems) {
                groupingProperties.AddCore(groupItems.Count);
                groupItems.AddCore(sharedItem.Clone());
            }
        }
        void GroupItems(List<int> groupedDiscItems, List<int> removedGroupItems, IPivotCacheItemRefreshInfo[] sharedItemIndices) {
            PivotCacheDiscreteGroupingProperties groupingProperties = groupingField.FieldGroup.DiscreteGroupingProperties;
            PivotCacheGroupItems groupItems = groupingField.FieldGroup.GroupItems;
            // Index the new group will have once removed items are gone: with 5 items and items 1
            // and 3 removed, it is appended at 5 and ends at 5 - 2 = 3.
            int newGroupItemIndex = groupItems.Count - removedGroupItems.Count;
            string groupName = GetGroupItemName(groupItems);
            groupItems.Add(new PivotCacheRecordOrdinalCharacterValue(groupName));
            for (int i = 0; i < groupingProperties.Count; i++) {
                // Entries in the selection now point to the new group; every other entry is either
                // split out of a partly selected group or shifted past removed items.
                if (groupedDiscItems.BinarySearch(i) >= 0) {
                    groupingProperties.RemoveAt(i);
                    groupingProperties.Insert(i, newGroupItemIndex);
                }
                else
                    UngroupGroupItemOrCorrectGroupItemIndex(groupingField, rootField, i, removedGroupItems, sharedItemIndices);
            }
            // Removal comes last so every index used above still refers to the list before
            // removal.
            RemoveGroupItems(groupItems, newGroupItemIndex, removedGroupItems, sharedItemIndices);
        }
        /// <summary>
        /// For one entry outside the selection: if its group item is being removed, the entry gets
        /// an item cloned from the root's shared item at the same position, appended at the end,
        /// and the old item's refresh info records the new index; otherwise its index drops by the
        /// count of removed items below it.
        /// </summary>
        public static void UngroupGroupItemOrCorrectGroupItemIndex(IPivotCacheField groupingField, IPivotCacheField rootField, int discGroupIndex, List<int> ungroupedGroupItems, IPivotCacheItemRefreshInfo[] sharedItemIndices) {
            PivotCacheDiscreteGroupingProperties groupingProperties = groupingField.FieldGroup.DiscreteGroupingProperties;
            PivotCacheGroupItems groupItems = groupingField.FieldGroup.GroupItems;
            int sharedItemIndex = groupingProperties[discGroupIndex];
            IPivotCacheItemRefreshInfo refreshInfo = sharedItemIndices[sharedItemIndex];
            int index = ungroupedGroupItems.BinarySearch(sharedItemIndex);
            if (index >= 0) {
                // Uses the current count, which already includes the new group and earlier split
                // items, so it names where this clone sits after removal.
                int newGroupItemIndex = groupItems.Count - ungroupedGroupItems.Count;
                groupingProperties.RemoveAt(discGroupIndex);
                groupingProperties.Insert(discGroupIndex, newGroupItemIndex);
                if (refreshInfo == null) {
                    refreshInfo = new PivotCacheUngroupItemRefreshInfo();
                    sharedItemIndices[sharedItemIndex] = refreshInfo;
                }
                refreshInfo.AddUngroupItem(newGroupItemIndex);
                groupItems.Add(rootField.SharedItems[discGroupIndex].Clone());
            }
            else {
                // The complement of the search result counts removed items below this one: with
                // removed [1, 3], an entry pointing at 4 gets offset 2 and now points at 2.
                int offset = ~index;
                if (offset > 0) {
                    groupingProperties.RemoveAt(discGroupIndex);
                    groupingProperties.Insert(discGroupIndex, sharedItemIndex - offset);
                }
                // The first entry seen for an item fixes where that item now lives.
                if (refreshInfo == null)
                    sharedItemIndices[sharedItemIndex] = new PivotCacheExistingItemRefreshInfo(sharedItemIndex - offset);
            }
        }
        public static void RemoveGroupItems(PivotCacheGroupItems groupItems, int? newGroupItemIndex, List<int> ungroupedGroupItems, IPivotCacheItemRefreshInfo[] sharedItemIndices) {
            // One shared info object marks every fully removed item, so setting its NewItemIndex
            // once sends all of them to the new group.
            PivotCacheGroupItemRefreshInfo removedGroupItemInfo = new PivotCacheGroupItemRefreshInfo(true);
            // Removing from the highest index down keeps the lower indexes valid.
            for (int i = ungroupedGroupItems.Count - 1; i >= 0; i--) {
                int index = ungroupedGroupItems[i];
                groupItems.RemoveAt(index);
                IPivotCacheItemRefreshInfo refreshInfo = sharedItemIndices[index];
                // Items already split by UngroupGroupItemOrCorrectGroupItemIndex keep their
                // ungroup info.
                if (refreshInfo == null)
                    sharedItemIndices[index] = removedGroupItemInfo;
            }
            // The first removed item's info shows where the merge target is stored, and the new
            // group's index is written there.
            if (newGroupItemIndex != null) {
                int index = ungroupedGroupItems[0];
                IPivotCacheItemRefreshInfo refreshInfo = sharedItemIndices[index];
                if (refreshInfo == removedGroupItemInfo)
                    removedGroupItemInfo.NewItemIndex = newGroupItemIndex.Value;
                else
                    ((PivotCacheUngroupItemRefreshInfo)refreshInfo).NewItemIndices.Add(newGroupItemIndex.Value);
            }
        }
        string GetGroupItemName(PivotCacheGroupItems groupItems) {
            IPivotCacheFieldNameCreationService nameCreationService = DocumentModel.GetService<IPivotCacheFieldNameCreationService>();
            if (nameCreationService == null)
                Exceptions.ThrowInvalidOperationException("Name for the group item can not be assigned: service is missing.");
            List<string> existingNames = new List<string>();
            // Only string group items count as existing names; other value kinds are skipped.
            for (int i = 0; i < groupItems.Count; i++) {
                IPivotCacheRecordValue groupItem = groupItems[i];
                if (groupItem.ValueType == PivotCacheRecordValueType.String) {
                    string value;
                    PivotCacheRecordOrdinalCharacterValue ordCharValue = groupItem as PivotCacheRecordOrdinalCharacterValue;
                    if (ordCharValue == null) {
                        PivotCacheRecordCharacterValue charValue = groupItem as PivotCacheRecordCharacterValue;
                        value = charValue.Value;
                    }
                    else
                        value = ordCharValue.Value;
                    existingNames.Add(value);
                }
            }
            // The service derives from Group a name not in the list.
            return nameCreationService.GetNewName("Group", existingNames);
        }
    }
    #endregion
}
