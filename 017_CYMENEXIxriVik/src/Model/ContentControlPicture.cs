/*
 * Picture content control with no settings of its own. Copy creates it on the target piece table,
 * registers it with the copy manager and copies the base settings.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	#region ContentControlPicture

	public class ContentControlPicture : ContentControlBase {
		public ContentControlPicture(PieceTable pieceTable)
			: base(pieceTable) {
		}

		public override ContentControlType Type {
			get { return ContentControlType.Picture; }
		}
		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControlPicture = new ContentControlPicture(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControlPicture);
			CopyCore(contentControlPicture);
			return contentControlPicture;
		}
	}
	#endregion
}
