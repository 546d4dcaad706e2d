/*
 * An argument object told apart only by its MathObjectType. ArgumentSize copying, hashing and
 * equality come from BaseArgumentObject, and Copy creates a Degree so that the base cast succeeds.
 */
namespace CYMENEX.IxriVik.Model {
	public class Degree : BaseArgumentObject {
		public Degree(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Degree; } }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new Degree(copyManager.TargetPieceTable));
		}
	}
}
