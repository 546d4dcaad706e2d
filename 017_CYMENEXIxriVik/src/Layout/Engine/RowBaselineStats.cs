/*
 * Collects, for one row, the largest ascent, descent, inline object extents and raised or lowered
 * offsets, plus flags for which kinds of content appear. Reset sets all eleven numbers to zero and
 * Flags to None, and Assign copies all twelve values from another instance.
 */
using System;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class RowBaselineStats {
		public int MaxAscentAndFree { get; set; }
		public int MaxDescent { get; set; }
		public int MaxTextAscentAndFree { get; set; }
		public int MaxTextDescent { get; set; }
		public int MaxInlineObjectAboveBaseline { get; set; }
		public int MaxInlineObjectBelowBaseline { get; set; }
		public int MaxInlineObjectHeight { get; set; }
		public int MaxTextRaisedOffset { get; set; }
		public int MaxTextLoweredOffset { get; set; }
		public int MaxParagraphRaisedOffset { get; set; }
		public int MaxParagraphLoweredOffset { get; set; }
		public RowBaselineStatsFlags Flags { get; set; }
		/// <summary>
		/// True only when Flags equals RaisedParagraph exactly, so any other flag set alongside it
		/// makes this false.
		/// </summary>
		public bool RaisedParagraphOnly { get { return Flags == RowBaselineStatsFlags.RaisedParagraph; } }
		public bool LoweredParagraphOnly { get { return Flags == RowBaselineStatsFlags.LoweredParagraph; } }
		/// <summary>
		/// The mask keeps just NormalText, RaisedText and LoweredText, so paragraph flags are
		/// ignored here; the result is true when RaisedText is the only one of those three that is
		/// set.
		/// </summary>
		public bool RaisedTextOnly { get { return (Flags & (RowBaselineStatsFlags.NormalText | RowBaselineStatsFlags.RaisedText | RowBaselineStatsFlags.LoweredText)) == RowBaselineStatsFlags.RaisedText; } }
		public bool LoweredTextOnly { get { return (Flags & (RowBaselineStatsFlags.NormalText | RowBaselineStatsFlags.RaisedText | RowBaselineStatsFlags.LoweredText)) == RowBaselineStatsFlags.LoweredText; } }
		public void Reset() {
			MaxAscentAndFree = 0;
			MaxInlineObjectAboveBaseline = 0;
			MaxInlineObjectBelowBaseline = 0;
			MaxInlineObjectHeight = 0;
			MaxDescent = 0;
			MaxTextAscentAndFree = 0;
			MaxTextDescent = 0;
			MaxTextRaisedOffset = 0;
			MaxTextLoweredOffset = 0;
			MaxParagraphRaisedOffset = 0;
			MaxParagraphLoweredOffset = 0;
			Flags = RowBaselineStatsFlags.None;
		}
		/// <summary>
		/// Copies each value without a null check, so passing null throws; the source instance is
		/// not modified.
		/// </summary>
		public void Assign(RowBaselineStats value) {
			MaxAscentAndFree = value.MaxAscentAndFree;
			MaxDescent = value.MaxDescent;
			MaxTextAscentAndFree = value.MaxTextAscentAndFree;
			MaxTextDescent = value.MaxTextDescent;
			MaxInlineObjectAboveBaseline = value.MaxInlineObjectAboveBaseline;
			MaxInlineObjectBelowBaseline = value.MaxInlineObjectBelowBaseline;
			MaxInlineObjectHeight = value.MaxInlineObjectHeight;
			MaxTextRaisedOffset = value.MaxTextRaisedOffset;
			MaxTextLoweredOffset = value.MaxTextLoweredOffset;
			MaxParagraphRaisedOffset = value.MaxParagraphRaisedOffset;
			MaxParagraphLoweredOffset = value.MaxParagraphLoweredOffset;
			Flags = value.Flags;
		}
	}
}
