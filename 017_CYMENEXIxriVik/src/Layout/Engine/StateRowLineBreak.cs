/*
 * Handles a line-break box. It builds box info from the current box, has the previous state size
 * the row with it, steps past the box, and asks the previous state to finish the line.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region StateRowLineBreakFormatter
	public class StateRowLineBreak : StateRowBreakBase {
		public StateRowLineBreak(LineFormatter formatter, LineFormatterStateBase prevState)
			: base(formatter, prevState) {
		}
		public override FormatterState Type { get { return FormatterState.RowLineBreak; } }
		public override FormatResult ContinueFormat() {
			BoxInfo boxInfo = new BoxInfo();
			Box box = Iterator.CurrentBox;
			boxInfo.Box = box;
			boxInfo.StartPos = box.StartPos;
			boxInfo.EndPos = box.EndPos;
			boxInfo.Size = boxInfo.Box.Bounds.Size; 
			PrevState.ApplyLineBreakMarkSize(boxInfo);
			Iterator.Next();
			return PrevState.FinishLine(boxInfo);
		}
	}
	#endregion
}
