namespace CYMENEX.Charts.Native;
using System.Collections.Generic;
using CYMENEX.Utils;

/// <summary>
/// Provides support for linear layouts.
/// </summary>
public class LinearProportionalLayoutCalculator : LinearLayoutCalculator
{
    /// <summary>
    /// Calculates layout information for the specified items.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="layoutOptions">A collection of options.</param>
    /// <param name="itemsDistance">A distance between items.</param>
    /// <param name="originalMaxBounds">A rectangle representing the layout area.</param>
    /// <param name="maxBounds">A rectangle representing the usable layout area.</param>
    /// <param name="collapsedItems">A collection of collapsed items.</param>
    /// <returns>An object that represents a collection of layout information for the given items.</returns>
    public static LayoutInfoList Calculate(IList<ILinearLayoutItem> items, ILayoutOptions layoutOptions,
        int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        LayoutCalculatorHelper layoutHelper = LayoutCalculatorHelper.CreateInstance(layoutOptions.Direction);
        // The static method builds the direction-specific helper; the instance keeps the items so
        // the base Calculate can call back into GetItemsBounds.
        LinearProportionalLayoutCalculator instance = new LinearProportionalLayoutCalculator(items, layoutHelper);
        return instance.Calculate(itemsDistance, originalMaxBounds, maxBounds, collapsedItems);
    }

    readonly IList<ILinearLayoutItem> items;

    /// <summary>
    /// Initializes a new instance of the LinearProportionalLayoutCalculator class with the specified settings.
    /// </summary>
    /// <param name="items">A collection of items.</param>
    /// <param name="layoutHelper">An entity administering all layout calculations.</param>
    public LinearProportionalLayoutCalculator(IList<ILinearLayoutItem> items,
        LayoutCalculatorHelper layoutHelper) : base(layoutHelper)
    {
        this.items = items;
    }
    /// <summary>
    /// Collapsed items go straight into the proportional pass. They take their fixed length there,
    /// and the other items share what is left in proportion to their settings.
    /// </summary>
    protected override IList<DXRectangle> GetItemsBounds(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        return GetItemsBoundsInternal(items, itemsDistance, maxBounds, collapsedItems);
    }
}
