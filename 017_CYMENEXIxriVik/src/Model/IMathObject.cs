/*
 * Declares a math object's type, visitor acceptance and justification change.
 */
namespace CYMENEX.IxriVik.Model {
	#region IMathObject
	public interface IMathObject {
		MathObjectType MathObjectType { get; }
		void Accept(IMathObjectVisitor visitor);
		void ChangeJustification(MathParagraphJustification justification);
	}
	#endregion
}
