/*
 * Abstract history item tied to a piece table that records a span of runs as a starting run index
 * and a run count.
 */
using CYMENEX.IxriVik.Core;
using CYMENEX.IxriVik.DocumentModel;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model {
	public abstract class ConvertMoveRevisionHistoryItemBase : RichEditHistoryItem {
		protected ConvertMoveRevisionHistoryItemBase(PieceTable pieceTable) : base(pieceTable) {
		}
		public RunIndex StartRunIndex { get; set; }
		public int RunCount { get; set; }
	}
}
