/*
 * Base for piece table history items. The DocumentModelPart is exposed as a PieceTable, and the
 * change-tracking setting is copied at construction.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model.History {
	#region RichEditHistoryItem
	public abstract class RichEditHistoryItem : HistoryItem, IPieceTableHistoryItem {
		protected RichEditHistoryItem(PieceTable pieceTable)
			: base(pieceTable) {
			// Copied once here, so later changes to the piece table's setting do not affect this
			// item.
			ShouldTrackChanges = PieceTable.ShouldTrackChanges;
		}
		public PieceTable PieceTable { get { return (PieceTable)DocumentModelPart; } }
		public DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		protected bool ShouldTrackChanges { get; }
	}
	#endregion
}
