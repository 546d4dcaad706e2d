/*
 * A math object carrying one flag, BarPositionAtBottom, beyond the MathObject base state. Copy,
 * hashing and equality each extend the base behaviour with that flag. Copy creates the new
 * instance in the copy manager's target piece table, then CopyCore fills it in.
 */
namespace CYMENEX.IxriVik.Model {
	public class BarObject : MathObject, IBarPositionPr {
		public BarObject(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Bar; } }
		public bool BarPositionAtBottom {get;set;}
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new BarObject(copyManager.TargetPieceTable));
		}
		protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
			// The cast holds because Copy passes in a new BarObject.
			BarObject barObject = (BarObject)mathObject;
			barObject.BarPositionAtBottom = BarPositionAtBottom;
			return base.CopyCore(copyManager, barObject);
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), BarPositionAtBottom);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			BarObject tmp = mathObject as BarObject;
			return base.EqualsCore(tmp) && tmp.BarPositionAtBottom == BarPositionAtBottom;
		}
	}
}
