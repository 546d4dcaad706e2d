/*
 * Two unit kinds, Star and CriteriaOperator; Star is zero and so the default.
 */
namespace CYMENEX.Diagram.Core.Shapes.Native {
	public enum UnitType {
		Star,
		CriteriaOperator
	}
}
