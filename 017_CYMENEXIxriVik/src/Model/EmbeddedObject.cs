/*
 * A picture-based drawing object that wraps embedded object content and links that content back to
 * itself as its container. It copies itself into another piece table with a cloned content.
 */
using System.Drawing.Imaging;
using CYMENEX.Utils;
using CYMENEX.Office;
using DrawingGdi = System.Drawing;
namespace CYMENEX.IxriVik.Model {
	public class EmbeddedObject : ModelPicture, IEmbeddedObject {
		readonly IEmbeddedObjectContent content;
		public EmbeddedObject(PieceTable pieceTable, IEmbeddedObjectContent embeddedObjectContent) {
			Guard.ArgumentNotNull(embeddedObjectContent, "embeddedObjectContent");
			this.content = embeddedObjectContent;
			// The container link is set before Initialize, so it already exists when Initialize
			// runs.
			this.content.Container = this;
			Initialize(pieceTable);
		}
		public IEmbeddedObjectContent Content { get { return content; } }
		public override bool IsWatermark {
			get { return false; }
		}
		public IEmbeddedObject CopyWithContent(DocumentModelCopyManager copyManager) {
			// The content is cloned rather than shared, so the copy and the source each own
			// separate content.
			EmbeddedObject embeddedObject = new EmbeddedObject(copyManager.TargetPieceTable, content.Clone());
			embeddedObject.CopyFrom(this, copyManager.ShouldCopyShapeId);
			return embeddedObject;
		}
		protected override NonVisualDrawingObjectProperties CreateNonVisualDrawingObjectProperties() {
			return new OleObjectNonVisualDrawingObjectProperties(PieceTable, Content);
		}
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
	}
}
