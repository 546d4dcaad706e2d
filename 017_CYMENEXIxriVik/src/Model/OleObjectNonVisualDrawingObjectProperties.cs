/*
 * Naming properties for a drawing object. On each rename they run the base rename and then copy
 * the new name into the embedded content's reference shape name.
 */
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	public class OleObjectNonVisualDrawingObjectProperties : NonVisualDrawingObjectProperties {
		public OleObjectNonVisualDrawingObjectProperties(PieceTable pieceTable, IEmbeddedObjectContent embeddedObjectContent)
			: base(pieceTable) {
			this.EmbeddedObjectContent = embeddedObjectContent;
		}
		IEmbeddedObjectContent EmbeddedObjectContent { get; set; }
		protected override void SetNameCore(string newName) {
			base.SetNameCore(newName);
			this.EmbeddedObjectContent.ReferenceShapeName = newName;
		}
	}
}
