/*
 * A math object holding five boolean flags (Alignment, BreakAtStart, Differential, NoBreakable and
 * OperatorEmulator) beside the MathObject base state. Copy builds a new BoxObject in the copy
 * manager's target piece table, and CopyCore transfers the flags before delegating to the base.
 * GetHashCode and EqualsCore cover the same five flags, so equal boxes hash alike.
 */
namespace CYMENEX.IxriVik.Model {
	public class BoxObject : MathObject {
		public BoxObject(PieceTable pieceTable) : base(pieceTable) {
		}
		public override MathObjectType MathObjectType { get { return CYMENEX.IxriVik.Model.MathObjectType.Box; } }
		public bool Alignment { 
			get {return alignment;} 
			set { 
				alignment = value; 
			} 
		}
		public bool BreakAtStart {
			get {return breakAtStart;}
			set {
				breakAtStart = value;
			}
		}
		public bool Differential {
			get {return differential;} 
			set {
				differential = value;
			}
		}
		public bool NoBreakable {
			get {return noBreakable;}
			set {
				noBreakable = value;
			}
		}
		public bool OperatorEmulator {
			get {return operatorEmulator;}
			set {
				operatorEmulator = value;
			}
		}
		public override void Accept(IMathObjectVisitor visitor) {
			visitor.Visit(this);
		}
		public override MathObject Copy(DocumentModelCopyManager copyManager) {
			return CopyCore(copyManager, new BoxObject(copyManager.TargetPieceTable));
		}
		protected override MathObject CopyCore(DocumentModelCopyManager copyManager, MathObject mathObject) {
			BoxObject boxObject = (BoxObject)mathObject;
			boxObject.Alignment = Alignment;
			boxObject.BreakAtStart = BreakAtStart;
			boxObject.Differential = Differential;
			boxObject.NoBreakable = NoBreakable;
			boxObject.OperatorEmulator = OperatorEmulator;
			return base.CopyCore(copyManager, boxObject);
		}
		public override int GetHashCode() {
			// Hashes the backing fields, which mirror the properties compared in EqualsCore. A
			// flag added to one of the two methods must be added to the other.
			return CYMENEX.Utils.HashCodeHelper.CalculateGeneric(base.GetHashCode(), alignment, breakAtStart, differential, noBreakable, operatorEmulator);
		}
		protected override bool EqualsCore(MathObject mathObject) {
			BoxObject tmp = mathObject as BoxObject;
			// True only when the base state and all five flags match. The flags are not read
			// unless base.EqualsCore passes.
			return base.EqualsCore(tmp) && tmp.Alignment == Alignment && tmp.BreakAtStart == BreakAtStart && tmp.Differential == Differential && tmp.NoBreakable == NoBreakable && tmp.OperatorEmulator == OperatorEmulator;
		} 
		bool alignment, breakAtStart, differential, noBreakable, operatorEmulator;
	}
}
