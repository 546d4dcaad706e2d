/*
 * Base for calculators that place items one after another along the axis chosen by LayoutHelper.
 * GetItemsBoundsInternal builds size infos and hands them to ProcessBounds.
 * NonProportionalResizeItems then re-lays the items after each collapsed one, within what is left
 * of the area. ProcessBounds has LengthCalculator divide a length and writes the rectangles in
 * sequence, one gap apart.
 */
namespace CYMENEX.Charts.Native;
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;

public abstract class LinearLayoutCalculator : LayoutCalculator
{

    protected LinearLayoutCalculator(LayoutCalculatorHelper layoutHelper) : base(layoutHelper)
    {
    }

    protected IList<DXRectangle> GetItemsBoundsInternal(IList<ILinearLayoutItem> items, int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems)
    {
        // The gaps are taken off first. For example, a length of 300 with 4 items and distance 10
        // leaves 270; a negative result means no layout.
        int maxLength = LayoutHelper.GetLength(maxBounds) - itemsDistance * (items.Count - 1);
        if (maxLength < 0)
            return null;
        List<LinearLayoutInfo> infos = new List<LinearLayoutInfo>();
        for (int i = 0; i < items.Count; i++)
        {
            // A collapsed item is given its Bounds.Height as a fixed length instead of the item's
            // own settings.
            LayoutItem li = collapsedItems.Find(((x) => x.Index == i));
            if (li != null)
                infos.Add(new LinearLayoutInfo(1.0, li.Bounds.Height, false, null));
            else
                infos.Add(LinearLayoutInfo.Create(items[i], null));
        }
        List<DXRectangle> list = new List<DXRectangle>();
        // Prefilled so ProcessBounds can assign each rectangle by index.
        for (int i = 0; i < items.Count; i++) list.Add(DXRectangle.Empty);
        ProcessBounds(infos, list, 0, itemsDistance, LayoutHelper.GetStartValue(maxBounds), maxLength, maxBounds);
        return list;
    }

    protected void NonProportionalResizeItems(IList<DXRectangle> bounds, DXRectangle maxBounds, int itemsDistance, List<LayoutItem> collapsedItems, Func<int, bool> isVisibleInLayout)
    {
        List<int> resizedIndexes = new List<int>();
        var count = bounds.Count;
        foreach (LayoutItem lp in collapsedItems)
        {
            int prevDefinitionIndex = 0;
            // If any index after lp has not yet been resized, re-layout starts at lp. Otherwise,
            // including when lp is the last item, it restarts from index 0, so the order of
            // collapsedItems matters.
            for(int i = count - 1; i > lp.Index; i --)
                if(!resizedIndexes.Contains(i))
                {
                    prevDefinitionIndex = lp.Index;
                    break;
                }
            var infos1 = new List<LinearLayoutInfo>();
            for (int i = prevDefinitionIndex; i < bounds.Count; i++)
            {
                if (i == lp.Index)
                    infos1.Add(new LinearLayoutInfo(1.0, lp.Bounds.Height, false, null));
                else
                    infos1.Add(new LinearLayoutInfo(1.0, LayoutHelper.GetLength(bounds[i]), !resizedIndexes.Contains(i) && isVisibleInLayout(i), null));
            }
            var start = LayoutHelper.GetStartValue(bounds[prevDefinitionIndex]);
            // Fills from the start of the first re-laid item to the area's end, minus the gaps.
            // Example: end 400, start 110, count 4, first index 1 and distance 10 give 400 - 110 -
            // 20 = 270.
            var length = LayoutHelper.GetEndValue(maxBounds) - start - itemsDistance * (count - prevDefinitionIndex - 1);
            ProcessBounds(infos1, bounds, prevDefinitionIndex, itemsDistance, start, length, maxBounds);
            resizedIndexes.Add(lp.Index);
        }
    }

    protected void ProcessBounds(List<LinearLayoutInfo> infos, IList<DXRectangle> bounds, int startIndex, int itemsDistance, int start, int length, DXRectangle maxBounds)
    {
        // LengthCalculator sets SizeInPixels on each info; each rectangle then begins one
        // itemsDistance past the previous one's end.
        LengthCalculator.Calculate(infos, length);
        for (int i = 0; i < infos.Count; i++)
        {
            int delta = infos[i].SizeInPixels;
            bounds[startIndex + i] = LayoutHelper.CreateNewBounds(maxBounds, start, delta);
            start += delta + itemsDistance;
        }
    }

    protected override void UpdateSeparatorsInfos(List<SeparatorInfo> separators)
    {
        // Each separator's row and column come from its list position i, through the helper, with
        // 0 as the other argument.
        for (int i = 0; i < separators.Count; i++)
            separators[i].SetRowColumn(LayoutHelper.GetVerticalValue(i, 0), LayoutHelper.GetHorizontalValue(i, 0));
    }
}
