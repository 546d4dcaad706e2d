/*
 * Combo box content control whose items, selection and item copying come from ListContentControl.
 * Copy registers the new control with the copy manager before CopyCore copies its items.
 */
namespace CYMENEX.IxriVik.Model {
	#region ContentControlComboBox

	public class ContentControlComboBox : ListContentControl {
		#region ctor
		public ContentControlComboBox(PieceTable pieceTable) : base(pieceTable) { }
		#endregion
		public override ContentControlType Type {
			get {
				return ContentControlType.ComboBox;
			}
		}
		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControl = new ContentControlComboBox(copyManager.TargetPieceTable);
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
