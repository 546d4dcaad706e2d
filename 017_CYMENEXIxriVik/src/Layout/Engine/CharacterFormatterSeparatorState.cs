/*
 * Formats a separator run as one box from the separatorBox template; the run's own Measure method
 * sizes it, not a measurer routine.
 */
using System.Diagnostics;
using CYMENEX.Office.NativeWrappers;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterSeparatorState
	public class CharacterFormatterSeparatorState : CharacterFormatterStateBase {
		public CharacterFormatterSeparatorState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.Separator; } }
		protected override bool IsTerminatorChar(char ch) {
			return FormatterHelper.IsCharSpace(ch) || ch == '\t' || ch == '\u000B' || ch == '\u000C' ||
				   ch == '\u000E' || FormatterHelper.IsCharDash(ch);
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			// Looks up the run at the box's start; the assertion checks in debug builds that it is
			// a SeparatorTextRun.
			TextRunBase run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			Debug.Assert(run is SeparatorTextRun);
			run.Measure(boxInfo, Measurer);
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			SeparatorTextRun run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex] as SeparatorTextRun;
			Debug.Assert(run != null);
			AppendBoxCore(separatorBox, boxInfo);
			return FormatResult.Success;
		}
	}
	#endregion
}
