/*
 * Removes a field's code runs and its result end marker, leaving the result text in place. The
 * field is unregistered first, then the code span is deleted by log range, and the result end run
 * is deleted by run index. The change notification starts at the code's first run.
 */
#region Using Directives
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableDeleteFieldWithoutResultCommand : PieceTableCommand {
		readonly Field field;
		RunIndex runIndex;
		public PieceTableDeleteFieldWithoutResultCommand(PieceTable pieceTable, Field field)
			: base(pieceTable) {
			Guard.ArgumentNotNull(field, "field");
			this.field = field;
		}
		protected internal override void ExecuteCore() {
			PieceTable.RemoveField(field);
			RunIndex start = field.Code.Start;
			RunIndex end = field.Code.End;
			DocumentLogPosition startLogPos = DocumentModelPosition.FromRunStart(PieceTable, start).LogPosition;
			DocumentLogPosition endLogPos = DocumentModelPosition.FromRunEnd(PieceTable, end).LogPosition;
			// FromRunEnd makes the range run through the end of the code end run, so the code
			// start marker, the code text and the code end marker are all deleted.
			PieceTable.DeleteContent(startLogPos, endLogPos - startLogPos, DeleteContentFlags.None);
			int length = end - start + 1;
			// The result end's run index is shifted down by the number of code runs. For example,
			// code runs 3 to 6 give a length of 4, so a result end at 12 is deleted as run 8.
			DocumentModel.UnsafeEditor.DeleteRuns(PieceTable, field.Result.End - length, 1);
		}
		protected internal override void CalculateExecutionParameters() {
		}
		protected internal override void CalculateApplyChangesParameters() {
			runIndex = field.Code.Start;
		}
		protected internal override void ApplyChanges() {
			PieceTable.ApplyChanges(DocumentModelChangeType.DeleteContent, runIndex, RunIndex.MaxValue);
		}
	}
}
