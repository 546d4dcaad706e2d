/*
 * Exposes two expression walkers and a cut-mode flag, and a core step that rewrites a copied
 * parsed expression using a given walker.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IFormulaModificationPart {
		ParsedExpression ModifyFormulaExpressionCore(ParsedExpression copiedExpression, ReplaceThingsPRNVisitor _walker);
		PrepareTargetParsedExpressionVisitor Walker { get; }
		PrepareTargetParsedExpressionVisitor WalkerDefinedName { get; }
		bool CutMode { get; }
	}
}
