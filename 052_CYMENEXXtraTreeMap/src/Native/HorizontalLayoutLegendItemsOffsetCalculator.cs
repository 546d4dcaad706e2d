using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.XtraTreeMap.Native
{
	public class HorizontalLayoutLegendItemsOffsetCalculator : LegendItemsOffsetCalculator
	{
		public HorizontalLayoutLegendItemsOffsetCalculator(LegendBase legend, IList<LegendItemGroup> itemGroups)
			: base(legend, itemGroups)
		{
		}

		protected override int GetCharacteristicLength(Size size)
		{
			return size.Height;
		}
		/// <summary>
		/// Each group is a row. Items advance rightward by width, RightIndent and HorizontalIndent,
		/// and the next row starts below the tallest item's height.
		/// </summary>
		protected override void CalculateOffsets()
		{
			int top = 0;
			for (int i = 0; i < ItemGroups.Count; i++)
			{
				int left = 0;
				int rowHeight = 0;
				for (int j = 0; j < ItemGroups[i].Count; j++)
				{
					LegendItemViewData itemData = ItemGroups[i][j];
					itemData.Arrange(new Rectangle(new Point(left, top), itemData.Size));
					left += itemData.Size.Width + itemData.RightIndent + Legend.HorizontalIndent;
					rowHeight = Math.Max(rowHeight, itemData.Size.Height);
				}
				// Advances by the tallest item of the row.
				top += rowHeight + Legend.VerticalIndent;
			}
		}
	}
}
