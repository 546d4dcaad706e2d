/*
 * Assigns grid cells to layout items, then grows items into cells that are left over. All work
 * runs along a primary axis and a secondary (cross) axis, and the direction helper maps these to
 * rows or columns. Calculate first sizes an index map and writes in the items that already carry
 * both indices. It then places the remaining items line by line along the secondary axis, fixes
 * the final dimensions, and lets neighbouring items absorb empty or collapsed cells. The map, the
 * infos array and the filled-extent counters are shared state that each step changes, so Calculate
 * must run before RowsCount, ColumnsCount or GetInfos are read.
 */
namespace CYMENEX.Charts.Native
{
    using System;
    using System.Collections.Generic;

    public class GridPlacementStrategy
    {
        private readonly LayoutCalculatorHelper layoutHelper;
        private readonly IList<IGridLayoutItem> items;
        private readonly IGridLayoutOptions options;
        private readonly List<LayoutItem> collapsedItems;
        /// <summary>
        /// Holds one result per entry of items, at the same position; an entry stays null for an
        /// item that auto-placement could not fit.
        /// </summary>
        private readonly GridLayoutInfo[] infos;
        /// <summary>
        /// True when no definitions exist on that axis, so the axis size is derived from the items
        /// instead of being fixed.
        /// </summary>
        private readonly bool autoPrimaryDimension;
        private readonly bool autoSecondaryDimension;
        private readonly int primaryDefinitionsCount;
        private readonly int secondaryDefinitionsCount;
        /// <summary>
        /// Indexed [primary, secondary]; each cell holds the position in items of the item that
        /// owns it, or -1 when the cell is empty.
        /// </summary>
        private int[,] itemsMap;
        /// <summary>
        /// Final grid size along each axis, set by Calculate; RowsCount and ColumnsCount turn these
        /// back into rows and columns through the helper.
        /// </summary>
        private int primaryDimension;
        private int secondaryDimension;
        /// <summary>
        /// Smallest extent along each axis that covers every item placed so far; FillItemsMap and
        /// TryPlaceItems raise these values.
        /// </summary>
        private int primaryFilledDimension = 0;
        private int secondaryFilledDimension = 0;

        public int RowsCount => layoutHelper.GetVerticalValue(primaryDimension, secondaryDimension);
        public int ColumnsCount => layoutHelper.GetHorizontalValue(primaryDimension, secondaryDimension);

        /// <summary>
        /// Delegates with an empty collapsed list, so CollapseItems only reclaims cells that are
        /// empty.
        /// </summary>
        public GridPlacementStrategy(IList<IGridLayoutItem> items, IGridLayoutOptions options) : this(items, options, new())
        {
        }

        public GridPlacementStrategy(IList<IGridLayoutItem> items, IGridLayoutOptions options, List<LayoutItem> collapsedItems) 
        { 
            // The helper decides whether rows or columns form the primary axis, and every later
            // index and span read goes through it.
            layoutHelper = LayoutCalculatorHelper.CreateInstance(options.Direction);
            this.items = items;
            this.options = options;
            this.collapsedItems = collapsedItems;
            primaryDefinitionsCount = layoutHelper.GetPrimaryDefinitionCollection(this.options).Count;
            secondaryDefinitionsCount = layoutHelper.GetSecondaryDefinitionCollection(this.options).Count;
            autoPrimaryDimension = primaryDefinitionsCount == 0;
            autoSecondaryDimension = secondaryDefinitionsCount == 0;
            infos = new GridLayoutInfo[items.Count];             
        }

