/*
 * Checks a parsed expression and returns a model error type for it.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IExpressionFilter {
		ModelErrorType CheckExpression(ParsedExpression expression);
	}
}
