/*
 * Shared logic for multiplied spacing, whether the factor is fixed or set at construction. Rows
 * holding only inline objects report a text descent of 0. In the inline-object case, the text's
 * extra leading and its descent are added to the row height. Lowered inline objects keep their top
 * unchanged when the factor is below 1.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region MultipleSpacingCalculatorBase
	public abstract class MultipleSpacingCalculatorBase : LineSpacingCalculatorBase {
		protected abstract float Multiplier { get; }
		protected override RowDescent CalculateDescentForRowWithInlineObjectsOnly(Row row, RowBaselineStats stats) {
			return new RowDescent(stats.MaxDescent, 0);
		}
		protected internal override int CalculateSpacingInlineObjectCase(int rowHeight, int textDescent, int rowTextHeight, int rowTextSpacing, RowBaselineStats stats) {
			return rowHeight + (rowTextSpacing - rowTextHeight) + textDescent;
		}
		protected override int GetInlineObjectAbove(RowBaselineStats stats) {
			return stats.MaxInlineObjectAboveBaseline;
		}
		protected override int AdjustLoweredInlineObjectTop(int y, Row row, System.Drawing.Rectangle boxBounds) {
			if (Multiplier < 1f) 
				return y;
			return base.AdjustLoweredInlineObjectTop(y, row, boxBounds);
		}
	}
	#endregion

}
