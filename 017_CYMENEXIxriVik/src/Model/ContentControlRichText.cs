/*
 * Rich text content control with no settings of its own. Copy creates it on the target piece
 * table, registers it with the copy manager and copies the base settings.
 */
namespace CYMENEX.IxriVik.Model {

	#region ContentControlRichText

	public class ContentControlRichText : ContentControlBase {

		public ContentControlRichText(PieceTable pieceTable) : base(pieceTable) { }

		public override ContentControlType Type {
			get { return ContentControlType.RichText; }
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControlRichText = new ContentControlRichText(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControlRichText);
			CopyCore(contentControlRichText);
			return contentControlRichText;
		}

		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
