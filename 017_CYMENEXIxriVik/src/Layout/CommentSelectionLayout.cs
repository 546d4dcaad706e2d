/*
 * Keeps a selection layout for comment text, tied to one piece table. The constructor looks up the
 * comment's view info once, and that lookup reads the piece table. So the field must be assigned
 * first, or the search would run with a null table. The normalised start and end are the item's
 * own normalized positions, and every selection item counts as visible.
 */
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region CommentSelectionLayout
	public class CommentSelectionLayout : SelectionLayout {
		#region Fields
		readonly PieceTable pieceTable;
		readonly CommentViewInfo commentViewInfo;
		#endregion
		public CommentSelectionLayout(RichEditView view, int preferredPageIndex, PieceTable pieceTable)
			: base(view, preferredPageIndex) {
			this.pieceTable = pieceTable;
			// The lookup runs only at construction, so the cached view info reflects the pages
			// that existed then.
			this.commentViewInfo = FindCommentViewInfo();
		}
		#region Properties
		protected internal PieceTable PieceTable { get { return pieceTable; } }
		protected internal CommentViewInfo CommentViewInfo { get { return commentViewInfo; } }
		#endregion
		public override DocumentLayoutPosition CreateDocumentLayoutPosition(DocumentLogPosition logPosition) {
			// The cast requires the current selection's piece table to have comment content; any
			// other content type throws InvalidCastException.
			return new CommentDocumentLayoutPosition(DocumentLayout, (CommentContentType)DocumentLayout.DocumentModel.Selection.PieceTable.ContentType, logPosition, PreferredPageIndex);
		}
		public override DocumentLogPosition GetNormalisedStart(SelectionItem selectionItem) {
			return selectionItem.NormalizedStart;
		}
		public override DocumentLogPosition GetNormalisedEnd(SelectionItem selectionItem) {
			return selectionItem.NormalizedEnd;
		}
		public override bool SelectionItemIsVisible(SelectionItem selectionItem) {
			return true;
		}
		/// <summary>
		/// Scans pages in order and returns the first comment view info the helper finds for this
		/// piece table. It returns null when there are no page view infos or no page matches.
		/// </summary>
		private CommentViewInfo FindCommentViewInfo() {
			if (View.PageViewInfos != null) {
				int pageCount = View.PageViewInfos.Count;
				for (int i = 0; i < pageCount; i++) {
					PageViewInfo top = View.PageViewInfos[i];
					CommentViewInfoHelper helper = new CommentViewInfoHelper();
					CommentViewInfo targetComment = helper.FindCommentViewInfo(top.Page, PieceTable);
					if (targetComment != null)
						return targetComment;
				}
			}
			return null;
		}
	}
	#endregion
}