        /// <summary>
        /// The map is an upper bound, not the final grid: each span is added on top of the running
        /// maximum index, as if every item were stacked end to end. Example: two items at index 0
        /// with span 1 give max(0,0)+1 = 1, then max(1,0)+1 = 2. Items with index -1 still add
        /// their span. All cells start at -1, which means empty.
        /// </summary>
        void CreateItemsMap()
        { 
            var primaryMapDimension = 0;
            var secondaryMapDimwension = 0;
            foreach (var item in items) 
            { 
                primaryMapDimension = Math.Max(primaryMapDimension, layoutHelper.GetPrimaryGridIndex(item));
                primaryMapDimension += layoutHelper.GetPrimaryGridSpan(item); 

                secondaryMapDimwension = Math.Max(secondaryMapDimwension, layoutHelper.GetSecondaryGridIndex(item));
                secondaryMapDimwension += layoutHelper.GetSecondaryGridSpan(item);
            }
            primaryMapDimension = Math.Max(primaryDefinitionsCount, primaryMapDimension);
            secondaryMapDimwension = Math.Max(secondaryDefinitionsCount, secondaryMapDimwension);
            itemsMap = new int[primaryMapDimension, secondaryMapDimwension];
            for (var i = 0; i < primaryMapDimension; i++)
                for (var j = 0; j < secondaryMapDimwension; j++)
                    itemsMap[i, j] = -1;
        }

        /// <summary>
        /// Writes each item that has non-negative indices on both axes into the map under its
        /// position in items, and records the item's own row and column as its result. A later item
        /// overwrites any cells it shares with an earlier one. Items that lack either index are
        /// returned in their original order for auto-placement.
        /// </summary>
        List<IGridLayoutItem> FillItemsMap() 
        { 
            var unplaceItems = new List<IGridLayoutItem>();
            for (var i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var itemPrimaryIndex = layoutHelper.GetPrimaryGridIndex(item);
                var itemSecondaryIndex = layoutHelper.GetSecondaryGridIndex(item);
                if (itemPrimaryIndex >= 0 && itemSecondaryIndex >= 0) 
                {
                    var itemPrimarySpan = layoutHelper.GetPrimaryGridSpan(item);
                    var itemSecondarySpan = layoutHelper.GetSecondaryGridSpan(item);

                    for (var j = 0; j < itemPrimarySpan; j++)
                        for (var k = 0; k < itemSecondarySpan; k++)
                            itemsMap[itemPrimaryIndex + j, itemSecondaryIndex + k] = i;

                    infos[i] = new GridLayoutInfo(item.Row, item.Column, item.RowSpan, item.ColumnSpan, item.VisibleInLayout);
                    primaryFilledDimension = Math.Max(primaryFilledDimension, itemPrimaryIndex + itemPrimarySpan);
                    secondaryFilledDimension = Math.Max(secondaryFilledDimension, itemSecondaryIndex + itemSecondarySpan);
                }
                else
                    unplaceItems.Add(items[i]);
            }
            return unplaceItems;
        }

        /// <summary>
        /// The map is indexed [primary, secondary] despite the row and column parameter names.
        /// Returns false when the span runs past the map edge or touches any occupied cell.
        /// </summary>
        bool CanPlaceInGrid(int[,] itemsMap, int row, int column, int rowSpan, int columnSpan)
        {
            if (row + rowSpan > itemsMap.GetLength(0) || column + columnSpan > itemsMap.GetLength(1))
                return false;

            for (int i = 0; i < rowSpan; i++)
                for (int j = 0; j < columnSpan; j++)
                    if (itemsMap[row + i, column + j] >= 0)
                        return false;

            return true;
        }

