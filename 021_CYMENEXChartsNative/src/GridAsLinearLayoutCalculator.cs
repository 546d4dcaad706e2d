namespace CYMENEX.Charts.Native;
using System.Collections.Generic;
using CYMENEX.Utils;

/// <summary>
/// Provides support for the non-proportional grid layout.
/// </summary>
public class GridAsLinearLayoutCalculator : LinearLayoutCalculator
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
        GridAsLinearLayoutCalculator instance = new GridAsLinearLayoutCalculator(items, layoutOptions, layoutHelper);
        return instance.Calculate(itemsDistance, originalMaxBounds, maxBounds, collapsedItems);
    }

    readonly IList<IGridLayoutItem> items;
    readonly IGridLayoutOptions options;
    Limits[] rowsSizes;
    Limits[] columnsSizes;
    IList<GridLayoutInfo> infos;

    /// <summary>
    /// Initializes a new instance of the GridAsLinearLayoutCalculator class with the specified settings.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="options">Layout options.</param>
    /// <param name="layoutHelper">An entity administering all layout calculations.</param>
    public GridAsLinearLayoutCalculator(IList<IGridLayoutItem> items, IGridLayoutOptions options,
        LayoutCalculatorHelper layoutHelper) : base(layoutHelper)
    {
        this.items = items;
        this.options = options;
    }
    /// <summary>
    /// Replaces the primary-direction definition of each track covered by an item not visible in
    /// the layout with a zero-length one, so hidden items take no space. Null entries are skipped,
    /// and a span running past the last definition stops at its end.
    /// </summary>
    void HideInvisibleItems(IList<GridLayoutInfo> items, IList<ILinearLayoutItem> rowDefinitions, IList<ILinearLayoutItem> columnDefinitions)
    {
        IList<ILinearLayoutItem> primaryDefinitions = LayoutHelper.GetPrimaryDefinitionCollection(rowDefinitions, columnDefinitions);
        foreach (GridLayoutInfo info in items)
        {
            if (info == null || info.VisibleInLayout)
                continue;
            int primaryIndex = LayoutHelper.GetPrimaryGridIndex(info);
            int primarySpan = LayoutHelper.GetPrimaryGridSpan(info);
            for (int i = primaryIndex; i < primaryIndex + primarySpan && i < primaryDefinitions.Count; i++)
                primaryDefinitions[i] = new LinearLayoutInfo(1.0, 0, false, null);
        }
    }
    protected override IList<DXRectangle> GetItemsBounds(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        // Placement must run first, because the row and column counts used below come from it.
        GridPlacementStrategy placement = new GridPlacementStrategy(items, options);
        placement.Calculate();
        infos = placement.GetInfos();
        // EnsureDefinitions gets the placed counts so that each row and column is covered by a
        // definition.
        IList<ILinearLayoutItem> rowDefinitions = LayoutItemsCalculator.EnsureDefinitions(placement.RowsCount, options.RowDefinitions);
        IList<ILinearLayoutItem> columnDefinitions = LayoutItemsCalculator.EnsureDefinitions(placement.ColumnsCount, options.ColumnDefinitions);
        // This must run before the bounds pass, which reads the replaced definitions.
        HideInvisibleItems(infos, rowDefinitions, columnDefinitions);
        // This call also fills rowsSizes and columnsSizes, which CreateLayoutInfo reads later, so
        // GetItemsBounds has to run before it.
        var basicLayout = LayoutItemsCalculator.CalculateGridItemsBounds(infos, placement.RowsCount, placement.ColumnsCount,
            maxBounds, itemsDistance, rowDefinitions, columnDefinitions, out rowsSizes, out columnsSizes);
        if (basicLayout == null)
            return null;
        // Hidden items are kept out of the redistribution so they stay at zero length.
        NonProportionalResizeItems(basicLayout, maxBounds, itemsDistance, collapsedItems, (i) => items[i].VisibleInLayout);
        return new List<DXRectangle>(basicLayout);
    }
    protected override LayoutInfoList CreateLayoutInfo(List<LayoutInfo> list, List<SeparatorInfo> separators)
    {
        return new GridLayoutInfoList(list, rowsSizes, columnsSizes, separators);
    }
    protected override void UpdateSeparatorsInfos(List<SeparatorInfo> separators)
    {
        for (int i = 0; i < separators.Count; i++)
        {
            // Item1Index is the item before the separator. Its last row and column (index plus
            // span minus one) locate the separator; for example, Row 1 with RowSpan 2 gives row 2.
            GridLayoutInfo info = infos[separators[i].Item1Index];
            if (info != null)
                separators[i].SetRowColumn(info.Row + info.RowSpan - 1, info.Column + info.ColumnSpan - 1);
        }
    }
}
