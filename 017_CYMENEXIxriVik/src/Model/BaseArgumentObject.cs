/*
 * Base for argument objects that carry an integer ArgumentSize. Degree, Denominator and Numenator
 * derive from it and reuse its CopyCore, hash and equality, overriding only Copy and
 * MathObjectType. Each subclass's Copy must create its own type so that the cast in CopyCore
 * succeeds.
 */
namespace CYMENEX.IxriVik.Model {
	public class BaseArgumentObject : MathObject {
		public BaseArgumentObject(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Argument; } }
		public int ArgumentSize { get; set; }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new BaseArgumentObject(copyManager.TargetPieceTable));
		}
		protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
			BaseArgumentObject baseArgumentObject = (BaseArgumentObject)mathObject;
			baseArgumentObject.ArgumentSize = ArgumentSize;
			return base.CopyCore(copyManager, baseArgumentObject);
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), ArgumentSize);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			BaseArgumentObject tmp = mathObject as BaseArgumentObject;
			// The size comparison runs only after base.EqualsCore accepts tmp, which is null when
			// mathObject is not a BaseArgumentObject.
			return base.EqualsCore(tmp) && tmp.ArgumentSize == ArgumentSize;
		}
	}
}