        /// <summary>
        /// Fills one secondary line at a time. For each free cell along the primary axis it takes
        /// the first remaining item, in list order, whose span fits there, marks that item's cells
        /// and records its row and column. When either axis is automatic, spans are checked only
        /// against the map bounds, not the visible bounds. infos is indexed like
        /// initialUnplacedItems, and linesCount returns how many lines were walked. A
        /// secondaryVisibleDimension of 0 never equals the line count, so in that case the loop
        /// runs until every item is placed. Returns true only if no item is left.
        /// </summary>
        bool TryPlaceItems(IList<IGridLayoutItem> initialUnplacedItems, int[,] itemsMap, int primaryVisibleDimension, int secondaryVisibleDimension, out GridLayoutInfo[] infos, out int linesCount)
        {
            var unplacedItems = new List<IGridLayoutItem>(initialUnplacedItems);
            infos = new GridLayoutInfo[initialUnplacedItems.Count];
            linesCount = 0;

            while (unplacedItems.Count > 0) 
            {
                for (var primaryIndex = 0; primaryIndex < primaryVisibleDimension; primaryIndex++)
                {
                    // Skips cells already held by a fixed item or by an item spanning in from an
                    // earlier line.
                    if (itemsMap[primaryIndex, linesCount] >= 0)
                        continue;

                    IGridLayoutItem? placedItem = null;
                    foreach (var unplacedItem in unplacedItems)
                    {
                        var primaryGridSpan = layoutHelper.GetPrimaryGridSpan(unplacedItem);
                        var secondaryGridSpan = layoutHelper.GetSecondaryGridSpan(unplacedItem);

                        if (CanPlaceInGrid(itemsMap, primaryIndex, linesCount, primaryGridSpan, secondaryGridSpan)
                            && (autoPrimaryDimension || autoSecondaryDimension || (primaryIndex + primaryGridSpan <= primaryVisibleDimension && linesCount + secondaryGridSpan <= secondaryVisibleDimension)))
                        {
                            // The map stores the position in the full items list, not in the
                            // unplaced list, so ResizeItem can look up infos by that value.
                            var unplacedItemIndex = items.IndexOf(unplacedItem);
                            for (var primarySpanIndex = 0; primarySpanIndex < primaryGridSpan; primarySpanIndex++)
                                for (var secondarySpanIndex = 0; secondarySpanIndex < secondaryGridSpan; secondarySpanIndex++)
                                    itemsMap[primaryIndex + primarySpanIndex, linesCount + secondarySpanIndex] = unplacedItemIndex;

                            placedItem = unplacedItem;
                            infos[initialUnplacedItems.IndexOf(unplacedItem)] = new GridLayoutInfo(layoutHelper.GetVerticalValue(primaryIndex, linesCount), layoutHelper.GetHorizontalValue(primaryIndex, linesCount), unplacedItem.RowSpan, unplacedItem.ColumnSpan, unplacedItem.VisibleInLayout);
                            primaryFilledDimension = Math.Max(primaryFilledDimension, primaryIndex + primaryGridSpan);
                            secondaryFilledDimension = Math.Max(secondaryFilledDimension, linesCount + secondaryGridSpan);

                            break;
                        }
                    }
                    if (placedItem != null)
                        unplacedItems.Remove(placedItem);
                }
                linesCount++;
                if (secondaryVisibleDimension == linesCount)
                {
                    break;
                }
            }

            return unplacedItems.Count == 0;
        }

