using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.XtraTreeMap.Native
{
	public class VerticalLayoutLegendItemsOffsetCalculator : LegendItemsOffsetCalculator
	{
		public VerticalLayoutLegendItemsOffsetCalculator(LegendBase legend, IList<LegendItemGroup> itemGroups)
			: base(legend, itemGroups)
		{
		}

		protected override int GetCharacteristicLength(Size size)
		{
			return size.Width;
		}
		/// <summary>
		/// Each group is a column. Items stack downward, and the next column starts after the widest
		/// item's width with its RightIndent, plus HorizontalIndent.
		/// </summary>
		protected override void CalculateOffsets()
		{
			int left = 0;
			for (int i = 0; i < ItemGroups.Count; i++)
			{
				int top = 0;
				int columnWidth = 0;
				for (int j = 0; j < ItemGroups[i].Count; j++)
				{
					LegendItemViewData itemData = ItemGroups[i][j];
					itemData.Arrange(new Rectangle(new Point(left, top), itemData.Size));
					top += itemData.Size.Height + Legend.VerticalIndent;
					columnWidth = Math.Max(columnWidth, itemData.Size.Width + itemData.RightIndent);
				}
				// Advances by the widest item of the column.
				left += columnWidth + Legend.HorizontalIndent;
			}
		}
	}
}
