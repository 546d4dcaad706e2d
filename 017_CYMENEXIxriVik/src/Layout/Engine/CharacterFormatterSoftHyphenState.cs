/*
 * Formats a soft hyphen as one box from the softHyphenBox template; every character ends the box.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterSoftHyphenState
	public class CharacterFormatterSoftHyphenState : CharacterFormatterStateBase {
		public CharacterFormatterSoftHyphenState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.SoftHyphen; } }
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			// The size is measured only while hidden text is shown; otherwise the BoxInfo keeps
			// the size it already carries when AppendBoxCore adds it.
			if (Formatter.DocumentModel.FormattingMarkVisibilityOptions.ShowHiddenText)
				boxInfo.Size = Measurer.MeasureSoftHyphen(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			AppendBoxCore(softHyphenBox, boxInfo);
			return FormatResult.Success;
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
	}
	#endregion
}