        /// <summary>
        /// Chooses a strategy based on which axes are automatic and returns results in the order of
        /// unplacedItems, or null when there is nothing to place. The calculated dimensions start
        /// at the definition counts and are replaced only where an axis is derived.
        /// </summary>
        GridLayoutInfo[] PlaceItems(List<IGridLayoutItem> unplacedItems, out int primaryCalculatedDimension, out int secondaryCalculatedDimension) 
        { 
            GridLayoutInfo[]? infos = null;
            primaryCalculatedDimension = primaryDefinitionsCount;
            secondaryCalculatedDimension = secondaryDefinitionsCount;

            if (unplacedItems.Count == 0)
                return infos;

            if (autoSecondaryDimension)
            {
                if (autoPrimaryDimension)
                {
                    // When both axes are automatic, the primary axis gets the rounded-up square
                    // root of the item count, raised to at least the filled extent and to each
                    // unplaced item's own index plus span. Example: 5 items with no positions give
                    // ceil(sqrt(5)) = 3 primary lines.
                    primaryCalculatedDimension = Math.Max(primaryFilledDimension, (int)Math.Ceiling(Math.Sqrt(items.Count)));
                    foreach (var item in unplacedItems)
                        primaryCalculatedDimension = Math.Max(primaryCalculatedDimension, Math.Max(0, layoutHelper.GetPrimaryGridIndex(item)) + layoutHelper.GetPrimaryGridSpan(item));
                }
                // Passing 0 as the visible secondary size lets lines grow without limit, and the
                // number of lines walked becomes the secondary dimension.
                TryPlaceItems(unplacedItems, itemsMap, primaryCalculatedDimension, 0, out infos, out secondaryCalculatedDimension);
            }
            else 
            {
                if (autoPrimaryDimension)
                {
                    // Find the minimum length of the primary axis
                    primaryCalculatedDimension = Math.Max(primaryFilledDimension, (int)Math.Ceiling((double)unplacedItems.Count / secondaryDefinitionsCount));
                    int secondaryFilledDimension;

                    // Each attempt works on a clone, so a failed try leaves the real map
                    // untouched; the primary size grows by one until every item fits. Example: 7
                    // items and 3 secondary definitions start at ceil(7/3) = 3 primary lines.
                    while (true)
                    {
                        var itemsMapClone = itemsMap.Clone() as int[,];
                        if (TryPlaceItems(unplacedItems, itemsMapClone, primaryCalculatedDimension, secondaryDefinitionsCount, out infos, out secondaryFilledDimension))
                        {
                            itemsMap = itemsMapClone;
                            break;
                        }
                        primaryCalculatedDimension++;
                    }
                }
                else
                {

                    int spaceCellsCount;
                    GridLayoutInfo[]? spaceInfos = null;

                    // Try to place all items in their current order on a copy of the map
                    var unplacedSpaceItems = new List<IGridLayoutItem>(unplacedItems);
                    var spaceItemsMap = (int[,])itemsMap.Clone();
                    // If the ordered try fails, the sort puts items with VisibleInLayout set
                    // first, and a second try runs on the real map; any items that still do not
                    // fit keep null results. Sorting in place keeps the two lists aligned:
                    // Calculate pairs results with unplacedItems by position, and the results are
                    // indexed by the sorted list.
                    if (!TryPlaceItems(unplacedSpaceItems, spaceItemsMap, primaryDefinitionsCount, secondaryDefinitionsCount, out spaceInfos, out spaceCellsCount)) 
                    {
                        // If not all items can be placed on the grid
                        // Sort items by VisibleInLayout
                        unplacedItems.Sort((x, y) => y.VisibleInLayout.CompareTo(x.VisibleInLayout));
                        // Place items on the grid
                        TryPlaceItems(unplacedItems, itemsMap, primaryDefinitionsCount, secondaryDefinitionsCount, out infos, out spaceCellsCount);
                    } 
                    else 
                    {
                        // Else if all items are placed successfully
                        // Save items placing
                        infos = spaceInfos;
                        itemsMap = spaceItemsMap;
                    }
                }
            }

            return infos;
        }

        /// <summary>
        /// Merges two rectangles only when they share a row band and touch side by side, or share a
        /// column band and touch end to end; any other pair, or a null input, yields null. Example:
        /// row 0 columns 1-2 plus row 0 column 3 give row 0, column 1, span 3. The result is always
        /// marked visible.
        /// </summary>
        GridLayoutInfo TryUnionInfos(GridLayoutInfo info1, GridLayoutInfo info2)
        {
            if (info1 == null || info2 == null) 
                return null;
            else if (info1.Row == info2.Row && info1.RowSpan == info2.RowSpan && (info1.Column + info1.ColumnSpan == info2.Column || info2.Column + info2.ColumnSpan == info1.Column))
                return new GridLayoutInfo(info1.Row, Math.Min(info1.Column, info2.Column), info1.RowSpan, info1.ColumnSpan + info2.ColumnSpan, true);
            else if (info1.Column == info2.Column && info1.ColumnSpan == info2.ColumnSpan && (info1.Row + info1.RowSpan == info2.Row || info2.Row + info2.RowSpan == info1.Row))
                return new GridLayoutInfo(Math.Min(info1.Row, info2.Row), info1.Column, info1.RowSpan + info2.RowSpan, info1.ColumnSpan, true);
            else
                return null;
      }

