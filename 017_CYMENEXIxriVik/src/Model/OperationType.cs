/*
 * Seven arithmetic operation kinds, numbered from Addition at 0 to Negation at 6.
 */
namespace CYMENEX.IxriVik.Model {
	public enum OperationType {
		Addition ,
		Subtraction ,
		Multiplication ,
		Division ,
		Power ,
		Percentage ,	
		Negation
	}
}
