/*
 * Two history items that differ only in the run they build: each keeps the content control passed
 * in and, when the base class calls CreateRun, returns a start or end run tied to that control and
 * the given paragraph.
 */
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Model.History {
	#region ContentControlStartRunInsertedHistoryItem
	public class ContentControlStartRunInsertedHistoryItem : MarkRunInsertedHistoryItemBase {
		private readonly ContentControlBase controlBase;
		public ContentControlStartRunInsertedHistoryItem(PieceTable pieceTable, ContentControlBase controlBase)
			: base(pieceTable) {
			this.controlBase = controlBase;
		}
		protected override TextRunBase CreateRun(Paragraph paragraph) {
			return new ContentControlStartRun(controlBase, paragraph);
		}
	}
	#endregion
	#region ContentControlEndRunInsertedHistoryItem
	public class ContentControlEndRunInsertedHistoryItem : MarkRunInsertedHistoryItemBase {
		private readonly ContentControlBase controlBase;
		public ContentControlEndRunInsertedHistoryItem(PieceTable pieceTable, ContentControlBase controlBase)
			: base(pieceTable) {
			this.controlBase = controlBase;
		}
		/// <summary>
		/// Each call builds a new end run, and every run it builds is given the one stored control.
		/// </summary>
		protected override TextRunBase CreateRun(Paragraph paragraph) {
			return new ContentControlEndRun(controlBase, paragraph);
		}
	}
	#endregion
}