        /// <summary>
        /// Repeats pairwise merging until a full pass changes nothing. A slot that was merged away
        /// is set to null, which TryUnionInfos then ignores. If no merge happened at all, an empty
        /// list is returned, and that ends the loop in CollapseItems.
        /// </summary>
        List<GridLayoutInfo> UnionAvailableSpaces(List<GridLayoutInfo> spaces)
        {
            while (true)
            {
                bool changed = false;
                for (var i = 0; i < spaces.Count; i++)
                {
                    for (var j = i + 1; j < spaces.Count; j++)
                    {
                        var union = TryUnionInfos(spaces[i], spaces[j]);
                        if (union != null) 
                        {
                            spaces[i] = union;
                            spaces[j] = null;
                            changed = true;
                        }
                    }
                }
                if (!changed)
                    break;
            }
            return spaces.RemoveAll(x => x == null) > 0 ?
                spaces : new List<GridLayoutInfo>();
        }

        /// <summary>
        /// Reads one primary line beside a free area across the area's secondary range, and gives
        /// -1 as soon as a cell differs from an item index read earlier. It also gives -1 when that
        /// item continues past either end of the range, because growing it would not form a
        /// rectangle. Example: a gap over secondary 2..3 next to item 4 on exactly 2..3 yields 4;
        /// if item 4 also covers 1, it yields -1.
        /// </summary>
        int CheckPrimary(int pCell, int secondaryGridIndex, int secondaryGridSpan, int secondaryDimension) 
        {
            var index = -1;
            for (var i = 0; i < secondaryGridSpan; i ++) 
            {
                var pcIndex = itemsMap[pCell, secondaryGridIndex + i];
                if (index != -1 && pcIndex != index)
                {
                    index = -1;
                    break;
                }
                index = pcIndex;
            }
            if ((secondaryGridIndex > 0 && index == itemsMap[pCell, secondaryGridIndex - 1]) || (secondaryGridIndex + secondaryGridSpan < secondaryDimension && index == itemsMap[pCell, secondaryGridIndex + secondaryGridSpan]))
                index = -1;
            return index;
        }

        /// <summary>
        /// Mirror of CheckPrimary: reads one secondary line across a primary range.
        /// </summary>
        int CheckSecondary(int sCell, int primaryGridIndex, int primaryGridSpan, int primaryDimension) 
        {
            var index = -1;
            for (var i = 0; i < primaryGridSpan; i ++) 
            {
                var pcIndex = itemsMap[primaryGridIndex + i, sCell];
                if (index != -1 && pcIndex != index) 
                {
                    index = -1;
                    break;
                }
                index = pcIndex;
            }
            if ((primaryGridIndex > 0 && index == itemsMap[primaryGridIndex - 1, sCell]) || (primaryGridIndex + primaryGridSpan < primaryDimension && index == itemsMap[primaryGridIndex + primaryGridSpan, sCell]))
                index = -1;
            return index;
        }

