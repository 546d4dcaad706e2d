/*
 * The base for boxes that layout may combine with another box. CanMerge first requires matching
 * character formatting through CanMergeByCharacterProperties. It then allows the merge only when
 * the other box starts with a single combining character. Subclasses turn merging off by
 * overriding CanBeMerged.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Unicode;

	public abstract class MergeableBox : MultiPositionBox {
		#region CanBeMerged
		public virtual bool CanBeMerged { get { return true; } }
		#endregion
		public virtual bool CanMerge(Box box, PieceTable table) {
			if (!CanMergeByCharacterProperties(box, table))
				return false;
			string ch = table.GetCharacterAtPosition(box.StartPos);
			// A surrogate pair or an empty string has a Length other than 1, so it blocks merging.
			return ch.Length == 1 && CharTable.IsCombiningChar(ch[0]);
		}
		#region CanMergeByCharacterProperties
		public bool CanMergeByCharacterProperties(Box box, PieceTable table) {
			MergeableBox other = box as MergeableBox;
			// Both boxes must be MergeableBox instances and both must allow merging.
			if (other == null || !this.CanBeMerged || !other.CanBeMerged)
				return false;
			TextRunBase thisRun = table.Runs[this.StartPos.RunIndex];
			TextRunBase otherRun = table.Runs[box.StartPos.RunIndex];
			// Boxes from the same run match at once. Otherwise the bidi level, the analyzer run
			// and every listed run formatting property must be equal.
			return this.StartPos.RunIndex == box.StartPos.RunIndex ||
				(
					this.BidiLevel == other.BidiLevel &&
					AnalyzerRunIndex == other.AnalyzerRunIndex &&
					thisRun.FontName == otherRun.FontName &&
					thisRun.BackColor == otherRun.BackColor &&
					thisRun.Script == otherRun.Script &&
					thisRun.FontBold == otherRun.FontBold &&
					thisRun.FontItalic == otherRun.FontItalic &&
					thisRun.FontStrikeoutType == otherRun.FontStrikeoutType &&
					thisRun.FontUnderlineType == otherRun.FontUnderlineType &&
					thisRun.HighlightColorIndex == otherRun.HighlightColorIndex &&
					thisRun.DoubleFontSize == otherRun.DoubleFontSize &&
					thisRun.ForeColorIndex == otherRun.ForeColorIndex &&
					thisRun.StrikeoutColorIndex == otherRun.StrikeoutColorIndex &&
					thisRun.UnderlineColorIndex == otherRun.UnderlineColorIndex &&
					thisRun.StrikeoutWordsOnly == otherRun.StrikeoutWordsOnly &&
					thisRun.UnderlineWordsOnly == otherRun.UnderlineWordsOnly
				);
		}
		#endregion
	}
}
