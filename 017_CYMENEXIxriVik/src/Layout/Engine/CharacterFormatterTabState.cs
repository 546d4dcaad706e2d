/*
 * Formats a tab character as one box from the tabSpaceBox template, measured by MeasureTab.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterTabState
	public class CharacterFormatterTabState : CharacterFormatterStateBase {
		public CharacterFormatterTabState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.Tab; } }
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Measurer.MeasureTab(boxInfo);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			TextRunBase run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			// The level comes from the paragraph's direction, not the run's: 1 for a right-to-left
			// paragraph and 0 otherwise, overwriting what the BoxInfo held.
			boxInfo.BidiLevel = run.Paragraph.RightToLeft ? 1 : 0;
			AppendBoxCore(tabSpaceBox, boxInfo);
			return FormatResult.Success;
		}
		protected override bool IsTerminatorChar(char ch) {
			return true;
		}
	}
	#endregion
}
