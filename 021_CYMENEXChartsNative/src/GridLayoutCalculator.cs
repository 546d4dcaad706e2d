/*
 * Lays out grid items proportionally, moving collapsed items out of the grid into a strip along
 * the left edge of the area. The static Calculate builds a direction-specific helper and runs the
 * inherited Calculate on a new instance. GetItemsBounds places items with GridPlacementStrategy,
 * sizes the grid in the space right of the strip, and stores the cell infos and row and column
 * sizes in fields. UpdateSeparatorsInfos, CreateLayoutInfo and GetSeparatorsBoundsInternal read
 * those fields, so GetItemsBounds must have run first on the same instance.
 */
namespace CYMENEX.Charts.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;

/// <summary>
/// Provides support for the proportional grid layout.
/// </summary>
public class GridLayoutCalculator : LayoutCalculator
{
    /// <summary>
    /// Calculates layout information for the specified items.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="layoutOptions">Layout options.</param>
    /// <param name="itemsDistance">A distance between items.</param>
    /// <param name="originalMaxBounds">A rectangle representing the layout area.</param>
    /// <param name="maxBounds">A rectangle representing the usable layout area.</param>
    /// <returns>An object that represents a collection of layout information for the given items.</returns>
    public static LayoutInfoList Calculate(IList<IGridLayoutItem> items, IGridLayoutOptions layoutOptions,
        int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds)
    {
        return Calculate(items, layoutOptions, itemsDistance, originalMaxBounds, maxBounds, new List<LayoutItem>());
    }

    /// <summary>
    /// Calculates layout information for the specified items.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="layoutOptions">Layout options.</param>
    /// <param name="itemsDistance">A distance between items.</param>
    /// <param name="originalMaxBounds">A rectangle representing the layout area.</param>
    /// <param name="maxBounds">A rectangle representing the usable layout area.</param>
    /// <param name="collapsedItems">A collection of collapsed items.</param>
    /// <returns>An object that represents a collection of layout information for the given items.</returns>
    public static LayoutInfoList Calculate(IList<IGridLayoutItem> items, IGridLayoutOptions layoutOptions,
        int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        LayoutCalculatorHelper layoutHelper = LayoutCalculatorHelper.CreateInstance(layoutOptions.Direction);
        GridLayoutCalculator instance = new GridLayoutCalculator(items, layoutOptions, layoutHelper);
        return instance.Calculate(itemsDistance, originalMaxBounds, maxBounds, collapsedItems);
    }

    readonly IList<IGridLayoutItem> items;
    readonly IGridLayoutOptions options;
    /// <summary>
    /// Filled as out results of CalculateGridItemsBounds and handed to GridLayoutInfoList in
    /// CreateLayoutInfo.
    /// </summary>
    Limits[] rowsSizes;
    Limits[] columnsSizes;
    /// <summary>
    /// Placement info per item index from GridPlacementStrategy; entries can be null, and the
    /// separator code skips them.
    /// </summary>
    IList<GridLayoutInfo> infos;

