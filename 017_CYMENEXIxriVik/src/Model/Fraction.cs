/*
 * Fraction holds a FractionType and copies, hashes and compares it alongside the MathObject base
 * state. Denominator and Numenator add nothing to BaseArgumentObject beyond their MathObjectType
 * and a Copy that creates their own type. Both therefore get ArgumentSize copying and equality
 * from the base class.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class Fraction : MathObject {
		public Fraction(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Fraction; } }
		public FractionType Type { get; set; }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			// Fraction has no CopyCore override, so Type is set here in the initializer before the
			// inherited CopyCore runs.
			return CopyCore(copyManager, new Fraction(copyManager.TargetPieceTable) {
				Type = Type
			});
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), Type);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			Fraction tmp = mathObject as Fraction;
			return base.EqualsCore(tmp) && tmp.Type == Type;
		}
	}
	public class Denominator : BaseArgumentObject {
		public Denominator(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Denominator; } }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new Denominator(copyManager.TargetPieceTable));
		}
	}
	public class Numenator : BaseArgumentObject {
		public Numenator(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Numerator; } }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			// Creating a Numenator, not a BaseArgumentObject, keeps the copy's MathObjectType as
			// Numerator.
			return CopyCore(copyManager, new Numenator(copyManager.TargetPieceTable));
		}
	}
}
