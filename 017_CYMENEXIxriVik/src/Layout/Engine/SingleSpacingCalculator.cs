/*
 * Single line spacing uses the content height as is. With inline objects, the height is the object
 * part above the baseline plus the larger of object depth and text descent. Raised inline objects
 * put the baseline at the row bottom.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using CYMENEX.IxriVik.Layout;
	using System;
	#region SingleSpacingCalculator
	public class SingleSpacingCalculator : LineSpacingCalculatorBase {
		public override int CalculateSpacingCore(int rowHeight) {
			return rowHeight;
		}
		protected internal override int CalculateSpacingInlineObjectCase(int rowHeight, int textDescent, int rowTextHeight, int rowTextSpacing, RowBaselineStats stats) {
			return stats.MaxInlineObjectAboveBaseline + Math.Max(stats.MaxInlineObjectBelowBaseline, textDescent);
		}
		protected override int CalcBaseLineInlineObjectRaisedCase(Row row, int rowHeight, RowBaselineStats stats) {
			return row.Bounds.Height;
		}
	}
	#endregion

}
