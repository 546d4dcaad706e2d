/*
 * A view-model contract for available items, the query node view model, and switching the query
 * type. LaunchExpressionEditor takes a factory that creates the editor view and the expression
 * text. It returns a Boolean and hands back the ExpressionEditorModel through an out parameter.
 */
using System;
using CYMENEX.Data.Controls.ExpressionEditor;
namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder {
	public interface IQueryBuilderUIViewModel {
		AvailableItemData.List Available { get; }
		IQueryNodeViewModel QueryNodeViewModel { get; }
		void SwitchQueryType(QueryNodeType queryType);
		Boolean LaunchExpressionEditor(Func<IExpressionEditorView> createViewFunc, String expressionString, out ExpressionEditorModel xeModel);
	}
}