        /// <summary>
        /// Tries the four neighbours of a free area in this order: before and after on the primary
        /// axis, then before and after on the secondary axis, and takes the first one that yields
        /// an item. That item's rectangle is merged with the area. Only if the union is a rectangle
        /// are the area's cells given to the item and its result replaced. Returns whether the area
        /// was absorbed.
        /// </summary>
        bool ResizeItem(GridLayoutInfo availableArea)
        {
            var ap = layoutHelper.GetPrimaryGridIndex(availableArea);
            var aps = layoutHelper.GetPrimaryGridSpan(availableArea);
            var asc = layoutHelper.GetSecondaryGridIndex(availableArea);
            var ass = layoutHelper.GetSecondaryGridSpan(availableArea);
            var index = -1;
            int i = ap;
            if (i > 0)
                index = CheckPrimary(i - 1, asc, ass, secondaryDimension);
            i = ap + aps - 1;
            if (index == -1 && i < primaryDimension - 1)
                index = CheckPrimary(i + 1, asc, ass, secondaryDimension);
            i = asc;
            if (index == -1 && i > 0)
                index = CheckSecondary(i - 1, ap, aps, primaryDimension);
            i = asc + ass - 1;
            if (index == -1 && i < secondaryDimension - 1)
                index = CheckSecondary(i + 1, ap, aps, primaryDimension);

            if (index >= 0)
            {
                var newInfo = TryUnionInfos(infos[index], availableArea);
                if (newInfo != null)
                {
                    for (int p = ap; p < ap + aps; p++)
                        for (int s = asc; s < asc + ass; s++)
                            itemsMap[p, s] = index;

                    infos[index] = newInfo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every empty cell inside the final dimensions, and every cell of an item listed in
        /// collapsedItems (matched by Index), becomes a 1x1 free area and is cleared in the map.
        /// The loop then cycles through the areas: an absorbed area is removed, otherwise the
        /// cursor advances. When the cursor reaches the end, adjacent areas are merged into larger
        /// ones so they can match wider neighbours. The modulo keeps the cursor in range after
        /// removals.
        /// </summary>
        void CollapseItems()
        {
            var index = 0;            
            var availableAreaInfos = new List<GridLayoutInfo>();
            for (var primaryIndex = 0; primaryIndex < primaryDimension; primaryIndex++)
            {
                for (var secondaryIndex = 0; secondaryIndex < secondaryDimension; secondaryIndex++)
                {
                    index = itemsMap[primaryIndex, secondaryIndex];
                    if (index == -1 || collapsedItems.Find(x => x.Index == index) != null)
                    {
                        availableAreaInfos.Add(new GridLayoutInfo(layoutHelper.GetVerticalValue(primaryIndex, secondaryIndex), layoutHelper.GetHorizontalValue(primaryIndex, secondaryIndex), 1, 1, true));
                        itemsMap[primaryIndex, secondaryIndex] = -1;
                    }
                }
            }

            index = 0;
            while (availableAreaInfos.Count > 0) 
            {
                index %= availableAreaInfos.Count;
                if (ResizeItem(availableAreaInfos[index]))
                    availableAreaInfos.RemoveAt(index);
                else
                {
                    if (++index == availableAreaInfos.Count)
                        availableAreaInfos = UnionAvailableSpaces(availableAreaInfos);
                }
            }
        }

        /// <summary>
        /// The steps must run in this order, because each one reads the map and counters that the
        /// previous one wrote. For automatic axes the dimension is raised to the filled extent,
        /// which covers items positioned beyond what placement reported.
        /// </summary>
        public void Calculate()
        {
            CreateItemsMap();
            var unplacedItems = FillItemsMap();            
            var calculateInfos = PlaceItems(unplacedItems, out primaryDimension, out secondaryDimension);
            // When nothing needed placing, PlaceItems returns null, but the list is then empty, so
            // this loop never reads it.
            for (var i = 0; i < unplacedItems.Count; i++)
            {
                var itemIndex = items.IndexOf(unplacedItems[i]);
                infos[itemIndex] = calculateInfos[i];
            }

            if (autoPrimaryDimension)
                primaryDimension = Math.Max(primaryDimension, primaryFilledDimension);

            if (autoSecondaryDimension)
                secondaryDimension = Math.Max(secondaryDimension, secondaryFilledDimension);
            CollapseItems();
        }

        public IList<GridLayoutInfo> GetInfos()
        {
            return infos;
        }
    }
}
