/*
 * Line spacing scaled by any positive factor given at construction, with the height truncated to
 * int. For factors below 1 the scaled row is shorter than its content, so the baseline offset is
 * computed here. Raised rows start from the scaled ascent, and other rows start from the line
 * spacing minus the scaled descent. Factors of 1 or more use the shared base logic.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	using CYMENEX.Data;
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.Office.Utils;
	#region MultipleSpacingCalculator
	public class MultipleSpacingCalculator : MultipleSpacingCalculatorBase {
		readonly float multiplier;
		protected override float Multiplier { get { return multiplier; } }
		public MultipleSpacingCalculator(float multiplier) {
			if (multiplier <= 0)
				Exceptions.ThrowArgumentException("multiplier", multiplier);
			this.multiplier = multiplier;
		}
		public override int CalculateSpacingCore(int rowHeight) {
			// Example: rowHeight 300 with multiplier 0.8 gives 240.
			return (int)(rowHeight * multiplier);
		}
		public override int CalculateBaseLineOffset(Row row, RowBaselineStats stats, int lineSpacing) {
			if (multiplier < 1f) {
				int descent = row.ContainsInlineObject ? 0 : stats.MaxDescent;
				if (row.ContainsText)
					descent = stats.MaxTextDescent;
				if (stats.RaisedTextOnly && !row.ContainsInlineObject) {
					int maxAscent = Math.Max(stats.MaxTextRaisedOffset, stats.MaxAscentAndFree);
					int spacing = CalculateSpacingCore(maxAscent);
					// Text raised beyond the ascent, less the descent, is added back scaled by (1
					// - multiplier). Example: raised 200, ascent 150, descent 20, multiplier 0.5
					// gives spacing 100, offset 30, result 115.
					int raisedOffset = Math.Max(0, stats.MaxTextRaisedOffset - stats.MaxAscentAndFree) - descent;
					if (raisedOffset > 0)
						return spacing + (int)(raisedOffset * (1f - multiplier));
					return spacing;
				}
				else if (stats.RaisedParagraphOnly) {
					int maxAscent = Math.Max(stats.MaxParagraphRaisedOffset, stats.MaxAscentAndFree); 
					int spacing = CalculateSpacingCore(maxAscent);
					return spacing; 
				}
				else if (stats.LoweredTextOnly) {
					descent = Math.Max(descent, stats.MaxTextLoweredOffset);
					descent = (int)(descent * multiplier);
					return lineSpacing - descent;
				}
				else if (stats.LoweredParagraphOnly) {
					descent = Math.Max(descent, stats.MaxParagraphLoweredOffset);
					descent = (int)(descent * multiplier);
					return lineSpacing - descent;
				}
				else {					
					if ((stats.Flags & RowBaselineStatsFlags.LoweredText) != 0)
						descent = Math.Max(descent, stats.MaxTextLoweredOffset);
					descent = (int)(descent * multiplier);
					// The baseline goes at whichever is larger, the scaled descent or what remains
					// of the line above it.
					int maxTop = Math.Max(descent, lineSpacing - descent);
					return maxTop;
				}
			}
			return base.CalculateBaseLineOffset(row, stats, lineSpacing);
		}
	}
	#endregion

}
