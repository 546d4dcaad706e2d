/*
 * Two parsing error kinds: a syntax error or a missing operation.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParsingErrorType
	public enum ParsingErrorType {
		Syntax,
		MissingOperation
	}
	#endregion
}
