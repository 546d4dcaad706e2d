/*
 * Formats a non-breaking hyphen as one box from the nonBreakingHyphenBox template, measured
 * through the measurer's non-breaking hyphen routine.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterNonBreakingHyphenState
	public class CharacterFormatterNonBreakingHyphenState : CharacterFormatterStateBase {
		public CharacterFormatterNonBreakingHyphenState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.NonBreakingHyphen; } }
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Measurer.MeasureNonBreakingHyphen(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			AppendBoxCore(nonBreakingHyphenBox, boxInfo);
			return FormatResult.Success;
		}
		/// <summary>
		/// Returns true for every character, unlike the text and separator states, which test the
		/// character.
		/// </summary>
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
	}
	#endregion
}
