/*
 * Sizes a legend whose groups stand side by side as columns. The width is the sum of each column's
 * widest item, and the height is the tallest column including the indents between items.
 */
using System;

namespace CYMENEX.XtraTreeMap.Native {
	public class VerticalLayoutLegendSizeCalculator : LegendSizeCalculator {
		internal VerticalLayoutLegendSizeCalculator(LegendBase legend, LegendItemGroup[] itemGroups) 
			: base(legend, itemGroups) { }
		protected override int CalcWidth() {
			int width = 0;
			foreach(LegendItemGroup itemGroup in ItemGroups) {
				int maxWidth = 0;
				foreach(LegendItemViewData itemData in itemGroup)
					maxWidth = Math.Max(maxWidth, itemData.Size.Width);
				width += maxWidth;
			}
			// A legend with no width stays at 0, without padding or indents. For example, columns
			// 40 and 60 wide with an indent of 5 give 105 plus the horizontal padding.
			if (width <= 0) return width;
			width += Padding.Horizontal;
			if(ItemGroups.Length > 1)
				width += Legend.HorizontalIndent * (ItemGroups.Length - 1);
			return width;
		}
		protected override int CalcHeight() {
			int height = 0;
			foreach(LegendItemGroup itemGroup in ItemGroups) {
				int groupHeight = itemGroup.Count > 1 ? Legend.VerticalIndent * (itemGroup.Count - 1) : 0;
				foreach(LegendItemViewData itemData in itemGroup)
					groupHeight += itemData.Size.Height;
				height = Math.Max(groupHeight, height);
			}
			if (height <= 0) return height;
			height += Padding.Vertical;
			return height;
		}
	}
}
