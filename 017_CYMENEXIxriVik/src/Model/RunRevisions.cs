/*
 * Holds the five revision slots a text run can carry, with queries, copy and clear. It also
 * defines a history item that swaps a run's MoveTo revision for an InsertRevision.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public class RunRevisions {
		public RunPropertiesChangeRevision PropertiesChangeRevision { get; set; }
		public InsertRevision InsertRevision { get; set; }
		public DeleteRevision DeleteRevision { get; set; }
		public MoveFromRevision MoveFromRevision { get; set; }
		public MoveToRevision MoveToRevision { get; set; }
		/// <summary>
		/// Counts a slot as soon as it is non-null, whatever its visibility.
		/// </summary>
		public bool HasRevisions() {
			return MoveFromRevision != null || MoveToRevision != null || DeleteRevision != null || InsertRevision != null || PropertiesChangeRevision != null;
		}
		public bool HasVisibleRevisions() {
			// True when any of MoveFrom, MoveTo, Delete, Insert or PropertiesChange exists and is
			// visible.
			// With none set it is false.
			return MoveFromRevision?.IsVisible == true || MoveToRevision?.IsVisible == true || DeleteRevision?.IsVisible == true || InsertRevision?.IsVisible == true || PropertiesChangeRevision?.IsVisible == true;
		}
		/// <summary>
		/// Every one of the five slots is overwritten, so a null in the source clears the slot
		/// here; a null argument throws.
		/// </summary>
		public void CopyFrom(RunRevisions revisions) {
			DeleteRevision = revisions.DeleteRevision;
			InsertRevision = revisions.InsertRevision;
			MoveFromRevision = revisions.MoveFromRevision;
			MoveToRevision = revisions.MoveToRevision;
			PropertiesChangeRevision = revisions.PropertiesChangeRevision;
		}
		/// <summary>
		/// Resets all five slots to null, so HasRevisions returns false afterwards.
		/// </summary>
		public void Clear() {
			DeleteRevision = null;
			InsertRevision = null;
			MoveFromRevision = null;
			MoveToRevision = null;
			PropertiesChangeRevision = null;
		}
	}
	public class ConvertMoveToToInsertRevisionHistoryItem : ConvertMoveRevisionHistoryItemBase<MoveToRevision, InsertRevision> {
		public ConvertMoveToToInsertRevisionHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
		/// <summary>
		/// The new insert revision keeps the move revision's piece table, author and timestamp.
		/// </summary>
		protected override InsertRevision CreateNewRevision(MoveToRevision moveRevision) {
			return new InsertRevision(moveRevision.PieceTable, moveRevision.Author, moveRevision.DateTime);
		}
		protected override MoveToRevision GetOldRevision(TextRunBase run) {
			// A run whose InnerRevisions is null gives null here, while the setters write through
			// Revisions.
			return run.InnerRevisions?.MoveToRevision;
		}
		protected override void SetNewRevision(TextRunBase run, InsertRevision revision) {
			run.Revisions.InsertRevision = revision;
		}
		protected override void SetOldRevision(TextRunBase run, MoveToRevision moveRevision) {
			run.Revisions.MoveToRevision = moveRevision;
		}
	}
}
