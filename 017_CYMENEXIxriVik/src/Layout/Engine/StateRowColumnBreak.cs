/*
 * Handles a column break mark. It wraps the iterator's current box, with its positions and size,
 * in a BoxInfo and lets the previous state size the row for the mark. The iterator then moves past
 * the mark, and the previous state finishes the column.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateRowColumnBreak : StateRowBreakBase {
		public StateRowColumnBreak(LineFormatter formatter, LineFormatterStateBase prevState) : base(formatter, prevState) {
		}
		public override FormatterState Type { get { return FormatterState.RowColumnBreak; } }
		public override FormatResult ContinueFormat() {
			BoxInfo boxInfo = new BoxInfo();
			Box box = Iterator.CurrentBox;
			boxInfo.Box = box;
			boxInfo.StartPos = box.StartPos;
			boxInfo.EndPos = box.EndPos;
			boxInfo.Size = boxInfo.Box.Bounds.Size;
			PrevState.ApplyColumnBreakMarkSize(boxInfo);
			// The mark is consumed before the column is finished.
			Iterator.Next();
			return PrevState.FinishColumn(boxInfo);
		}
	}
}
