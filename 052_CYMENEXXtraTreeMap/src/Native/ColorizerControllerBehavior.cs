/*
 * Colors a tree of colorizer elements one sibling list at a time. For each list it finds the
 * minimum and maximum of the items' values, either from the value provider or from each item's own
 * Value. It then asks the controller for each item's color, passing the level, group index,
 * sibling position, sibling count and that range. Descendants are colored recursively with
 * consecutive group indices. Reset clears colors down through every group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraTreeMap.Native
{
    public class ColorizerControllerBehavior
    {
        /// <summary>
        /// NaN marks "no value yet". Starting from Empty, applying 5 gives (5,5), then 2 gives
        /// (2,5), and NaN leaves it unchanged. If the list is empty or all values are NaN, the
        /// result stays (NaN,NaN).
        /// </summary>
        protected struct MinMax
        {
            public static MinMax Empty { get { return new MinMax(double.NaN, double.NaN); } }

            double min;
            double max;

            public double Min { get { return min; } }
            public double Max { get { return max; } }

            public MinMax(double min, double max)
            {
                this.min = min;
                this.max = max;
            }
            public void ApplyValue(double value)
            {
                if (double.IsNaN(value))
                    return;
                this.min = double.IsNaN(this.min) ? value : Math.Min(value, this.min);
                this.max = double.IsNaN(this.max) ? value : Math.Max(value, this.max);
            }
        }
        protected MinMax CalculateMinMax(IEnumerable<IColorizerElement> elements, IColorizerValueProvider valueProvider)
        {
            MinMax result = MinMax.Empty;
            int index = 0;
            foreach (IColorizerElement item in elements)
                result.ApplyValue(valueProvider != null ? valueProvider.GetValue(item.Item, index++) : item.Item.Value);
            return result;
        }
        /// <summary>
        /// Returns the number of groups used: 1 for this list plus those of all descendants. For
        /// example, at groupIndex 0, with A having two leaf children and B a leaf: A and B get
        /// group 0, A's children get group 1, and the call returns 2. The value range covers this
        /// sibling list only.
        /// </summary>
        public virtual int ColorizeItems(IColorizerController colorizerController, IEnumerable<IColorizerElement> items, int maxGroupLevel, int groupLevel, int groupIndex, IColorizerValueProvider valueProvider)
        {
            MinMax valueRange = CalculateMinMax(items, valueProvider);
            int childGroupCount = 1;
            int childIndex = 0;
            foreach (IColorizerElement item in items)
            {
                item.Color = colorizerController.GetItemColor(item, groupLevel,
                    maxGroupLevel, groupIndex, childIndex, items.Count(), valueRange.Min, valueRange.Max);
                if (item.Children.Any())
                {
                    childGroupCount += ColorizeItems(colorizerController, item.Children,
                        maxGroupLevel, groupLevel + 1, groupIndex + childGroupCount, valueProvider);
                }
                childIndex++;
            }
            return childGroupCount;
        }
        /// <summary>
        /// Descends only into items whose IsGroup is true.
        /// </summary>
        public void ResetItemsColorizerColor(IEnumerable<IColorizerElement> items)
        {
            foreach (IColorizerElement item in items)
            {
                item.Color = Color.Empty;
                if (item.IsGroup)
                    ResetItemsColorizerColor(item.Children);
            }
        }
    }
}
