/*
 * Colours a tree of elements one level at a time for spreadsheet-style layouts, recursing into
 * children with the group level raised by one. When a level contains a group, its elements are
 * first ordered by the group index that the inner control reports for their group value, so colour
 * assignment follows that order.
 */
namespace CYMENEX.XtraTreeMap.Native
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    public class SpreadsheetColorizerControllerBehavior : ColorizerControllerBehavior
    {
        private readonly InnerHierarchicalControlBase innerControl;
        public SpreadsheetColorizerControllerBehavior(InnerHierarchicalControlBase innerControl)
        {
            this.innerControl = innerControl;
        }
        public override int ColorizeItems(IColorizerController colorizerController, IEnumerable<IColorizerElement> items,
            int maxGroupLevel, int groupLevel, int groupIndex, IColorizerValueProvider valueProvider)
        {
            // One minimum and maximum is computed per level and passed to every element at that
            // level.
            MinMax minMax = CalculateMinMax(items, valueProvider);
            int groupIndexTemp = 1;
            int index = 0;
            IEnumerable<IColorizerElement> itemsTemp;
            // True when at least one element at this level is a group.
            if (!items.All(item => !item.IsGroup))
            {
                var orderedItems = items.OrderBy(item => innerControl.GroupIndexProvider.GetGroupIndex(((IGroupValueProvider)item).GroupValue));
                itemsTemp = orderedItems;
            }
            else
            {
                itemsTemp = items;
            }
            // index counts positions in the possibly reordered sequence, while itemCount comes
            // from the input, which holds the same elements.
            int itemCount = items.Count();
            foreach (IColorizerElement item in itemsTemp)
            {
                item.Color = colorizerController.GetItemColor(item, groupLevel, maxGroupLevel, groupIndex,
                    index, itemCount, minMax.Min, minMax.Max);
                if (item.Children.Any())
                    groupIndexTemp += ColorizeItems(colorizerController, item.Children, maxGroupLevel, groupLevel + 1, groupIndex++, valueProvider);
                index ++;
            }
            // Starts at 1 and adds each child level's result: a level of leaves returns 1, and a
            // level with one parent over leaves returns 2.
            return groupIndexTemp;
        }
    }
}
