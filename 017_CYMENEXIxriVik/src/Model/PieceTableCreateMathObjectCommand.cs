/*
 * Inserts a math object into a piece table as a pair of adjacent start and end runs at one log
 * position. ExecuteCore finds the paragraph, and CreateHistoryItem inserts both runs and wraps
 * their indexes in a history item that is added and executed inside one history transaction.
 */
#region Using Directives
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableCreateMathObjectCommand : PieceTableInsertObjectAtLogPositionCommand {
		readonly MathObject mathObject;
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		public PieceTableCreateMathObjectCommand(PieceTable pieceTable, MathObject mathObject, DocumentLogPosition logPosition, bool forceVisible) : base(pieceTable, logPosition, forceVisible) {
			this.mathObject = mathObject;
		}
		protected internal override void ExecuteCore() {
			ParagraphIndex paragraphIndex = PieceTable.FindParagraphIndex(LogPosition);
			DocumentModel.History.BeginTransaction();
			try {
				AddMathObjectHistoryItemBase item = CreateHistoryItem(LogPosition, paragraphIndex);
				DocumentModel.History.Add(item);
				item.Execute();
			} finally {
				DocumentModel.History.EndTransaction();
			}
		}
		protected AddMathObjectHistoryItemBase CreateHistoryItem(DocumentLogPosition startLogPosition, ParagraphIndex paragraphIndex) {
			RunIndex start = PieceTable.InsertMathObjectStartRunCore(mathObject, paragraphIndex, startLogPosition, ForceVisible);
			// The end run sits one position after the start run, so the new math object begins
			// with no content between its markers. Both runs go into the same paragraph.
			RunIndex end = PieceTable.InsertMathObjectEndRunCore(mathObject, paragraphIndex, startLogPosition + 1, ForceVisible);
			return new AddMathObjectHistoryItemBase(PieceTable, mathObject, start, end);
		}
	}
}
