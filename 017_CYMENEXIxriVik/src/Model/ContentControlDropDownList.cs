/*
 * Drop-down list content control whose item handling comes from ListContentControl. Copy creates
 * the control on the target piece table, registers it, then copies its items.
 */
namespace CYMENEX.IxriVik.Model {
	#region ContentControlDropDownList

	public class ContentControlDropDownList : ListContentControl {
		public ContentControlDropDownList(PieceTable pieceTable) : base(pieceTable) { }

		public override ContentControlType Type {
			get {
				return ContentControlType.DropDownList;
			}
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControl = new ContentControlDropDownList(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControl);
			CopyCore(contentControl);
			return contentControl;
		}

		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
