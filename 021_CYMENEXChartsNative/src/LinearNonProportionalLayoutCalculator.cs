namespace CYMENEX.Charts.Native;
using System.Collections.Generic;
using CYMENEX.Utils;

/// <summary>
/// Provides support for non-proportional linear layouts.
/// </summary>
public class LinearNonProportionalLayoutCalculator : LinearLayoutCalculator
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
    public static LayoutInfoList Calculate(IList<ILinearLayoutItem> items, ILayoutOptions layoutOptions,
        int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds)
    {
        // An empty list means no item is collapsed, so the result is the plain linear layout.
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
    public static LayoutInfoList Calculate(IList<ILinearLayoutItem> items, ILayoutOptions layoutOptions,
        int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        LayoutCalculatorHelper layoutHelper = LayoutCalculatorHelper.CreateInstance(layoutOptions.Direction);
        LinearNonProportionalLayoutCalculator instance = new LinearNonProportionalLayoutCalculator(items, layoutHelper);
        return instance.Calculate(itemsDistance, originalMaxBounds, maxBounds, collapsedItems);
    }

    readonly IList<ILinearLayoutItem> items;

    /// <summary>
    /// Initializes a new instance of the LinearNonProportionalLayoutCalculator class with the specified values.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="layoutHelper">An entity administering all layout calculations.</param>
    public LinearNonProportionalLayoutCalculator(IList<ILinearLayoutItem> items,
        LayoutCalculatorHelper layoutHelper) : base(layoutHelper)
    {
        this.items = items;
    }
    protected override IList<DXRectangle> GetItemsBounds(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        // The first pass ignores collapsed items on purpose. The collapsed ones are applied
        // afterwards by resizing, and that step starts from these positions.
        var basicLayout = GetItemsBoundsInternal(items, itemsDistance, maxBounds, new List<LayoutItem>());
        // Null means the gaps between items alone do not fit in the area. It is passed on
        // unchanged.
        if (basicLayout == null)
            return null;
        // Every item may absorb freed space here, because a plain linear layout treats all items
        // as visible.
        NonProportionalResizeItems(basicLayout, maxBounds, itemsDistance, collapsedItems, (i) => true);
        return basicLayout;
    }
}
