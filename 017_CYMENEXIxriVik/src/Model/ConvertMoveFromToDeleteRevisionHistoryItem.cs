/*
 * Adapts the generic move-conversion history item so that a run's move-from revision becomes a
 * delete revision. The new revision keeps the piece table, author and date, but the bookmark name
 * is not carried over.
 */
namespace CYMENEX.IxriVik.Model {
	public class ConvertMoveFromToDeleteRevisionHistoryItem : ConvertMoveRevisionHistoryItemBase<MoveFromRevision, DeleteRevision> {
		public ConvertMoveFromToDeleteRevisionHistoryItem(PieceTable pieceTable)
			: base(pieceTable) {
		}
		#region ConvertMoveRevisionHistoryItemBase implementation
		protected override DeleteRevision CreateNewRevision(MoveFromRevision moveRevision) {
			return new DeleteRevision(moveRevision.PieceTable, moveRevision.Author, moveRevision.DateTime);
		}
		protected override MoveFromRevision GetOldRevision(TextRunBase run) {
			// A run whose InnerRevisions is null yields null here instead of throwing.
			return run.InnerRevisions != null ? run.InnerRevisions.MoveFromRevision : null;
		}
		protected override void SetNewRevision(TextRunBase run, DeleteRevision revision) {
			run.Revisions.DeleteRevision = revision;
		}
		protected override void SetOldRevision(TextRunBase run, MoveFromRevision moveRevision) {
			run.Revisions.MoveFromRevision = moveRevision;
		}
		#endregion
	}
}