    /// <summary>
    /// Initializes a new instance of the GridLayoutCalculator class with the specified settings.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="options">Layout options.</param>
    /// <param name="layoutHelper">An entity administering all layout calculations.</param>
    public GridLayoutCalculator(IList<IGridLayoutItem> items, IGridLayoutOptions options,
        LayoutCalculatorHelper layoutHelper)
        : base(layoutHelper)
    {
        this.items = items;
        this.options = options;
    }
    /// <summary>
    /// Packs collapsed items into columns down from maxBounds.Top, wrapping to a new column when an
    /// item's Width would pass Bottom. The output width is the horizontal span used plus one
    /// itemsDistance. Example: Left 0, Top 0, Bottom 100, distance 5, items (W60,H20) then
    /// (W50,H30): the first goes at x 0, giving width 20 and next x 65; the second wraps since 115
    /// &gt; 100, so y = 25; its width is max(25+30, 20) = 55, and the final value is 60.
    /// </summary>
    List<DXRectangle> CalculateCollapsedItemsBounds(List<LayoutItem> collapsedItems, int itemsDistance, DXRectangle maxBounds, out int maxCollapsedLineWidth)
    {
        List<DXRectangle> bounds = new List<DXRectangle>();
        maxCollapsedLineWidth = 0;
        if (collapsedItems.Count > 0)
        {
            int localCL = 0;
            int x = maxBounds.Top;
            int y = maxBounds.Left;
            foreach (LayoutItem lp in collapsedItems)
            {
                if (x + lp.Bounds.Width > maxBounds.Bottom)
                {
                    y += localCL + itemsDistance;
                    localCL = 0;
                    x = maxBounds.Top;
                }
                maxCollapsedLineWidth = Math.Max(y - maxBounds.Left + lp.Bounds.Height, maxCollapsedLineWidth);
                localCL = Math.Max(lp.Bounds.Height, localCL);
                // The rectangle's width is localCL, the largest Height so far in this column, so
                // earlier items in a column can be narrower than later ones; the item's Width
                // becomes the rectangle's height.
                bounds.Add(new DXRectangle(y, x, localCL, lp.Bounds.Width));
                x += lp.Bounds.Width + itemsDistance;
            }
            maxCollapsedLineWidth += itemsDistance;
        }
        return bounds;
    }
    List<LayoutItem> GenerateLayoutItems(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        GridPlacementStrategy placementStrategy = new GridPlacementStrategy(items, options, collapsedItems);
        placementStrategy.Calculate();

        int rowsCount = placementStrategy.RowsCount;
        int columnsCount = placementStrategy.ColumnsCount;
        int maxCollapsedLineWidth;
        List<DXRectangle> cb = CalculateCollapsedItemsBounds(collapsedItems, itemsDistance, maxBounds, out maxCollapsedLineWidth);
        // No room is left for the grid, for example a width of 60 with a strip width of 60, so the
        // whole layout fails with null.
        if (maxBounds.Width - maxCollapsedLineWidth <= 0)
            return null;
        // The grid area starts right of the strip and keeps the full height.
        var maxBounds2 = new DXRectangle(maxBounds.Left + maxCollapsedLineWidth, maxBounds.Top, maxBounds.Width - maxCollapsedLineWidth, maxBounds.Height);
        infos = placementStrategy.GetInfos();
        DXRectangle[] basicLayout = LayoutItemsCalculator.CalculateGridItemsBounds(infos, rowsCount, columnsCount,
            maxBounds2, itemsDistance, options.RowDefinitions, options.ColumnDefinitions, out rowsSizes, out columnsSizes);
        if (basicLayout == null)
            return null;
        List<LayoutItem> layoutList = new List<LayoutItem>();
        for (int i = 0; i < items.Count; i++)
        {
            // Collapsed items are matched by Index, and only the first match counts. The caller's
            // LayoutItem gets its Bounds overwritten with the strip rectangle at its own position
            // in collapsedItems, because cb was built in that order.
            var li = collapsedItems.Find(((x) => x.Index == i)); 
            LayoutItem ll;
            if (li != null)
            {
                li.Bounds = cb[collapsedItems.IndexOf(li)];
                ll = li;
            }
            else
                ll = new GridLayoutItem(i, basicLayout[i], false, false);
            layoutList.Add(ll);
        }
        return layoutList;
    }
    protected override IList<DXRectangle> GetItemsBounds(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        // A null result from a lack of space is passed straight on.
        var li = GenerateLayoutItems(itemsDistance, maxBounds, collapsedItems);
        if (li == null)
            return null;
        List<DXRectangle> list = new List<DXRectangle>();
        for (int i = 0; i < li.Count; i++)
            list.Add(li[i].Bounds);
        return list;
    }
    protected override void UpdateSeparatorsInfos(List<SeparatorInfo> separators)
    {
        // Each separator takes the last row and column covered by its first item. For example, Row
        // 1 with RowSpan 2 and Column 0 with ColumnSpan 1 gives row 2, column 0.
        for (int i = 0; i < separators.Count; i++)
        {
            GridLayoutInfo info = infos[separators[i].Item1Index];
            if (info != null)
                separators[i].SetRowColumn(info.Row + info.RowSpan - 1, info.Column + info.ColumnSpan - 1);
        }
    }
    protected override LayoutInfoList CreateLayoutInfo(List<LayoutInfo> list, List<SeparatorInfo> separators)
    {
        return new GridLayoutInfoList(list, rowsSizes, columnsSizes, separators);
    }
    protected override List<SeparatorInfo> GetSeparatorsBoundsInternal(List<SeparatorInfo> list)
    {
        // Merges separators pairwise in place. When two have the same orientation and their
        // rectangles can be joined, list[i] becomes the union and list[j] is nulled. Because
        // list[i] is reread on each pass of j, a merged separator can go on absorbing later ones.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                SeparatorInfo item1 = list[i];
                SeparatorInfo item2 = list[j];
                if (item1 == null ||
                    item2 == null)
                    continue;
                if (item1.IsVerticalRelation == item2.IsVerticalRelation && CanUnionRectangles(item1.Bounds, item2.Bounds))
                {
                    bool isVerticalRelation = item1.IsVerticalRelation;
                    GridLayoutInfo item1pos1 = infos[item1.Item1Index];
                    GridLayoutInfo item1pos2 = infos[item1.Item2Index];
                    GridLayoutInfo item2pos1 = infos[item2.Item1Index];
                    GridLayoutInfo item2pos2 = infos[item2.Item2Index];
                    // For each end, the merged separator keeps the item index with the smaller
                    // span across its direction: RowSpan for vertical relations, ColumnSpan
                    // otherwise. On a tie, item1's index stays.
                    list[i] = new SeparatorInfo(
                        DXRectangle.Union(item1.Bounds, item2.Bounds),
                        ((isVerticalRelation && item1pos1.RowSpan > item2pos1.RowSpan)
                            || (!isVerticalRelation && item1pos1.ColumnSpan > item2pos1.ColumnSpan)) ? item2.Item1Index : item1.Item1Index,
                        ((isVerticalRelation && item1pos2.RowSpan > item2pos2.RowSpan)
                            || (!isVerticalRelation && item1pos2.ColumnSpan > item2pos2.ColumnSpan)) ? item2.Item2Index : item1.Item2Index,
                        isVerticalRelation
                    );
                    list[j] = null;
                }
            }
        }
        // Removes the absorbed entries; the same list object is returned.
        list.RemoveAll(x => x == null);
        return list;
    }
}
