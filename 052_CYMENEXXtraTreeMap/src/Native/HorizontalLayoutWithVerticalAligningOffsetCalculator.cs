/*
 * Aligns items into columns across rows by giving each item a right indent that pads it to the
 * widest item at the same position in any row. Example: widths 30 and 50 at one position give
 * indents 20 and 0.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraTreeMap.Native
{
	public class HorizontalLayoutWithVerticalAligningOffsetCalculator : HorizontalLayoutLegendItemsOffsetCalculator
	{
		public HorizontalLayoutWithVerticalAligningOffsetCalculator(LegendBase legend, IList<LegendItemGroup> itemGroups)
			: base(legend, itemGroups)
		{
		}

		/// <summary>
		/// The array is sized from the first group, so no later group may hold more items than the
		/// first.
		/// </summary>
		int[] CalculateWidths()
		{
			int[] itemWidths = new int[ItemGroups[0].Count];
			for(int i = 0; i < ItemGroups.Count; i++)
				for(int j =0; j < ItemGroups[i].Count; j++)
					itemWidths[j] = Math.Max(itemWidths[j], ItemGroups[i][j].Size.Width);
			return itemWidths;
		}

		protected override void CalculateRightIndents()
		{
			int[] itemWidths = CalculateWidths();
			for (int i = 0; i < ItemGroups.Count; i++)
				for (int j = 0; j < ItemGroups[i].Count; j++)
					ItemGroups[i][j].RightIndent = itemWidths[j] - ItemGroups[i][j].Size.Width;
		}
	}
}
