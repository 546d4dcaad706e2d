/*
 * Builds a tree of sunburst items from an argument reference, a value reference and an optional
 * color reference. UpdateData runs on construction and on OnDataChanged: it clears all state, asks
 * GetDataItem for one result per row, and keeps only new roots. Multilevel cell ranges go through
 * GetDataItemByCellRange, which reuses or creates an item per level, using the shared parentItems
 * map to find parents across rows. Once every row is added, UpdateValues rolls child values up
 * into their parents, and listeners get a Reset notification. currentPointIndex numbers every
 * created item and picks its color entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    #region SunburstDataSource

    public class SunburstDataSource : List<SunburstDataItem>, IChartDataSource {

        #region Fields

        /// <summary>
        /// Each call to CreateDataItem, for a root or a nested item alike, takes the next number.
        /// That number is also the index into Colors, and UpdateData resets it to 0.
        /// </summary>
        int currentPointIndex = 0;

        #endregion

        public SunburstDataSource(IDataReference arguments, IDataReference values, IDataReference colors) {
            Guard.ArgumentNotNull(arguments, "arguments");
            Guard.ArgumentNotNull(values, "values");

            this.Arguments = arguments;
            this.Values = values;
            this.Colors = colors;

            // Items are built at once, so the list reflects the references as soon as construction
            // ends.
            UpdateData();
        }

        #region Properties

        public IChartBase Parent { get; set; }
        public IDataReference ArgumentData { get { return Arguments; } }

        #endregion

        #region Public methods and events

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Colors may already be null, since the constructor does not require it.
        /// </summary>
        public void Dispose() {
            Arguments?.Dispose();
            Arguments = null;
            Values?.Dispose();
            Values = null;
            Colors?.Dispose();
            Colors = null;
        }

        /// <summary>
        /// Only the argument and value references are told of the change; colors are reread during
        /// the rebuild through CreateDataItem.
        /// </summary>
        public void OnDataChanged() {
            Arguments?.OnContentVersionChanged();
            Values?.OnContentVersionChanged();
            UpdateData();
        }

        /// <summary>
        /// The list is a read-only binding surface: no adding, editing, removing, searching or
        /// sorting, and the sort-related members throw NotSupportedException.
        /// </summary>
        public bool AllowNew { get { return false; } }
        public bool AllowEdit { get { return false; } }
        public bool AllowRemove { get { return false; } }
        public bool SupportsChangeNotification { get { return true; } }
        public bool SupportsSearching { get { return false; } }
        public bool SupportsSorting { get { return false; } }
        public bool IsSorted { get { return false; } }
        public PropertyDescriptor SortProperty { get { throw new NotSupportedException(); } }
        public ListSortDirection SortDirection { get { throw new NotSupportedException(); } }
        public object AddNew() { throw new NotSupportedException(); }
        public void AddIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        public void RemoveIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public void RemoveSort() { throw new NotSupportedException(); }

        #endregion

        #region Private data

        IDataReference Arguments { get; set; }
        IDataReference Values { get; set; }
        IDataReference Colors { get; set; }

        /// <summary>
        /// Holds the most recent item created at each level of a multilevel range (key = level h),
        /// paired with the total row index it came from. The next rows use it to merge repeated
        /// labels and to find parents.
        /// </summary>
        Dictionary<int, Tuple<int, SunburstDataItem>> parentItems = null;

        void UpdateData() {
            Clear();
            parentItems?.Clear();
            parentItems = new Dictionary<int, Tuple<int, SunburstDataItem>>();
            currentPointIndex = 0;
            // The larger of the two counts is used, so every row either reference holds is probed;
            // rows that give nothing return null and are dropped.
            int count = (int)Math.Max(Arguments.ValuesCount, Values.ValuesCount);
            for (int i = 0; i < count; i++) {
                SunburstDataItem item = GetDataItem(i);
                if (item != null)
                    Add(item);
            }
            // The roll-up waits until all rows are added, because later rows can append children
            // to items created by earlier rows.
            ForEach(UpdateValues);
            // Reset with index 0 tells listeners to reread the whole list.
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        /// <summary>
        /// Post-order roll-up: each child subtree is summed first, then the parent's own value (0
        /// if null) plus its children's values replaces the parent's value only when the sum is
        /// positive. E.g. a null parent with children 3 and 4 becomes 7, while children -2 and 1
        /// sum to -1, so the parent keeps null. Leaves are left unchanged.
        /// </summary>
        void UpdateValues(SunburstDataItem item) {

            if ((item.Children != null) && (item.Children.Count > 0)) {
                double parentValue = item.Value ?? 0.0;
                foreach (SunburstDataItem child in item.Children) {
                    UpdateValues(child);
                    if (child.Value.HasValue)
                        parentValue += child.Value.Value;
                }
                if (parentValue > 0.0)
                    item.Value = parentValue;
            }
        }
        /// <summary>
        /// Returns null when Arguments is not a ChartDataReference. A flat range gives one item for
        /// the cell at this z-order index, but only if its text is non-empty. A non-range value
        /// labels the row with its 1-based number, e.g. index 0 becomes "1".
        /// </summary>
        SunburstDataItem GetDataItem(int index) {
            ChartDataReference args = Arguments as ChartDataReference;
            if (args == null)
                return null;
            VariantValue value = args.CachedValue;
            if (value.IsCellRange) {
                CellRangeBase cellRange = value.CellRangeValue;
                // A multilevel row returns only a new root item, or null when its items were
                // attached under existing parents.
                if (args.IsMultilevel(cellRange))
                    return GetDataItemByCellRangeBase(cellRange, args.SeriesDirection == ChartViewSeriesDirection.Vertical, index);
                long count = cellRange.CellCount;
                if (index < count) {
                    ICellBase cell = cellRange.GetCellByZOrder(index);
                    string displayValue = GetDisplayValueCore(cell);
                    if (!String.IsNullOrEmpty(displayValue)) {
                        double? numericValue = GetValue(index);
                        SunburstDataItem item = CreateDataItem(displayValue);
                        item.Value = numericValue;
                        return item;
                    }
                }
                return null;
            }
            else {
                string displayValue = (index + 1).ToString();
                double? numericValue = GetValue(index);
                SunburstDataItem item = CreateDataItem(displayValue);
                item.Value = numericValue;
                return item;
            }
        }
        SunburstDataItem CreateDataItem(string argument) {
            SunburstDataItem item = new SunburstDataItem();
            item.Argument = argument;
            item.PointIndex = currentPointIndex;
            currentPointIndex++;
            // A non-null color entry at the item's point index is unboxed to int; a null entry
            // leaves Color unset.
            object value = Colors?[item.PointIndex];
            if (value != null)
                item.Color = (int)value;
            return item;
        }
        SunburstDataItem GetDataItemByCellRangeBase(CellRangeBase range, bool isVerticalDirection, int index) {
            if (range.RangeType == CellRangeType.UnionRange)
                return GetDataItemByCellUnion((CellUnion)range, isVerticalDirection, index);
            // A plain range uses the same number for the local row and the total row.
            return GetDataItemByCellRange((CellRange)range, isVerticalDirection, index, index);
        }
        /// <summary>
        /// index counts rows across the union's ranges laid end to end. E.g. with ranges of 3 and 4
        /// rows, index 5 maps to local row 2 of the second range, while totalIndex stays 5 for the
        /// value lookup and parent tracking. An index past the last range gives null.
        /// </summary>
        SunburstDataItem GetDataItemByCellUnion(CellUnion cellUnion, bool isVerticalDirection, int index) {
            int totalIndex = index;
            foreach(CellRangeBase range in cellUnion.InnerCellRanges) {
                int height = isVerticalDirection ? range.Height : range.Width;
                if(index < height) {
                    return GetDataItemByCellRange((CellRange)range, isVerticalDirection, index, totalIndex);
                }
                else {
                    index = index - height;
                }
            }
            return null;
        }
        /// <summary>
        /// Walks one row of a multilevel range level by level (columns when vertical, rows
        /// otherwise) and grafts it onto the tree built so far. A label equal to the last item at
        /// its level is reused rather than duplicated, but only before anything new is created in
        /// this row and only when that item hangs under this row's parent. Each new item is linked
        /// under the nearest parent found at a lower level and takes its color when it has none.
        /// The deepest new item gets the row's value.
        /// </summary>
        SunburstDataItem GetDataItemByCellRange(CellRange cellRange, bool isVerticalDirection, int currentIndex, int totalIndex) {
            int count;
            int height;
            if (isVerticalDirection) {
                count = cellRange.Height;
                height = cellRange.Width;
            }
            else {
                count = cellRange.Width;
                height = cellRange.Height;
            }
            // A local row beyond the range's extent gives nothing.
            if (currentIndex >= count)
                return null;

            // Example, vertical, rows (A,x)=1 and (A,y)=2. Row 0 creates A and x under it, gives x
            // the value 1 and returns A. Row 1 reuses A and creates y under A; because A came from
            // row 0 it returns null, and y gets 2. UpdateValues later sets A to 3.
            SunburstDataItem rootItem = null;
            bool isMultipleRoots = false;
            SunburstDataItem currentItem = null;
            for (int h = 0; h < height; h++) {
                int columnIndex = isVerticalDirection ? h : currentIndex;
                int rowIndex = isVerticalDirection ? currentIndex : h;
                string displayValue = GetCellDisplayValue(cellRange, columnIndex, rowIndex);
                if (!String.IsNullOrEmpty(displayValue)) {
                    Tuple<int, SunburstDataItem> pParentItemData;
                    // The currentItem check stops reuse once this row has created a node, since
                    // everything below a new node is new as well.
                    if (parentItems.TryGetValue(h, out pParentItemData) && pParentItemData.Item2.Argument == displayValue && currentItem == null && IsChildOfParentAt(h, totalIndex, pParentItemData.Item2))
                        continue;
                    SunburstDataItem item = CreateDataItem(displayValue);
                    currentItem = item;
                    if (rootItem == null && !isMultipleRoots)
                        rootItem = item;
                    parentItems[h] = new Tuple<int, SunburstDataItem>(totalIndex, item);
                    if (h > 0) {
                        Tuple<int, SunburstDataItem> pParentItem = FindParentData(h - 1, totalIndex);
                        if (pParentItem != null) {
                            // Once any new item links to a parent from an earlier row, rootItem is
                            // cleared for good in this row, so the row adds no new root.
                            if((pParentItem.Item1 != totalIndex) && !isMultipleRoots) {
                                rootItem = null;
                                isMultipleRoots = true;
                            }
                            SunburstDataItem parentItem = pParentItem.Item2;
                            if (parentItem.Children == null)
                                parentItem.Children = new List<SunburstDataItem>();

                            if (!item.Color.HasValue)
                                item.Color = parentItem.Color;
                            parentItem.Children.Add(item);
                        }
                    }
                }
            }
            // A row whose labels were all empty or reused assigns no value.
            if(currentItem != null)
                currentItem.Value = GetValue(totalIndex);
            return rootItem;
        }
        /// <summary>
        /// True when the item hangs off the parent this row would use at the given level, or when
        /// no parent exists above that level.
        /// </summary>
        bool IsChildOfParentAt(int level, int rowIndex, SunburstDataItem item) {
            // Level 0 has no level above, so a level-0 label merges with the last level-0 item of
            // the same text from any row.
            Tuple<int, SunburstDataItem> parent = level > 0 ? FindParentData(level - 1, rowIndex) : null;
            return parent == null || (parent.Item2.Children != null && parent.Item2.Children.Contains(item));
        }
        /// <summary>
        /// Scans from columnIndex down to level 0 for a remembered item. An entry created on
        /// rowIndex itself is returned at once, from the highest such level. Otherwise the entry
        /// with the largest row index is kept, and ties go to the higher level, since only a
        /// strictly closer row replaces it. E.g. levels 0 and 1 holding rows 0 and 3, asked for row
        /// 5 from level 1, return the row-3 entry.
        /// </summary>
        Tuple<int, SunburstDataItem> FindParentData(int columnIndex, int rowIndex, Tuple<int, SunburstDataItem> previous = null) {
            Tuple<int, SunburstDataItem> pParentItem;
            if (parentItems.TryGetValue(columnIndex, out pParentItem)) {
                if (pParentItem.Item1 == rowIndex)
                    return pParentItem;
                else {
                    if((previous == null) || ((rowIndex - previous.Item1) > (rowIndex - pParentItem.Item1)))
                        previous = pParentItem;
                }
            }
            if (columnIndex > 0)
                return FindParentData(columnIndex - 1, rowIndex, previous);
            return previous;
        }
        string GetCellDisplayValue(CellRange cellRange, int columnIndex, int rowIndex) {
            // Without a worksheet the cell is not read, so this level counts as empty and is
            // skipped.
            if (cellRange.Worksheet == null)
                return null;
            ICellBase cell = cellRange.GetCellRelative(columnIndex, rowIndex);
            return GetDisplayValueCore(cell);
        }
        /// <summary>
        /// Prefers an ICell's display text; other cells format their raw value through the
        /// workbook's data context. A null cell gives null, which callers treat as empty.
        /// </summary>
        string GetDisplayValueCore(ICellBase cellBase) {
            if (cellBase != null) {
                ICell cell = cellBase as ICell;
                if (cell != null)
                    return cell.DisplayText;
                return cellBase.Value.ToText(cellBase.Sheet.Workbook.DataContext).InlineTextValue;
            }
            return null;
        }
        /// <summary>
        /// Only a boxed double counts; anything else, null included, leaves the item without a
        /// value.
        /// </summary>
        double? GetValue(int index) {
            object value = Values[index];
            if ((value != null) && (value.GetType() == typeof(double)))
                return Convert.ToDouble(value);
            return null;
        }

        #endregion
    }

    #endregion
}
