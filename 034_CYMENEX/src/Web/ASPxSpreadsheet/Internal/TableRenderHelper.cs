/*
 * Collects the tables, pivot tables and autofilter buttons of the active worksheet that fall
 * inside the visible tiles, and turns them into JSON-ready objects for a client callback.
 * ProcessTables is the entry point. It stores the tile map, clears the previous results, gathers
 * the distinct tables and pivot tables that touch any tile, records each one, and then handles the
 * sheet's own autofilter. The four lists and the two sheet-filter flags are state filled by that
 * pass. The Get...CallbackResult and ...ExistsOnSheet methods read that state, so they report
 * meaningful data only after ProcessTables has run. Table properties, column types and button
 * kinds are packed into byte bit masks, and filter images are sent as enum names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    /// <summary>
    /// Holds the results of the latest ProcessTables pass, and each call replaces them. The
    /// worksheet is read once in the constructor, so later changes of the active sheet are not seen
    /// by an existing instance.
    /// </summary>
    public class TableRenderHelper {
        protected Worksheet ActiveSheet { get; private set; }
        /// <summary>
        /// Null until ProcessTables assigns it. GetVisibleTables, GetVisiblePivotTables and
        /// ProcessAutoFilter all read it, so they depend on that call coming first.
        /// </summary>
        protected Dictionary<TilePosition, CellRange> VisibleTiles { get; private set; }
        protected WebDocumentLayout Layout { get; private set; }

        protected InnerSpreadsheetControl InnerControl { get; private set; }

        internal List<AutoFilterJSON> AutoFilters { get; private set; }
        internal List<TableInfoJSON> TableInfos { get; private set; }
        internal List<PivotTableInfoJSON> PivotTableInfos { get; private set; }
        internal List<PivotTableAutoFilterJSON> PivotTableAutoFilters { get; private set; }

        internal bool IsSheetFilterEnabled { get; private set; }
        internal bool IsSheetFilterApplied { get; private set; }

        public TableRenderHelper(WebDocumentLayout layout, WebSpreadsheetControl innerControl) {
            Layout = layout;
            ActiveSheet = layout.DocumentModel.ActiveSheet;
            InnerControl = innerControl.InnerControl;
            TableInfos = new List<TableInfoJSON>();
            PivotTableInfos = new List<PivotTableInfoJSON>();
            AutoFilters = new List<AutoFilterJSON>();
            PivotTableAutoFilters = new List<PivotTableAutoFilterJSON>();
        }

        public void ProcessTables(Dictionary<TilePosition, CellRange> visibleTiles) {
            VisibleTiles = visibleTiles;
            // Clearing first makes the lists describe only the current tiles, and it resets both
            // sheet-filter flags to false. A sheet with no autofilter therefore reports false for
            // both.
            ClearTablesInfo();
            foreach (Table table in GetVisibleTables())
                ProcessTable(table);
            foreach (PivotTable pivotTable in GetVisiblePivotTables())
                ProcessPivotTable(pivotTable);
            // The sheet filter runs after all tables, so its buttons come after the table buttons
            // in AutoFilters.
            ProcessSheetAutoFilter();
        }

        protected void ProcessSheetAutoFilter() {
            SheetAutoFilter filter = ActiveSheet.AutoFilter;
            // ProcessAutoFilter already returns early for a null filter, so it can run before the
            // null check. The flags are set whenever a filter object exists, even if it is
            // disabled or has no columns and so produced no buttons.
            ProcessAutoFilter(filter);
            if (filter != null) {
                IsSheetFilterEnabled = filter.Enabled;
                IsSheetFilterApplied = filter.IsNonDefault;
            }
        }

        public List<object> GetTablesCallbackResult() {
            List<object> result = new List<object>();
            foreach (TableInfoJSON info in TableInfos)
                result.Add(info.Serialize());
            return result;
        }

        public List<object> GetPivotTablesCallbackResult() {
            List<object> result = new List<object>();
            foreach (PivotTableInfoJSON info in PivotTableInfos)
                result.Add(info.Serialize());
            return result;
        }

        public List<object> GetAutoFiltersCallbackResult() {
            List<object> result = new List<object>();
            foreach (AutoFilterJSON info in AutoFilters)
                result.Add(info.Serialize());
            return result;
        }

        public List<object> GetPivotTableAutoFiltersCallbackResult() {
            List<object> result = new List<object>();
            foreach (PivotTableAutoFilterJSON info in PivotTableAutoFilters)
                result.Add(info.Serialize());
            return result;
        }

        public Hashtable GetSheetFilterStateCallbackResult() {
            // Both values come from the last ProcessSheetAutoFilter run. They stay false when the
            // sheet has no autofilter.
            return new Hashtable { { "applied", IsSheetFilterApplied }, { "enabled", IsSheetFilterEnabled } };
        }

        /// <summary>
        /// Counts only tables found in the visible tiles during the last pass, not every table on
        /// the sheet.
        /// </summary>
        public bool TableExistsOnSheet() {
            return TableInfos.Count > 0;
        }
        public bool PivotTableExistsOnSheet() {
            return PivotTableInfos.Count > 0;
        }
        public bool AutoFiltersExistsOnSheet() {
            return AutoFilters.Count > 0;
        }
        public bool PivotTableAutoFiltersExistsOnSheet() {
            return PivotTableAutoFilters.Count > 0;
        }

        /// <summary>
        /// A table that spans several tiles is returned by each of those tile queries. AddTables
        /// keeps only its first occurrence, so the result follows the enumeration order of the tile
        /// dictionary.
        /// </summary>
        protected List<Table> GetVisibleTables() {
            List<Table> result = new List<Table>();
            foreach (CellRange visibleTilesRange in VisibleTiles.Values) {
                List<Table> tileTables = ActiveSheet.Tables.GetItems(visibleTilesRange, true);
                AddTables(result, tileTables);
            }
            return result;
        }

        protected void AddTables(List<Table> visibleTables, List<Table> tileTables) {
            foreach (Table currentTable in tileTables) {
                // The List.Contains check keeps each table once no matter how many tiles it
                // overlaps.
                if (!visibleTables.Contains(currentTable))
                    visibleTables.Add(currentTable);
            }
        }

        /// <summary>
        /// Works like GetVisibleTables, but for pivot tables: per-tile results are merged without
        /// duplicates.
        /// </summary>
        protected List<PivotTable> GetVisiblePivotTables() {
            List<PivotTable> result = new List<PivotTable>();
            foreach (CellRange visibleTilesRange in VisibleTiles.Values) {
                List<PivotTable> tilePivotTables = ActiveSheet.PivotTables.GetItems(visibleTilesRange, true);
                AddPivotTables(result, tilePivotTables);
            }
            return result;
        }

        protected void AddPivotTables(List<PivotTable> visiblePivotTables, List<PivotTable> tilePivotTables) {
            foreach (PivotTable tilePivotTable in tilePivotTables) {
                if (!visiblePivotTables.Contains(tilePivotTable))
                    visiblePivotTables.Add(tilePivotTable);
            }
        }

        protected void ClearTablesInfo() {
            TableInfos.Clear();
            AutoFilters.Clear();
            PivotTableInfos.Clear();
            PivotTableAutoFilters.Clear();
            IsSheetFilterEnabled = IsSheetFilterApplied = false;
        }

        protected void ProcessTable(Table table) {
            // The mask packs the boolean table options, and the range is sent as a
            // left/top/right/bottom list produced by ConvertCellRangeToLTRB.
            byte tablePropertiesMask = PackTableProperties(table);
            List<int> range = SpreadsheetRenderHelper.ConvertCellRangeToLTRB(table.Range);
            string tableName = table.Name;
            TableInfos.Add(new TableInfoJSON(tableName, tablePropertiesMask, range));
            // A table adds filter buttons only when its filter button is shown and its autofilter
            // has a range. ProcessAutoFilter then also requires the filter to be enabled with at
            // least one column.
            if (IsTableHeaderVisible(table))
                ProcessAutoFilter(table.AutoFilter);
        }

        /// <summary>
        /// Builds one pivot entry: the source reference as an expression string, the top-left
        /// location, five display flags, every area of the whole range, the data area, and the row
        /// and column fields. The pivot's filter buttons are added to PivotTableAutoFilters before
        /// the entry itself is added to PivotTableInfos.
        /// </summary>
        protected void ProcessPivotTable(PivotTable pivotTable) {
            PivotTableInfoJSON pivotTableInfo = new PivotTableInfoJSON(pivotTable.Name);
            pivotTableInfo.SetReference(pivotTable.Cache.Source.GetExpressionString(InnerControl.DocumentModel.DataContext));
            CellPosition loc = pivotTable.WholeRange.TopLeft;
            // The location is a one-cell range at the pivot's top-left corner, so the reference
            // string names a single cell.
            pivotTableInfo.SetLocation(PivotTableCommandBase.CreateReferenceString(ActiveSheet, new CellRange(ActiveSheet, loc, loc)));
            // AddProperty takes only a bool with no name. The five values are therefore told apart
            // solely by this call order: headers, row headers, column headers, row stripes, column
            // stripes.
            pivotTableInfo.AddProperty(pivotTable.ShowHeaders);
            pivotTableInfo.AddProperty(pivotTable.StyleInfo.ShowRowHeaders);
            pivotTableInfo.AddProperty(pivotTable.StyleInfo.ShowColumnHeaders);
            pivotTableInfo.AddProperty(pivotTable.StyleInfo.ShowRowStripes);
            pivotTableInfo.AddProperty(pivotTable.StyleInfo.ShowColumnStripes);
            // The whole range can consist of several areas, and each area is sent as its own LTRB
            // list.
            for (int i = 0; i < pivotTable.WholeRange.AreasCount; i++) {
                CellRange areaRange = pivotTable.WholeRange.GetAreaByIndex(i);
                pivotTableInfo.AddRange(SpreadsheetRenderHelper.ConvertCellRangeToLTRB(areaRange));
            }
            CellRangeBase valueRange = pivotTable.Worksheet.PivotSelection.SetSelection(pivotTable, SelectPivotType.Data);
            // When SetSelection returns null for the data area, the value range is simply left
            // unset.
            if(valueRange != null)
                pivotTableInfo.SetValueRange(SpreadsheetRenderHelper.ConvertCellRangeToLTRB(valueRange));
            for (int i = 0; i < pivotTable.RowFields.Count; i++) {
                // Entries with a negative FieldIndex are skipped. As a result, only non-negative
                // indices reach the Fields and CacheFields lookups below.
                if (pivotTable.RowFields[i].FieldIndex >= 0) {
                    int fieldIndex = pivotTable.RowFields[i];
                    PivotTableFieldJSON field = new PivotTableFieldJSON(pivotTable.GetFieldCaption(fieldIndex), fieldIndex);
                    field.SetColumnType(GetAutoFilterColumnType(pivotTable, fieldIndex));
                    field.SetSortType(pivotTable.Fields[fieldIndex].SortType);
                    PivotFilterType filterType;
                    field.SetFilterState(GetFilterState(pivotTable, pivotTable.Fields[fieldIndex], fieldIndex, out filterType));
                    field.SetFilterType(filterType);
                    pivotTableInfo.AddRow(field.Serialize());
                }
            }
            // Same handling as the row fields, but the results go to the column list.
            for (int i = 0; i < pivotTable.ColumnFields.Count; i++) {
                if (pivotTable.ColumnFields[i].FieldIndex >= 0) {
                    int fieldIndex = pivotTable.ColumnFields[i];
                    PivotTableFieldJSON field = new PivotTableFieldJSON(pivotTable.GetFieldCaption(fieldIndex), fieldIndex);
                    field.SetColumnType(GetAutoFilterColumnType(pivotTable, fieldIndex));
                    field.SetSortType(pivotTable.Fields[fieldIndex].SortType);
                    PivotFilterType filterType;
                    field.SetFilterState(GetFilterState(pivotTable, pivotTable.Fields[fieldIndex], fieldIndex, out filterType));
                    field.SetFilterType(filterType);
                    pivotTableInfo.AddColumn(field.Serialize());
                }
            }
            ProcessPivotTableAutoFilters(pivotTable);
            PivotTableInfos.Add(pivotTableInfo);
        }

        /// <summary>
        /// Builds the filter-state flags for one pivot field. Hidden items add ItemFilter. If the
        /// field's cache group uses range grouping, every filter on the group's FieldBase sets
        /// filterType, and each non-measure one adds LabelFilter. The first filter on the field
        /// itself then overrides filterType and adds ValueFilter and/or LabelFilter. For example, a
        /// field with two hidden items and a measure filter yields ItemFilter | ValueFilter.
        /// </summary>
        protected byte GetFilterState(PivotTable pivotTable, PivotField field, int fieldIndex, out PivotFilterType filterType) {
            PivotFieldFilterState result = PivotFieldFilterState.None;
            filterType = PivotFilterType.None;
            if (field.Items.HiddenItemsCount > 0)
                result |= PivotFieldFilterState.ItemFilter;
            IPivotCacheField cachedField = GetCachedFieldByField(pivotTable, fieldIndex);
            if (cachedField != null && cachedField.FieldGroup.RangeGroupingProperties.GroupBy != PivotCacheGroupValuesBy.Unknown) {
                for (int j = 0; j < pivotTable.Filters.Count; j++) {
                    if (pivotTable.Filters[j].FieldIndex == cachedField.FieldGroup.FieldBase) {
                        filterType = pivotTable.Filters[j].FilterType;
                        if (!pivotTable.Filters[j].IsMeasureFilter)
                            result |= PivotFieldFilterState.LabelFilter;
                    }
                }
            }
            for (int j = 0; j < pivotTable.Filters.Count; j++) {
                if (pivotTable.Filters[j].FieldIndex == fieldIndex) {
                    filterType = pivotTable.Filters[j].FilterType;
                    if (pivotTable.Filters[j].IsMeasureFilter)
                        result |= PivotFieldFilterState.ValueFilter;
                    if (pivotTable.Filters[j].IsLabelFilter)
                        result |= PivotFieldFilterState.LabelFilter;
                    // Returns on the first direct match, so later filters on the same field are
                    // ignored.
                    return (byte)result;
                }
            }
            return (byte)result;
        }

        /// <summary>
        /// Returns null when the cache is missing or has no fields. Any exception from the indexer,
        /// such as an index past the end, also yields null instead of propagating.
        /// </summary>
        protected IPivotCacheField GetCachedFieldByField(PivotTable pivotTable, int fieldIndex) {
            IPivotCacheField cachedField = null;
            if (pivotTable.Cache != null && pivotTable.Cache.CacheFields != null && pivotTable.Cache.CacheFields.Count > 0) {
                try {
                    cachedField = pivotTable.Cache.CacheFields[fieldIndex];
                }
                catch { }
            }
            return cachedField;
        }

        /// <summary>
        /// Walks the pivot's cached layout cells and emits one entry for each cell flagged with a
        /// filter button. The hot zone is built only to ask whether a filter or sort is applied
        /// there, which decides the image.
        /// </summary>
        protected void ProcessPivotTableAutoFilters(PivotTable pivotTable) {
            foreach (KeyValuePair<CellPosition, PivotLayoutCellInfo> item in pivotTable.LayoutCellCache.GetCellInfos()) {
                CellPosition info = item.Key;
                PivotLayoutCellInfo cellInfo = item.Value;
                if (cellInfo.FilterButton) {
                    PivotTableFilterHotZone hotZoneFilterButton = new PivotTableFilterHotZone(InnerControl, info);
                    int columnIndex = cellInfo.FieldIndex;
                    hotZoneFilterButton.FieldIndex = columnIndex;
                    hotZoneFilterButton.IsRowFilter = cellInfo.RowFieldsFilter;
                    hotZoneFilterButton.IsPageFilter = cellInfo.PageFilterButton;
                    AutoFilterImageType imageType = GetAutoFilterImageType(hotZoneFilterButton);
                    byte pivotTableFilterButtonType = GetPivotTableFilterButtonType(cellInfo);
                    // The entry carries the cell position, the field index and indices, the image
                    // type as its enum name, and the button-type mask.
                    PivotTableAutoFilterJSON pivotTableFilter = new PivotTableAutoFilterJSON(info, cellInfo.FieldIndex, cellInfo.FieldIndices, imageType.ToString(), pivotTableFilterButtonType);
                    PivotTableAutoFilters.Add(pivotTableFilter);
                }
            }
        }

        protected bool ShouldRenderAutoFilterImage(Table table) {
            return table.AutoFilter.Enabled && table.ShowAutoFilterButton;
        }

        protected bool IsTableHeaderVisible(Table table) {
            return table.ShowAutoFilterButton && table.AutoFilter.Range != null;
        }

        /// <summary>
        /// Scans the layout's tile pages, treating a non-negative LookupItem result as present. The
        /// column and row flags accumulate across pages, so the column can be found on one page and
        /// the filter's top row on another.
        /// </summary>
        protected bool IsAutoFilterColumnVisible(AutoFilterBase filter, int filterColumnIndex) {
            bool columnVisible = false;
            bool rowVisible = false;
            foreach (TilePosition tilePosition in Layout.TilePages.Keys) {
                CellRange tileRange = filter.Range;
                Page page = Layout.TilePages[tilePosition];
                if (page.GridColumns.LookupItem(filterColumnIndex) >= 0)
                    columnVisible = true;
                if (page.GridRows.LookupItem(tileRange.TopLeft.Row) >= 0)
                    rowVisible = true;
                if (columnVisible && rowVisible)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets one flag per enabled option. For example, a table with a header row and banded rows
        /// yields HeaderRow | BandedRows. The byte cast keeps only the low eight bits of the mask.
        /// </summary>
        protected byte PackTableProperties(Table table) {
            TablePropertiesMask mask = TablePropertiesMask.None;
            if (IsAutoFilterSortedOrFiltered(table.AutoFilter))
                mask |= TablePropertiesMask.FilteredOrSorted;
            if (table.HasHeadersRow)
                mask |= TablePropertiesMask.HeaderRow;
            if (table.HasTotalsRow)
                mask |= TablePropertiesMask.TotalRow;
            if (table.ShowColumnStripes)
                mask |= TablePropertiesMask.BandedColumns;
            if (table.ShowRowStripes)
                mask |= TablePropertiesMask.BandedRows;
            if (table.ShowFirstColumn)
                mask |= TablePropertiesMask.FirstColumn;
            if (table.ShowLastColumn)
                mask |= TablePropertiesMask.LastColumn;
            if (table.AutoFilter.Enabled)
                mask |= TablePropertiesMask.IsFilterEnabled;
            return (byte)mask;
        }

        /// <summary>
        /// A filter counts as sorted or filtered when its sort state is non-default or any filter
        /// column is non-default. A missing, disabled or column-less filter always counts as
        /// neither.
        /// </summary>
        protected bool IsAutoFilterSortedOrFiltered(AutoFilterBase filter) {
            if (!HasAutoFilter(filter))
                return false;
            if (!filter.SortState.IsDefault)
                return true;
            foreach (AutoFilterColumn column in filter.FilterColumns) {
                if (column.IsNonDefault)
                    return true;
            }
            return false;
        }

        protected bool HasAutoFilter(AutoFilterBase filter) {
            if (filter == null)
                return false;
            // A filter must be enabled and have at least one filter column before it produces
            // buttons or counts as filtered.
            return filter.Enabled && filter.FilterColumns.Count > 0;
        }

        /// <summary>
        /// Emits one button entry per visible header cell of an autofilter. The filter's column
        /// span is clamped to the bounding box of the visible tiles, and the header row is the
        /// filter range's top row. The whole filter is skipped when its top-left cell lies outside
        /// that box and the clamped span is a single column, or when the header row is hidden.
        /// </summary>
        protected void ProcessAutoFilter(AutoFilterBase filter) {
            if (!HasAutoFilter(filter))
                return;
            CellRange visibleRange = GetVisibleRange(VisibleTiles);
            CellRange range = filter.Range;
            // Example: a filter over columns 1..5 with a visible box over columns 0..3 gives start
            // 1 and end 3.
            int filterStartColumnIndex = Math.Max(range.TopLeft.Column, visibleRange.TopLeft.Column);
            int filterEndColumnIndex = Math.Min(range.BottomRight.Column, visibleRange.BottomRight.Column);
            int rowIndex = range.TopLeft.Row;
            bool cellOutsideCurrentTile = !visibleRange.ContainsCell(range.TopLeft.Column, range.TopLeft.Row);
            if (cellOutsideCurrentTile && (filterStartColumnIndex == filterEndColumnIndex))
                return;
            if (!ActiveSheet.IsRowVisible(rowIndex))
                return;
            bool columnActive;
            for (int columnIndex = filterStartColumnIndex; columnIndex <= filterEndColumnIndex; columnIndex++) {
                if (ActiveSheet.IsColumnVisible(columnIndex)) {
                    AutoFilterImageType imageType = GetAutoFilterImageType(filter, columnIndex);
                    byte columnType = GetAutoFilterColumnType(filter, columnIndex);
                    // FilterColumns is indexed relative to the filter's first column; for example,
                    // column 3 of a filter starting at column 1 reads FilterColumns[2]. The flag
                    // is true when that column's filter is in its default state.
                    columnActive = !filter.FilterColumns[columnIndex - range.TopLeft.Column].IsNonDefault;
                    CellPosition pos = new CellPosition(columnIndex, rowIndex);
                    CellRange mergedRange = ActiveSheet.MergedCells.GetMergedCellRange(pos);
                    bool internalMergedRangeCell = false;
                    // Inside a merged header, only the merge's last column emits a button, and it
                    // is placed at the merge's top-left cell. The other merged columns emit
                    // nothing. For example, with C1:D1 merged, column D yields a button at C1 and
                    // column C is skipped.
                    if (mergedRange != null) {
                        if (pos.Column == mergedRange.BottomRight.Column) {
                            pos = mergedRange.TopLeft;
                        }
                        else
                            internalMergedRangeCell = true;
                    }
                    if (!internalMergedRangeCell)
                        AutoFilters.Add(new AutoFilterJSON(pos.Column, pos.Row, columnActive, columnType, imageType.ToString()));
                }
            }
        }

        /// <summary>
        /// Returns the bounding box of all visible tiles, with minimums starting at the sheet's
        /// last index and shrinking to fit. For example, tiles A1:J20 and K1:T20 give A1:T20.
        /// </summary>
        CellRange GetVisibleRange(Dictionary<TilePosition, CellRange> visibleTiles) {
            int maxColumnIndex = 1, maxRowIndex = -1;
            int minColumnIndex = ActiveSheet.MaxColumnCount - 1, minRowIndex = ActiveSheet.MaxRowCount - 1;
            foreach (CellRange range in VisibleTiles.Values) {
                if (range.TopLeft.Column < minColumnIndex)
                    minColumnIndex = range.TopLeft.Column;
                if (range.TopLeft.Row < minRowIndex)
                    minRowIndex = range.TopLeft.Row;
                if (range.BottomRight.Column > maxColumnIndex)
                    maxColumnIndex = range.BottomRight.Column;
                if (range.BottomRight.Row > maxRowIndex)
                    maxRowIndex = range.BottomRight.Row;
            }
            return new CellRange(ActiveSheet, new CellPosition(minColumnIndex, minRowIndex), new CellPosition(maxColumnIndex, maxRowIndex));
        }

        /// <summary>
        /// Converts the absolute sheet column into the filter-relative index that
        /// CalculateAutoFilterImage expects.
        /// </summary>
        internal AutoFilterImageType GetAutoFilterImageType(AutoFilterBase filter, int columnIndex) {
            int relativeColumnIndex = columnIndex - filter.Range.TopLeft.Column;
            return CalculateAutoFilterImage(filter, relativeColumnIndex);
        }

        /// <summary>
        /// Combines the filtered and sort-direction state into one image. Filter plus sort gives
        /// FilteredAndAscending or FilteredAndDescending, filter alone gives Filtered, sort alone
        /// gives Ascending or Descending, and neither gives DropDown.
        /// </summary>
        internal AutoFilterImageType GetAutoFilterImageType(PivotTableFilterHotZone hotZone) {
            if (hotZone.IsFilterApplied) {
                if (hotZone.IsSortApplied) {
                    if (!hotZone.SortTypeDescending)
                        return AutoFilterImageType.FilteredAndAscending;
                    return AutoFilterImageType.FilteredAndDescending;
                }
                return AutoFilterImageType.Filtered;
            }
            if (hotZone.IsSortApplied) {
                if (!hotZone.SortTypeDescending)
                    return AutoFilterImageType.Ascending;
                return AutoFilterImageType.Descending;
            }
            return AutoFilterImageType.DropDown;
        }

        /// <summary>
        /// Asks SuggestedFilterTypeInfo to classify the data cells of one filter column. The Text,
        /// Number and Date flags are added independently, so mixed data can set more than one.
        /// </summary>
        protected byte GetAutoFilterColumnType(AutoFilterBase filter, int columnIndex) {
            int rowIndex = filter.Range.TopLeft.Row;
            ColumnFilterTypeMask type = ColumnFilterTypeMask.None;
            if (filter != null) {
                SuggestedFilterTypeInfo info = new SuggestedFilterTypeInfo();
                int relativeColumnIndex = columnIndex - filter.Range.TopLeft.Column;
                CellRange columnRange = filter.FilterColumns[relativeColumnIndex].GetColumnRange(filter.GetDataRange());
                info.Calculate(columnRange);
                if (info.IsTextFilter)
                    type |= ColumnFilterTypeMask.Text;
                if (info.IsNumberFilter)
                    type |= ColumnFilterTypeMask.Number;
                if (info.IsDateTimeFilter)
                    type |= ColumnFilterTypeMask.Date;
            }
            return (byte)type;
        }
        /// <summary>
        /// Sets exactly one flag. Date is used when the field is judged to contain dates. Otherwise
        /// Number is used when the shared items hold non-dates and only numbers, and Text in all
        /// remaining cases.
        /// </summary>
        protected byte GetAutoFilterColumnType(PivotTable pivotTable, int fieldIndex) {
            ColumnFilterTypeMask type = ColumnFilterTypeMask.None;
            if (IsPivotTableAutoFilterDoNotContainsDate(pivotTable, fieldIndex)) {
                PivotCacheSharedItemsCollection sharedItems = pivotTable.Cache.CacheFields[fieldIndex].SharedItems;
                if (sharedItems.ContainsNonDate && sharedItems.ContainsOnlyNumbers)
                    type |= ColumnFilterTypeMask.Number;
                else
                    type |= ColumnFilterTypeMask.Text;
            } else {
                type |= ColumnFilterTypeMask.Date;
            }
            return (byte)type;
        }

        /// <summary>
        /// Discrete grouping makes the field count as non-date, and any range grouping makes it
        /// count as date. Without grouping, the result is the shared items' ContainsNonDate flag.
        /// </summary>
        protected bool IsPivotTableAutoFilterDoNotContainsDate(PivotTable pivotTable, int fieldIndex) {
            IPivotCacheField cacheField = pivotTable.Cache.CacheFields[fieldIndex];
            if (cacheField.FieldGroup.DiscreteGroupingProperties.Count > 0)
                return true;
            if (cacheField.FieldGroup.RangeGroupingProperties.GroupBy != PivotCacheGroupValuesBy.Unknown)
                return false;
            return cacheField.SharedItems.ContainsNonDate;
        }

        /// <summary>
        /// A column gets an image only when its button is shown and not marked hidden.
        /// </summary>
        protected bool ColumnHasAutoFilterImage(AutoFilterColumn filterColumn) {
            return filterColumn.ShowFilterButton && !filterColumn.HiddenAutoFilterButton;
        }

        /// <summary>
        /// Returns None when the column has no button. Otherwise the image depends on whether the
        /// column's filter is non-default and on whether it has a sort condition and in which
        /// direction. For example, a default-filter column sorted descending gives Descending.
        /// </summary>
        internal AutoFilterImageType CalculateAutoFilterImage(AutoFilterBase filter, int filterColumnIndex) {
            AutoFilterColumn column = filter.FilterColumns[filterColumnIndex];
            SortCondition columnSortInfo = GetFilterSortCondition(filter, filterColumnIndex);
            if (!ColumnHasAutoFilterImage(column))
                return AutoFilterImageType.None;
            if (column.IsNonDefault) {
                if (columnSortInfo == null)
                    return AutoFilterImageType.Filtered;
                if (!columnSortInfo.Descending)
                    return AutoFilterImageType.FilteredAndAscending;
                return AutoFilterImageType.FilteredAndDescending;
            }
            else {
                if (columnSortInfo == null)
                    return AutoFilterImageType.DropDown;
                if (!columnSortInfo.Descending)
                    return AutoFilterImageType.Ascending;
                return AutoFilterImageType.Descending;
            }
        }

        /// <summary>
        /// Matches sort conditions by the absolute column where their reference starts, and the
        /// first match wins. For example, a filter starting at column 2 with relative index 1 looks
        /// for a condition starting at column 3.
        /// </summary>
        protected SortCondition GetFilterSortCondition(AutoFilterBase filter, int filterColumnIndex) {
            SortState state = filter.SortState;
            for (int i = 0, count = state.SortConditions.Count; i < count; i++) {
                SortCondition cond = state.SortConditions[i];
                if (cond.SortReference.TopLeft.Column == filter.Range.TopLeft.Column + filterColumnIndex)
                    return cond;
            }
            return null;
        }

        /// <summary>
        /// The row, page and label bits are set independently, so a single cell can report several
        /// of them at once.
        /// </summary>
        protected byte GetPivotTableFilterButtonType(PivotLayoutCellInfo cellInfo) {
            PivotTableFilterButtonType type = PivotTableFilterButtonType.None;
            if (cellInfo.RowFieldsFilter)
                type |= PivotTableFilterButtonType.RowFilter;
            if (cellInfo.PageFilterButton)
                type |= PivotTableFilterButtonType.PageFilter;
            if (cellInfo.LabelFilterButton)
                type |= PivotTableFilterButtonType.LabelFilter;
            return (byte)type;
        }
    }
}
