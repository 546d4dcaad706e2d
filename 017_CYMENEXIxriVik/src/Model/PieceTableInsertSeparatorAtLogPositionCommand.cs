/*
 * Inserts a separator text run at the given log position in the paragraph chosen by the base
 * command, and reports the change as inserted text.
 */
#region Using Directives
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Fields;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableInsertSeparatorAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
		public PieceTableInsertSeparatorAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, bool forceVisible) :
			base(pieceTable, logPosition, forceVisible) {
		}
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		protected internal override void ExecuteCore() {
			PieceTable.InsertSeparatorTextRunCore(ParagraphIndex, LogPosition);
		}
	}
}
