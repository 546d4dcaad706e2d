/*
 * Computes row heights for "at least" line spacing: the constructor's spacing is a floor, and a
 * row grows past it only when its content needs more room. CalculateSpacing takes the content
 * height either from inline-object extents or from the single-spacing base fed with text metrics,
 * then raises it to the floor. CalculateBaseLineOffset places the baseline inside that height.
 */
using System;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region AtLeastSpacingCalculator
	public class AtLeastSpacingCalculator : SingleSpacingCalculator {
		readonly int spacing;
		public AtLeastSpacingCalculator(int spacing) {
			if (spacing <= 0)
				Exceptions.ThrowArgumentException("spacing", spacing);
			this.spacing = spacing;
		}
		public override int DefaultRowHeight {
			get {
				return spacing;
			}
		}
		public override int CalculateSpacing(Row row, RowBaselineStats stats) {
			if (!row.ContainsText && row.ContainsInlineObject)
				return Math.Max(spacing,  stats.MaxInlineObjectAboveBaseline + Math.Max(stats.MaxInlineObjectBelowBaseline, stats.MaxTextLoweredOffset));
			else {
				// Works on a copy so the caller's stats are left alone. When inline objects are
				// present, only text ascent and descent reach the base calculation.
				RowBaselineStats correctedStats = new RowBaselineStats();
				correctedStats.Assign(stats);
				if (row.ContainsInlineObject) {
					correctedStats.MaxAscentAndFree = stats.MaxTextAscentAndFree;
					correctedStats.MaxDescent = stats.MaxTextDescent;
				}
				int result = base.CalculateSpacing(row, correctedStats);
				return Math.Max(spacing, result);
			}
		}
		public override int CalculateSpacingCore(int rowHeight) {
			return rowHeight;
		}
		public override int CalculateBaseLineOffset(Row row, RowBaselineStats stats, int lineSpacing) {
			int maxAscent = Math.Max(spacing, lineSpacing);
			int descent = row.ContainsInlineObject ? 0 : stats.MaxDescent;
			if (row.ContainsText)
				descent = stats.MaxTextDescent;
			if (stats.LoweredParagraphOnly)
				maxAscent -= Math.Max(0, stats.MaxParagraphLoweredOffset - descent);
			// Example: floor 300, descent 40, text lowered by 100: the ascent drops by 60 to 240.
			maxAscent  -= Math.Max(0, stats.MaxTextLoweredOffset - descent);
			if (stats.RaisedTextOnly || stats.RaisedParagraphOnly)
				return maxAscent;
			else
				return maxAscent - descent;
		}
	}
	#endregion

}
