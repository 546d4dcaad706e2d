/*
 * A math object for a delimited group: optional begin, end and separator characters, a Grow flag
 * and a shape type. Copy sets all five on a new Delimiter in the target piece table through an
 * initializer, then hands it to the inherited CopyCore.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class Delimiter : MathObject, IGrowPr {
		public Delimiter(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Delimiter; } }
		public Char? BeginChar { get; set; }
		public Char? EndChar { get; set; }
		public Char? SepChar { get; set; }
		public bool Grow { get; set; }
		public MathDelimiterShapeType ShapeType { get; set; }
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new Delimiter(copyManager.TargetPieceTable) {
				BeginChar = BeginChar,
				EndChar = EndChar,
				SepChar = SepChar,
				Grow = Grow,
				ShapeType = ShapeType
			});
		}
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), BeginChar, EndChar, SepChar, Grow, ShapeType);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			Delimiter tmp = mathObject as Delimiter;
			// Nullable chars compare equal when both are null or both hold the same char, so a
			// null BeginChar against '(' is unequal.
			return base.EqualsCore(tmp) && tmp.BeginChar == BeginChar && tmp.EndChar == EndChar && tmp.SepChar == SepChar && tmp.Grow == Grow && tmp.ShapeType == ShapeType;
		}
	}
}
