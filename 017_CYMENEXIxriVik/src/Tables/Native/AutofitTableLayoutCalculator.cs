/*
 * Resizes a contiguous, inclusive range of table grid columns. CompressTableGrid shrinks the range
 * to a target total width. It first takes width from each column's slack above its MinWidth,
 * splitting the cut by slack in CompressProportionallyWidthCore. When the slack is not enough, it
 * removes all the slack and lets ChangeColumnsProportionally scale the remaining widths.
 * EnlargeProportionallyAverageWidth splits a width into the columns' MinWidth and MaxWidth
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Tables.Native
{
	#region AutofitTableLayoutCalculator
	public class AutofitTableLayoutCalculator
	{
		public void CompressTableGrid(TableGrid grid, int startIndex, int endIndex, int newTableWidth)
		{
			List<int> itemWidth = new List<int>();
			int totalItemsWidth = 0;
			int initialWidth = 0;
			for (int i = startIndex; i <= endIndex; i++)
			{
				initialWidth += grid[i].Width;
				// Slack is how far a column sits above its MinWidth, never negative.
				int width = Math.Max(grid[i].Width - grid[i].MinWidth, 0);
				itemWidth.Add(width);
				totalItemsWidth += width;
			}
			int deltaTableWidth = initialWidth - newTableWidth;
			// If the slack exceeds the reduction, the slack alone absorbs it. Otherwise every
			// column loses all its slack, and the shortfall is spread over what is left, which can
			// push columns below MinWidth.
			if (totalItemsWidth > deltaTableWidth)
				CompressProportionallyWidthCore(grid, startIndex, itemWidth, totalItemsWidth, deltaTableWidth);
			else
			{
				for (int i = startIndex; i <= endIndex; i++)
					grid.Columns[i].Width -= itemWidth[i - startIndex];
				ChangeColumnsProportionally(grid, startIndex, endIndex, initialWidth - totalItemsWidth, newTableWidth);
			}
		}
		public void EnlargeProportionallyAverageWidth(TableGrid grid, int startIndex, int endIndex, int newWidth)
		{
			List<int> itemWidth = new List<int>();
			int totalItemsWidth = 0;
			for (int i = startIndex; i <= endIndex; i++)
			{
				int itemsTotalWidth = grid[i].MaxWidth + grid[i].MinWidth;
				itemWidth.Add(itemsTotalWidth);
				totalItemsWidth += itemsTotalWidth;
			}
			int remainValue = newWidth;
			for (int i = startIndex; i <= endIndex; i++)
			{
				// Each column is weighted by MaxWidth + MinWidth, and the last column takes the
				// remainder so the shares sum to newWidth. For example, columns (min 10, max 30)
				// and (min 20, max 40) with newWidth 120 get 40*120/100 = 48 and 72. Both shares
				// exceed MaxWidth, so each column's Max, Min and Width become its share.
				int newColumnWidth = i != endIndex ? (itemWidth[i - startIndex] * newWidth) / totalItemsWidth : remainValue;
				if (newColumnWidth > grid[i].MaxWidth)
					grid[i].MaxWidth = grid[i].MinWidth = grid[i].Width = newColumnWidth;
				else
					grid[i].MinWidth = newColumnWidth;
				remainValue -= newColumnWidth;
			}
		}
		public void ChangeColumnsProportionally(TableGrid grid, int startIndex, int endIndex, int initialWidth, int newWidth)
		{
			int deltaTableWidth = Math.Abs(newWidth - initialWidth);
			int remainTotalItemsWidth = deltaTableWidth;
			for (int i = startIndex; i <= endIndex; i++)
			{
				// Every column but the last changes by its share of the difference, and the last
				// takes what remains. For example, widths 60 and 40 growing from 100 to 150 gain
				// 30 and 20, ending at 90 and 60.
				int deltaWidth = i != endIndex ? grid[i].Width * deltaTableWidth / initialWidth : remainTotalItemsWidth;
				if (initialWidth > newWidth)
					grid[i].Width = Math.Max(1, grid[i].Width - deltaWidth);
				else
					grid[i].Width += deltaWidth;
				remainTotalItemsWidth -= deltaWidth;
			}
		}
		void CompressProportionallyWidthCore(TableGrid grid, int startIndex, List<int> items, int totalItemsWidth, int deltaTableWidth)
		{
			int itemsCount = items.Count;
			// From CompressTableGrid this branch runs only when deltaTableWidth is negative. The
			// change is then split evenly, and the last column takes the remainder.
			if (totalItemsWidth == 0)
			{
				int remainDeltaTableWidth = deltaTableWidth;
				totalItemsWidth = itemsCount;
				for (int i = 0; i < itemsCount; i++)
				{
					int deltaWidth = i != itemsCount - 1 ? deltaTableWidth / totalItemsWidth : remainDeltaTableWidth;
					grid.Columns[startIndex + i].Width = Math.Max(grid.Columns[startIndex + i].Width - deltaWidth, 0);
					remainDeltaTableWidth -= deltaWidth;
				}
			}
			else
			{
				for (int i = 0; i < itemsCount; i++)
				{
					int deltaWidth = ((int)MathUtils.MulDivTrunc(deltaTableWidth, items[i], totalItemsWidth));
					grid.Columns[startIndex + i].Width -= deltaWidth;
					deltaTableWidth -= deltaWidth;
					totalItemsWidth -= items[i];
					if (totalItemsWidth == 0)
					{
						Debug.Assert(deltaTableWidth == 0);
						return;
					}
				}
			}
		}
	}
	#endregion
}
