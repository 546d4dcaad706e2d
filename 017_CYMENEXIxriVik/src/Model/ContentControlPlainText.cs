/*
 * Plain text content control that adds a multiline flag to the base settings. Copy creates the
 * control on the target piece table and registers it with the copy manager, then CopyCore copies
 * the base settings and IsMultiline.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	#region ContentControlPlainText

	public class ContentControlPlainText : ContentControlBase {

		public bool IsMultiline { get; set; }
		public ContentControlPlainText(PieceTable pieceTable) : base(pieceTable) { }

		public override ContentControlType Type {
			get { return ContentControlType.PlainText; }
		}

		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControlPlainText = new ContentControlPlainText(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControlPlainText);
			CopyCore(contentControlPlainText);
			return contentControlPlainText;

		}
		protected override void CopyCore(ContentControlBase contentControlBase) {
			base.CopyCore(contentControlBase);
			var clone = (ContentControlPlainText)contentControlBase;
			clone.IsMultiline = IsMultiline;
		}
	}
	#endregion
}
