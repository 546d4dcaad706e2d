/*
 * Reconciles a pivot table with its new cache, given the cache it used before. GenerateRefreshInfo
 * matches new cache fields to old ones by name. For each field it records the old index and, where
 * needed, either a reset flag or a shared-item conversion table in a PivotTableCacheRefreshInfo.
 * When the cache was newly created rather than reused, the old non-database fields and calculated
 * items are carried into it. The collected refresh info then goes to the table's calculation info,
 * slicers and timelines.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Services;
namespace CYMENEX.SyvoRia.Model
{
    public class PivotTableCacheChangedNotificationCommand : PivotCacheErrorHandledCommand
    {
        /// <summary>
        /// One flag per old cache field, by old position, telling whether that field's shared items
        /// held a blank; it is filled by GenerateRefreshInfo and passed to CreateNonDatabaseFields.
        /// </summary>
        bool[] previousSharedItemsContainBlank;
        /// <summary>
        /// Names of the mapped new cache fields in order; CreateNonDatabaseFields receives them.
        /// </summary>
        readonly List<string> existingNames = new List<string>();
        readonly PivotCache oldCache;
        readonly PivotTable pivotTable;
        readonly bool existingCacheUsed;
        readonly PivotTableCacheRefreshInfo refreshInfo = new PivotTableCacheRefreshInfo();
        /// <summary>
        /// Copies of the old cache's non-database fields, each mapped to its index in the old
        /// cache.
        /// </summary>
        readonly Dictionary<IPivotCacheField, int> nonDatabaseFields = new Dictionary<IPivotCacheField, int>();
        public PivotTableCacheChangedNotificationCommand(IErrorHandler errorHandler, PivotTable pivotTable, PivotCache oldCache, bool existingCacheUsed)
            : base(errorHandler, pivotTable.Cache)
        {
            this.pivotTable = pivotTable;
            this.oldCache = oldCache;
            this.existingCacheUsed = existingCacheUsed;
        }
        protected internal override void ExecuteCore()
        {
            // Must run first, because it fills the state that CreateNonDatabaseFields and
            // CorrectCalculatedItems read.
            GenerateRefreshInfo();
            if (!existingCacheUsed)
            {
                IPivotCacheFieldNameCreationService pivotCacheFieldNameCreationService = DocumentModel.GetService<IPivotCacheFieldNameCreationService>();
                if (pivotCacheFieldNameCreationService == null)
                    throw new InvalidOperationException("Name for the field can not be assigned: service is missing.");
                PivotCacheRefreshCommand.CreateNonDatabaseFields(PivotCache, refreshInfo, nonDatabaseFields, pivotCacheFieldNameCreationService, existingNames, previousSharedItemsContainBlank, this.ErrorHandler);
                CorrectCalculatedItems();
            }
            pivotTable.CalculationInfo.OnPivotCacheRefreshed(PivotCache, this.ErrorHandler, refreshInfo);
            SlicerNotifications.OnPivotCacheRefreshed(pivotTable, refreshInfo);
            TimelineNotifications.OnPivotCacheRefreshed(pivotTable);
        }
        private void GenerateRefreshInfo()
        {
            previousSharedItemsContainBlank = new bool[this.oldCache.CacheFields.Count];
            Dictionary<string, int> oldCacheFieldIndicesByName = new Dictionary<string, int>();

            for (int i = 0; i < this.oldCache.CacheFields.Count; i++)
            {
                IPivotCacheField cacheField = this.oldCache.CacheFields[i];
                previousSharedItemsContainBlank[i] = cacheField.SharedItems.ContainsBlank;
                // Dictionary.Add throws on a repeated key, so the old cache's field names must be
                // distinct.
                oldCacheFieldIndicesByName.Add(cacheField.Name, i);
                if (!cacheField.DatabaseField)
                {
                    PivotCacheField nonDatabaseField = new PivotCacheField(DocumentModel);
                    nonDatabaseField.CopyFrom(cacheField as PivotCacheField);
                    this.nonDatabaseFields.Add(nonDatabaseField, i);
                }
            }

            for (int i = 0; i < this.PivotCache.CacheFields.Count; i++)
            {
                string name = this.PivotCache.CacheFields[i].Name;
                int oldIndex;
                PivotTableCacheRefreshFieldInfo refreshFieldInfo = null;
                // A field with no same-named old field gets old index -1 and a reset flag, because
                // there are no old items to map.
                if (!oldCacheFieldIndicesByName.TryGetValue(name, out oldIndex))
                {
                    oldIndex = -1;
                    refreshFieldInfo = new PivotTableCacheRefreshFieldInfo();
                    refreshFieldInfo.ResetFieldItems = true;
                }
                else
                {
                    IPivotCacheField oldCacheField = this.oldCache.CacheFields[oldIndex];
                    if (!oldCacheField.DatabaseField)
                    {
                        // For a newly created cache, old non-database fields are recreated later
                        // by CreateNonDatabaseFields, so this field gets no info, index mapping or
                        // name here.
                        if (!existingCacheUsed)
                            continue;
                        refreshFieldInfo = new PivotTableCacheRefreshFieldInfo();
                        refreshFieldInfo.ResetFieldItems = true;
                    }
                    else
                    {
                        IPivotCacheField newCacheField = PivotCache.CacheFields[i];
                        // The old field was grouped. A reused cache keeps its own grouping, so
                        // items reset. A new cache inherits the old grouping, repointed at this
                        // field's index, and range grouping is then corrected.
                        if (oldCacheField.FieldGroup.GroupItems.Count > 0)
                        {
                            if (existingCacheUsed)
                            {
                                refreshFieldInfo = new PivotTableCacheRefreshFieldInfo();
                                refreshFieldInfo.ResetFieldItems = true;
                            }
                            else
                            {
                                newCacheField.FieldGroup.CopyFrom(oldCacheField.FieldGroup);
                                newCacheField.FieldGroup.FieldBase = i;
                                PivotCacheRefreshCommand.CorrectRangeGrouping(this.PivotCache, this.refreshInfo, newCacheField, oldCacheField.SharedItems.ContainsBlank, this.ErrorHandler);
                            }
                        }
                        else
                        {
                            // A field that is grouped only in the new cache cannot map its old
                            // items, so they reset.
                            if (newCacheField.FieldGroup.GroupItems.Count > 0)
                                refreshFieldInfo = new PivotTableCacheRefreshFieldInfo() { ResetFieldItems = true };
                            else
                                refreshFieldInfo = AddPreviousSharedItemsCore(newCacheField, oldCacheField.SharedItems, !existingCacheUsed && (oldCacheField.FieldGroup.Parent >= 0));
                        }
                    }
                }
                if (refreshFieldInfo != null)
                    this.refreshInfo.FieldInfos.Add(refreshFieldInfo);
                // Recorded even when refreshFieldInfo is null, so every mapped field has an old
                // index, which is -1 for new fields.
                this.refreshInfo.AddNewToOldFieldIndices(i, oldIndex);
                existingNames.Add(name);
            }
        }
        /// <summary>
        /// Builds the old-to-new shared item index table for one field, possibly appending to the
        /// field's items. Example: old items [A,B,C] and new items [B,D] with saveOldItems false
        /// give A -1, B 0 and C -1, and flag new item 0 as already existing; with saveOldItems
        /// true, A and C are appended as unused items at 2 and 3.
        /// </summary>
        private PivotTableCacheRefreshFieldInfo AddPreviousSharedItemsCore(IPivotCacheField cacheField, PivotCacheSharedItemsCollection previousSharedItems, bool saveOldItems)
        {
            PivotCacheSharedItemsCollection newSharedItems = cacheField.SharedItems;
            PivotTableCacheRefreshFieldInfo companyInfo = new PivotTableCacheRefreshFieldInfo(previousSharedItems.Count, newSharedItems.Count);
            for (int i = 0; i < previousSharedItems.Count; i++)
            {
                IPivotCacheRecordValue item = previousSharedItems[i];
                // Calculated items are dropped when the cache is reused, and cloned onto the end
                // of a new cache's items.
                if (item.IsCalculatedItem)
                    if (existingCacheUsed)
                        companyInfo.SharedItemIndexConversionTable[i] = -1;
                    else
                    {
                        companyInfo.SharedItemIndexConversionTable[i] = newSharedItems.Count;
                        newSharedItems.Add(item.Clone());
                    }
                else
                {
                    int itemIndex = newSharedItems.IndexOf(item);
                    if (itemIndex < 0)
                    {
                        if (saveOldItems)
                        {
                            item = item.Clone();
                            item.IsUnusedItem = true;
                            companyInfo.SharedItemIndexConversionTable[i] = newSharedItems.Count;
                            newSharedItems.Add(item);
                        }
                        else
                            companyInfo.SharedItemIndexConversionTable[i] = -1;
                    }
                    else
                    {
                        companyInfo.SharedItemIndexConversionTable[i] = itemIndex;
                        companyInfo.AlreadyExistingItemTable[itemIndex] = true;
                    }
                }
            }
            return companyInfo;
        }
        /// <summary>
        /// Clones each calculated item of the old cache into the table's current cache and keeps
        /// only those that CorrectCalculatedItem accepts against the refresh info; it runs after
        /// the non-database fields have been recreated.
        /// </summary>
        private void CorrectCalculatedItems()
        {
            for (int i = 0; i < this.oldCache.CalculatedItems.Count; i++)
            {
                PivotCacheCalculatedItem item = this.oldCache.CalculatedItems[i];
                PivotCacheCalculatedItem newItem = new PivotCacheCalculatedItem(DocumentModel);
                newItem.CopyFrom(item, DocumentModel, DocumentModel.ActiveSheet, CellPositionOffset.None);
                if (PivotCacheRefreshCommand.CorrectCalculatedItem(newItem, refreshInfo, DataContext))
                    pivotTable.Cache.CalculatedItems.Add(newItem);
            }
        }
    }
}
