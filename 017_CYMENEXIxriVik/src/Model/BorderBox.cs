/*
 * A math object for a bordered box, described by eight independent flags: four Hide flags, one per
 * side, and four Strike flags, one per direction. Each flag lives in a private field behind a
 * plain property. Copy, hash and equality cover all eight on top of the MathObject base state, so
 * adding a flag means updating the field list, CopyCore, GetHashCode and EqualsCore together.
 */
namespace CYMENEX.IxriVik.Model {
	public class BorderBox : MathObject {
		public BorderBox(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.BorderBox; } }
		public bool HideBottom {
			get {return hideBottom;}
			set {
				hideBottom = value;
			}
		}
		public bool HideLeft {
			get {return hideLeft;}
			set {
				hideLeft = value;
			}
		}
		public bool HideRight {
			get {return hideRight;}
			set {
				hideRight = value;
			}
		}
		public bool HideTop {
			get {return hideTop;}
			set {
				hideTop = value;
			}
		}
		public bool StrikeBottomLeftTopRight {
			get {return strikeBottomLeftTopRight;}
			set {
				strikeBottomLeftTopRight = value;
			}
		}
		public bool StrikeHorizontal {
			get {return strikeHorizontal;}
			set {
				strikeHorizontal = value;
			}
		}
		public bool StrikeVertical {
			get {return strikeVertical;}
			set {
				strikeVertical = value;
			}
		}
		public bool StrikeTopLeftBottomRight {
			get {return strikeTopLeftBottomRight;}
			set {
				strikeTopLeftBottomRight = value;
			}
		}
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new BorderBox(copyManager.TargetPieceTable));
		}
		protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
			// Copy hands in a fresh BorderBox built in the target piece table, so this cast holds.
			BorderBox borderObject = (BorderBox)mathObject;
			borderObject.HideBottom = HideBottom;
			borderObject.HideLeft = HideLeft;
			borderObject.HideRight = HideRight;
			borderObject.HideTop = HideTop;
			borderObject.StrikeBottomLeftTopRight = StrikeBottomLeftTopRight;
			borderObject.StrikeHorizontal = StrikeHorizontal;
			borderObject.StrikeVertical = StrikeVertical;
			borderObject.StrikeTopLeftBottomRight = StrikeTopLeftBottomRight;
			return base.CopyCore(copyManager, borderObject);
		}
		public override int GetHashCode() {
			// Reads the backing fields directly. They hold the same values the properties expose,
			// so this hash agrees with EqualsCore, which compares through the properties.
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), 
				hideBottom, hideLeft, hideRight, hideTop, 
				strikeBottomLeftTopRight, strikeHorizontal, strikeVertical, strikeTopLeftBottomRight);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			BorderBox tmp = mathObject as BorderBox;
			// All eight flags must match, so a box that differs only in StrikeVertical is unequal.
			// The flags are compared only when base.EqualsCore returns true.
			return base.EqualsCore(tmp) && tmp.HideBottom == HideBottom && tmp.HideLeft == HideLeft && 
				tmp.HideRight == HideRight && tmp.HideTop == HideTop && 
				tmp.StrikeBottomLeftTopRight == StrikeBottomLeftTopRight && tmp.StrikeHorizontal == StrikeHorizontal &&
				tmp.StrikeVertical == StrikeVertical && tmp.StrikeTopLeftBottomRight == StrikeTopLeftBottomRight;
		}
		bool hideBottom, hideLeft, hideRight, hideTop;
		bool strikeBottomLeftTopRight, strikeHorizontal, strikeVertical, strikeTopLeftBottomRight;
	}
}
