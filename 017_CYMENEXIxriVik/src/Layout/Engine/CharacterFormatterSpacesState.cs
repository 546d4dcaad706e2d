/*
 * Collects consecutive non-zero-width spaces into one box, measured by MeasureSpaces.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterSpacesState
	public class CharacterFormatterSpacesState : CharacterFormatterStateBase {
		public CharacterFormatterSpacesState(ParagraphCharacterFormatter formatter) : base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.Spaces; } }
		protected override bool IsTerminatorChar(char ch) {
			return !FormatterHelper.IsNonZeroWidthCharSpace(ch);
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Measurer.MeasureSpaces(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			// The bidi level is taken from the paragraph before the template is chosen, so both
			// GetSpaceBoxTemplate and the added box see the adjusted level.
			boxInfo = boxInfo.WithBidiLevel(Paragraph);
			AppendBoxCore(GetSpaceBoxTemplate(boxInfo), boxInfo);
			return FormatResult.Success;
		}
	}
	#endregion
}
