/*
 * Measures a legend laid out in rows, one row per group. Width is the widest row: its item widths
 * plus a horizontal indent between neighbors. Height is the sum of each row's tallest item plus
 * vertical indents between rows. Padding is added to a dimension only when it is non-zero, so an
 * empty legend measures 0x0. Example: a row of items 30 and 40 wide with indent 5 measures 75
 * before padding.
 */
using System;
using System.Drawing;

namespace CYMENEX.XtraTreeMap.Native
{
	public class HorizontalLayoutLegendSizeCalculator : LegendSizeCalculator
	{
		internal HorizontalLayoutLegendSizeCalculator(LegendBase legend, LegendItemGroup[] itemGroups)
			: base(legend, itemGroups)
		{
		}

		protected override int CalcWidth()
		{
			int width = 0;
			foreach (var group in ItemGroups)
			{
				int itemsWidth = group.Count > 1 ? Legend.HorizontalIndent * (group.Count - 1) : 0;
				foreach (LegendItemViewData itemData in group)
					itemsWidth += itemData.Size.Width;
				width = Math.Max(width, itemsWidth);
			}
			if (width > 0)
			{
				TreeMapPadding padding = Padding;
				width += padding.Left + padding.Right;
			}
			return width;
		}

		protected override int CalcHeight()
		{
			int height = 0;
			foreach (var group in ItemGroups)
			{
				int maxItemHeight = 0;
				foreach (LegendItemViewData itemData in group)
					maxItemHeight = Math.Max(itemData.Size.Height, maxItemHeight);
				height += maxItemHeight;
			}
			if (height > 0)
			{
				TreeMapPadding padding = Padding;
				height += padding.Top + padding.Bottom;
				if (ItemGroups.Length > 1)
					height += Legend.VerticalIndent * (ItemGroups.Length - 1);
			}
			return height;
		}
	}
}
