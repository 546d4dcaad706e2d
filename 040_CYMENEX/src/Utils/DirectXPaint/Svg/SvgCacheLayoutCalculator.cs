/*
 * Shelf packing. Items are placed left to right, and when an item's right edge would pass
 * MaximumRowWidth, it starts a new row below the tallest item of the current row. Widths 1500 and
 * 1000 with heights 100 and 50 give cells at (0,0) and (0,100) and a required size of 1500×150.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    public static class SvgCacheLayoutCalculator
    {
        public static SvgCacheLayout Calculate(ISvgCacheItem[] items)
        {
            List<SvgCacheCell> list = new List<SvgCacheCell>(items.Length);
            Rectangle rectangle = default(Rectangle);
            int rowHeight = 0;
            Size size = default(Size);
            for (int i = 0; i < items.Length; i++)
            {
                rectangle.Size = items[i].Size;
                if (rectangle.Right > MaximumRowWidth)
                {
                    // The assignment resets X to 0 and the offset then moves down by the finished
                    // row's height. An item wider than the limit still gets its own row.
                    rectangle.Offset(rectangle.X = 0, rowHeight);
                    rowHeight = 0;
                }
                SizeHelper.EnsureSize(ref size, rectangle.Right, rectangle.Bottom);
                list.Add(new SvgCacheCell(rectangle, items[i]));
                rectangle.Offset(rectangle.Width, 0);
                // Tracks the tallest item of the current row, which becomes the vertical step for
                // the next row.
                rowHeight = Math.Max(rowHeight, rectangle.Height);
            }
            return new SvgCacheLayout(size, list);
        }

        /// <summary>
        /// A mutable static shared by all later calculations.
        /// </summary>
        public static int MaximumRowWidth = 2048;
    }
}
