/*
 * Computes the layout of items inside a bounding rectangle. A subclass supplies the raw item
 * bounds. Calculate then stretches each edge that lies on the inner bounds out to the outer
 * bounds, and builds a second set widened by half the item distance toward neighbours. It finds
 * separators between adjacent widened rectangles that are not collapsed. Raw, stretched and
 * widened bounds, with the separators, are packed into a LayoutInfoList. Virtual hooks let
 * subclasses adjust the separators and the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data;
using CYMENEX.Utils;

namespace CYMENEX.Charts.Native {
    public abstract class LayoutCalculator {
        /// <summary>
        /// Thickness of every separator strip, in rectangle units; the strip is centered on the
        /// shared edge, so 10 puts 5 units on each side.
        /// </summary>
        const int SeparatorThickness = 10;

        readonly LayoutCalculatorHelper layoutHelper;

        /// <summary>
        /// Must return one rectangle per item, with list position equal to the item's Index,
        /// because collapsed items are matched by that position; returning null makes Calculate
        /// return null.
        /// </summary>
        protected abstract IList<DXRectangle> GetItemsBounds(int itemsDistance, DXRectangle maxBounds, List<LayoutItem> collapsedItems);
        /// <summary>
        /// Called after the separators are final and before the result is built, so changes made
        /// here reach the LayoutInfoList.
        /// </summary>
        protected abstract void UpdateSeparatorsInfos(List<SeparatorInfo> separators);

        /// <summary>
        /// Two rectangles can be merged when neither is collapsed and they share top and bottom
        /// while their horizontal spans touch or overlap, or share left and right while their
        /// vertical spans do. For example, Left 0 Right 10 and Left 10 Right 20 with equal Top and
        /// Bottom qualify, since 0 &lt;= 20 and 10 &gt;= 10.
        /// </summary>
        protected static bool CanUnionRectangles(DXRectangle rect1, DXRectangle rect2) {
            if(rect1.IsCollapsed || rect2.IsCollapsed)
                return false;
            if(rect1.Top == rect2.Top && rect1.Bottom == rect2.Bottom && rect1.Left <= rect2.Right && rect1.Right >= rect2.Left)
                return true;
            if(rect1.Left == rect2.Left && rect1.Right == rect2.Right && rect1.Top <= rect2.Bottom && rect1.Bottom >= rect2.Top)
                return true;
            return false;
        }
        protected LayoutCalculatorHelper LayoutHelper { get { return layoutHelper; } }

        protected LayoutCalculator(LayoutCalculatorHelper layoutHelper) {
            this.layoutHelper = layoutHelper;
        }
        /// <summary>
        /// An edge lying exactly on maxBounds moves out to the matching edge of originalMaxBounds,
        /// and any other edge is pushed outward by distance. Example: maxBounds Left 10, original
        /// Left 0, distance 5. A rectangle with Left 10, Width 50 becomes Left 0, Width 60, and one
        /// with Left 40 becomes Left 35, Width 55, before the right edge adds its share.
        /// </summary>
        List<DXRectangle> WidenMaxBounds(IList<DXRectangle> boundsList, DXRectangle originalMaxBounds, DXRectangle maxBounds, int distance) {
            List<DXRectangle> result = new List<DXRectangle>();
            foreach(DXRectangle bounds in boundsList) {
                int left = bounds.Left;
                int top = bounds.Top;
                int width = bounds.Width;
                int height = bounds.Height;
                if(bounds.Top == maxBounds.Top) {
                    top = originalMaxBounds.Top;
                    height += bounds.Top - originalMaxBounds.Top;
                }
                else
                {
                    top -= distance;
                    height += distance;
                }
                if(bounds.Left == maxBounds.Left) {
                    left = originalMaxBounds.Left;
                    width += bounds.Left - originalMaxBounds.Left;
                }
                else
                {
                    left -= distance;
                    width += distance;
                }
                if(bounds.Bottom == maxBounds.Bottom)
                    height += originalMaxBounds.Bottom - bounds.Bottom;
                else
                    height += distance;
                // Right and bottom are tested against the unmodified bounds, so the earlier left
                // and top changes do not affect these checks.
                if(bounds.Right == maxBounds.Right)
                    width += originalMaxBounds.Right - bounds.Right;
                else
                    width += distance;
                result.Add(new DXRectangle(left, top, width, height));
            }
            return result;
        }
        /// <summary>
        /// Drops rectangles whose position matches a collapsed item's Index, then tests every
        /// ordered pair. A horizontal separator is made when rect1's bottom meets rect2's top and
        /// their horizontal spans overlap. Otherwise, a vertical separator is made when rect1's
        /// right meets rect2's left and their vertical spans overlap. Only rect1's bottom or right
        /// is checked, so a pair is found in the order where rect1 is above or to the left.
        /// </summary>
        List<SeparatorInfo> GetSeparatorsBounds(List<DXRectangle> boundsList, int separatorThickness, List<LayoutItem> collapsedItems) {
            List<DXRectangle> validBoundsList = new List<DXRectangle>();
            for(int i = 0; i < boundsList.Count; i++) {
                if(collapsedItems.Find(x => x.Index == i) == null)
                    validBoundsList.Add(boundsList[i]);
            }
            List<SeparatorInfo> separators = new List<SeparatorInfo>();
            for(int i = 0; i < validBoundsList.Count; i++) {
                for(int j = 0; j < validBoundsList.Count; j++) {
                    if(i == j)
                        continue;
                    DXRectangle rect1 = validBoundsList[i];
                    DXRectangle rect2 = validBoundsList[j];
                    // Edges 1 unit apart still count as touching; 2 units apart do not.
                    bool canCreateHorizontalSeparator = Math.Abs(rect1.Bottom - rect2.Top) < 2;
                    bool canCreateVerticalSeparator = Math.Abs(rect1.Right - rect2.Left) < 2;
                    if(canCreateHorizontalSeparator && rect1.Left < rect2.Right && rect1.Right > rect2.Left) {
                        int x = Math.Min(rect1.Left, rect2.Left);
                        int width = (Math.Max(rect1.Right, rect2.Right) - x);
                        // Centers the strip on rect1's bottom: with thickness 10 and Bottom 100
                        // the strip covers 95 to 105.
                        int y = rect1.Bottom - separatorThickness / 2;
                        DXRectangle separatorBounds = new DXRectangle(x, y, width, separatorThickness);
                        // Indices are looked up in the full boundsList rather than
                        // validBoundsList, so they refer to item positions.
                        separators.Add(new SeparatorInfo(separatorBounds, boundsList.IndexOf(rect1), boundsList.IndexOf(rect2), true));
                    }
                    else if(canCreateVerticalSeparator && rect1.Top < rect2.Bottom && rect1.Bottom > rect2.Top) {
                        int x = rect1.Right - separatorThickness / 2;
                        int y = Math.Min(rect1.Top, rect2.Top);
                        int height = Math.Max(rect1.Bottom, rect2.Bottom) - y;
                        DXRectangle separatorBounds = new DXRectangle(x, y, separatorThickness, height);
                        separators.Add(new SeparatorInfo(separatorBounds, boundsList.IndexOf(rect1), boundsList.IndexOf(rect2), false));
                    }
                }
            }
            return GetSeparatorsBoundsInternal(separators);
        }
        /// <summary>
        /// Hook for subclasses to filter or reorder the raw separators; the default returns the
        /// list unchanged.
        /// </summary>
        protected virtual List<SeparatorInfo> GetSeparatorsBoundsInternal(List<SeparatorInfo> list) {
            return list;
        }
        protected virtual LayoutInfoList CreateLayoutInfo(List<LayoutInfo> list, List<SeparatorInfo> separators) {
            return new LayoutInfoList(list, separators);
        }
        protected LayoutInfoList Calculate(int itemsDistance, DXRectangle originalMaxBounds, DXRectangle maxBounds, List<LayoutItem> collapsedItems) {
            IList<DXRectangle> boundsList = GetItemsBounds(itemsDistance, maxBounds, collapsedItems);
            if(boundsList == null)
                return null;
            List<DXRectangle> wBoundsList = WidenMaxBounds(boundsList, originalMaxBounds, maxBounds, 0);
            // With distance itemsDistance / 2, neighbours meet across the gap. For example,
            // itemsDistance 10 grows each side by 5 and closes a gap of 10. With 11, integer
            // division gives 5 per side, which leaves 1 unit, still within the under-2 tolerance
            // of the separator search.
            List<DXRectangle> boundsListWithSeparators = WidenMaxBounds(boundsList, originalMaxBounds, maxBounds, itemsDistance / 2);
            List<SeparatorInfo> separators = GetSeparatorsBounds(boundsListWithSeparators, SeparatorThickness, collapsedItems);
            List<LayoutInfo> list = new List<LayoutInfo>();
            for(int i = 0; i < boundsList.Count; i++)
                list.Add(new LayoutInfo(wBoundsList[i], boundsListWithSeparators[i], boundsList[i], layoutHelper.GetLength(boundsList[i])));
            UpdateSeparatorsInfos(separators);
            return CreateLayoutInfo(list, separators);
        }
    }
}
