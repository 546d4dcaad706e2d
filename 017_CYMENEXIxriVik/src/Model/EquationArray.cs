/*
 * A math object for an equation array, holding a base justification, two distance flags, and a row
 * spacing with its rule. Copy sets all five values in an initializer on a new EquationArray in the
 * target piece table, then calls the inherited CopyCore. GetHashCode and EqualsCore cover the same
 * five values.
 */
namespace CYMENEX.IxriVik.Model {
	public class EquationArray : MathObject, IBaseJustificationPr, IRowSpacingPr {
		public EquationArray(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.EquationArray; } }
		public MatrixVerticalJustification BaseJs { get; set; }
		public bool MaxDist { get; set; }
		public bool ObjDist { get; set; }
		public int RowSpacing { get; set; }
		public int RowSpacingRule { get; set; }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new EquationArray(copyManager.TargetPieceTable) {
				BaseJs = BaseJs,
				MaxDist = MaxDist,
				ObjDist = ObjDist,
				RowSpacing = RowSpacing,
				RowSpacingRule = RowSpacingRule
			});
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), BaseJs, MaxDist, ObjDist, RowSpacing, RowSpacingRule);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			EquationArray tmp = mathObject as EquationArray;
			// Each of the five values must match after the base check, so two arrays that differ
			// only in RowSpacing are unequal.
			return base.EqualsCore(tmp) && tmp.BaseJs == BaseJs && tmp.MaxDist == MaxDist && tmp.ObjDist == ObjDist && tmp.RowSpacing == RowSpacing && tmp.RowSpacingRule == RowSpacingRule;
		}
	}
}
