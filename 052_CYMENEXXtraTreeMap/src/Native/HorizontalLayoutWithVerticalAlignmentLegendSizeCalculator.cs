/*
 * Measures row width from the first group alone: each item's width plus its right indent, with a
 * horizontal indent between items and padding added only when the total is non-zero. Because right
 * indents pad items to their column widths, this row spans all of its columns. Height comes from
 * the base row calculation.
 */
namespace CYMENEX.XtraTreeMap.Native
{
	public class HorizontalLayoutWithVerticalAlignmentLegendSizeCalculator : HorizontalLayoutLegendSizeCalculator
	{
		internal HorizontalLayoutWithVerticalAlignmentLegendSizeCalculator(LegendBase legend, LegendItemGroup[] itemGroups)
			: base(legend, itemGroups)
		{
		}

		protected override int CalcWidth()
		{
			int width = 0;
			if (ItemGroups.Length > 0)
			{
				for (int i = 0; i < ItemGroups[0].Count; i++)
				{
					width += ItemGroups[0][i].Size.Width + ItemGroups[0][i].RightIndent;
					if (i < ItemGroups[0].Count - 1)
						width += Legend.HorizontalIndent;
				}
			}
			if (width > 0)
			{
				TreeMapPadding padding = Padding;
				width += padding.Left + padding.Right;
			}
			return width;
		}
	}
}
