/*
 * Entry state that emits no box and at once hands over to the state that GetNextState picks for
 * the first character.
 */
using System.Diagnostics;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterStartState
	public class CharacterFormatterStartState : CharacterFormatterStateBase {
		public CharacterFormatterStartState(ParagraphCharacterFormatter formatter)
			: base(formatter) {
		}
		public override CharacterFormatterState Type { get { return CharacterFormatterState.Start; } }
		public override bool ContinueFormat() {
			SwitchToNextState();
			return true;
		}
		protected override bool IsTerminatorChar(char ch) {
			// No box is built in this state, so debug builds flag any call to these members.
			Debug.Assert(false);
			return true;
		}
		protected override FormatResult AppendBox(BoxInfo boxInfo) {
			Debug.Assert(false);
			return FormatResult.Success;
		}
		protected override void MeasureBoxContent(BoxInfo boxInfo) {
			Debug.Assert(false);
		}
	}
	#endregion
}
